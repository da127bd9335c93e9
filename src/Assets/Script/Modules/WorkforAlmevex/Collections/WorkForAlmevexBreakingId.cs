/*
 * Ids of breakings in the WFF levels, each prefixed with its level number.
 */
namespace Com.GameWFF
{
	public enum WorkForAlmevexBreakingId
	{
		WFF1BallSystem,
		WFF1Carousel,
		WFF1Casket,
		WFF1CommodeDoor,
		WFF1FlashLight,
		WFF1Humster,
		WFF1LightSwitcher,
		WFF2AquariumFish,
		WFF2ClockArrow,
		WFF2Fan,
		WFF3CactusBall,
		WFF3Conveyor,
		WFF3Fan,
		WFF3Hatch
	}
}
