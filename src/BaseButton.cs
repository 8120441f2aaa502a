using UnityEngine;

/// <summary>
/// A press calls OnClick.
/// </summary>
public class BaseButton : MonoBehaviour
{
	public virtual void OnClick()
	{
	}
}
