using UnityEngine;

/// <summary>
/// Caches the Animator on start. fireLaser is not read here.
/// </summary>
public class PlayerAnimManager : MonoBehaviour {

	private Animator playerAnim;
	public bool fireLaser;

	// Use this for initialization
	void Start () {
		playerAnim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
