/*
 * Two enums listing object kinds and quality levels, counting from zero.
 */
namespace AmplifyMotion
{
	public enum ObjectType
	{
		None = 0,
		Solid,
		Skinned,
		Cloth,
		Particle
	};

	public enum Quality
	{
		Mobile = 0,
		Standard,
		Standard_SM3,
		SoftEdge_SM3
	};
}
