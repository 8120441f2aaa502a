using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

namespace Unit.Explosion
{
	/// <summary>
	/// Taken from its pool, it goes back after its time.
	/// </summary>
	public class BaseExplosion : MonoBehaviour
	{
		public int id;
		public float time = 1;

		void OnEnable()
		{
			Timing.RunCoroutine(Explode(), Segment.Update, "explode");
		}

		IEnumerator<float> Explode()
		{
			yield return Timing.WaitForSeconds(time);
			ExplosionSpawner.Instance.PushExplosion(this);
		}

		public void Reset2()
		{
			Timing.KillCoroutines("explode");
		}
	}
}
