/*
 * Fires homing missiles with the left mouse button while missile ammo is held. Positive
 * missileAmmo switches EpicLaserScript's systemOverride on, which stands the laser down, and
 * running out switches it off again. Firing also needs GameMaster phase 2 or above and
 * receiveFirst, which PickupScript sets on pickup. Each shot spends one ammo and is paced by
 * fireRate.
 */
using UnityEngine;

public class HomingMissileScript : MonoBehaviour {

	public GameObject missileCenter;
	public GameObject missile;
	private GameObject tempMissile;
	private Animator playerAnim;
	public float fireRate;
	private float tempRate;
	public int missileAmmo;
	public int testValue;
	public bool receiveFirst;
	private bool localOverride;
	private GameObject myMaster;
	private int localM;
	private bool fireReleased;

	// Use this for initialization
	void Start () {
	
		myMaster = GameObject.FindGameObjectWithTag("GameMaster");
		tempRate = fireRate;
		playerAnim = gameObject.GetComponent<Animator>();
		missileAmmo = 0;
		testValue = 0;
		receiveFirst = false;
		localOverride = gameObject.GetComponent<EpicLaserScript>().systemOverride;

	}

	// A release lasts one frame, which may have no physics step, so it is kept for the next FixedUpdate.
	void Update () {
		if (Input.GetMouseButtonUp(0)) fireReleased = true;
	}
	
	void FixedUpdate () {

		localOverride = gameObject.GetComponent<EpicLaserScript>().systemOverride;
		localM = myMaster.GetComponent<GameMasterScript>().masterValue;


		// localOverride is read at the start of this step, so missile fire begins the step after
		// the override is set below. fireRate only counts down in missile mode and carries
		// leftover time between spells of it.
		if (localOverride && localM >= 2 && receiveFirst)
		{
			fireRate -= Time.deltaTime;
			playerAnim.SetBool("ActiveLaser", false);
			playerAnim.SetBool("FireMissle", true);

			if (fireReleased && fireRate < 0f && missileAmmo > 0)
			{
				// One ammo yields three missiles, all spawned at the same point and rotation.
				missileAmmo -= 1;
				fireRate = tempRate;
				tempMissile = Instantiate(missile, missileCenter.transform.position, missileCenter.transform.rotation) as GameObject;
				tempMissile = Instantiate(missile, missileCenter.transform.position, missileCenter.transform.rotation) as GameObject;
				tempMissile = Instantiate(missile, missileCenter.transform.position, missileCenter.transform.rotation) as GameObject;
			}
		}

		if (playerAnim.GetBool("ActiveLaser") && localOverride)
		{
			playerAnim.SetBool("ActiveLaser", false);
			playerAnim.SetBool("FireMissle", true);
		}

		if (playerAnim.GetBool("ActiveLaser") && playerAnim.GetBool("FireMissle") && localOverride)
		{
			playerAnim.SetBool("ActiveLaser", false);
			playerAnim.SetBool("FireMissle", true);
		}




			// With ammo gone the override is released, so the laser in EpicLaserScript can run
			// again.
			if (missileAmmo <= 0)
			{
			gameObject.GetComponent<EpicLaserScript>().systemOverride = false;
			playerAnim.SetBool("FireMissle", false);
			
			}
			else if (missileAmmo > 0 && !localOverride)
			{
			Debug.Log("Missile Ammo Refilled");
			gameObject.GetComponent<EpicLaserScript>().systemOverride = true;
				if (localM >= 2 && playerAnim.GetBool("ActiveLaser"))
				{
					playerAnim.SetBool("ActiveLaser", false);
					playerAnim.SetBool("FireMissle", true);
				}
			}

			// Cleared every step, so one release fires at most one volley.
			fireReleased = false;
	}
}
