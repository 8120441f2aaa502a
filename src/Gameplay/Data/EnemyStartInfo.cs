namespace Gameplay.Data
{
	/// <summary>
	/// One enemy of a wave: its id and its spawn time in milliseconds after the wave starts.
	/// </summary>
	public class EnemyStartInfo
	{
		public int id;
		public int time;
	}
}
