using UnityEngine;

namespace Constant
{
	public static class SceneName
	{
		public const string WorldMap = "WorldMap";
	}

	public static class PrefabPath
	{
		public static string Map(int id)
		{
			return "Prefabs/Map/Map" + id;
		}
	}

	public static class Link
	{
		/// <summary>
		/// The game's page in the store.
		/// </summary>
		public static readonly string Rate = "market://details?id=" + Application.identifier;
	}
}
