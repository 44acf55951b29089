using System;

/// <summary>
/// Click event args that contain a url.
/// </summary>
public class ItemEventArgs : EventArgs
{
  private string m_url = "";

  /// <summary>
  /// Default constructor for the url arg.
  /// </summary>
  /// <param name="url">The url to contain in the event.</param>
  public ItemEventArgs(string url)
  {
    m_url = url;
  }

  /// <summary>
  /// Gets the url from the event.
  /// </summary>
  public string GetUrl()
  {
    return m_url;
  }
}
