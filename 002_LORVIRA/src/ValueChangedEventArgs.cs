using System.ComponentModel;

/// <summary>
/// Event args for events that contain a CanCel member and a url.
/// </summary>
public class ValueChangedEventArgs : CancelEventArgs
{
  private string m_url = "";

  /// <summary>
  /// Default Constructor
  /// </summary>
  /// <param name="url"></param>
  public ValueChangedEventArgs(string url)
  {
    m_url = url;
  }

  /// <summary>
  /// Gets the url associated with the event.
  /// </summary>
  public string GetUrl()
  {
    return m_url;
  }
}
