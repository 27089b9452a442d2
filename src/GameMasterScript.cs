using UnityEngine;

/// <summary>
/// Holds the game's phase in masterValue, which the other scripts read, and the player's lives.
/// </summary>
public class GameMasterScript : MonoBehaviour {

	public int masterValue;
	public bool spawnBlock;
	public bool iTookDamage;
	public float laserDamage;
	public Animator playersAnim;
	public int playerLives;

	void FixedUpdate () {

		// A hit flagged by a boss bullet costs one life. Clearing the flag lets a later hit count.
		if (iTookDamage)
		{
			playerLives -= 1;
			iTookDamage = false;
		}
	}
}
