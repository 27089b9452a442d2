/*
 * Runs the right-mouse laser beam. While the GameMaster phase is 1 or more and both spawnBlock and
 * systemOverride are off, holding the button with readyToFire set shows a LineRenderer beam,
 * raycasts along transform.right and drains boss health on a timer. fireExhaust works as fuel and
 * locks the beam out once it drops below zero. The Animator bools ActiveLaser and FireMissle are
 * shared with HomingMissileScript, which switches systemOverride.
 */
using UnityEngine;

public class EpicLaserScript : MonoBehaviour {

	public float fireRateLaser;
	private float tempRate;
	private float laserDamage;
	/// <summary>
	/// Seconds of beam left; Start keeps the full level in tempExhaust. With 3, holding the button
	/// fires for 3 s, then the lockout refills at 0.6 per second, taking about 5 s.
	/// </summary>
	public float fireExhaust;
	private float tempExhaust;
	public bool readyToFire;
	public bool systemOverride;
	private bool localBlock;
	public int whichLayer;
	public bool hitBoss;

	public GameObject laserCenter;
	public GameObject idleParticle;
	public GameObject edgeParticle;
	public GameObject lineLaserObj;
	private GameObject lineLaserInst;
	private LineRenderer tempLaser;
	private Animator playerAnim; 
	private GameObject playerParent;
	private GameObject mrMaster;
	public int whichMasterValue;
	private GameObject bossRoot;
	private Vector2 tempStraight;
	public float mainParticleSize;
	private float tempPartSize;
	
	// Use this for initialization
	void Start () {
	
			mrMaster = GameObject.FindGameObjectWithTag("GameMaster");
			bossRoot = GameObject.FindGameObjectWithTag("BossRoot");
			playerAnim = GetComponent<Animator>();
			tempRate = fireRateLaser;
			tempExhaust = fireExhaust;
			lineLaserInst = Instantiate(lineLaserObj, laserCenter.transform.position, transform.rotation) as GameObject;
			tempLaser = lineLaserInst.GetComponent<LineRenderer>();
		 	playerParent = transform.parent.gameObject;
			// Only x is fixed here; y follows the laser center each step, so this becomes the
			// beam's end point when nothing is hit.
			tempStraight.x = 10.0f;
			systemOverride = false;
			localBlock = mrMaster.GetComponent<GameMasterScript>().spawnBlock;
			laserDamage = mrMaster.GetComponent<GameMasterScript>().laserDamage;
			tempPartSize = idleParticle.GetComponent<ParticleSystem>().startSize;
			mainParticleSize = tempPartSize;

	}
	
	void FixedUpdate () {

		idleParticle.GetComponent<ParticleSystem>().startSize = mainParticleSize;
		localBlock = mrMaster.GetComponent<GameMasterScript>().spawnBlock;
		// This runs whether the beam is on or off, so the first damage tick after a pause can land
		// at once.
		fireRateLaser -= Time.fixedDeltaTime;

		if (!systemOverride && mrMaster.GetComponent<GameMasterScript>().masterValue >= 1 && !localBlock)
		{
		if (Input.GetMouseButton(1) && readyToFire) 
		{
			playerAnim.SetBool("ActiveLaser", true);
			playerAnim.SetBool("FireMissle", false);
			tempLaser.transform.gameObject.SetActive(true);
			playerParent.GetComponent<CircleCollider2D>().radius = 1.6f; 
			hitBoss = true;
			fireExhaust -= Time.deltaTime;
			edgeParticle.GetComponent<ParticleSystem>().enableEmission = false;
		} 

		// This is the complement of the test above, so exactly one of the two blocks runs each
		// step.
		if (!Input.GetMouseButton(1) || !readyToFire) 
		{
			playerAnim.SetBool("ActiveLaser", false);
			playerAnim.SetBool("FireMissle", false);
			tempLaser.transform.gameObject.SetActive(false);
			playerParent.GetComponent<CircleCollider2D>().radius = 1f;
			hitBoss = false;
			edgeParticle.GetComponent<ParticleSystem>().enableEmission = true;
		}

			tempStraight.y = laserCenter.transform.position.y;
			FireThatLaser();
	} 
		else
		{
			// Missile mode, spawnBlock or a phase below 1 switch a running beam off.
			tempLaser.transform.gameObject.SetActive(false);
			playerParent.GetComponent<CircleCollider2D>().radius = 1f;
			hitBoss = false;
		}


		if (systemOverride)
		{
			if (playerAnim.GetBool("ActiveLaser"))
			{
				playerAnim.SetBool("ActiveLaser", false);
			}
		}

		if (!readyToFire)
		{
			playerAnim.SetBool("ActiveLaser", false);
		}

		if (Input.GetMouseButton(1) && systemOverride)
		{
				playerAnim.SetBool("ActiveLaser", false);
		}

		Exhaust();

		if (systemOverride)
		{
			if (!edgeParticle.GetComponent<ParticleSystem>().enableEmission)
			{
				edgeParticle.GetComponent<ParticleSystem>().enableEmission = true;
			}
		}

		// The blocked branch above leaves edge emission alone, so this restores it if spawnBlock
		// cut the beam off mid-fire.
		if (!edgeParticle.GetComponent<ParticleSystem>().enableEmission && localBlock)
		{
			edgeParticle.GetComponent<ParticleSystem>().enableEmission = true;
		}

	}

	void FireThatLaser()
	{
		if (hitBoss)
		{
			// The end point is 150 along transform.right from the laser's center. Only the layer
			// numbered whichLayer is tested.
			RaycastHit2D hit = Physics2D.Linecast(laserCenter.transform.position, laserCenter.transform.position + transform.right * 150, 1 << whichLayer);

			tempLaser.SetPosition(0, laserCenter.transform.position);
			tempLaser.SetPosition(1, hit.point);
			// Inside FixedUpdate Time.deltaTime equals the fixed step, so with the beam on the
			// timer loses two steps' worth each step. With tempRate 0.2 and a 0.02 step, damage
			// lands about every 6 steps (0.12 s).
			fireRateLaser -= Time.deltaTime;
			
			if (hit.collider != null)
			{

				// MrDestroy pieces with isChild set flag the BossPieceSystem in their parents, and
				// colliders without MrDestroy flag their own. A MrDestroy with isChild off gets
				// neither the flag nor damage.
				if (hit.collider.gameObject.GetComponent<MrDestroy>() && hit.collider.gameObject.GetComponent<MrDestroy>().isChild)
				{
				hit.collider.gameObject.GetComponentInParent<BossPieceSystem>().bossTookDamage = true;

				if (fireRateLaser < 0f)
				{
					// Damage from any piece goes to the single genericPool on BossRoot.
					bossRoot.GetComponent<BossHealthManager>().genericPool -= laserDamage;
					fireRateLaser = tempRate;
				}
				}
				else if (!hit.collider.gameObject.GetComponent<MrDestroy>())
				{
				hit.collider.gameObject.GetComponent<BossPieceSystem>().bossTookDamage = true;
					
					if (fireRateLaser < 0f)
					{
						bossRoot.GetComponent<BossHealthManager>().genericPool -= laserDamage;
						fireRateLaser = tempRate;
					}
				}
			}
			else 
			{
				tempLaser.SetPosition(1, tempStraight);
			}
		}

	}

	/// <summary>
	/// While ready, the fuel refills at 0.8 per second when the button is up or missile mode is on.
	/// After a lockout it refills at 0.6 per second (plus 0.8 in missile mode) until full, then
	/// clamps and brings back the beam and the idle particles.
	/// </summary>
	void Exhaust()
	{
		//Exhaust Management

		if (fireExhaust < 0f)
		{
			readyToFire = false;
			idleParticle.GetComponent<ParticleSystem>().enableEmission = false;
		}
		
		if (fireExhaust < tempExhaust && readyToFire && !Input.GetMouseButton(1))
		{
			fireExhaust += Time.deltaTime * 0.8f;
		}
		else if (systemOverride && fireExhaust < tempExhaust)
		{
			fireExhaust += Time.deltaTime * 0.8f;
		}
		
		if (!readyToFire)
		{
			fireExhaust += Time.deltaTime * 0.6f;
			
			if (fireExhaust >= tempExhaust)
			{
				fireExhaust = tempExhaust;
				readyToFire = true;
				idleParticle.GetComponent<ParticleSystem>().enableEmission = true;
			}
		}
	}

}
