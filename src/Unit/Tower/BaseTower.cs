using UnityEngine;

namespace Unit.Tower
{
	/// <summary>
	/// A tower of one id, level and branch. price is what building or upgrading to it costs.
	/// </summary>
	public class BaseTower : MonoBehaviour
	{
		public int id;
		public int level;
		public int branch;
		public string myName;
		public string description;
		public float damage;
		public float rangeRadius;
		public float reloadTime;
		public Sprite[] icon;
		public int price;
	}
}
