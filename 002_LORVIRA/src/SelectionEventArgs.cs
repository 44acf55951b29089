using System;

/// <summary>
/// Event args for navigated events.
/// </summary>
public class SelectionEventArgs : EventArgs
{
  private string m_url = "";

  /// <summary>
  /// Default constructor for the url param.
  /// </summary>
  /// <param name="url"></param>
  public SelectionEventArgs(string url)
  {
    m_url = url;
  }

  /// <summary>
  /// Accessor for the url param.
  /// </summary>
  public string GetUrl()
  {
    return m_url;
  }
}
