/*
 * Keeps the current user's profile, two display preferences and the search state in memory. These
 * are backed by a UserData store that is loaded in the constructor and written through on every
 * property set. NewSearch archives the previous search into the saved list through
 * AddSearchToSaved before replacing it. Saved searches are named with a running number that
 * GetNextSavedSearchID derives once from the stored list and then increments in memory. Reads of
 * the profile and preferences return the cached fields, not values from UserData.
 */
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.DataAccess.Data;
using System;
using System.Collections;
using LORVIRA.Wiser.Logic.Util;

namespace LORVIRA.Wiser.Logic
{
	/// <summary>
	/// Manages the retrieval and security for users.
	/// </summary>
	public class WiserUser
    {
		/// <summary>
		/// Constructor
		/// </summary>
		public WiserUser() : this(null)
		{
		}

		/// <summary>
		/// Constructor initializes the profile type for the current user.
		/// </summary>
		/// <param name="userDataPath">the path to the user data directory</param>
		public WiserUser(string userDataPath) 	
		{
				// Any DataAccessException while loading becomes LogicDataException. The
				// parameterless constructor passes null as the path.
				try
				{
					userData = new UserData(userDataPath);
					currentProfile = userData.GetUserType(); // This will have to be updated if we add more profile types.
					currentDisplayAllSearchValSelections = userData.GetAllSearchValSelectPreference();
					currentConfirmGroupedSubstanceRemovals= userData.GetConfirmSubstanceRemovalPreference();
                }
				catch (DataAccessException e)
				{
					throw new LogicDataException("Error loading user preferences", e);
				}
            }

			/// <summary>
			/// Gets or sets the current saved search; setting it starts a new search from it.
			/// </summary>
			public LORVIRA.Wiser.DataAccess.Data.SavedSearch CurrentSavedSearch
			{
				// Setting starts a new search from the value without archiving the old one.
				// Getting reads currentSearch directly, so a search must already exist from
				// NewSearch or CurrentSearch.
				set{NewSearch(value);}
                
				get{return currentSearch.CurrentSavedSearch;}
			}

			/// <summary>
			/// Starts a new search and returns the current search object.  Saves old search
			/// if it has found any hits
			/// </summary>
			/// <returns>current search object</returns>
			public Search NewSearch()
			{
				// Save old search if hits occurred and get new: you always want a new search after leaving NewSearch.aspx 
				if ( currentSearch == null || currentSearch.ResultSetSize < Search.NumSubstances() ) 
				{
					AddSearchToSaved(currentSearch);
					currentSearch = new Search();
				}
				return currentSearch;
			}

            /// <summary>
            /// Starts a new search and returns the current search object. Initializes the new
            /// search with the saved search parameter passed in.  Does not save the current
            /// search, you must explicity save the current search first if you want to before
            /// calling this method.  This method is called from the SearchHistory page when a 
            /// saved search has been recalled.  The values from this saved search will populate
            /// the new search.
            /// </summary>
            /// <param name="savedSearch">saved search to start from</param>
            /// <returns>current search object</returns>
            public Search NewSearch(SavedSearch savedSearch)
        {
				// Replaces the current search outright; the old one is not archived.
				currentSearch = new Search(savedSearch);
				return currentSearch;
            }
           
            /// <summary>
			/// Adds a search to the current saved search
			/// </summary>
			/// <param name="search"></param>
			public void AddSearchToSaved(Search search)
			{
				if ( search == null ) 
					return;

				DateTime currentTime = DateTime.Now;
				LORVIRA.Wiser.DataAccess.Data.SavedSearch saved = search.CreateSavedSearch();

				int nextID = GetNextSavedSearchID(); // Is next available id in case run more than one search per minute.  Unlike Java, does not have ms
				// The number must stay the second word, because GetNextSavedSearchID parses it
				// back, e.g. "Saved 4 - " followed by the short date and time.
				saved.Name = "Saved " + nextID + " - " + currentTime.ToString("g");

				userData.AddSearch(saved); // will add to search list, and save searches to file
			}

			/// <summary>
			/// Gets the next available saved search id.
			/// </summary>
			/// <returns>the next available saved search id.</returns>
			private int GetNextSavedSearchID()
			{
				// A value of -1 means the counter has not been derived yet; after the first call
				// it only increments in memory.
				if ( savedSearchNum != -1 ) 
				{
					savedSearchNum++;
					return savedSearchNum;
				} 

				ArrayList searches = Searches;

				if (searches.Count == 0) // empty so this is first saved search
				{
					savedSearchNum = 1;
					return savedSearchNum;
				}

				// The next id is one more than the number in the first saved entry's name. For
				// example, "Saved 7 - ..." splits into "Saved", "7", "-" and so on, which gives 8.
				string strTemp = ((SavedSearch)searches[0]).Name;
				string[] mySplit = strTemp.Split(' ');

				if (mySplit.Length < 3) 
				{
					throw new LogicDataException("Could not split " + strTemp);
				}
				try
				{
					// When the second word is not a number the third word is parsed instead; if
					// that also fails, the FormatException propagates unwrapped.
					savedSearchNum = int.Parse(mySplit[1]); // default
			   	} 
				catch // not legacy ID before Build 1.2
				{
					savedSearchNum = int.Parse(mySplit[2]); // default
				}

				savedSearchNum++;
				return savedSearchNum;
			}

			/// <summary>
			/// Gets the current search object.  If there isn't a current search, a new search
			/// is created and returned.
			/// </summary>
			/// <returns>the current search</returns>
			public Search CurrentSearch
			{
				get
				{
					if ( currentSearch == null )
						currentSearch = new Search();

					return currentSearch;
				}
			}

			/// <summary>
			/// Gets all of the searches for the current user.
			/// </summary>
			/// <returns>the searches for a specific user.</returns>
			public ArrayList Searches
			{
				// Read from UserData on every access; this value is not cached.
				get{return userData.GetAllSearches();}
			}

			/// <summary>
			/// Sets the current profile type.
			/// </summary>
			public Profile Profile
			{
				set
				{
					// The store is written first, so if the write throws, the cached profile stays
					// unchanged; the preference setters below follow the same order.
					userData.SetUserType(value.User);
					currentProfile = value;
				}

				get{return currentProfile;}
			}

			/// <summary>
			/// Sets the preference to the boolean.
			/// </summary>
			public bool DisplayAllSearchValSelections
			{
				set
				{
					userData.SetAllSearchValSelectPreference(value);
					currentDisplayAllSearchValSelections = value;
				}

				get{ return currentDisplayAllSearchValSelections; }
			}

			/// <summary>
			/// Sets the preference to the boolean.
			/// </summary>
			public bool ConfirmGroupedSubstanceRemovals
			{
				set
				{
					userData.SetConfirmSubstanceRemovalPreference(value);
					currentConfirmGroupedSubstanceRemovals = value;
				}

				get{ return currentConfirmGroupedSubstanceRemovals; }
			}
		
			private UserData userData;
			private Search currentSearch;
			private Profile currentProfile;
			private bool currentDisplayAllSearchValSelections;
			private bool currentConfirmGroupedSubstanceRemovals;
			private int savedSearchNum = -1; // Used to set saved search num incrementally
        }
}
