using UnityEngine;

/// <summary>
/// Scene singleton: the first active object of this type, found when first asked and again once the
/// one found is destroyed.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if(instance == null) {
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
