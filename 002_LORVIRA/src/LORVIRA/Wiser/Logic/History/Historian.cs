/*
 * Keeps a linear back-and-forward navigation history made of slices, each pairing a traveler with
 * a state snapshot and a description. A position marker points at the current slice. Previous,
 * Next and SelectPos move the marker, and GoToPos writes that slice's stored state back into its
 * traveler. Adding a slice after moving back discards every slice ahead of the marker. Pop and
 * GetTimeTravelerAndPop drop the newest slice, and Purge empties the list and resets the marker to
 * -1.
 */
using System;
using System.Collections.Generic;

namespace LORVIRA.Wiser.Logic.History
{
    public class Historian
    {
        /// <summary>
        /// Slices are kept in the order they were added, so index 0 is the oldest.
        /// </summary>
        private List<SliceOfHistory> mHistoryList = new List<SliceOfHistory>();
        /// <summary>
        /// Index of the current slice; -1 means there is no current slice.
        /// </summary>
        private int mHistoryPos = -1;

        public Historian() { }

        /// <summary>
        /// Adds a slice to history, using the traveller's current historical state.  
        /// Chops off any elements in the history stack after the current position first. 
        /// To be instantiable, the class derived from TimeTraveler must implement a
        /// default constructor.
        /// </summary>
        /// <param name="traveler"></param>
        public void AddSlice(TimeTraveler traveler)
        {
            AddSlice(traveler, (string)null);
        }

        /// <summary>
        /// Adds a slice to history, using the traveller's current historical state.  
        /// This method also lets the caller specify a description (useful for UI showing 
        /// history).  Chops off any elements in the history stack after the current position 
        /// first. To be instantiable, the class derived from TimeTraveler must implement a
        /// default constructor.
        /// </summary>
        /// <param name="traveler"></param>
        /// <param name="description"></param>
        public void AddSlice(TimeTraveler traveler, string description)
        {
            AddSlice(traveler, traveler.HistoricalState, description);
        }

        /// <summary>
        /// Adds a slice to history, passing in a particular state object.  This method 
        /// also lets the caller specify a description (useful for UI showing history). 
        /// Chops off any elements in the history stack after the current position first. 
        /// To be instantiable, the class derived from TimeTraveler must implement a
        /// default constructor.
        /// </summary>
        /// <param name="traveler"></param>
        /// <param name="historicalState"></param>
        /// <param name="description"></param>
        public void AddSlice(TimeTraveler traveler, object historicalState, string description)
        {
            // Example: with five slices and the marker at 2 after two Previous calls, removalPos
            // is 3, RemoveRange drops slices 3 and 4, and the new slice becomes index 3.
            if (mHistoryPos < mHistoryList.Count - 1)
            {
                // History has been back-cycled, and now we're clobbering it.
                int removalPos = mHistoryPos + 1;
                mHistoryList.RemoveRange(removalPos, mHistoryList.Count - removalPos);
            }

            // Add this most recent history.
            mHistoryList.Add(new SliceOfHistory(description, historicalState, traveler));
            // The marker always lands on the newly added slice, which is the last one.
            mHistoryPos = mHistoryList.Count - 1;
        }

        /// <summary>
        /// Removes the last element from the history stack, in preparation for adding one.
        /// </summary>
        public void Pop()
        {
            if (mHistoryPos >= 0)
            {
                // We actually have something to pop. We simply drop the item, but don't 
                // change position. Usintg AddSlice past this pt will differ if position 
                // is on the topmost history element.
                mHistoryList.RemoveAt(mHistoryList.Count - 1);
                // Pop removes the last slice, not the one at the marker, and then moves the marker
                // to the new last slice even if it pointed further back.
                mHistoryPos = mHistoryList.Count - 1;
            }

            // Go to the new last element position, regardless of previous pos.
            GoToPos();
        }

        /// <summary>
        /// This removes the last item from the history stack and returns the corresponding
        /// TimeTraveler object.  The TimeTraveler Go and Return methods are not performed 
        /// on this object. You will need to do that yourself.  Typically, one calls 
        /// Historian.AddSlice, then Historian.GetTimeTravelerAndPop.  We're doing it that way for 
        /// performance reasons.  AddSlice doesn't need to get overloaded, or have logic
        /// to determine which version to overload.
        /// </summary>
        /// <returns></returns>
        public TimeTraveler GetTimeTravelerAndPop()
        {
            TimeTraveler theTraveler = null;
            if (mHistoryPos >= 0)
            {
                // GoToPos runs before the removal, so the traveler is restored to the state at the
                // marker, not to the popped slice.
                GoToPos();
                int pos = mHistoryList.Count - 1;
                theTraveler = mHistoryList[pos].Traveler;
                mHistoryList.RemoveAt(pos);
                // The marker is set to the removed index, which now equals Count, or to -1 once the
                // list is empty. GoToPos ignores that value, and a following AddSlice finds no
                // forward slices to chop and simply appends.
                mHistoryPos = mHistoryList.Count > 0 ? pos : -1;
            }

            // Null when the marker was -1, for example right after Purge.
            return theTraveler;
        }

        /// <summary>
        /// Purges the entire history.  Note that this function is not transaction-capable.
        /// </summary>
        public void Purge()
        {
            mHistoryList.Clear();
            mHistoryPos = -1;
        }

        public int Count { get { return mHistoryList.Count; } }

        public int Position { get { return mHistoryPos; } }

        public HistoryDescriber[] History
        {
            get
            {
                // Callers get a copy of the array, so they cannot reorder or remove slices. The
                // slice objects themselves are shared, so changing a Description changes the
                // history.
                SliceOfHistory[] historyCopy = new SliceOfHistory[mHistoryList.Count];
                mHistoryList.CopyTo(historyCopy);

                return historyCopy;
            }
        }

        // Base methods to maneuver through time.
        public void Previous()
        {
            // Nothing wraps around: at index 0 or on an empty history this does nothing.
            if (mHistoryPos > 0)
            {
                mHistoryPos--;
                GoToPos();
            }
        }

        public void Next()
        {
            // At the newest slice this does nothing.
            if (mHistoryPos < mHistoryList.Count - 1)
            {
                mHistoryPos++;
                GoToPos();
            }
        }

        public void SelectPos(int pos)
        {
            // Out-of-range positions are silently ignored, and both the marker and the traveler
            // stay unchanged.
            if (pos >= 0 && pos < mHistoryList.Count)
            {
                mHistoryPos = pos;
                GoToPos();
            }
        }

        // Returns to the position referred to by the position marker.
        protected void GoToPos()
        {
            // The range check lets this run safely after removals that leave the marker at -1 or
            // past the end.
            if (mHistoryPos >= 0 && mHistoryPos < mHistoryList.Count)
                mHistoryList[mHistoryPos].Traveler.HistoricalState = mHistoryList[mHistoryPos].HistoricalState;
        }
    }
}
