using System;
using LORVIRA.Wiser.Logic;
using LORVIRA.Wiser.DataAccess.Data;
using log4net.Config;
using log4net;
using LORVIRA.Wiser.Logic.Providers;

/// <summary>
/// Utility class used to maintain the app state regarding the
/// current profile and the current app mode
/// </summary>
public class AppStateManager
{
  #region Members

  /// <summary>
  /// The WISER app mode (lookup, profile, settings, etc)
  /// </summary>
  private AppMode appMode = AppMode.DefaultMode;
  
  /// <summary>
  /// Event that is fired when the app mode changes
  /// </summary>
  private EventHandler ApplicationModeChanged;

  /// <summary>
  /// Event that is fired when the profile changes
  /// </summary>
  private EventHandler CurrentProfileChanged;

  /// <summary>
  /// The current profile
  /// </summary>
  private Profile currentProfile = (Profile)AppState2.GetProfiles()[0];

  #endregion

  #region Constructors
  public AppStateManager()
  {
  }
  #endregion

  #region Properties

  /// <summary>
  /// Get/Set the WISER app mode enumerated type
  /// </summary>
  public AppMode ApplicationMode
  {
    get { return appMode; }
    set
    {
      // Null and equal values are ignored, so listeners hear only real changes. The field is
      // updated before the event, so handlers read the new mode.
      if (value != null && !appMode.Equals(value))
      {
        appMode = value;
        OnAppModeChanged(new EventArgs());
      }
    }
  }

  /// <summary>
  /// Get the current profile
  /// </summary>
  public Profile CurrentProfile
  {
    get { return currentProfile; }
    set
    {
      // Equality is whatever Profile.Equals defines; an equal but distinct profile object is not
      // stored.
      if (value != null && !currentProfile.Equals(value))
      {
        currentProfile = value;
        OnCurrentProfileChanged(new EventArgs());
      }
    }
  }
  #endregion

  #region Data maintenance methods

  /// <summary>
  /// Add the app mode event handler
  /// </summary>
  /// <param name="value"></param>
  public void SubscribeApplicationModeChanged(EventHandler value)
  {
    // Delegate semantics: subscribing a handler twice runs it twice, and each unsubscribe removes
    // one occurrence.
    ApplicationModeChanged += value;
  }

  /// <summary>
  /// Remove the app mode event handler
  /// </summary>
  /// <param name="value"></param>
  public void UnsubscribeApplicationModeChanged(EventHandler value)
  {
    ApplicationModeChanged -= value;
  }

  /// <summary>
  /// Add the current profile event handler
  /// </summary>
  /// <param name="value"></param>
  public void SubscribeCurrentProfileChanged(EventHandler value)
  {
    CurrentProfileChanged += value;
  }

  /// <summary>
  /// Remove the current profile event handler
  /// </summary>
  /// <param name="value"></param>
  public void UnsubscribeCurrentProfileChanged(EventHandler value)
  {
    CurrentProfileChanged -= value;
  }
  #endregion
  #region Event dispatchers

  /// <summary>
  /// Fire an app mode change event
  /// </summary>
  /// <param name="args"></param>
  protected virtual void OnAppModeChanged(EventArgs args)
  {
    // The delegate is null when nobody has subscribed; invoking it then would throw
    // NullReferenceException.
    if (ApplicationModeChanged != null)
    {
      ApplicationModeChanged(this, args);
    }
  }

  /// <summary>
  /// Fire a current profile change event
  /// </summary>
  /// <param name="args"></param>
  protected virtual void OnCurrentProfileChanged(EventArgs args)
  {
    if (CurrentProfileChanged != null)
    {
      CurrentProfileChanged(this, args);
    }
  }
  #endregion
}
