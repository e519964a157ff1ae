/// <summary>
/// Which way an obstacle row sweeps: clockwise or anticlockwise.
/// </summary>
public enum OBS_ROT {
	CW,
	ACW
}
