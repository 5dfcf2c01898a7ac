using UnityEngine;

/// <summary>
/// Marks a battle role for the physical simulation; MyActionInfo adds it to each fighter.
/// </summary>
public class CollisionComponent : MonoBehaviour
{
	public CollisionType type;
}
