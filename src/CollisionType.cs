/// <summary>
/// How a CollisionComponent takes part in the battle's physical simulation.
/// </summary>
public enum CollisionType
{
	Dynamic
}
