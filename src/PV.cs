using UnityEngine;

/// <summary>
/// Shared, preset values: scales and offsets, and a cached 0.2 s wait.
/// </summary>
public class PV {
	public static Vector3 VECTOR_0 = new Vector3(0f, 0f, 0f);
	public static Vector3 VECTOR_1 = new Vector3(1f, 1f, 1f);
	public static Vector3 VECTOR_1_P3 = new Vector3(1.3f, 1.3f, 1f);
	/// <summary>
	/// An off-screen offset.
	/// </summary>
	public static Vector3 VECTOR_M1000 = new Vector3(0f, -1000f, 0f);
	public static WaitForSeconds WAIT_FOR_P2 = new WaitForSeconds(0.2f);
}
