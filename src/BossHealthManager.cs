using UnityEngine;

/// <summary>
/// The boss's shared health, lowered by the laser and by missiles.
/// </summary>
public class BossHealthManager : MonoBehaviour {

	public float genericPool;

}
