using System.Collections.Generic;
using MovementEffects;
using Unit.Tower;
using UnityEngine;

namespace Gameplay.Map
{
	using Spawners;

	/// <summary>
	/// A place for one tower. A click opens TowerOption, to build or for the tower standing here.
	/// </summary>
	public class TowerPointController : MonoBehaviour
	{
		public BaseTower tower;
		public bool isBuild;
		public GameObject range;
		public Vector3 baseScale = Vector3.one;
		public float buildTime = 1;

		public virtual void OnMouseClick()
		{
			if(!isBuild) {
				TowerOption.instance.gameObject.SetActive(true);
				TowerOption.instance.CallTowerOption(this);
			}
		}

		/// <summary>
		/// The tower stands here at once and the point ignores clicks until it is built.
		/// </summary>
		public void Build(int id, int level, int branch)
		{
			Timing.RunCoroutine(IEBuild(id, level, branch), Segment.Update, "tpc");
		}

		IEnumerator<float> IEBuild(int id, int level, int branch)
		{
			isBuild = true;
			tower = TowerSpawner.Instance.GetTower(id, level, branch);
			tower.transform.position = transform.position;
			yield return Timing.WaitForSeconds(buildTime);
			isBuild = false;
		}

		public void Reset2()
		{
			tower = null;
			isBuild = false;
		}
	}
}
