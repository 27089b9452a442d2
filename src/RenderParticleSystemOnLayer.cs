using UnityEngine;

public class RenderParticleSystemOnLayer : MonoBehaviour {

	public string layerName;
	// Use this for initialization
	void Start () {
	
		// Puts the particles on the named sorting layer so they sort against sprites on that
		// layer.
		particleSystem.renderer.sortingLayerName = layerName;
	}
	
}
