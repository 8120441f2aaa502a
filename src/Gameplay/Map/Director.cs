using UnityEngine;

namespace Gameplay.Map
{
	/// <summary>
	/// A path arrow, shown between waves.
	/// </summary>
	public class Director : MonoBehaviour
	{
	}
}
