/*
 * Fetches substance lists for the UI through SubstanceDAO, using a fixed sort order, a category
 * filter and an optional search text. A caller can get the whole list or a page starting at an
 * index. The count of matching substances is cached and queried again only on the first read or
 * after SearchText changes. Static helpers look up one substance package by a number or a string
 * identifier, and DAO failures come back as LogicDataException or SubstanceNotFoundException.
 */
using System.Collections;
using LORVIRA.Wiser.DataAccess.DAO;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.Logic.Util;

namespace LORVIRA.Wiser.Logic
{
    /// <summary>
    /// The Substance List provides the ability to retrieve the 
    /// Substances available to the Guidebook.  This class is optimized
    /// for the UI - since it can retrieve a set of the substances
    /// starting at a point in the set
    /// </summary>
    public class SubstanceList
    {
        /// <summary>
        /// Cached result of NumDisplaySubstances. It is -1 until the first read.
        /// </summary>
        private int numSubstancesCache = UNINIT_NUM_SUBSTANCES;
		private SubstanceDAO substanceDAO;
		private SubstanceSortOrder sortOrder;
		private CategoryFilter filter;
		/// <summary>
		/// Set only by the SearchText setter. Sort order and filter can't be replaced after
		/// construction, and changes to the Filter object's contents don't set this flag.
		/// </summary>
		private bool substancesCacheInvalid;
		private string searchText;
		private const int UNINIT_NUM_SUBSTANCES = -1;

		/// <summary>
		/// Attempts to get the substance package for the given type and display id.
		/// </summary>
		/// <param name="searchType">substance search type (either by display id or UN number)</param>
		/// <param name="displayId">displayId</param>
		/// <returns>substance package</returns>
		/// <exception cref="SubstanceNotFoundException">thrown if the displayId can not be found</exception>
		public static SubstancePackage GetSubstancePackage(SubstanceSortOrder searchType, int displayId)
		{
			// A new DAO is created per call because the method is static. Any DataAccessException,
			// not only a missing row, comes back as SubstanceNotFoundException.
			try
			{
				return new SubstanceDAO().FindPackage(searchType, displayId);
			}
			catch(DataAccessException e)
			{
				throw new SubstanceNotFoundException("Substance for display ID " + displayId + " not found", e);
			}
		}
        
        /// <summary>
		/// Attempts to get the substance package for the given type and display id.
		/// </summary>
		/// <param name="searchType">substance search type (either by display id or UN number)</param>
		/// <param name="identifier">substance identifier</param>
		/// <returns>substance package</returns>
		/// <exception cref="SubstanceNotFoundException">thrown if the displayId can not be found</exception>
        public static SubstancePackage GetSubstancePackage(SubstanceSortOrder searchType, string identifier)
        {
            try
            {
                return new SubstanceDAO().FindPackage(searchType, identifier);
            }
            catch (DataAccessException e)
            {
                throw new SubstanceNotFoundException("Substance for identifier=" + identifier + " not found", e);
            }
        }


        /// <summary>
		/// Default behavior--search is alpha by name; no filtering
		/// </summary>
        public SubstanceList() : this(SubstanceSortOrder.Name, null) 
        {
        }
        
		/// <summary>
		/// Default behavior no filtering (all substances are belong to us).
		/// </summary>
		/// <param name="sortOrder">ID or name</param>
		public SubstanceList(SubstanceSortOrder sortOrder) : this(sortOrder, null)
		{ 
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="sortOrder">sort by ID (NN) or sort by name (alphabetically)</param>
		public SubstanceList(SubstanceSortOrder sortOrder, CategoryFilter filter)
		{
			// A null filter is replaced by a new CategoryFilter, so Filter and the DAO calls never
			// receive null.
			if (filter == null) 
			{
				this.filter = new CategoryFilter();
			}
			else 
			{
				this.filter = filter;
			}
			this.substanceDAO = new SubstanceDAO();
			this.sortOrder = sortOrder;
			this.searchText = null;
		}

		/// <summary>
		/// Gets the sort order for this list.
		/// </summary>
		public SubstanceSortOrder SortOrder
		{
			get {return this.sortOrder;}
		}

        public CategoryFilter Filter
        {
            get
            {
                return filter;
            }
        }

        public string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
                substancesCacheInvalid = true;
            }
        }
		/// <summary>
		/// Accessor for getting a substance for a particular display substance.
		/// </summary>
		/// <param name="substance"> the substance whose identifier we're using to find the full substance entry</param>
		/// <returns>The full substance entry, given a display substance</returns>
		public Substance GetSubstanceByDisplaySubstance(DisplaySubstance substance)
		{
			Substance oneSubstance = new Substance();
			try 
			{
				// Looks up by SubstanceID only. The display Identifier and Name appear only in the
				// error message.
				oneSubstance = substanceDAO.FindByID(substance.SubstanceID);
			}
			catch(DataAccessException e)
			{
				throw new SubstanceNotFoundException("Substance for DisplaySubstance " + 
                    substance.Identifier + substance.Name + " not found", e);
			}
			return oneSubstance;
		}
		
 

		/// <summary>
		/// Factory method for creating a list of substances based on sort order.
		/// </summary>
		/// <returns>the substances as specified by type</returns>
		public ArrayList GetSubstances()
		{
			ArrayList substances = new ArrayList();
			try 
			{
				// The DAO receives all three criteria: sort order, filter and search text.
				substances = substanceDAO.FindAll(this.SortOrder, Filter, searchText);
			} 
			catch (DataAccessException e)
			{
				throw new LogicDataException("Unable to get list of substances", e);
			}
			return substances;
		}

        /// <summary>
		/// Get the substances starting with the indicated substance index
		/// </summary>
        /// <param name="index">the substance at which to begin the returned list)</param>
        /// <param name="numSubstances">the number of substances to include in 
		/// the returned list. </param>
		/// <returns>substances as indicated by type,
		/// starting at the indicated substance
		/// </returns>
		public ArrayList GetSubstances(int index, int numSubstances)
		{
			ArrayList substances = new ArrayList();
			try 
			{
                // Uses the same criteria as GetSubstances() and adds the start index and row count
                // for one page.
                substances = substanceDAO.FindAllInRange(index, numSubstances, SortOrder, Filter, SearchText);
			} 
			catch (DataAccessException e)
			{
				throw new LogicDataException("Unable to get list of substances", e);
			}
			return substances;
		}

        /// <summary>
        /// Provide the number of Display Substances for the guidebook
        /// </summary>
        public int NumDisplaySubstances
        {
            get
            {
                try
                {
                    // For example, the first read queries the DAO and a second read returns the
                    // cached value. Setting SearchText to "acid" then sets the flag, so the next
                    // read queries again.
                    if (numSubstancesCache == UNINIT_NUM_SUBSTANCES 
                        || substancesCacheInvalid)
                    {
                        numSubstancesCache = substanceDAO.GetNumFilteredSubstances(sortOrder, filter, searchText);
                        // The flag is cleared only after a successful query, so after a failure
                        // the next read tries again.
                        substancesCacheInvalid = false;
                    }
                }
                catch (DataAccessException dae)
                {
                    throw new LogicDataException("SubstanceList.NumDisplaySubstances", dae);
                }

                return numSubstancesCache;
            }
        }
    }
}
