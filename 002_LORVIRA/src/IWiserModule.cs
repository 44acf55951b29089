using System.Windows.Forms;

public interface ITool
{
    /// <summary>
    /// Gets the title of the tool that this Wiser Module controls
    /// </summary>
    /// <value>The tool title.</value>
    string ToolTitle { get;}
    /// <summary>
    /// Gets the Tool control responsible for this modules display
    /// </summary>
    /// <value>The tool control.</value>
    UserControl ToolControl { get;}
    /// <summary>
    /// The meaning of the argument is left to each tool.
    /// </summary>
    void Initialize(string arg);
}
/// <summary>
/// A tool that adds its own menu items and may take over back navigation.
/// </summary>
public interface IMenuTool : ITool {
    MenuItem[] ToolMenuItems { get; }
    /// <summary>
    /// Returns false if this module wants to handle its own back button logic
    /// </summary>
    /// <returns>True if the application needs to handle the back button logic, otherwise false if the tool wants to handle the back button logic itself (is tracking its own history).</returns>
    bool HandleBack();
    /// <summary>
    /// Called once the tool control has been loaded.
    /// </summary>
    void ControlLoaded();
}
