using System;
using System.Collections.Generic;

/// <summary>
/// Linear back/forward history with a cursor; adding an entry while not at the end discards
/// everything ahead of the cursor, as a browser does.
/// </summary>
public class NavigationHistory
{
    /// <summary>Back and Forward history</summary>
    List<NavigationEntry> mHistoryList = new List<NavigationEntry>();
    /// <summary>
    /// Index of the current entry, or -1 when the list is empty.
    /// </summary>
    int mHistoryPos = -1;

    public NavigationHistory()
    {
    }

    public void Add(IHistoricalStateHolder tabController)
    {
        Add(tabController, null);
    }

    /// <summary>
    /// Adds to the back and forward history list
    /// </summary>
    /// <param name="tabController">The tabController that manages the event to be saved</param>
    public void Add(IHistoricalStateHolder tabController, string message)
    {
        Add(tabController, tabController.HistoricalState, message);
 
    }

    /// <summary>
    /// Adds to the back and forward history list
    /// </summary>
    /// <param name="tabController">The tabController that manages the event to be saved</param>
    public void Add(IHistoricalStateHolder tabController, object state, string message)
    {
        // Must run before the append so the new entry lands right after the cursor and becomes the
        // newest.
        TruncateForward();
        mHistoryList.Add(new NavigationEntry(message, state, tabController));
        mHistoryPos = mHistoryList.Count - 1;
    }


    /// <summary>
    /// Removes the newest entry, not the current one, then reapplies the state at the cursor, which
    /// now points to the new last entry.
    /// </summary>
    public void DropLatest()
    {
        if (mHistoryPos >= 0)
        {
            mHistoryList.RemoveAt(mHistoryList.Count - 1);
            mHistoryPos = mHistoryList.Count - 1;
        }
        ApplyState();
    }

    public IHistoricalStateHolder Pop()
    {
        IHistoricalStateHolder retVal = null;
        if (mHistoryPos >= 0)
        {
            // State is applied before the removal, so it is the state of the entry at the cursor
            // that is restored, not the one being removed.
            ApplyState();
            int indexToRemove = mHistoryList.Count - 1;
            retVal = mHistoryList[indexToRemove].Traveler;
            mHistoryList.RemoveAt(indexToRemove);
            // The cursor moves to the new last entry, so the next Pop restores that entry's state.
            mHistoryPos = mHistoryList.Count - 1;

        }
        return retVal;
    }

    public void Clear()
    {
        mHistoryList.Clear();
        mHistoryPos = -1;
    }

    public int Count
    {
        get { return mHistoryList.Count; }
    }

    public int Position
    {
        get { return mHistoryPos; }
    }

    /// <summary>
    /// Returns a copy, so callers cannot change the stored list through it.
    /// </summary>
    public IHistoricalEntry[] History
    {
        get
        {
            NavigationEntry[] retArray = new NavigationEntry[mHistoryList.Count];
            mHistoryList.CopyTo(retArray);
            return retArray;
        }
    }

    /// <summary>
    /// Move backward in the History stack
    /// </summary>
    public void Back()
    {
        // Stops at entry 0; with one or no entries Back does nothing.
        if (mHistoryPos > 0)
        {
            mHistoryPos--;
            ApplyState();
        }
    }

    /// <summary>
    /// Move forward in the history stack
    /// </summary>
    public void Forward()
    {
        if (mHistoryPos < mHistoryList.Count - 1)
        {
            mHistoryPos++;
            ApplyState();
        }
    }

    /// <summary>
    /// Restores to a specific point in the history
    /// </summary>
    /// <param name="position">Index of the history entry to restore</param>
    public void GoTo(int position)
    {
        if (position >= 0 && position < mHistoryList.Count)
        {
            mHistoryPos = position;
            ApplyState();
        }
    }

    public void TruncateForward()
    {
        int start = mHistoryPos + 1;
        if (start < mHistoryList.Count)
        {
            mHistoryList.RemoveRange(start, mHistoryList.Count - start);
        }
    }

    /// <summary>
    /// Pushes the stored state back into its owner; an out-of-range cursor, such as -1, is ignored.
    /// </summary>
    protected void ApplyState()
    {
        if (mHistoryPos >= 0 && mHistoryPos < mHistoryList.Count)
        {
            mHistoryList[mHistoryPos].Traveler.HistoricalState = mHistoryList[mHistoryPos].HistoricalState;
        }
    }
}
