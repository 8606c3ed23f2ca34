/*
 * Names two quality levels, Mobile and Standard, with fixed values 0 and 1.
 */
namespace AmplifyColor
{
	public enum Quality
	{
		Mobile = 0,
		Standard = 1
	}
}
