/*
 * Drives the bullet along the player's current right direction every physics step, so it turns
 * with the player, and destroys it once lifeTime runs out.
 */
using UnityEngine;

public class BulletBehavior : MonoBehaviour {

	public float bulletSpeed;
	public float lifeTime;
	private GameObject playerObj;
	public GameObject deathEffect;

	// Use this for initialization
	void Start () {
		playerObj = GameObject.FindGameObjectWithTag("Player");	
	}
	
	void FixedUpdate () {

		rigidbody2D.velocity = (playerObj.transform.right * bulletSpeed);
		lifeTime -= Time.deltaTime;
		if (lifeTime < 0f)
		{
			BulletDeath();
		}	
	}

	public void BulletDeath()
	{
		Destroy(gameObject);
	}

}
