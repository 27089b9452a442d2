/*
 * Flies a boss shot along its own left direction at bossBulletSpd and removes it once lifeTime
 * runs out. On touching the Player it sets iTookDamage on the GameMasterScript found by the
 * GameMaster tag and destroys itself, unless spawnBlock is set or iTookDamage is already set.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour {

	public float bossBulletSpd;
	public float lifeTime;
	private GameObject myMaster;
	private GameObject myBody;
	private bool localBlocker;


	// Use this for initialization
	void Start () {
		myBody = GameObject.FindGameObjectWithTag("MiddleChild");
		myMaster = GameObject.FindGameObjectWithTag("GameMaster");
		localBlocker = myMaster.GetComponent<GameMasterScript>().spawnBlock;
	}
	
	void FixedUpdate () {
		
		localBlocker = myMaster.GetComponent<GameMasterScript>().spawnBlock;
		// TransformDirection turns the local left vector into world space, so a bullet spawned at
		// an angle keeps flying along its spawn rotation.
		rigidbody2D.velocity = (transform.TransformDirection(-Vector2.right * bossBulletSpd));
		lifeTime -= Time.fixedDeltaTime;
		if (lifeTime < 0)
		{
			Destroy(gameObject);
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		
		if (other.gameObject.CompareTag("Player") && !localBlocker && !myMaster.GetComponent<GameMasterScript>().iTookDamage)
		{
			myMaster.GetComponent<GameMasterScript>().iTookDamage = true;
			Destroy(gameObject);
		}
		else if (other.gameObject.CompareTag ("Player") && !localBlocker && !myMaster.GetComponent<GameMasterScript>().iTookDamage)
		{
			Destroy(gameObject);
		}
		
		
	}

}
