/*
 * Puts this object's TrailRenderer on the sorting layer named layerName at start.
 */
using UnityEngine;

public class TrailrendererOnLayer : MonoBehaviour {

	public string layerName;

	// Use this for initialization
	void Start () {

		gameObject.GetComponent<TrailRenderer>().sortingLayerName = layerName;
	
	}
	
}
