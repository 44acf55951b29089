/*
 * Carries a single flag telling search event handlers whether the event starts a new search.
 */
using System;


public class  SearchEventArgs : EventArgs
{
    public SearchEventArgs( bool newSearch )
    {
        this.newSearch = newSearch;
    }

    public bool IsNewSearch
    {
        get
        {
            return this.newSearch;
        }
    }

    private bool newSearch;
}
