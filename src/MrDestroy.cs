using UnityEngine;

/// <summary>
/// Marks a boss piece whose BossPieceSystem sits on a parent.
/// </summary>
public class MrDestroy : MonoBehaviour {

	public bool isChild;

}
