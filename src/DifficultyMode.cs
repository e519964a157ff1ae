/// <summary>
/// Three play modes; NORMAL comes first, so it is 0 and the enum's default.
/// </summary>
public enum DifficultyMode {
	NORMAL,
	HORIZONTAL,
	BULLET
}
