/*
 * A tower that adds a slow time to the common tower fields.
 */
namespace Unit.Tower
{
	public class ArcherTower : BaseTower
	{
		public float slowTime;
	}
}
