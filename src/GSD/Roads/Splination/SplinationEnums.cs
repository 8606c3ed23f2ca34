/*
 * Options for splined objects: an axis limited to X or Z, a collision kind and a UV repeat axis.
 */
namespace GSD.Roads.Splination
{
	public enum AxisTypeEnum
	{
		X = 0,
		Z = 1
	}

	public enum CollisionTypeEnum
	{
		None = 0,
		SimpleMeshTriangle = 1,
		SimpleMeshTrapezoid = 2,
		MeshCollision = 3,
		BoxCollision = 4
	}

	public enum RepeatUVTypeEnum
	{
		None = 0,
		X = 1,
		Y = 2
	}
}
