/// <summary>
/// Zero to Three are the stars won, in order, so a star count casts straight to its state.
/// </summary>
public enum MissionState
{
	Zero,
	One,
	Two,
	Three,
	Lock
}
