/*
 * Whether an inner step of a breaking is small or big.
 */
namespace Com.GameWFF
{
	public enum WorkForAlmevexBreakingInnerStepType
	{
		small,
		big
	}
}
