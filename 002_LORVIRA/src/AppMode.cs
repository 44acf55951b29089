/// <summary>
/// The WISER app mode that AppStateManager keeps; only the default mode is used.
/// </summary>
public enum AppMode
{
	DefaultMode
}
