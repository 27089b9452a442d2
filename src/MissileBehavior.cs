/*
 * Unity 2D homing missile. On start it gathers every object tagged MissileTarget, sorts them by
 * name and picks one at random. Each physics step it first drifts slowly toward a random point
 * while the seek delay runs, then flies at full speed toward the chosen target, turning to face
 * its heading. It destroys itself when its lifetime ends, when its target is gone, or when it hits
 * a boss piece.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissileBehavior : MonoBehaviour
{
    public List<GameObject> potentialTargets = new List<GameObject>();

    public float mLifeTime = 1f;
    public float startSeeking = 1f;
    public float missileSpeed;
    public float turnSpeed;
    public float missileDMG = 1.5f;

    private GameObject ourMaster;

    public int randomValue;
    private int localMaster;
    private Vector3 randomDirection;
    Vector3 dir;
    float angle;

    // Start is called before the first frame update
    void Start()
    {
        ourMaster = GameObject.FindGameObjectWithTag("GameMaster");
        GameObject[] missileTarget = GameObject.FindGameObjectsWithTag("MissileTarget");
        foreach (GameObject target in missileTarget)
        {
            potentialTargets.Add(target);
        }
        potentialTargets.Sort(delegate (GameObject x, GameObject y)
        {
            return x.name.CompareTo(y.name);
        });
        localMaster = ourMaster.GetComponent<GameMasterScript>().masterValue;
        // Adding the seek delay makes the lifetime count from the end of the drift. For example,
        // mLifeTime 1 and startSeeking 1 give 2 seconds in total, 1 of them homing.
        mLifeTime += startSeeking;
        randomValue = UnityEngine.Random.Range(0, potentialTargets.Count);
        randomDirection = new Vector3(UnityEngine.Random.Range(359, -359), UnityEngine.Random.Range(359, -359), transform.position.z);
    }

    void FixedUpdate()
    {
        mLifeTime -= Time.fixedDeltaTime;
        startSeeking -= Time.fixedDeltaTime;
        // During the delay the missile moves at a fifth of missileSpeed. Both phases point the
        // sprite along dir by rotating about the z axis.
        if (startSeeking > 0)
        {
                transform.position = Vector2.MoveTowards(transform.position, randomDirection, (missileSpeed / 5) * Time.fixedDeltaTime);
            dir = randomDirection - transform.position;

            angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        
        // When startSeeking is exactly zero, neither movement branch runs for that step.
        if (startSeeking < 0 && potentialTargets[randomValue] != null)
        {
            transform.position = Vector2.MoveTowards(transform.position, potentialTargets[randomValue].transform.position, missileSpeed * Time.fixedDeltaTime);
            dir = potentialTargets[randomValue].transform.position - transform.position;
            angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }

        if (mLifeTime < 0 || potentialTargets[randomValue] == null)
        {
            Destroy(this.gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("BossPiece"))
        {
            // Damage goes to the shared pool on the object tagged BossRoot, and the piece that was
            // hit is only flagged.
            GameObject.FindGameObjectWithTag("BossRoot").GetComponent<BossHealthManager>().genericPool -= missileDMG;
            other.gameObject.GetComponentInParent<BossPieceSystem>().bossTookDamage = true;
            Destroy(gameObject);
        }
    }
}
