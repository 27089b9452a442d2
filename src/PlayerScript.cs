/*
 * Moves the player from the Horizontal and Vertical axes while allowMove is set and the GameMaster
 * phase is 7 or below. In debugMode, pressing space triples time speed until space is released.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
	
	public ParticleSystem SpawnParticle;
	public ParticleSystem DeathParticle;
	private GameObject mrMaster;
	private int localMaster;
	public float moveSpeed;
	public bool debugMode;
	public bool allowMove;

	// Use this for initialization
	void Start () {
		mrMaster = GameObject.FindGameObjectWithTag ("GameMaster");
		allowMove = true;
	}
	
	void FixedUpdate () 
	{

		localMaster = mrMaster.GetComponent<GameMasterScript> ().masterValue;
		if (allowMove && localMaster <= 7) 
		{
			// The axes are not normalised, so full diagonal input moves at about 1.41 times
			// moveSpeed.
			rigidbody2D.velocity = (Vector2.right * Input.GetAxis ("Horizontal") * moveSpeed) + (Vector2.up * Input.GetAxis ("Vertical") * moveSpeed);
		}


			if (debugMode && Input.GetKeyDown ("space"))
			{
				Time.timeScale = 3f;
			}
			else if (Input.GetKeyUp ("space"))
			{
				Time.timeScale = 1f;
			}

			
		
	}







	public void TestFunktion()
	{
		Debug.Log("What, what");
	}

}
