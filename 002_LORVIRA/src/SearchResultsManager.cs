/*
 * Keeps the state of a substance search: the set of substances still matching the chosen search
 * values, which substances and result groups the user has hidden, and whether substances with no
 * data for a subject count as matches. A static constructor loads every searchable substance, its
 * search-value links and the search subjects once, shared by all instances. Adding a value narrows
 * the result set in place; removing a value or toggling unknowns rebuilds it from the full list
 * and reapplies every remaining value. After each change a snapshot of the search is stored and,
 * unless suppressed, SearchUpdated is raised.
 */
using System;
using System.Collections;
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// This was the WISER 4.1 model object which managed search against the PRI.  This is only still used in
/// the WISER 4.1 warning line and for saved searches.
/// </summary>
public class SearchResultsManager
{
	// ID used for 'Unknown' search value within searches
	private const int UNKNOWN_SEARCH_VALUE_ID = -1;

	/// <summary>
	/// Search subjects of each type, loaded once by the static constructor and shared by every
	/// instance; GetSearchSubjectType looks values up in these lists.
	/// </summary>
	private static ArrayList propertySearchSubjects = null;
	private static ArrayList symptomSearchSubjects = null;
	private static ArrayList nfpaSearchSubjects = null;
	private static ArrayList subcatSearchSubjects = null;
	private static ArrayList ergImageSearchSubjects = null;

	/// <summary>
	/// Count reported by the repository, -1 until the static constructor has run; used as the
	/// result size whenever no search values are applied.
	/// </summary>
	private static int numSubstances = -1;
	/// <summary>
	/// Master list of searchable substances. PopulateFromScratch takes a shallow clone of it, so
	/// the Substance objects themselves, and their ShowInResults and Prefix settings, are shared by
	/// all instances.
	/// </summary>
	private static ArrayList savedSubstances = null;

	/// <summary>
	/// Substances still matching every applied search value, hidden ones included; hidden ones are
	/// only flagged through ShowInResults.
	/// </summary>
	private ArrayList resultSet;
	private SubstanceSortOrder currentSortBy;
	private SearchCountLoader searchDAO;
	private int resultSetSize;
	/// <summary>
	/// False until a value is applied or sorted results are first requested; GetSortedResults uses
	/// it to detect its first call.
	/// </summary>
	private bool resultsSet = false;
	/// <summary>
	/// True when the result set changed since the last sort, which tells GetSortedResults to reset
	/// flags and prefixes rather than return the cached list.
	/// </summary>
	private bool updateResults = true;
	private SearchValueDao searchValueDAO = new SearchValueDao();
	private SubstanceRepository substanceDAO = new SubstanceRepository();
	private SearchSubjectRepository searchSubjectDAO = new SearchSubjectRepository();
	private ArrayList propertySearchValues = new ArrayList();
	private ArrayList symptomSearchValues = new ArrayList();
	private ArrayList nfpaSearchValues = new ArrayList();
	private ArrayList subcatSearchValues = new ArrayList();
	private ArrayList ergImageSearchValues = new ArrayList();
	/// <summary>
	/// IDs of result groups hidden through HideGroup, including UNKNOWN_SEARCH_VALUE_ID for the
	/// Unknown group; read by GetGroupedResults.
	/// </summary>
	private ArrayList hiddenSearchValues = new ArrayList();
	/// <summary>
	/// Substance IDs the user has hidden; these stay in resultSet but get ShowInResults false.
	/// </summary>
	private ArrayList hiddenSubstances = new ArrayList();
	/// <summary>
	/// When true, a substance with no data for a value's subject passes that value's filter and is
	/// counted and grouped as Unknown.
	/// </summary>
	private bool includeUnknowns = true;
	/// <summary>
	/// Cleared while Reset and FromSavedSearch rebuild the search, so the intermediate
	/// AddSearchValue calls raise no events.
	/// </summary>
	private bool fireUpdateEvents = true;

	/// <summary>
	/// Snapshot refreshed after every change so GetCurrentSavedSearch returns the latest state
	/// without rebuilding it.
	/// </summary>
	private SearchResultState currentSavedSearch;


	/// <summary>
	/// Runs once before first use of the type. It loads the substances, builds an ID-to-substance
	/// table and attaches each search-index link with a positive value ID to its substance, then
	/// loads the subject lists by type. A ChartException is rethrown as LogicException, which the
	/// runtime surfaces as a TypeInitializationException.
	/// </summary>
	static SearchResultsManager()
	{
		try
		{
			SubstanceRepository dao = new SubstanceRepository();
			numSubstances = dao.CountSearchableSubstances();

			savedSubstances = dao.GetSearchableSubstances();

			Hashtable substanceTable = new Hashtable();
			foreach (Substance substance in savedSubstances)
			{
				// Hashtable.Add throws on a duplicate key, so each substance ID must appear once
				// in the searchable list.
				substanceTable.Add(substance.SubstanceID, substance);
			}
			
			ArrayList substanceSearch = new SearchValueDao().GetSearchIndexEntries();
			foreach (SubstanceSearchLink substanceSearchValue in substanceSearch)
			{
				// Links with a value ID of zero or less are skipped and are never attached to a
				// substance.
				if (substanceSearchValue.SearchValueId > 0)
				{
					((Substance)substanceTable[substanceSearchValue.SubstanceId]).AddSearchValue(substanceSearchValue.SearchValueId);
				}
			}

			SearchSubjectRepository subjectDao = new SearchSubjectRepository();
			propertySearchSubjects = subjectDao.FindByType(SearchSubjectType.PROPERTY);
			symptomSearchSubjects = subjectDao.FindByType(SearchSubjectType.SYMPTOM);
			nfpaSearchSubjects = subjectDao.FindByType(SearchSubjectType.NFPA);
			subcatSearchSubjects = subjectDao.FindByType(SearchSubjectType.SUBSTANCE_CATEGORY);
			ergImageSearchSubjects = subjectDao.FindByType(SearchSubjectType.ERG_IMAGE);
		}
		catch (ChartException e)
		{
			throw new LogicException("Search init", e);
		}
	}

	public SearchResultsManager()
	{
		Reset();
	}

	public SearchResultsManager(SearchResultState savedSearch)
	{
		FromSavedSearch(savedSearch);
		FireSearchUpdated(new SearchEventArgs(true));
	}

	/// <summary>
	/// Clears all selections and restores the full result set with events muted, stores that empty
	/// search as the current snapshot, then raises one update.
	/// </summary>
	public void Reset()
	{
		fireUpdateEvents = false;
		CreateObjects();
		PopulateFromScratch();
		// save cleared search
		currentSavedSearch = GetAsSavedSearch();
		fireUpdateEvents = true;
		// We do want to update results because there are saved hidden substances (but not search values).
		FireSearchUpdated(new SearchEventArgs(true));
	}

	/// <summary>
	/// Rebuilds this search from a saved state. The hidden IDs are set before PopulateFromScratch
	/// so that it flags them at once. Each saved value ID is then parsed with int.Parse, which
	/// throws on non-numeric text, and applied through GetSearchValue, narrowing the set one value
	/// at a time. Events stay muted until the end, and then one update is raised.
	/// </summary>
	public void FromSavedSearch(SearchResultState ss)
	{
		fireUpdateEvents = false;
		CreateObjects();
		if (ss.GetHiddenSubstanceIDs() != null)
		{
			SetHiddenSubstances(ss.GetHiddenSubstanceIDs());
		}
		PopulateFromScratch();
		ArrayList searches = ss.GetSavedSearchValues();
		if (searches.Count > 0)
		{
			foreach (string searchValueID in searches)
			{
				int svID = int.Parse(searchValueID);
				GetSearchValue(svID);
			}
		}
		// save cleared search
		currentSavedSearch = GetAsSavedSearch();
		fireUpdateEvents = true;
		FireSearchUpdated(new SearchEventArgs(true));
	}
	
	/// <summary>
	/// Empties the selections and hidden substances and puts the sort flags back to their
	/// first-call state; the lists are cleared in place, not replaced.
	/// </summary>
	private void CreateObjects()
	{
		propertySearchValues.Clear();
		symptomSearchValues.Clear();
		nfpaSearchValues.Clear();
		subcatSearchValues.Clear();
		ergImageSearchValues.Clear();
		hiddenSubstances.Clear();

		resultsSet = false;
		updateResults = true;
		currentSortBy = SubstanceSortOrder.Name;
	}

	/// <summary>
	/// Restores the result set to every searchable substance and sets ShowInResults from
	/// hiddenSubstances. A new SearchCountLoader is created on each call.
	/// </summary>
	private void PopulateFromScratch()
	{
		// Empty searches return everything
		searchDAO = new SearchCountLoader();
		resultSet = (ArrayList)savedSubstances.Clone();
		// keep hidden substances hidden
		foreach (Substance s in resultSet)
		{
			if (hiddenSubstances.Contains(s.SubstanceID))
			{
				s.ShowInResults = false;
			}
			else
			{
				s.ShowInResults = true;
			}
		}
		// resultSetSize takes the repository count here, while GetNumSearchResults counts visible
		// entries instead.
		resultSetSize = numSubstances;
	}

	public bool GetIncludeUnknowns()
	{
		return includeUnknowns;
	}

	/// <summary>
	/// Toggles the inclusion of substances with the property value 'Unknown' in the search result set.
	/// True indicates that substances should be included, whereas false denotes that substances with unknown
	/// property values should be removed from the search result set.
	/// </summary>
	/// <param name="includeUnknowns">flag to indicate the inclusion/exclusion of unknowns</param>
	public void SetIncludingUnknowns(bool includeUnknowns)
	{
		// Changing this affects which substances pass each filter, so the whole result set is
		// rebuilt with every applied value.
		this.includeUnknowns = includeUnknowns;
		UpdateSearchWithAllValues();
	}

	/// <summary>
	/// Counts only visible substances, so hidden ones are left out even though they remain in
	/// resultSet.
	/// </summary>
	public int GetNumSearchResults()
	{
		int count = 0;
		foreach (Substance substance in resultSet)
		{
			if (substance.ShowInResults)
			{
				count++;
			}
		}
		return count;
	}

	public ArrayList GetHiddenSubstances()
	{
		return hiddenSubstances;
	}

	/// <summary>
	/// Stores the caller's list itself, so later hide and show calls change that same list.
	/// </summary>
	public void SetHiddenSubstances(ArrayList hiddenSubstances)
	{
		this.hiddenSubstances = hiddenSubstances;
	}

	/// <summary>
	/// Gets the search value object for the given search value ID and adds it to this search.  It is expected
	/// that the caller will already know what search value subjects (search 'facet' categories) are in use by
	/// other items in the search and thus that the info about the subject is not required.
	/// </summary>
	/// <param name="searchValueID"></param>
	/// <returns></returns>
	public SearchValue GetSearchValue(int searchValueID)
	{
		// SearchQueryCount wraps the loaded value and is passed on as a SearchValue, so the object
		// returned is the one held in the subject list.
		SearchQueryCount searchQueryCountResult = null;
		try
		{
			SearchValue searchValue = searchValueDAO.GetSearchValueById(searchValueID);
			searchQueryCountResult = new SearchQueryCount(searchValue);
			AddSearchValue(searchQueryCountResult);
		}
		catch (ChartException e)
		{
			throw new LogicException("Search ctor", e);
		}
		return searchQueryCountResult;
	}

	/// <summary>
	/// Adds a selection in the search builder for a search value (search facet) associated with a search subject
	/// (facet category) to this search.
	/// </summary>
	/// <param name="searchValue"></param>
	public void AddSearchValue(SearchValue searchValue)
	{
		// Chooses the list for the value's subject type; a subject missing from every static list
		// makes GetSearchSubjectType throw first.
		ArrayList searchValuesList;
		SearchSubjectType searchSubjectType = GetSearchSubjectType(searchValue);
		switch (searchSubjectType)
		{
			case SearchSubjectType.PROPERTY:
				searchValuesList = propertySearchValues;
				break;
			case SearchSubjectType.SYMPTOM:
				searchValuesList = symptomSearchValues;
				break;
			case SearchSubjectType.NFPA:
				searchValuesList = nfpaSearchValues;
				break;
			case SearchSubjectType.SUBSTANCE_CATEGORY:
				searchValuesList = subcatSearchValues;
				break;
			case SearchSubjectType.ERG_IMAGE:
				searchValuesList = ergImageSearchValues;
				break;
			default:
				throw new LogicException("Attempt to add search value of unknown type=" + searchSubjectType);
		}
		// A value already in its list is ignored. Otherwise the result set is filtered before the
		// value is recorded, and then the snapshot and event follow.
		if (!searchValuesList.Contains(searchValue))
		{
			UpdateSearchWithValue(searchValue);
			searchValuesList.Add(searchValue);
			currentSavedSearch = GetAsSavedSearch();
			FireSearchUpdated(new SearchEventArgs(false));
		}
	}

	/// <summary>
	/// Narrows resultSet in place to substances carrying the value or, when unknowns are included,
	/// having no data for its subject. For example, with A, B and C, where only A has the value and
	/// B lacks data, A and B stay and C is dropped. Removals are collected first because removing
	/// while enumerating an ArrayList throws.
	/// </summary>
	private void UpdateSearchWithValue(SearchValue searchValue)
	{
		updateResults = true;
		resultsSet = true;
		try
		{
			ArrayList selectedIds = null;
			if (includeUnknowns)
			{
				// Only fetched when needed; when includeUnknowns is false the short-circuit below
				// never reads the null list.
				selectedIds = searchDAO.GetNoSubjectSubstanceIds(searchValue.SearchSubjectID);
			}
			ArrayList falseList = new ArrayList();
			foreach (Substance substance in resultSet)
			{
				if (!substance.HasSearchValue(searchValue.SearchValueID))
				{
					if (!includeUnknowns || !selectedIds.Contains(substance.SubstanceID))
					{
						falseList.Add(substance);
					}
				}
			}

			foreach (Substance substance in falseList)
			{
				resultSet.Remove(substance);
			}
			resultSetSize = resultSet.Count;
		}
		catch (ChartException e)
		{
			throw new LogicException("Search.UpdateSearchWithValue", e);
		}
	}

	/// <summary>
	/// Hidden substances count as part of the search, so hiding one substance alone makes this
	/// true.
	/// </summary>
	public bool HasSearchValues()
	{
		return propertySearchValues.Count + symptomSearchValues.Count + nfpaSearchValues.Count +
		       subcatSearchValues.Count + ergImageSearchValues.Count + GetHiddenSubstances().Count > 0;
	}

	public ArrayList GetPropertySearchValues()
	{
		return propertySearchValues;
	}

	public ArrayList GetSymptomSearchValues()
	{
		return symptomSearchValues;

	}

	public ArrayList GetNFPASearchValues()
	{
		return nfpaSearchValues;

	}

	public ArrayList GetSubcatSearchValues()
	{
		return subcatSearchValues;

	}

	public ArrayList GetImageSearchValues()
	{
		return ergImageSearchValues;

	}

	/// <summary>
	/// Removes a selection in the search builder for a search value (search facet) associated with a search subject
	/// (facet category) to this search.
	/// </summary>
	/// <param name="searchValue"></param>
	public void RemoveSearchValue(SearchValue searchValue)
	{
		RemoveSearchValue(searchValue, true);
	}

	/// <summary>
	/// Filtering cannot be undone in place, so after the value is dropped from every list the set
	/// is rebuilt from scratch; refire false lets a caller batch several removals without events.
	/// </summary>
	public void RemoveSearchValue(SearchValue searchValue, bool refire)
	{
		resultsSet = true;
		updateResults = true;
		propertySearchValues.Remove(searchValue);
		symptomSearchValues.Remove(searchValue);
		nfpaSearchValues.Remove(searchValue);
		subcatSearchValues.Remove(searchValue);
		ergImageSearchValues.Remove(searchValue);
		UpdateSearchWithAllValues();
		// save cleared search
		currentSavedSearch = GetAsSavedSearch();
		if (refire)
		{
			// We don't want to redo the results because we don't have a new way of doing it in one shot.
			FireSearchUpdated(new SearchEventArgs(false));
		}
	}

	/// <summary>
	/// Restores the full set and then reapplies every value list in turn. Each value narrows the
	/// set further, so all applied values must hold together. With no values left it returns early
	/// with the full repository count.
	/// </summary>
	private void UpdateSearchWithAllValues()
	{
		PopulateFromScratch();
		if (propertySearchValues.Count == 0 && symptomSearchValues.Count == 0 && nfpaSearchValues.Count == 0 
			&& subcatSearchValues.Count == 0 && ergImageSearchValues.Count == 0)
		{
			resultSetSize = numSubstances;
			updateResults = true;
			return;
		}
		
		foreach (SearchValue searchValue in propertySearchValues)
		{
			UpdateSearchWithValue(searchValue);
		}
		foreach (SearchValue searchValue in symptomSearchValues)
		{
			UpdateSearchWithValue(searchValue);
		}
		foreach (SearchValue searchValue in nfpaSearchValues)
		{
			UpdateSearchWithValue(searchValue);
		}
		foreach (SearchValue searchValue in subcatSearchValues)
		{
			UpdateSearchWithValue(searchValue);
		}
		foreach (SearchValue searchValue in ergImageSearchValues)
		{
			UpdateSearchWithValue(searchValue);
		}
	}

	/// <summary>
	/// Returns the IDs of all substances in the result set, hidden ones included.
	/// </summary>
	public ArrayList GetSubstanceIDs()
	{
		ArrayList substances = new ArrayList();
		foreach (Substance substance in resultSet)
		{
			substances.Add(substance.SubstanceID);
		}
		return substances;
	}

	public ArrayList GetSortedResults()
	{
		return GetSortedResults(SubstanceSortOrder.Name);
	}

	/// <summary>
	/// Returns resultSet sorted and prefixed for the requested order. On the first call, or after a
	/// change, it resets ShowInResults from the hidden list and blanks prefixes before prefixing
	/// and sorting. If nothing changed and the order matches, the cached list comes back untouched;
	/// if only the order differs, it just re-prefixes and re-sorts.
	/// </summary>
	public ArrayList GetSortedResults(SubstanceSortOrder substanceSortOrder)
	{
		// If this is the first call, there are no values or hits
		if (!resultsSet)
		{
			resultsSet = true;
			updateResults = false;
			currentSortBy = substanceSortOrder;
			foreach (Substance substance in resultSet)
			{
				// keep hidden substances hidden
				if (hiddenSubstances.Contains(substance.SubstanceID))
				{
					substance.ShowInResults = false;
				}
				else
				{
					substance.ShowInResults = true;
				}
				substance.Prefix = "";
			}
			resultSet = SortByCurrent(SetSubstancePrefix(resultSet));
			return resultSet;
		}
		if (updateResults == false && substanceSortOrder == currentSortBy)
		{
			return resultSet;
		}
		currentSortBy = substanceSortOrder;
		if (updateResults)
		{
			foreach (Substance substance in resultSet)
			{
				// keep hidden substances hidden
				if (hiddenSubstances.Contains(substance.SubstanceID))
				{
					substance.ShowInResults = false;
				}
				else
				{
					substance.ShowInResults = true;
				}
				substance.Prefix = "";
			}
			resultSet = SortByCurrent(SetSubstancePrefix(resultSet));
			return resultSet;
		}
		// just need to sort
		resultSet = SortByCurrent(SetSubstancePrefix(resultSet));
		updateResults = false;
		return resultSet;
	}

	/// <summary>
	/// Sets each substance's Prefix for the current order. Name clears it and CAS_RN copies the CAS
	/// number. Any other order fetches identifiers for all IDs in one repository call and matches
	/// them per substance, keeping the default placeholder text when no identifier is found.
	/// </summary>
	private ArrayList SetSubstancePrefix(ArrayList substances)
	{
		try
		{
			if (SubstanceSortOrder.Name == currentSortBy)
			{
				foreach (Substance substance in substances)
				{
					substance.Prefix = "";
				}
			}
			else if (currentSortBy == SubstanceSortOrder.CAS_RN)
			{
				foreach (Substance substance in substances)
				{
					substance.Prefix = substance.CASNumber;
				}
			}
			else
			{
				ArrayList substanceIds = new ArrayList();
				foreach (Substance substance in substances)
				{
					substanceIds.Add(substance.SubstanceID);
				}
				ArrayList prefixes = substanceDAO.GetSubstanceIdentifiers(substanceIds, currentSortBy);

				foreach (Substance substance in substances)
				{
					if (currentSortBy == SubstanceSortOrder.STCC)
					{
						substance.Prefix = "XX XXX XX";
					}
					else
					{
						substance.Prefix = "XXXX";
					}

					foreach(SubstanceRepository.SubstanceIdentifier prefixID in prefixes)
					{
						if (prefixID.SubstanceID == substance.SubstanceID)
						{
							substance.Prefix = prefixID.Identifier;
							break;
						}
					}
				}
			}
			return substances;
		}
		catch (ChartException e)
		{
			throw new LogicException("Search.SetSubstancePrefix", e);
		}
	}

	/// <summary>
	/// Sorts in place and returns the same list. Prefix orders compare by Prefix and then by Name;
	/// orders not listed here leave the list as it was.
	/// </summary>
	private ArrayList SortByCurrent(ArrayList substances)
	{
		switch (currentSortBy)
		{
			case SubstanceSortOrder.CAS_RN:
			case SubstanceSortOrder.STCC:
			case SubstanceSortOrder.UN_NA:
				substances.Sort(new PrefixNameComparer());
				break;
			case SubstanceSortOrder.Name:
				substances.Sort(new NameComparer());
				break;
		}
		return substances;
	}

	/// <summary>
	/// Looks the value's subject ID up in the five static lists in a fixed order and returns the
	/// first match's type; an unmatched subject throws LogicException.
	/// </summary>
	private SearchSubjectType GetSearchSubjectType(SearchValue searchValue)
	{
		int searchSubjectID = searchValue.SearchSubjectID;

		foreach (SearchSubject searchSubject in propertySearchSubjects)
		{
			if (searchSubjectID == searchSubject.SearchSubjectID)
			{
				return searchSubject.Type;
			}
		}
		foreach (SearchSubject searchSubject in symptomSearchSubjects)
		{
			if (searchSubjectID == searchSubject.SearchSubjectID)
			{
				return searchSubject.Type;
			}
		}
		foreach (SearchSubject searchSubject in  nfpaSearchSubjects)
		{
			if (searchSubjectID == searchSubject.SearchSubjectID)
			{
				return searchSubject.Type;
			}
		}
		foreach (SearchSubject searchSubject in subcatSearchSubjects)
		{
			if (searchSubjectID == searchSubject.SearchSubjectID)
			{
				return searchSubject.Type;
			}
		}
		foreach (SearchSubject searchSubject in ergImageSearchSubjects)
		{
			if (searchSubjectID == searchSubject.SearchSubjectID)
			{
				return searchSubject.Type;
			}
		}
		
		throw new LogicException("Unable to find search type for search value " + searchValue.SearchValueName);
	}

	/// <summary>
	/// Gets the search results for the supplied search subject
	/// </summary>
	/// <param name="searchSubject"></param>
	/// <param name="substanceSortOrder"></param>
	/// <returns></returns>
	public ArrayList GetGroupedResults(SearchSubject searchSubject, SubstanceSortOrder substanceSortOrder)
	{
		try
		{
			// reset prefix and show in results
			foreach (Substance substance in resultSet)
			{
				// keep hidden substances hidden
				if (hiddenSubstances.Contains(substance.SubstanceID))
				{
					substance.ShowInResults = false;
				}
				else
				{
					substance.ShowInResults = true;
				}
				substance.Prefix = "";
			}

			// if we have an update pending or just a sort diff - then just set the prefixes
			ArrayList groups = new ArrayList();
			// Prefixes are always recomputed, since the loop above has just blanked them.
			currentSortBy = substanceSortOrder;
			resultSet = SetSubstancePrefix(resultSet);

			ArrayList searchValues = searchValueDAO.GetSearchValuesBySubject(searchSubject);
			foreach (SearchValue searchValue in searchValues)
			{
				int searchValueID = searchValue.SearchValueID;
				SearchValueEntry resultForValue = new SearchValueEntry();
				resultForValue.SetName(searchValue.SearchValueName);
				resultForValue.SetSearchValueID(searchValueID);
				resultForValue.SetShowInResults(true);
				if (hiddenSearchValues.Contains(searchValueID))
				{
					resultForValue.SetShowInResults(false);
				}
				
				// Populate search hits
				foreach (Substance substance in resultSet)
				{
					if (substance.HasSearchValue(searchValue.SearchValueID))
					{
						resultForValue.GetSubstances().Add(substance);
					}
				}
				if (resultForValue.GetSubstances().Count > 0)
				{
					resultForValue.SetSubstances(SortByCurrent(resultForValue.GetSubstances()));
				}
				else
				{
					resultForValue.SetSubstances(new ArrayList());
				}
				groups.Add(resultForValue);
			}

			// Populate 'Unknowns'
			SearchValueEntry groupForUnknown = new SearchValueEntry();
			groupForUnknown.SetName("Unknown");
			groupForUnknown.SetSearchValueID(UNKNOWN_SEARCH_VALUE_ID);
			if (hiddenSearchValues.Contains(UNKNOWN_SEARCH_VALUE_ID))
			{
				groupForUnknown.SetShowInResults(false);
			}
			ArrayList knownSubstanceIds = null;
			if (includeUnknowns)
			{
				knownSubstanceIds = searchDAO.GetNoSubjectSubstanceIds(searchSubject.SearchSubjectID);
			}
			foreach (Substance substance in resultSet)
			{
				if (includeUnknowns && knownSubstanceIds.Contains(substance.SubstanceID))
				{
					groupForUnknown.GetSubstances().Add(substance);
				}
			}
			if (groupForUnknown.GetSubstances().Count > 0)
			{
				groupForUnknown.SetSubstances(SortByCurrent(groupForUnknown.GetSubstances()));
			}
			else
			{
				groupForUnknown.SetSubstances(new ArrayList());
			}
			groups.Add(groupForUnknown);

			return groups;
		}
		catch (ChartException e)
		{
			throw new LogicException("Search.GetGroupedResults", e);
		}
	}
	
	/// <summary>
	/// Records the group's hidden state by its search value ID so the next GetGroupedResults call
	/// keeps it; this raises no event.
	/// </summary>
	public void HideGroup(SearchValueEntry group, bool isVisible)
	{
		group.SetShowInResults(isVisible);
		int searchValueID = group.GetSearchValueID();
		if (isVisible)
		{
			hiddenSearchValues.Remove(searchValueID);
		}
		else
		{
			if (!hiddenSearchValues.Contains(searchValueID))
			{
				hiddenSearchValues.Add(searchValueID);
			}
		}
		// save cleared search
		currentSavedSearch = GetAsSavedSearch();
	}

	public void HideSubstance(Substance substance, bool isVisible)
	{
		HideSubstance(substance, isVisible, false);
	}

	/// <summary>
	/// Applies each change with events suppressed and then raises a single update for the whole
	/// batch.
	/// </summary>
	public void HideSubstance(System.Collections.Generic.List<Substance> substances, bool isVisible)
	{
		foreach (Substance substance in substances)
		{
			HideSubstance(substance, isVisible, true);
		}
		FireSearchUpdated(new SearchEventArgs(false));
	}

	/// <summary>
	/// Sets visibility on the passed object and on the equal entry in resultSet, then keeps
	/// hiddenSubstances in step, adding an ID only once and removing it on show.
	/// </summary>
	private void HideSubstance(Substance substance, bool isVisible, bool suspendEvents)
	{
		int id = substance.SubstanceID;
		substance.ShowInResults = isVisible;
		int index = resultSet.IndexOf(substance);
		if (index >= 0)
		{
			Substance sub = (Substance)resultSet[index];
			if (sub != null)
			{
				sub.ShowInResults = isVisible;
			}
		}
		if (!isVisible)
		{
			if (!hiddenSubstances.Contains(id))
			{
				hiddenSubstances.Add(id);
			}
		}
		else
		{
			hiddenSubstances.Remove(id);
		}
		// save cleared search
		currentSavedSearch = GetAsSavedSearch();
		if (!suspendEvents)
		{
			FireSearchUpdated(new SearchEventArgs(false));
		}
	}

	public SearchSubject GetSearchValueSubject(SearchQueryCount searchQueryCountResult)
	{
		try
		{
			SearchSubjectRepository searchSubjectDao = new SearchSubjectRepository();
			SearchSubject searchSubject = searchSubjectDao.FindById(searchQueryCountResult.SearchSubjectID);
			return searchSubject;
		}
		catch (ChartException e)
		{
			throw new LogicException("Search.GetSearchValueSubject", e);
		}
	}

	/// <summary>
	/// Returns a list parallel to the input, with one subject per entry in the same order.
	/// </summary>
	public ArrayList GetSearchValueSubjects(ArrayList searchQueryCountResults)
	{
		ArrayList buf;
		SearchSubjectRepository searchSubjectDao;
		try
		{
			buf = new ArrayList();
			searchSubjectDao = new SearchSubjectRepository();
			// Loop through the input list with intent to create a parallel list of the search subjects for the search values.
			foreach (SearchQueryCount searchQueryCount in searchQueryCountResults)
			{
				buf.Add(searchSubjectDao.FindById(searchQueryCount.SearchSubjectID));
			}
		}
		catch (ChartException e)
		{
			throw new LogicException("Search.GetSearchValueSubjects", e);
		}
		return buf;
	}

	/// <summary>
	/// Gets all of the search values for the given search subject.
	/// </summary>
	/// <param name="searchSubject">the search subject of interest</param>
	/// <returns></returns>
	public ArrayList GetSearchValuesForSubject(SearchSubject searchSubject)
	{
		try
		{
			ArrayList searchValues = searchValueDAO.GetSearchValuesBySubject(searchSubject);
			ArrayList results = new ArrayList();
			int count = 0;
			ArrayList selectedIds = null;
			if (includeUnknowns)
			{
				selectedIds = searchDAO.GetNoSubjectSubstanceIds(searchSubject.SearchSubjectID);
			}
			foreach (Substance substance in resultSet)
			{
				if (!hiddenSubstances.Contains(substance.SubstanceID) && includeUnknowns && selectedIds.Contains(substance.SubstanceID))
				{
					count++;
				}
			}
			foreach (SearchValue searchValue in searchValues)
			{
				SearchQueryCount searchQueryCount = new SearchQueryCount(searchValue);
				foreach (Substance substance in resultSet)
				{
					if (!hiddenSubstances.Contains(substance.SubstanceID) && substance.HasSearchValue(searchQueryCount.SearchValueID))
					{
						searchQueryCount.Count++;
					}
				}						
				searchQueryCount.Count += count;
				results.Add(searchQueryCount);
			}
			return results;
		}
		catch (ChartException e)
		{
			throw new LogicException("Search.GetSearchValuesForSubject", e);
		}
	}
	
	/// <summary>
	/// Gets all of the search values for all search subjects of the given search subject type
	/// </summary>
	/// <param name="searchSubjectType"></param>
	/// <returns></returns>
	public ArrayList GetSearchValuesForType(SearchSubjectType searchSubjectType)
	{
		try
		{
			ArrayList searchValues = searchValueDAO.GetSearchValuesByType(searchSubjectType);
			ArrayList results = new ArrayList();
			foreach (SearchValue searchValue in searchValues)
			{
				SearchQueryCount searchQueryCount = new SearchQueryCount(searchValue);
				foreach (Substance substance in resultSet)
				{
					if (!hiddenSubstances.Contains(substance.SubstanceID) && substance.HasSearchValue(searchQueryCount.SearchValueID))
					{
						searchQueryCount.Count++;
					}
				}						
				results.Add(searchQueryCount);
			}
			return results;
		}
		catch (ChartException e)
		{
			throw new LogicException("Search.GetSearchValuesForType", e);
		}
	}
	
	/// <summary>
	/// Builds a new snapshot from the five value lists in a fixed order, plus result IDs, hidden
	/// IDs and the visible-result count.
	/// </summary>
	public SearchResultState GetAsSavedSearch()
	{
		SearchResultState ss = new SearchResultState();
		ss.AddSearchValues(GetPropertySearchValues());
		ss.AddSearchValues(GetSymptomSearchValues());
		ss.AddSearchValues(GetNFPASearchValues());
		ss.AddSearchValues(GetSubcatSearchValues());
		ss.AddSearchValues(GetImageSearchValues());
		ss.SetResultIDs(GetSubstanceIDs());
		ss.SetHiddenSubstanceIDs(GetHiddenSubstances());
		ss.SetResultSize(GetNumSearchResults());
		return ss;
	}

	public SearchResultState GetCurrentSavedSearch()
	{
		return currentSavedSearch;
	}

	public event ToolEventHandler SearchUpdated;

	/// <summary>
	/// Raised only with a subscriber and while events are not muted by Reset or FromSavedSearch.
	/// </summary>
	protected void FireSearchUpdated(SearchEventArgs e)
	{
		if (SearchUpdated != null && fireUpdateEvents)
		{
			SearchUpdated(this, e);
		}
	}

	public static int GetNumberSubstances()
	{
		return numSubstances;
	}

	public static ArrayList GetPropertySearchSubjects()
	{
		return propertySearchSubjects;
	}

	public static ArrayList GetSymptomSearchSubjects()
	{
		return symptomSearchSubjects;
	}

	public static ArrayList GetNFPASearchSubjects()
	{
		return nfpaSearchSubjects;
	}

	public static ArrayList GetSubcatSearchSubjects()
	{
		return subcatSearchSubjects;
	}

	public static ArrayList GetImageSearchSubjects()
	{
		return ergImageSearchSubjects;
	}

	/// <summary>
	/// Concatenates the subject lists in the order property, symptom, substance category, NFPA, ERG
	/// image.
	/// </summary>
	public static ArrayList GetAllSearchSubjects()
	{
		ArrayList searchSubjects = new ArrayList();
		searchSubjects.AddRange(propertySearchSubjects);
		searchSubjects.AddRange(symptomSearchSubjects);
		searchSubjects.AddRange(subcatSearchSubjects);
		searchSubjects.AddRange(nfpaSearchSubjects);
		searchSubjects.AddRange(ergImageSearchSubjects);
		return searchSubjects;
	}

	/// <summary>
	/// Orders by Prefix and then by Name on ties; for example, two substances with the same prefix
	/// are ordered by name.
	/// </summary>
	private class PrefixNameComparer: IComparer
	{
		public int Compare(object x, object y)	
		{
			Substance s1 = (Substance)x;
			Substance s2 = (Substance)y;
			int prefixCompare = s1.Prefix.CompareTo(s2.Prefix);
			if (prefixCompare == 0)
			{
				return s1.Name.CompareTo(s2.Name);
			}
			return prefixCompare;
		}
	}

	private class NameComparer: IComparer
	{
		public int Compare(object x, object y)	
		{
			Substance s1 = (Substance)x;
			Substance s2 = (Substance)y;
			return s1.Name.CompareTo(s2.Name);
		}
	}
}
