using System;
using System.IO;

using System.Collections;

using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Stores the user data and preferences in an XML file.
/// </summary>
public class UserDataStore
{
  private const string ROOT_NODE = "USER_DATA";
  private const string USER_DATA_FILE = "WiserUserData.xml";
  private const string USER_DATA_FILE_OLD = "userdata.xml";

  private string userDataFilePath;

  /// <summary>
  /// Initializes the user data file if it does not exist
  /// </summary>
  public UserDataStore()
  {  
    string oldUserDataFilePath = AppPaths.ResolveAppRelativePath( USER_DATA_FILE_OLD );
    userDataFilePath = Path.Combine(AppPaths2.RootPath, USER_DATA_FILE);
    if (!File.Exists(userDataFilePath) && File.Exists(oldUserDataFilePath))
    {
      File.Move(oldUserDataFilePath, userDataFilePath);
    }
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="search"></param>
  public void SaveItem( SearchResultState search )
  {
    SearchStore prefs = new SearchStore(userDataFilePath, ROOT_NODE);
    prefs.AddSearch(search);
    prefs.Save();
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="id"></param>
  public SearchResultState GetItem( string id )
  {
    SearchStore prefs = new SearchStore( userDataFilePath, ROOT_NODE );
    return prefs.GetSearchValue( id );
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  public System.Collections.ArrayList GetAllItems()
  {
    SearchStore prefs = new SearchStore(userDataFilePath, ROOT_NODE);
    return prefs.GetSearchValues();
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="id"></param>
  public void RemoveItem( string id )
  {
    SearchStore prefs = new SearchStore( userDataFilePath, ROOT_NODE );
    prefs.RemoveSearch( id );
    prefs.Save();
  }


  public void SetItem(string id, string datetime)
  {
    SearchStore prefs = new SearchStore( userDataFilePath, ROOT_NODE );
    prefs.RenameSearch(id, datetime);
    prefs.Save();
  }

  public LORVIRA.Wiser.DataAccess.Data.Profile GetProfile()
  {
    ProfileXmlStore prefs = new ProfileXmlStore( userDataFilePath, ROOT_NODE );
    return prefs.GetActiveProfile();
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="profileID"></param>
  public void SetProfile( string profileID )
  {
    ProfileXmlStore prefs = new ProfileXmlStore( userDataFilePath, ROOT_NODE );
    prefs.UpdateStoredUser( profileID );
    prefs.Save();
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  public bool GetAllSearchSelected()
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    return prefs.GetBoolPreference(XmlPreferences.ALL_SEARCH_VAL_SELECT, XmlPreferences.ALL_SEARCH_VAL_SELECT_DEFAULT);
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="allow"></param>
  public void SetAllSearchSelected(bool allow)
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    Preference     pair  = new Preference();

    pair.Name  = XmlPreferences.ALL_SEARCH_VAL_SELECT;
    pair.Value = allow.ToString().ToLower();
    prefs.SavePreference(pair);
    prefs.Save();
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  public bool GetConfirmSubsRemoval()
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    return prefs.GetBoolPreference(XmlPreferences.CONFIRM_SUBS_REMOVAL, XmlPreferences.CONFIRM_SUBS_REMOVAL_DEFAULT);
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="allow"></param>
  public void SetConfirmSubsRemoval(bool allow)
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    Preference     pair  = new Preference();

    pair.Name  = XmlPreferences.CONFIRM_SUBS_REMOVAL;
    pair.Value = allow.ToString().ToLower();
    prefs.SavePreference(pair);
    prefs.Save();
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  public bool? GetAutoUpdateOnStartup()
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    try
    {
      return Boolean.Parse( prefs.GetPreference( XmlPreferences.AUTO_UPDATE_ON_STARTUP ) );
    }
    catch
    {
      return null;
    }
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="autoUpdate"></param>
  public void SetAutoUpdateOnStartup( bool autoUpdate )
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    Preference     pair  = new Preference();

    pair.Name  = XmlPreferences.AUTO_UPDATE_ON_STARTUP;
    pair.Value = autoUpdate.ToString().ToLower();
    prefs.SavePreference( pair );
    prefs.Save();
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  public string GetMapInitialAddress()
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    return prefs.GetPreferenceOrDefault( XmlPreferences.MAP_INITIAL_ADDRESS, XmlPreferences.MAP_INITIAL_ADDRESS_DEFAULT);
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="initialAddress"></param>
  public void SetMapInitialAddress(string initialAddress)
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    Preference pair = new Preference();

    pair.Name  = XmlPreferences.MAP_INITIAL_ADDRESS;
    pair.Value = initialAddress;
    prefs.SavePreference(pair);
    prefs.Save();
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  public string GetMapOverlayFillColor()
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    return prefs.GetPreferenceOrDefault(XmlPreferences.MAP_OVERLAY_FILL_COLOR, XmlPreferences.MAP_OVERLAY_FILL_COLOR_DEFAULT);
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="color"></param>
  public void SetMapOverlayFillColor(string color)
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    Preference pair = new Preference();

    pair.Name  = XmlPreferences.MAP_OVERLAY_FILL_COLOR;
    pair.Value = color;
    prefs.SavePreference(pair);
    prefs.Save();
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  public string GetMapOverlayLineColor()
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    return prefs.GetPreferenceOrDefault(XmlPreferences.MAP_OVERLAY_LINE_COLOR, XmlPreferences.MAP_OVERLAY_LINE_COLOR_DEFAULT);
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="color"></param>
  public void SetMapOverlayLineColor(string color)
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    Preference pair = new Preference();

    pair.Name  = XmlPreferences.MAP_OVERLAY_LINE_COLOR;
    pair.Value = color;
    prefs.SavePreference(pair);
    prefs.Save();
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  public string GetMapOverlayFillTransparency()
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    return prefs.GetPreferenceOrDefault(XmlPreferences.MAP_OVERLAY_FILL_TRANSPARENCY, XmlPreferences.MAP_OVERLAY_FILL_TRANSPARENCY_DEFAULT);
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="transparency"></param>
  public void SetMapOverlayFillTransparency(string transparency)
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    Preference pair = new Preference();

    pair.Name  = XmlPreferences.MAP_OVERLAY_FILL_TRANSPARENCY;
    pair.Value = transparency;
    prefs.SavePreference(pair);
    prefs.Save();
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  public string GetMapOverlayLineTransparency()
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    return prefs.GetPreferenceOrDefault(XmlPreferences.MAP_OVERLAY_LINE_TRANSPARENCY, XmlPreferences.MAP_OVERLAY_LINE_TRANSPARENCY_DEFAULT);
  }

  /// <summary>
  /// NOTE: This function may need to be thread protected.
  /// </summary>
  /// <param name="transparency"></param>
  public void SetMapOverlayLineTransparency(string transparency)
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    Preference pair = new Preference();

    pair.Name  = XmlPreferences.MAP_OVERLAY_LINE_TRANSPARENCY;
    pair.Value = transparency;
    prefs.SavePreference(pair);
    prefs.Save();
  }

  public void AddEntry(string overlay)
  {
    MapAddressStore prefs = new MapAddressStore( userDataFilePath, ROOT_NODE );
    prefs.AddAddress( overlay );
    prefs.Save();
  }

  public void ClearEntries()
  {
    MapAddressStore prefs = new MapAddressStore( userDataFilePath, ROOT_NODE );
    prefs.ClearAddressList();
    prefs.Save();
  }

  public System.Collections.ArrayList GetEntries()
  {
    MapAddressStore prefs = new MapAddressStore( userDataFilePath, ROOT_NODE );
    return prefs.GetAllAddresses();
  }

  public string GetMapOverlayDisplayUnits()
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    return prefs.GetPreferenceOrDefault( XmlPreferences.MAP_OVERLAY_DISPLAY_UNITS, XmlPreferences.MAP_OVERLAY_DISPLAY_UNITS_DEFAULT );
  }

  public void SetMapOverlayDisplayUnits( string units )
  {
    XmlPreferences prefs  = new XmlPreferences( userDataFilePath, ROOT_NODE );
    Preference     vpNode = new Preference();

    vpNode.Name  = XmlPreferences.MAP_OVERLAY_DISPLAY_UNITS;
    vpNode.Value = units;
    prefs.SavePreference( vpNode );
    prefs.Save();
  }

  public bool GetMapHideUnitsLabel()
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    return prefs.GetBoolPreference( XmlPreferences.MAP_HIDE_UNITS_LABEL, XmlPreferences.MAP_HIDE_UNITS_LABEL_DEFAULT );
  }

  public void SetMapHideUnitsLabel( bool hide )
  {
    XmlPreferences prefs = new XmlPreferences( userDataFilePath, ROOT_NODE );
    Preference pair = new Preference();

    pair.Name  = XmlPreferences.MAP_HIDE_UNITS_LABEL;
    pair.Value = hide.ToString().ToLower();
    prefs.SavePreference( pair );
    prefs.Save();
  }
}
