/*
 * Spawns pickups at random PickupPoint objects during GameMaster phases 2 to 6. spawnTimer counts
 * down first, then randomTimer; when the latter drops below zero, both reset and one pickup is
 * placed. The first spawn waits spawnTimer plus 5 s, and later ones spawnTimer plus 2 to 6 s. The
 * kind cycles through three missile pickups, then one health pickup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PickupSpawner : MonoBehaviour {

	public GameObject missilePickup;
	public GameObject healthPickup;
	public GameObject itemToSpawn;
	private GameObject tempPickup;
	private GameObject myMaster;
	private int localMasterV;

	public List<GameObject> pickupPoints;

	public float spawnTimer;
	public float randomTimer;
	private float tempTimer;
	private int randomPoint;
	public bool didSpawn;
	private int spawnCounter;

	// Use this for initialization
	void Start () {
		myMaster = GameObject.FindGameObjectWithTag("GameMaster");
		tempTimer = spawnTimer;
		didSpawn = false;
		itemToSpawn = null;
		spawnCounter = 0;
		randomTimer = 5f;



		// Found points are appended to any list entries set in the Inspector, and the list is then
		// sorted by name.
		GameObject[] tempPoints = GameObject.FindGameObjectsWithTag("PickupPoint");
		
		foreach (GameObject thePoint in tempPoints)
		{
			pickupPoints.Add(thePoint);
			
		}
		
		pickupPoints.Sort(delegate(GameObject x, GameObject y) {
			return x.name.CompareTo(y.name);
		});



	
	}
	
	void FixedUpdate () {
		localMasterV = myMaster.GetComponent<GameMasterScript>().masterValue;

		if (localMasterV >= 2 && localMasterV <= 6)
		{
		spawnTimer -= Time.fixedDeltaTime;
			if (spawnTimer < 0f)
			{randomTimer -= Time.fixedDeltaTime;}
		}

		if (randomTimer < 0f)
		{


			spawnTimer = tempTimer;
			randomTimer = UnityEngine.Random.Range(2f, 6f);
			didSpawn = false;
			ChooseRandom();
			tempPickup = Instantiate(itemToSpawn, pickupPoints[randomPoint].transform.position, Quaternion.identity) as GameObject;

		}

	
	}

	void ChooseRandom()
	{
		randomPoint = UnityEngine.Random.Range(0, pickupPoints.Count);
		
		// didSpawn is cleared before each call, so only one block runs. From counter 2 a missile
		// spawns and the counter becomes 3, so the next call gives health and resets the counter
		// to 0.
		if (spawnCounter <= 2 && !didSpawn)
		{
			spawnCounter++;
			itemToSpawn = missilePickup;
			didSpawn = true;
			Debug.Log("Spawn Missile");
		}
		
		if (spawnCounter > 2 && !didSpawn)
		{
			itemToSpawn = healthPickup;
			spawnCounter = 0;
			didSpawn = true;
			Debug.Log("Spawn Health");
		}
		
	}
}
