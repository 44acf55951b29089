/*
 * Keeps a saved search result: a name, a result count, the result and hidden substance ids, and
 * the ids of the search values that produced it. The two substance id lists are held as
 * StringBuilders. They are turned to and from ArrayLists through IdListConverter and can also be
 * read and written as raw strings. The search value ids are kept as strings and travel as one
 * comma-separated string through JoinSavedSearchValues and ParseSavedSearchValues.
 */
using System;
using System.Collections;
using System.Text;
using LORVIRA.Wiser.DataAccess.Data;

public class SearchResultState
{
    #region Attributes
    private String name;
    private int resultSize;
    /// <summary>
    /// Null until a setter runs, so GetResultIDsString needs an earlier set call; the same holds
    /// for hiddenSubstanceIDs.
    /// </summary>
    private System.Text.StringBuilder resultIDs;
    private ArrayList savedSearchValues = new ArrayList();
    private System.Text.StringBuilder hiddenSubstanceIDs;        
    #endregion

    #region Setters and Getters
    public ArrayList GetSavedSearchValues()
    {
        return savedSearchValues;
    }

    public void SetSavedSearchValues(ArrayList value)
    {
        savedSearchValues = value;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public int GetResultSize()
    {
        return resultSize;
    }

    public void SetResultSize(int value)
    {
        resultSize = value;
    }

    public ArrayList GetResultIDs()
    {
        return IdListConverter.ParseIds(resultIDs);
    }

    public void SetResultIDs(ArrayList value)
    {
        resultIDs = IdListConverter.FormatIds(value);
    }

    public ArrayList GetHiddenSubstanceIDs()
    {
        return IdListConverter.ParseIds(hiddenSubstanceIDs);
    }

    public void SetHiddenSubstanceIDs(ArrayList value)
    {
        hiddenSubstanceIDs = IdListConverter.FormatIds(value);
    }

    public string GetResultIDsString()
    {
        return resultIDs.ToString();
    }

    public void SetResultIDsString(string value)
    {
        resultIDs = new StringBuilder(value);
    }

    public string GetHiddenSubstanceIDsString()
    {
        return hiddenSubstanceIDs.ToString();
    }

    public void SetHiddenSubstanceIDsString(string value)
    {
        hiddenSubstanceIDs = new StringBuilder(value);
    }
    #endregion

    /// <summary>
    /// Adds the id of the searched value to list of searched values used to
    /// produce the substances that are in this saved results object.  
    /// </summary>
    /// <param name="val">searched value</param>
    public void AddSearchValue(SearchValue val)
    {
        // Stores the id as a string so the list holds only strings, which the string-typed loop in
        // JoinSavedSearchValues relies on.
        this.savedSearchValues.Add(val.SearchValueID.ToString());
    }

    public void AddSavedSearchValue(String val)
    {
        this.savedSearchValues.Add(val);
    }

    public void AddSearchValues(ArrayList list)
    {
        // Every element must be a SearchValue; any other type throws InvalidCastException at the
        // loop cast.
        foreach (SearchValue val in list)
        {
            this.AddSearchValue(val);
        }
    }

    /// <summary>
    /// Returns a comma-separated list of search value IDs.
    /// </summary>
    /// <returns>Search value IDs</returns>
    public string JoinSavedSearchValues()
    {
        StringBuilder strBuilder = new StringBuilder();

        foreach (string val in savedSearchValues)
        {
            // Each id gets a comma after it, the last one included: ids 4 and 9 give "4,9,", and
            // an empty list gives an empty string.
            strBuilder.Append(val).Append(",");
        }

        return strBuilder.ToString();
    }

    /// <summary>
    /// Creates a result state holding the search value IDs of a comma-separated list.
    /// </summary>
    public static SearchResultState ParseSavedSearchValues(string stringSearchValue)
    {
        SearchResultState result = new SearchResultState();
        if (stringSearchValue != null)
        {
            char[] delimeters = new char[1] { ',' };
            // Splitting "4,9," gives "4", "9" and an empty piece; the check below drops empty
            // pieces, and null input yields a state with no search values.
            string[] array = stringSearchValue.Split(delimeters);
            foreach (string val in array)
            {
                if (!val.Equals(""))
                {
                    result.savedSearchValues.Add(val);
                }
            }
        }
        return result;
    }

    public override String ToString()
    {
        // For example name "Spill" with 12 results gives "Spill - 12 Substances".
        return this.GetName() + " - " + this.GetResultSize() + " Substances";
    }
}
