/// <summary>
/// TARGET while an item is being placed, FREE otherwise.
/// </summary>
public class CameraController : SingletonMonoBehaviour<CameraController>
{
	public enum CAMERA_STATE { FREE, TARGET }

	public CAMERA_STATE cameraState;
}
