/*
 * Data holder pairing a search value's name and id with the substances it matches, all through
 * get/set method pairs. A new entry starts shown in results with an empty substance list;
 * SetSubstances replaces that list with the one given, which may be null.
 */
using System.Collections;

/// <summary>
/// Holds a search value and the substances it matches.
/// </summary>
public class SearchValueEntry
{
    #region Attributes    
        
	private string name;
	private int searchValueID;
	private bool showInResults = true;
    private ArrayList substances = new ArrayList();

    #endregion

    #region Setters and Getters
    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public int GetSearchValueID()
    {
        return searchValueID;
    }

    public void SetSearchValueID(int value)
    {
        searchValueID = value;
    }

    public ArrayList GetSubstances()
    {
        return substances;
    }

    public void SetSubstances(ArrayList value)
    {
        substances = value;
    }

    public bool GetShowInResults()
    {
        return showInResults;
    }

    public void SetShowInResults(bool value)
    {
        showInResults = value;
    }
    #endregion
}
