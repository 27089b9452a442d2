/*
 * A timed pickup that destroys itself once lifeTime runs out or the Player touches it. A missile
 * pickup adds addAmmo to the HomingMissileScript on the MiddleChild object, sets its receiveFirst
 * flag and clears ActiveLaser on the animator that GameMasterScript exposes. A health pickup adds
 * one life.
 */
using UnityEngine;

public class PickupScript : MonoBehaviour {

	private GameObject myBody;
	public int addAmmo;
	public float lifeTime;
	public ParticleSystem pickParticle;
	private GameObject myPlayer;
	private GameObject myMaster;
	private bool localBlock;
	public bool isHealth;
	public bool isMissile;
	private Animator playAnim;

	// Use this for initialization
	void Start () {
		myBody = GameObject.FindGameObjectWithTag("MiddleChild");
		myPlayer = GameObject.FindGameObjectWithTag("Player");
		myMaster = GameObject.FindGameObjectWithTag("GameMaster");
		pickParticle = gameObject.GetComponent<ParticleSystem>();
		localBlock = myMaster.GetComponent<GameMasterScript>().spawnBlock;
		playAnim = myMaster.GetComponent<GameMasterScript>().playersAnim;
	
	}
	
	void FixedUpdate () {
		localBlock = myMaster.GetComponent<GameMasterScript>().spawnBlock;
		lifeTime -= Time.deltaTime;
		if (lifeTime < 0f)
		{
			Destroy(gameObject);
		}

	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("Player") && isMissile)
		{
			playAnim.SetBool("ActiveLaser", false);
			myBody.GetComponent<HomingMissileScript>().missileAmmo+= addAmmo;
			myBody.GetComponent<HomingMissileScript>().receiveFirst = true;
			Destroy(gameObject);
		}

		// This is not an else: with both flags set, both rewards apply, since Destroy takes effect
		// only after this call.
		if (other.gameObject.CompareTag("Player") && isHealth)
		{
			Debug.Log("PlayerHealth +1");
			myMaster.GetComponent<GameMasterScript>().playerLives += 1;
			Destroy(gameObject);
		}
	}
}
