/*
 * Marks a bullet object with an integer id and holds nothing else.
 */
using UnityEngine;

namespace Unit.Bullet
{
	public class BaseBullet : MonoBehaviour
	{
		public int id;
	}
}
