/*
 * Shared references to the local player's transform and head; teleport commands move transform
 * directly.
 */
using UnityEngine;

public static class PlayerRef
{
	// Local Player
	public static Transform transform, head;
}
