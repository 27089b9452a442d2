/*
 * Fires boss volleys on a countdown, and the GameMaster phase picks the spawn points: phases 2 to
 * 4 use the three front weapons, phase 5 all eight core and arm points, phase 6 the four center
 * arms, and other phases none. Firing also needs shootNow, which Start clears and nothing in this
 * class sets. Every volley restarts the countdown from the starting interval.
 */
using UnityEngine;

public class BossProjectile : MonoBehaviour {

	private GameObject mrMaster;
	private int localMaValue;


	public GameObject midFrontWeapon;
	public GameObject upFrontWeapon;
	public GameObject downFrontWeapon;

	public GameObject coreFour1;
	public GameObject coreFour2;
	public GameObject coreFour3;
	public GameObject coreFour4;

	public GameObject centerArm1;
	public GameObject centerArm2;
	public GameObject centerArm3;
	public GameObject centerArm4;

	public float shootInterval;
	/// <summary>
	/// Holds the Inspector's starting shootInterval, copied in Start; shootInterval then serves as
	/// the running countdown and is reset to this value after each volley.
	/// </summary>
	public float tempInterval;

	public GameObject projectile;
	private GameObject tempProjectile;

	public bool shootNow;





	// Use this for initialization
	void Start () {

		mrMaster = GameObject.FindGameObjectWithTag("GameMaster");
		shootNow = false;
		tempInterval = shootInterval;
	
	}
	
	void FixedUpdate () {

		localMaValue = mrMaster.GetComponent<GameMasterScript>().masterValue;
		// The countdown runs every step in every phase, even with shootNow off, so turning
		// shootNow on after a pause fires at once. With 0.5 s and a 0.02 s step the timer first
		// goes negative on about the 26th step, giving one volley per 0.52 s.
		shootInterval -= Time.fixedDeltaTime;

		switch (localMaValue)
		{
		// Phase 1 fires nothing, but the countdown above keeps running.
		case 1:

		break;

		case 2:
		if (shootNow && shootInterval < 0f)
		{
		// tempProjectile is overwritten by each spawn, so only the last instance stays referenced.
		tempProjectile = Instantiate(projectile, midFrontWeapon.transform.position, midFrontWeapon.transform.rotation) as GameObject;
		tempProjectile = Instantiate(projectile, upFrontWeapon.transform.position, upFrontWeapon.transform.rotation) as GameObject;
		tempProjectile = Instantiate(projectile, downFrontWeapon.transform.position, downFrontWeapon.transform.rotation) as GameObject;

			shootInterval = tempInterval;
		}
		break;
		case 3:
		if (shootNow && shootInterval < 0f)
		{
			tempProjectile = Instantiate(projectile, midFrontWeapon.transform.position, midFrontWeapon.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, upFrontWeapon.transform.position, upFrontWeapon.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, downFrontWeapon.transform.position, downFrontWeapon.transform.rotation) as GameObject;

			shootInterval = tempInterval;
		}
		break;
		case 4:
		if (shootNow && shootInterval < 0f)
		{
			tempProjectile = Instantiate(projectile, midFrontWeapon.transform.position, midFrontWeapon.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, upFrontWeapon.transform.position, upFrontWeapon.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, downFrontWeapon.transform.position, downFrontWeapon.transform.rotation) as GameObject;

			shootInterval = tempInterval;
		}
		break;

		// Phase 5 fires from all eight points at once, and each copy takes its point's rotation.
		case 5:
		if (shootNow && shootInterval < 0f)
		{
			tempProjectile = Instantiate(projectile, coreFour1.transform.position, coreFour1.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, coreFour2.transform.position, coreFour2.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, coreFour3.transform.position, coreFour3.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, coreFour4.transform.position, coreFour4.transform.rotation) as GameObject;

			tempProjectile = Instantiate(projectile, centerArm1.transform.position, centerArm1.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, centerArm2.transform.position, centerArm2.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, centerArm3.transform.position, centerArm3.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, centerArm4.transform.position, centerArm4.transform.rotation) as GameObject;

			shootInterval = tempInterval;
		}
		break;

		// Phase 6 keeps only the four center arms.
		case 6:
		if (shootNow && shootInterval < 0f)
		{
			tempProjectile = Instantiate(projectile, centerArm1.transform.position, centerArm1.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, centerArm2.transform.position, centerArm2.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, centerArm3.transform.position, centerArm3.transform.rotation) as GameObject;
			tempProjectile = Instantiate(projectile, centerArm4.transform.position, centerArm4.transform.rotation) as GameObject;
			
			shootInterval = tempInterval;
		}
		break;
		// Values outside 1 to 6 fire nothing.
		default:
		break;
		}
	}



}
