/// <summary>
/// Denotes that an object holds a historical state.
/// </summary>
public interface IHistoricalStateHolder
{
    /// <summary>
    /// Gets or sets the historical state.
    /// </summary>
    /// <value>The historical state.</value>
    object HistoricalState { get; set; }
}
