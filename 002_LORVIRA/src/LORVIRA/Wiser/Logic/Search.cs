/*
 * Filters a shared in-memory list of searchable substances by selected search values, each
 * belonging to a property, symptom, NFPA or substance-category subject. A static constructor loads
 * every substance with its search values, plus the subjects for each type, once. Each Search
 * clones that list into resultSet and narrows it for every value added, so the selected values
 * combine as an AND. Removing a value or changing IncludeUnknowns rebuilds from the full list
 * through ReSearch. The result, grouping and count methods all read resultSet, hidden-ID lists
 * only mark items as not shown, and each selection or visibility change refreshes the
 * CurrentSavedSearch snapshot.
 */
using System;
using System.Collections;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.DAO;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.Logic.Util;

namespace LORVIRA.Wiser.Logic
{
	public class Search
	{
		/// <summary>
		/// SearchValueID given to the Unknown group in grouped results. It is also the ID stored in
		/// hiddenSearchValues when that group is hidden.
		/// </summary>
		private const int UNKNOWN_SEARCH_VALUE_ID = -1;
        
		// the singleton instances to search subject within a search type
		private static ArrayList propertySearchSubjects = null;
		private static ArrayList symptomSearchSubjects = null;
		private static ArrayList nfpaSearchSubjects = null;
		private static ArrayList subcatSearchSubjects = null;
	 
		private static int numSubstances = -1;

		/// <summary>
		/// Master list of all searchable substances with their search values attached. Each Search
		/// clones the list, but the Substance objects are shared, so ShowInResults and Prefix set
		/// by one Search are seen through every other.
		/// </summary>
		private static ArrayList savedSubstances;

		private SearchValueDAO searchValueDAO = new SearchValueDAO();
		private SubstanceDAO substanceDAO = new SubstanceDAO();
		private SearchSubjectDAO searchSubjectDAO = new SearchSubjectDAO();

		private ArrayList propertySearchValues = new ArrayList();
		private ArrayList symptomSearchValues = new ArrayList();
		private ArrayList nfpaSearchValues = new ArrayList();
		private ArrayList subcatSearchValues = new ArrayList();

		/// <summary>
		/// IDs of hidden groups, which are search value IDs plus -1 for Unknown. GetGroupedResults
		/// returns these groups with ShowInResults set to false.
		/// </summary>
		private ArrayList hiddenSearchValues = new ArrayList();
		/// <summary>
		/// IDs of substances the user hid. They stay in resultSet and are only flagged not to show.
		/// </summary>
		private ArrayList hiddenSubstances = new ArrayList();
	
		private ArrayList resultSet;

		private SubstanceSortOrder currentSortBy;
		
		private SearchDAO searchDAO;

		private int resultSetSize;
		/// <summary>
		/// resultsSet stays false until a value is added or removed or GetResults first runs.
		/// updateResults marks that resultSet has changed since GetResults last prepared it.
		/// </summary>
		private bool resultsSet;

		private bool includeUnknowns = true;
		private bool updateResults = true;

		private SavedSearch currentSavedSearch;

		/// <summary>
		/// Default ctor, runs an unrestricted search
		/// </summary>
		public Search() 
		{
			init();
            currentSavedSearch = CreateSavedSearch();
		}		 

		/// <summary>
		/// Hidden IDs are applied before init, so init already flags those substances. Saved values
		/// are stored as strings, and Int32.Parse throws on any that is not a number. Each value is
		/// then added in turn, narrowing the results just as a manual selection would.
		/// </summary>
		public Search(SavedSearch savedSearch) 
		{
			if (savedSearch.HiddenSubstanceIDs != null) 
			{
				HiddenSubstanceIDs = savedSearch.HiddenSubstanceIDs;
			}

			init();
			ArrayList searchValues = savedSearch.SavedSearchValues;
            			
			if (searchValues.Count > 0) 
			{
				int searchValueID;
				foreach(string searchValueIDString in searchValues) 
				{
					searchValueID = Int32.Parse(searchValueIDString);
					AddSearchValue(searchValueID);
				}
			}

            currentSavedSearch = CreateSavedSearch();
		} 

		static Search()
		{
			
			try
			{
				// A DataAccessException here becomes a SearchException, which surfaces as a
				// TypeInitializationException on the first use of Search.
				SubstanceDAO dao = new SubstanceDAO();
				numSubstances = dao.GetNumSearchableSubstances();
				savedSubstances = dao.FindAllSearchable();
			
				// Maps each SubstanceID to its Substance, so index rows can be attached without
				// scanning the list. A duplicate ID makes Hashtable.Add throw.
				Hashtable allSubs = new Hashtable();
				foreach(Substance s in savedSubstances) 
				{
					allSubs.Add(s.SubstanceID, s);
				}

				ArrayList sivs = new SearchValueDAO().GetAllSearchIndexValues();
				foreach(SearchIndex svs in sivs) 
				{
					// Index rows whose search value ID is zero or less are skipped.
					if(svs.SearchValueID > 0) 
					{
						((Substance)allSubs[svs.SubstanceID]).AddSearchValue(svs.SearchValueID);
					}
				}

				SearchSubjectDAO searchSubjectDAO = new SearchSubjectDAO();
				propertySearchSubjects = searchSubjectDAO.GetSearchSubjectsByType(SearchType.PROPERTY);
				symptomSearchSubjects = searchSubjectDAO.GetSearchSubjectsByType(SearchType.SYMPTOM);
				nfpaSearchSubjects = searchSubjectDAO.GetSearchSubjectsByType(SearchType.NFPA);
				subcatSearchSubjects = searchSubjectDAO.GetSearchSubjectsByType(SearchType.SUBSTANCE_CATEGORY);
			}
			catch(DataAccessException e)
			{
				throw new SearchException("Search init", e);
			}
		}

		private void init()
		{
			searchDAO = new SearchDAO();

			// ArrayList.Clone is shallow. Removing items from resultSet leaves the master list
			// intact, while the Substance objects themselves stay shared.
			resultSet = (ArrayList)savedSubstances.Clone();

			foreach(Substance s in resultSet) 
			{
				// Visibility is reset from hiddenSubstances, so a shared object hidden in an
				// earlier state is shown again unless its ID is still listed.
				if(hiddenSubstances.Contains(s.SubstanceID))
				{
					s.ShowInResults = false;
				}
				else 
				{
					s.ShowInResults = true;
				}
			}
			
			resultSetSize = numSubstances;
		}

		public bool IncludeUnknowns
		{
			set
			{
				// A change rebuilds the whole result set, because every earlier narrowing either
				// kept or dropped the unknown substances.
				includeUnknowns = value;
				ReSearch();
			}
			get
			{
				return includeUnknowns;
			}
		}

		public int ResultSetSize
		{
			get
			{
				int x = 0;

				foreach(Substance s in resultSet)
				{
					if(s.ShowInResults)
						x++;
				}

				return x;
			}
		}

		/// <summary>
		/// Returns and replaces the list itself, not a copy, so later hides and shows also change
		/// the caller's list.
		/// </summary>
		public ArrayList HiddenSubstanceIDs 
		{
			get 
			{
				return hiddenSubstances;
			}

			set 
			{
				hiddenSubstances = value;
			}
		}

		public void AddSearchValue(int searchValueID) 
		{
			try 
			{
				SearchValue searchValue = searchValueDAO.GetSearchValueByID(searchValueID);
				SearchQueryCount sqc = new SearchQueryCount(searchValue);
				AddSearchValue(sqc);
			} 
			catch(DataAccessException e) 
			{
				throw new SearchException("Search ctor",e);
			}
		}

		public void AddSearchValue(SearchValue sqc)
		{
			ArrayList values;
			
			// The bucket is chosen by the type of the value's subject. A subject missing from the
			// static lists makes this call throw SearchException.
			SearchType st = GetSearchTypeBySearchValue(sqc);

			switch(st) 
			{
				case SearchType.PROPERTY:
					values = propertySearchValues;
					break;
				case SearchType.SYMPTOM:
					values = symptomSearchValues;
					break;
				case SearchType.NFPA:
					values = nfpaSearchValues;
					break;
				case SearchType.SUBSTANCE_CATEGORY:
					values = subcatSearchValues;
					break;
				default:
					throw new SearchException("Attempt to add search value of unknown type=" + st);
			}
			
			// Contains uses the value's equality, so adding a value that is already selected
			// changes nothing. Otherwise the results are narrowed before the value is recorded.
			if (!values.Contains(sqc))
			{
				UpdateSearchWithValue(sqc);
				values.Add(sqc);
                currentSavedSearch = CreateSavedSearch();
			}
		}

		/// <summary>
		/// Narrows resultSet to substances that hold this value, and while includeUnknowns is true
		/// it also keeps substances with no value at all for the value's subject. Example: with
		/// results {A,B,C}, only A holding the value and C having nothing for the subject, B is
		/// removed and {A,C} remain.
		/// </summary>
		private void UpdateSearchWithValue(SearchValue sqc)
		{
			updateResults = true;
			resultsSet = true;

			try 
			{
				ArrayList unknowns = null;
			
				if (includeUnknowns) 
				{
					// get all substances with no value for this subject
					unknowns = searchDAO.GetSubstancesWithoutSubject(sqc.SearchSubjectID);
				}

				// remove all substances without this search value from search results
				ArrayList rmList = new ArrayList();
				// Removals are collected first and applied in a second loop, because changing an
				// ArrayList during foreach throws.
				foreach(Substance s in resultSet) 
				{
					if (!(s.HasSearchValue(sqc.SearchValueID))) 
					{
						// When includeUnknowns is false, unknowns stays null, and the
						// short-circuit && keeps it from being read.
						if (!(includeUnknowns && unknowns.Contains(s.SubstanceID))) 
						{
							rmList.Add(s);
						}
					}
				}

				foreach(Substance s in rmList) 
				{
					resultSet.Remove(s);
				}

				resultSetSize = resultSet.Count;
			} 
			catch(DataAccessException e) 
			{
				throw new SearchException("Search.UpdateSearchWithValue",e);
			}
		}

		public ArrayList GetSelectedPropertySearchValues()
		{
			return propertySearchValues;
		}

		public ArrayList GetSelectedSymptomSearchValues()
		{
			return symptomSearchValues;
		}

		public ArrayList GetSelectedNfpaSearchValues()
		{
			return nfpaSearchValues;
		}

		public ArrayList GetSelectedSubstanceCategorySearchValues()
		{
			return subcatSearchValues;
		}

		/// <summary>
		/// Narrowing cannot be undone one value at a time. So the value is dropped from whichever
		/// list holds it (Remove does nothing on the other lists) and the search is rebuilt.
		/// </summary>
		public void RemoveSearchValue(SearchValue searchValue)
		{
			resultsSet = true;
			updateResults = true;

			propertySearchValues.Remove(searchValue);
			symptomSearchValues.Remove(searchValue);
			nfpaSearchValues.Remove(searchValue);
			subcatSearchValues.Remove(searchValue);
			
			// remove all associated searches since this search value was removed
			ReSearch();

            currentSavedSearch = CreateSavedSearch();
		}

		/// <summary>
		/// Restarts from the full list and reapplies every remaining value. With no values left,
		/// the result is the whole searchable set.
		/// </summary>
		private void ReSearch()
		{
			init();
			if (propertySearchValues.Count == 0 
				&& symptomSearchValues.Count == 0 
				&& nfpaSearchValues.Count == 0
				&& subcatSearchValues.Count == 0) 
			{
				resultSetSize = numSubstances;
				updateResults = true;
				return;
			}

			foreach(SearchValue sqc in propertySearchValues) 
			{
				UpdateSearchWithValue(sqc);
			}

			foreach(SearchValue sqc in symptomSearchValues) 
			{
				UpdateSearchWithValue(sqc);
			}

			foreach(SearchValue sqc in nfpaSearchValues) 
			{
				UpdateSearchWithValue(sqc);
			}

			foreach(SearchValue sqc in subcatSearchValues) 
			{
				UpdateSearchWithValue(sqc);
			}
		}

		public ArrayList ResultIDs
		{
			get 
			{
				ArrayList subIDs = new ArrayList();
				foreach(Substance s in resultSet) 
				{
					subIDs.Add(s.SubstanceID);
				}
				return subIDs;
			}
		}

		public ArrayList GetResults()
		{
			return GetResults(SubstanceSortOrder.Name);
		}
    
		/// <summary>
		/// There are three cases. While resultsSet is false, the list is flagged, prefixed and
		/// sorted. When nothing changed and the order is the same, the cached list is returned as
		/// it is. Otherwise the list is re-flagged and re-sorted if resultSet changed, or only
		/// re-prefixed and re-sorted if just the order differs.
		/// </summary>
		public ArrayList GetResults(SubstanceSortOrder sortBy)
		{
			if (!resultsSet) 
			{
				resultsSet = true;
				updateResults = false;

				currentSortBy = sortBy;

				foreach(Substance s in resultSet) 
				{
					if(hiddenSubstances.Contains(s.SubstanceID)) 
					{
						s.ShowInResults = false;
					}
					else 
					{
						s.ShowInResults = true;
					}

					s.Prefix = "";
				}

				resultSet = SortSubstances(SetSubstancePrefix(resultSet));

				return resultSet;
			}

			if (!updateResults && sortBy == currentSortBy)
			{
				return resultSet;
			}

			currentSortBy = sortBy;

			if (updateResults)
			{
				foreach(Substance s in resultSet) 
				{
					if(hiddenSubstances.Contains(s.SubstanceID)) 
					{
						s.ShowInResults = false;
					}
					else 
					{
						s.ShowInResults = true;
					}

					s.Prefix = "";
				}

				resultSet = SortSubstances(SetSubstancePrefix(resultSet));
			}
			else
			{
				resultSet = SortSubstances(SetSubstancePrefix(resultSet));
				updateResults = false;
			}

			return resultSet;
		}

		/// <summary>
		/// Sets each Prefix to the key that PrefixComparer sorts on. That key is empty for Name,
		/// the CAS number for CAS_RN, and for other orders an identifier fetched from the database
		/// for the current IDs.
		/// </summary>
		private ArrayList SetSubstancePrefix(ArrayList subs)
		{
			try
			{
				if (currentSortBy == SubstanceSortOrder.Name)
				{
                    foreach (Substance sub in subs)
					{
						sub.Prefix = "";
					}
				}
				else if (currentSortBy == SubstanceSortOrder.CAS_RN)
				{
					foreach (Substance sub in subs)
					{
						sub.Prefix = sub.CASNumber;
					}					
				}
				else
				{
					ArrayList ids = new ArrayList();
					foreach(Substance s in subs) 
					{
						ids.Add(s.SubstanceID);
					}

					ArrayList pairs = substanceDAO.GetIdentifiersByIDs(ids, currentSortBy);

					// Substances with no identifier keep a placeholder, "XX XXX XX" for STCC and
					// "XXXX" otherwise, so they still sort by prefix and then by name.
					foreach(Substance sub in subs) 
					{
						if (currentSortBy == SubstanceSortOrder.STCC)
						{
							sub.Prefix = "XX XXX XX";
						}
						else 
						{
							sub.Prefix = "XXXX";
						}

						// Scans all pairs for each substance, and the first pair with a matching
						// ID wins.
						foreach(SubstanceDAO.IDIdentPair pair in pairs) 
						{
							if (pair.SubstanceID == sub.SubstanceID) 
							{
								sub.Prefix = pair.Identifier;
								break;
							}
						}
					}
				}
			}
			catch(DataAccessException e)
			{
				throw new SearchException("Search.SetSubstancePrefix",e);
			}

			return subs;
		}

		/// <summary>
		/// Sorts in place and returns the same list. An order other than the four listed leaves the
		/// list unsorted.
		/// </summary>
		private ArrayList SortSubstances(ArrayList subs) 
		{
			switch(currentSortBy) 
			{
				case SubstanceSortOrder.CAS_RN:
				case SubstanceSortOrder.STCC:
				case SubstanceSortOrder.UN_NA:
                
					subs.Sort(new PrefixComparer());
					break;
				case SubstanceSortOrder.Name:
					subs.Sort(new NameComparer());
					break;
			}

			return subs;
		}

		private class NameComparer : IComparer
		{
			public int Compare(object x, object y) 
			{
				Substance subX = (Substance)x;
				Substance subY = (Substance)y;

				return subX.Name.CompareTo(subY.Name);
			}
		}

		private class PrefixComparer : IComparer
		{
			public int Compare(object x, object y) 
			{
				Substance subX = (Substance)x;
				Substance subY = (Substance)y;

				// if prefixes are same (they should be, this convenience 
				// method is only called when we are comp UN/NA, CAS, or STCC 
				// as opposed to Name)
				int val = subX.Prefix.CompareTo(subY.Prefix);
				
				// Equal prefixes, such as two placeholders, fall back to name order.
				if(val == 0) 
				{		
					val = subX.Name.CompareTo(subY.Name);
				}
				
				return val;
			}
		}

		/// <summary>
		/// Intelligence here to bind search value and SearchType of the 
		/// subject that the search value is associated with knowing that search 
		/// subject/search value is/are the only thing(s) being passed between 
		/// wizard tabs.
		/// </summary>
		/// <param name="sv">The search value themselves</param>
		/// <returns>The search type of the search value passed in</returns>
		private SearchType GetSearchTypeBySearchValue(SearchValue sv)
		{
			// Subjects are checked in the order property, symptom, NFPA, category. The type
			// returned is the one stored on the matching subject.
			int ss = sv.SearchSubjectID;

			foreach(SearchSubject s in propertySearchSubjects)
			{
				if (ss == s.SearchSubjectID)
				{
					return s.Type;
				}
			}

			foreach(SearchSubject s in symptomSearchSubjects)
			{
				if (ss == s.SearchSubjectID)
				{
					return s.Type;
				}
			}

			foreach (SearchSubject s in nfpaSearchSubjects)
			{
				if (ss == s.SearchSubjectID)
				{
					return s.Type;
				}
			}

			foreach (SearchSubject s in subcatSearchSubjects)
			{
				if (ss == s.SearchSubjectID)
				{
					return s.Type;
				}
			}

			throw new SearchException("Unable to find search type for search value "
				+ sv.SearchValueName);
		}


		/// <summary>
		/// Builds one group per search value of the subject, in the order the DAO returns the
		/// values, each holding the result substances with that value, so a substance can appear in
		/// several groups. An Unknown group with ID -1 always comes last, even when it is empty.
		/// Hidden substances stay in their groups with ShowInResults set to false.
		/// </summary>
		public ArrayList GetGroupedResults(SearchSubject subjectGroupBy,
			SubstanceSortOrder sortBy)
		{
			try 
			{
				foreach(Substance s in resultSet) 
				{
					if(hiddenSubstances.Contains(s.SubstanceID)) 
					{
						s.ShowInResults = false;
					}
					else 
					{
						s.ShowInResults = true;
					}

					s.Prefix = "";
				}
			
				// use a single ArrayList of groups instead of a sorted 
				// Hashtable when the group is a group of all substances with 
				// an UNKNOWN (-1) searchValue and there are no substances with 
				// an UNKNOWN searchValue
				ArrayList result = new ArrayList();

				// Prefixes are always recomputed, since the loop above has just blanked them.
				currentSortBy = sortBy;
				resultSet = SetSubstancePrefix(resultSet);

				ArrayList searchValuesForSubject = 
					searchValueDAO.GetSearchValuesForSubject(subjectGroupBy);

				foreach(SearchValue sv in searchValuesForSubject)
				{
					int searchValueID = sv.SearchValueID;

					// locate all substances where the following holds true:
					// SubstanceValue.SearchValueID = sv.SearchValueID
					SubstanceGroup group = new SubstanceGroup();
					group.SearchValueID = searchValueID;
					group.ShowInResults = true;
					group.Name = sv.SearchValueName;

					if(hiddenSearchValues.Contains(searchValueID))
						group.ShowInResults = false;

					foreach(Substance sub in resultSet) 
					{
						if (sub.HasSearchValue(sv.SearchValueID))
						{
							group.Substances.Add(sub);
						}
					}

					if(group.Substances.Count > 0) 
						group.Substances = SortSubstances(group.Substances);
					else
						group.Substances = new ArrayList();

					result.Add(group);
				}
			
				// add the "Unknown" group, assign id = -1 to it
				SubstanceGroup unknownGroup = new SubstanceGroup();
				unknownGroup.Name = "Unknown";
				unknownGroup.SearchValueID = UNKNOWN_SEARCH_VALUE_ID;

				if(hiddenSearchValues.Contains(UNKNOWN_SEARCH_VALUE_ID))
					unknownGroup.ShowInResults = false;

				ArrayList unknownSubstances = null;
			
				// Without includeUnknowns the Unknown group stays empty, and unknownSubstances
				// stays null behind the short-circuit test.
				if (includeUnknowns)
				{
					unknownSubstances = 
						searchDAO.GetSubstancesWithoutSubject(
						subjectGroupBy.SearchSubjectID);
				}

				foreach(Substance sub in resultSet) 
				{
					if (includeUnknowns 
						&& unknownSubstances.Contains(sub.SubstanceID))
					{
						unknownGroup.Substances.Add(sub);
					}
				}
			
				if(unknownGroup.Substances.Count > 0) 
					unknownGroup.Substances = SortSubstances(unknownGroup.Substances);
				else
					unknownGroup.Substances = new ArrayList();

				result.Add(unknownGroup);
			
				return result;
			} 
			catch(DataAccessException e) 
			{
				throw new SearchException("Search.GetGroupedResults",e);
			}

		}

		/// <summary>
		/// Hidden group IDs are kept without duplicates. Showing an ID that is not listed does
		/// nothing.
		/// </summary>
		public void SetSearchValueVisible(SubstanceGroup sg, bool visible)
		{
			sg.ShowInResults = visible;
			int svid = sg.SearchValueID;
			if (visible)
			{
				hiddenSearchValues.Remove(svid);
			}
			else if (!hiddenSearchValues.Contains(svid))
			{
				hiddenSearchValues.Add(svid);
			}
			

			currentSavedSearch = CreateSavedSearch();
		}

		public void SetSubstanceVisible(Substance substance, bool visible)
		{
			int subID = substance.SubstanceID;
			substance.ShowInResults = visible;

			// IndexOf uses equality, so the flag is also set on the entry in resultSet that equals
			// the passed substance, if there is one.
			int index = resultSet.IndexOf(substance);
			
			if (index >= 0) 
			{
				Substance s = (Substance)resultSet[index];
				if (s != null) 
				{
					s.ShowInResults = visible;
				}
			}

			if (!visible)
			{
				if (!hiddenSubstances.Contains(subID))
				{
					hiddenSubstances.Add(subID);
				}
			}
			else
			{
				hiddenSubstances.Remove(subID);
			}
            currentSavedSearch = CreateSavedSearch();
		}

		/// <summary>
		/// Returns one subject per value in the same order, with one database lookup for each.
		/// Every item must be a SearchQueryCount, or the cast throws.
		/// </summary>
		public ArrayList GetSearchValueSubjects(ArrayList searchValues)
		{
			try 
			{
				ArrayList subjects = new ArrayList();
				SearchSubjectDAO ssDAO = new SearchSubjectDAO();
				foreach(SearchQueryCount sqc in searchValues) 
				{
					subjects.Add(ssDAO.Find(sqc.SearchSubjectID));
				}
				return subjects;
			} 
			catch(DataAccessException e) 
			{
				throw new SearchException("Search.GetSearchValueSubjects",e);
			}
		}

		/// <summary>
		/// For each value of the subject, counts the visible result substances that hold it. While
		/// includeUnknowns is true, every visible substance with no value for the subject is added
		/// to each count. Example: if 3 visible substances hold a value and 2 have none for the
		/// subject, that value's Count is 5. Values with a count of 0 are still returned.
		/// </summary>
		public ArrayList GetSearchValuesForSubject(SearchSubject selectedSubject)
		{
			try 
			{
				ArrayList searchValues = searchValueDAO.GetSearchValuesForSubject(selectedSubject);
				ArrayList result = new ArrayList();

				int unknowns = 0;

				ArrayList substancesWithoutSubject = null;

				if (includeUnknowns) 
				{
					substancesWithoutSubject = searchDAO.GetSubstancesWithoutSubject(selectedSubject.SearchSubjectID);
				}

				// check to see how many items in the result set
				// aren't in substancesWithoutSubject
				// NOTE: this is assuming substancesWithoutValue is > 0 &&
				// includeUnknowns is true

				foreach(Substance s in resultSet)
				{
					if(!hiddenSubstances.Contains(s.SubstanceID))
					{
						if(includeUnknowns)
						{
							if(substancesWithoutSubject.Contains(s.SubstanceID))
							{
								unknowns++;
							}
						}
					}
				}

				foreach(SearchValue sv in searchValues) 
				{
					SearchQueryCount sqc = new SearchQueryCount(sv);

					foreach(Substance s in resultSet) 
					{
						// check to see if the substance is hidden for the results count
						if(!hiddenSubstances.Contains(s.SubstanceID))
						{
							if(s.HasSearchValue(sqc.SearchValueID))
							{
								sqc.Count += 1;
							}
						}
					}

					sqc.Count += unknowns;
					
					// we add all since we'll want the used set to check them later regardless of count
					result.Add(sqc);
				}

				return result;
			} 
			catch(DataAccessException e) 
			{
				throw new SearchException("Search.GetSearchValuesForSubject",e);
			}
		}

		/// <summary>
		/// Takes a snapshot of the selected values, the current result IDs, the hidden substance
		/// IDs (the same list, not a copy) and the visible count. It is rebuilt after each value or
		/// visibility change, so CurrentSavedSearch follows the search.
		/// </summary>
		public SavedSearch CreateSavedSearch() 
		{
			SavedSearch savedSearch = new SavedSearch();
			savedSearch.AddSearchValues(GetSelectedPropertySearchValues());
			savedSearch.AddSearchValues(GetSelectedSymptomSearchValues());
			savedSearch.AddSearchValues(GetSelectedNfpaSearchValues());
			savedSearch.AddSearchValues(GetSelectedSubstanceCategorySearchValues());
			savedSearch.ResultIDs = ResultIDs;
			savedSearch.HiddenSubstanceIDs = HiddenSubstanceIDs;
			savedSearch.ResultSize = ResultSetSize;

			return savedSearch;
		}

        /// <summary>
        /// Retrieves the current saved search.
        /// </summary>
		public SavedSearch CurrentSavedSearch
		{
			get 
			{
                return currentSavedSearch;
			}
		}

		public static int NumSubstances()
		{
			return numSubstances;
		}

		/// <summary>
		/// The static subject lists are shared by every Search and are returned without copying.
		/// </summary>
		public static ArrayList GetPropertySearchSubjects()
		{
			return propertySearchSubjects;
		}

		public static ArrayList GetSymptomsSearchSubjects()
		{
			return symptomSearchSubjects;
		}

		public static ArrayList GetNfpaSearchSubjects()
		{
			return nfpaSearchSubjects;
		}

		public static ArrayList GetSubstanceCategorySearchSubjects()
		{
			return subcatSearchSubjects;
		}
	}
}
