/// <summary>
/// Enumeration whose only member is PLAYER.
/// </summary>
public enum PType {
	PLAYER
}
