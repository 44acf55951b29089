/// <summary>
/// An entry in the history list, pairing a text for display with the state needed to restore it.
/// </summary>
public interface IHistoricalEntry
{
    /// <summary>
    /// Gets the description.
    /// </summary>
    /// <value>The description.</value>
    string Description { get; }
    /// <summary>
    /// Gets the historical state.
    /// </summary>
    /// <value>The state of the historical.</value>
    object HistoricalState { get;}
}
