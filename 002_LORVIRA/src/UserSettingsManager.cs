/*
 * Caches the user's preferences, read from UserDataStore when the manager is constructed. Each
 * setter writes to the store before it updates the cached field. Also manages one current search
 * object. Starting a new search first saves the existing one under a numbered name, then resets
 * the same object or creates one. The numbers come from an in-memory counter, seeded once from the
 * name of the first saved search.
 */
using System;
using System.Collections;

using Microsoft.Win32;
using System.Data.SQLite;

using LORVIRA.Wiser.DataAccess.Data;

public class UserSettingsManager {
    private UserDataStore userData;
    private SearchResultsManager currentSearch; 
    private Profile currentProfile;
    private bool currentDisplayAllSearchValSelections;
    private bool currentConfirmGroupedSubstanceRemovals;
    /// <summary>
    /// -1 means not yet seeded from the saved searches.
    /// </summary>
    private int savedSearchNum = -1;
    private bool? autoUpdateOnStartup;
    private string currentMapInitialAddress;
    private string currentMapOverlayFillColor;
    private string currentMapOverlayLineColor;
    private string currentMapOverlayFillTransparency;
    private string currentMapOverlayLineTransparency;
    private string currentMapOverlayDisplayUnits;
    private bool currentMapOverlayHideUnitsLabel;

    /// <summary>
    /// Only ChartException is wrapped as WiserException; other exceptions from the store pass
    /// through unchanged.
    /// </summary>
    public UserSettingsManager() {
        try {

            userData = new UserDataStore();

            //Load all of the current preferences
            currentProfile = userData.GetProfile();
            currentDisplayAllSearchValSelections = userData.GetAllSearchSelected();
            currentConfirmGroupedSubstanceRemovals = userData.GetConfirmSubsRemoval();
            autoUpdateOnStartup = userData.GetAutoUpdateOnStartup();
            currentMapInitialAddress = userData.GetMapInitialAddress();
            currentMapOverlayFillColor = userData.GetMapOverlayFillColor();
            currentMapOverlayLineColor = userData.GetMapOverlayLineColor();
            currentMapOverlayFillTransparency = userData.GetMapOverlayFillTransparency();
            currentMapOverlayLineTransparency = userData.GetMapOverlayLineTransparency();
            currentMapOverlayHideUnitsLabel = userData.GetMapHideUnitsLabel();
            currentMapOverlayDisplayUnits = userData.GetMapOverlayDisplayUnits();
        } catch (ChartException ex) {
            throw new WiserException("Error loading user preferences", ex);
        }
    }

    /// <summary>
    /// The first call, with no current search, saves nothing because SaveSearch returns on null.
    /// Later calls reuse the same SearchResultsManager via Reset, so existing references to it see
    /// the cleared state.
    /// </summary>
    public SearchResultsManager StartNewSearch() {
        SaveSearch(currentSearch);

        if (currentSearch == null) {
            currentSearch = new SearchResultsManager();
        } else {
            currentSearch.Reset();
        }

        return currentSearch;
    }

    /// <summary>
    /// Unlike StartNewSearch, this replaces the current search without saving it first.
    /// </summary>
    public SearchResultsManager LoadSearch(SearchResultState savedSearch) {
        if (currentSearch == null) {
            currentSearch = new SearchResultsManager(savedSearch);
        } else {
            currentSearch.FromSavedSearch(savedSearch);
        }

        return currentSearch;
    }

    /// <summary>
    /// Goes through CurrentSearch, so reading or writing this creates a search if none exists yet.
    /// </summary>
    public SearchResultState CurrentSearchRecord {
        get { return CurrentSearch.GetCurrentSavedSearch(); }
        set { CurrentSearch.FromSavedSearch(value); }
    }

    public void SaveSearch(SearchResultsManager search) {
        if (search == null) { return; }

        DateTime searchTime = DateTime.Now;
        SearchResultState savedSearch = search.GetAsSavedSearch();
        int savedNum = GetNewSearchNum();
        // For savedNum 4 this gives "Saved 4 - " followed by the current time in the culture's
        // short "g" date and time pattern.
        string savedDescription = "Saved " + savedNum + " - " + searchTime.ToString("g");
        savedSearch.SetName(savedDescription);

        userData.SaveItem(savedSearch);
    }

    //search for the next highest number, but make sure no duplicates.
    private int GetNewSearchNum() {
        if (savedSearchNum != -1) {
            return ++savedSearchNum;
        }

        ArrayList savedSearches = SavedSearches;

        if (savedSearches.Count == 0) {
            savedSearchNum = 1;
            return savedSearchNum;
        }

        string desc = ((SearchResultState)savedSearches[0]).GetName();
        string[] descList = desc.Split(' ');

        // A name with fewer than three space-separated parts cannot be parsed by either branch
        // below.
        if (descList.Length < 3) {
            throw new WiserException("Could not split " + desc);
        }

        try {
            savedSearchNum = Int32.Parse(descList[1]);
        }
        catch {
            savedSearchNum = Int32.Parse(descList[2]);
        }

        return ++savedSearchNum;
    }

    public SearchResultsManager CurrentSearch {
        get {
            // Creating the search through StartNewSearch saves nothing here, because currentSearch
            // is still null.
            if (currentSearch == null) { currentSearch = StartNewSearch(); }
            return currentSearch;
        }
    }

    public ArrayList SavedSearches {
        // Read from the store on every access, not cached.
        get { return userData.GetAllItems(); }
    }

    public ArrayList CasNumbers {
        get { return userData.GetEntries(); }
    }

    public void ClearSearchHistory() {
        userData.ClearEntries();
    }

    public void RemoveSavedSearch(string savedSearchName) {
        userData.RemoveItem(savedSearchName);
    }

    /// <summary>
    /// Each setter below writes to the store first, so if the store throws, the cached value keeps
    /// its old state.
    /// </summary>
    public Profile CurrentProfile {
        get { return currentProfile; }
        set {
            // A null profile throws here, before the cached value changes.
            userData.SetProfile(value.User);
            currentProfile = value;
        }
    }

    public bool DisplayAllSearchValSelections {
        get { return currentDisplayAllSearchValSelections; }
        set {
            userData.SetAllSearchSelected(value);
            currentDisplayAllSearchValSelections = value;
        }
    }

    public bool ConfirmGroupedSubstanceRemovals {
        get { return currentConfirmGroupedSubstanceRemovals; }
        set {
            userData.SetConfirmSubsRemoval(value);
            currentConfirmGroupedSubstanceRemovals = value;
        }
    }

    public bool? AutoUpdateOnStartup {
        get { return autoUpdateOnStartup; }
        set {
            // A null value makes .Value throw InvalidOperationException, so null can be read from
            // the store but never written.
            userData.SetAutoUpdateOnStartup(value.Value);
            autoUpdateOnStartup = value;
        }
    }

    public string MapInitialAddress {
        get { return currentMapInitialAddress; }
        set {
            userData.SetMapInitialAddress(value);
            currentMapInitialAddress = value;
        }
    }

    public string MapOverlayFillColor {
        get { return currentMapOverlayFillColor; }
        set {
            userData.SetMapOverlayFillColor(value);
            currentMapOverlayFillColor = value;
        }
    }

    public string MapOverlayLineColor {
        get { return currentMapOverlayLineColor; }
        set {
            userData.SetMapOverlayLineColor(value);
            currentMapOverlayLineColor = value;
        }
    }

    public string MapOverlayFillTransparency {
        get { return currentMapOverlayFillTransparency; }
        set {
            userData.SetMapOverlayFillTransparency(value);
            currentMapOverlayFillTransparency = value;
        }
    }

    public string MapOverlayLineTransparency {
        get { return currentMapOverlayLineTransparency; }
        set {
            userData.SetMapOverlayLineTransparency(value);
            currentMapOverlayLineTransparency = value;
        }
    }

    public string MapOverlayDisplayUnits {
        get { return currentMapOverlayDisplayUnits; }
        set {
            userData.SetMapOverlayDisplayUnits(value);
            currentMapOverlayDisplayUnits = value;
        }
    }

    public bool MapOverlayHideUnitsLabel {
        get { return currentMapOverlayHideUnitsLabel; }
        set {
            userData.SetMapHideUnitsLabel(value);
            currentMapOverlayHideUnitsLabel = value;
        }
    }
}

/// <summary>
/// Application-level exception with the three usual constructors, each forwarding to
/// ApplicationException.
/// </summary>
public class BusinessException : ApplicationException {
    public BusinessException() : base() { }
    public BusinessException(string message) : base(message) { }
    public BusinessException(string message, Exception innerException) : base(message, innerException) { }
}
