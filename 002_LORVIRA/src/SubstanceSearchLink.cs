/*
 * Data holder that links one substance id to a search subject and a search value. All properties
 * are plain get/set with no checks, so SearchValueId and the SearchValue object are not kept in
 * step by this class.
 */
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// SearchSubject plus SearchValue for one substance
/// </summary>
public class SubstanceSearchLink
{
    private int substanceID;
    /// <summary>
    /// Stored separately from searchValue and never derived from it.
    /// </summary>
    private int searchValueID;
    private SearchSubject searchSubject;
    private SearchValue searchValue;

    public SubstanceSearchLink()
    { }

    public int SubstanceId
    {
        get { return substanceID; }
        set { substanceID = value; }
    }

    public int SearchValueId
    {
        get { return searchValueID; }
        set { searchValueID = value; }
    }

    public SearchSubject SearchSubject
    {
        get { return searchSubject; }
        set { searchSubject = value; }
    }

    public SearchValue SearchValue
    {
        get { return searchValue; }
        set { searchValue = value; }
    }
}
