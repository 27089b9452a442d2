/*
 * Fires projectile from shipFront while the left mouse button is held, at most once per the
 * Inspector fireRate. It only fires once the GameMaster phase reaches chooseMasterV and only while
 * the laser's systemOverride is off.
 */
using UnityEngine;

public class SimpleProjectile : MonoBehaviour {

	public float fireRate;
	private float tempRate;
	public int chooseMasterV;
	public GameObject projectile;
	private GameObject tempProjectile;
	private GameObject myBody;
	private bool laserOverride;
	public GameObject shipFront;
	public GameObject mrMaster;


	// Use this for initialization
	void Start () {
		tempRate = fireRate;
		// Zeroing the timer lets the first shot go out as soon as firing is allowed.
		fireRate = 0f;
		myBody = GameObject.FindGameObjectWithTag("MiddleChild");
		mrMaster = GameObject.FindGameObjectWithTag("GameMaster");
	}
	
	// Update is called once per frame
	void Update () {

		laserOverride = myBody.GetComponent<EpicLaserScript>().systemOverride;

		if (mrMaster.GetComponent<GameMasterScript>().masterValue >= chooseMasterV && !laserOverride)
		{

		fireRate -= Time.deltaTime;

		if (Input.GetMouseButton(0) && fireRate < 0f)
		{
			tempProjectile = Instantiate(projectile, shipFront.transform.position, shipFront.transform.rotation) as GameObject;
			fireRate = tempRate;

		}
		}


	
	}
}
