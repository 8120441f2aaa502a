/// <summary>
/// Plain singleton, created on first use. It outlives scene loads.
/// </summary>
public class Singleton<T> where T : new()
{
	static T instance;

	public static T Instance
	{
		get
		{
			if(instance == null) {
				instance = new T();
			}
			return instance;
		}
	}
}
