/// <summary>
/// Denotes that an object can refresh its menu.
/// </summary>
public interface IMenuRefreshable
{
    /// <summary>
    /// Refreshes the menu.
    /// </summary>
    void RefreshMenu();
}
