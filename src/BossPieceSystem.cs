using UnityEngine;

/// <summary>
/// Set on a boss piece that is hit.
/// </summary>
public class BossPieceSystem : MonoBehaviour {

	public bool bossTookDamage;

}
