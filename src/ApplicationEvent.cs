/*
 * Holds static UnityEvent channels that scripts in any scene use to signal data loads, sound and
 * music toggles, music stop and purchase success. Each group is created once by its static field
 * initializer, so every listener and invoker shares the same instance for the life of the app.
 * Popup, EnemySound, TowerPointSound and BulletSound declare no events.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ApplicationEvent
{
	public static ReadData ReadData = new ReadData();
	public static ConfigEvent ConfigEvent = new ConfigEvent();
	public static BackgroundMusic BackgroundMusic = new BackgroundMusic();
	public static EnemySound EnemySound = new EnemySound();
	public static TowerPointSound TowerPointSound = new TowerPointSound();
	public static BulletSound BulletSound = new BulletSound();
	public static Popup Popup = new Popup();
	public static IAPProcess IAPProcess = new IAPProcess();
}

public class ReadData
{
	/// <summary>
	/// Raising one of these only reaches listeners added before the Invoke, since a UnityEvent
	/// keeps no record of past calls.
	/// </summary>
	public UnityEvent ReadMissionDataDone = new UnityEvent();
	public UnityEvent ReadTowerParameterDone = new UnityEvent();
}

public class ConfigEvent
{
	public UnityEvent TurnOnSound = new UnityEvent();
	public UnityEvent TurnOffSound = new UnityEvent();
	public UnityEvent TurnOnMusic = new UnityEvent();
	public UnityEvent TurnOffMusic = new UnityEvent();
}

public class BackgroundMusic
{
	public UnityEvent Stop = new UnityEvent();
}

public class IAPProcess
{
	public UnityEvent Success = new UnityEvent();
}

public class Popup
{
}

public class EnemySound
{
}

public class TowerPointSound
{
}

public class BulletSound
{
}
