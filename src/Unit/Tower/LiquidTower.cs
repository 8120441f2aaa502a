/*
 * A tower that adds its own slow time to the common tower fields.
 */
namespace Unit.Tower
{
	public class LiquidTower : BaseTower
	{
		public float timeSlow;
	}
}
