using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

namespace Unit.Item
{
	/// <summary>
	/// An in-match item. It follows the finger from Init, works where it is dropped from ActiveItem,
	/// and goes back to its pool after its time.
	/// </summary>
	public class BaseItem : MonoBehaviour
	{
		public int id;
		public string myName;
		public string description;
		public int price;
		public Sprite normalSprite;
		public Sprite selectedSprite;
		public float time = 3;
		public bool isActive;

		public void Init()
		{
			isActive = false;
		}

		public void ActiveItem()
		{
			isActive = true;
			Timing.RunCoroutine(Work(), Segment.Update, "item");
		}

		IEnumerator<float> Work()
		{
			yield return Timing.WaitForSeconds(time);
			isActive = false;
			ItemSpawner.Instance.PushItem(this);
		}

		public void Reset()
		{
			isActive = false;
			Timing.KillCoroutines("item");
		}
	}
}
