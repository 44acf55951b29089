/*
 * Holds one shared list of substances chosen for the current incident and returns it sorted by
 * name, CAS number, STCC or UN/NA. The list and the sort choice are static, so every caller of
 * getInstance sees the same state. For identifier sorts, GetSubstances reloads each entry as a
 * full Substance through SubstanceDAO and puts the chosen identifier into Prefix. It then sorts by
 * prefix and name and rebuilds DisplaySubstance entries that show that prefix. SetSortOrder only
 * records the choice; the reorder happens in the next GetSubstances call, which replaces the
 * stored list.
 */
using System;
using System.Collections;
using System.Data.Common;
using LORVIRA.Wiser.DataAccess.DAO;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;
using LORVIRA.Wiser.Logic.Util;

namespace LORVIRA.Wiser.Logic
{
	/// <summary>
	/// An incident substance list object to keep track of substances in the list between incident forms
	/// </summary>
	public class IncidentSubstanceList
	{
		/// <summary>
		/// Orders Substance objects by Prefix, then by Name when prefixes tie. Prefixes compare as
		/// culture-aware text, so "1005" sorts before "203", and every substance carrying the same
		/// placeholder falls back to name order.
		/// </summary>
		class PrefixComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				Substance a = (Substance) x;
				Substance b = (Substance) y;

				int result = a.Prefix.CompareTo(b.Prefix);
				if ( result == 0 )
					return a.Name.CompareTo(b.Name);
				else
					return result;
			}
		}

		class NameComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				DisplaySubstance a = (DisplaySubstance) x;
				DisplaySubstance b = (DisplaySubstance) y;
				return a.Name.CompareTo(b.Name);
			}
		}
		private SubstanceDAO substanceDAO;

		// Singleton pattern because the current search should be the same for all windows
		private static IncidentSubstanceList incidentSubstanceList;
		/// <summary>
		/// Normally holds DisplaySubstance entries, but GetSubstances briefly assigns it a list of
		/// Substance objects while sorting.
		/// </summary>
		private static ArrayList substances = new ArrayList();  // Collection of DisplaySubstance objects
		private static SubstanceSortOrder currentSortBy = SubstanceSortOrder.Name;

		/// <summary>
		/// Private constructor for singleton pattern
		/// </summary>
		private IncidentSubstanceList()
		{
			substanceDAO = new SubstanceDAO();
		}

		/// <summary>
		/// Returns the singleton substance list object
		/// </summary>
		/// <returns></returns>
		public static IncidentSubstanceList getInstance()
		{
			// create if not already created
			if ( incidentSubstanceList == null )
			{
				incidentSubstanceList = new IncidentSubstanceList();
			}
			
			return incidentSubstanceList;
		}

		/// <summary>
		/// Adds a substance to the incident substance list, but only if it hasn't already been added.
		/// </summary>
		/// <param name="substance">Substance to be added to substance list</param>
		public void AddSubstance(DisplaySubstance substance)
		{
			// Duplicates are found by exact, case-sensitive name match, not by SubstanceID.
			bool notInList = true;
			foreach ( DisplaySubstance sub in substances )
			{
				if ( sub.Name == substance.Name ) 
				{
					notInList = false;
					break;
				}
			}
			if ( notInList )
				substances.Add(substance);
		}

		/// <summary>
		/// Removes a substance from the incidentSubstanceList
		/// </summary>
		/// <param name="index">index corresponding to the substance to remove</param>
		public void RemoveSubstance(int index)
		{
			// The index refers to the order of the last GetSubstances result, since that call
			// reorders the stored list. An index outside 0..Count-1 throws
			// ArgumentOutOfRangeException.
			substances.RemoveAt(index);
		}

		/// <summary>
		/// Removes all substance from the incidentSubstanceList
		/// </summary>
		public void RemoveAllSubstances()
		{
			substances.Clear();
		}

		/// <summary>
		/// returns the collection of substances from the IncidentSubstanceList sorted based on the current sort setting
		/// </summary>
		public ArrayList GetSubstances()
		{
			if ( currentSortBy != SubstanceSortOrder.Name ) 
			{
				ArrayList subs = new ArrayList();
				Substance sub = null;

				// convert to substance first because we don't save displayable parameters in the DisplaySubstance object
				foreach ( DisplaySubstance displaySubs in substances ) 
				{
					// Each entry costs one database lookup; a failed lookup throws
					// SubstanceNotFoundException.
					sub = GetSubstanceByDisplaySubstance(displaySubs);
					// Keeps the name the entry was added under instead of the name loaded from the
					// database.
					if (sub.Name != displaySubs.Name)
						sub.Name = displaySubs.Name;
					subs.Add(sub);
				}

				// SortSubstances sorts in place and returns the same list, so the static field
				// holds Substance objects until the conversion below.
				substances = SortSubstances(SetSubstancePrefix(subs));

				// convert back to display
				ArrayList displayList = new ArrayList();
				foreach ( Substance sortedSub in substances )
				{
					DisplaySubstance displ = new DisplaySubstance();
					// For a CAS sort the shown identifier is the CAS number itself; for STCC and
					// UN/NA it is the prefix, which may be the placeholder.
					if ( currentSortBy == SubstanceSortOrder.CAS_RN )
						displ.Identifier = sortedSub.CASNumber;
					else
						displ.Identifier = sortedSub.Prefix;

					displ.Name = sortedSub.Name;
					displ.SubstanceID = sortedSub.SubstanceID;
					displayList.Add(displ);
				}
				substances = displayList;
			}
			else
				SortSubstances( substances ); // sort by name

			return substances;
		}

		/// <summary>
		/// Sets how to sort the substances in the substance list
		/// </summary>
		/// <param name="sortOrder">CAS Number, Name, or UN/NA</param>
		public void SetSortOrder(SubstanceSortOrder sortOrder)
		{
			currentSortBy = sortOrder;
		}

		/// <summary>
		/// Converts a DisplaySubstance object to a Substance object
		/// </summary>
		/// <param name="substance">GetSubstanceByDisplaySubstance</param>
		/// <returns>Substance object</returns>
		public Substance GetSubstanceByDisplaySubstance(DisplaySubstance substance)
		{
			Substance sub = new Substance();
			try 
			{
				// The empty Substance created above is replaced by the lookup result.
				sub = substanceDAO.FindByID( substance.SubstanceID );
			} 
			catch ( DataAccessException e ) 
			{
				throw new SubstanceNotFoundException("Substance for DisplaySubstance " + substance.Identifier + substance.Name + " not found", e);
			}

			return sub;
		}

		/// <summary>
		/// Set the prefix for sorting the substances
		/// </summary>
		/// <param name="subs">collection of substances</param>
		/// <returns>collection of substances</returns>
		private ArrayList SetSubstancePrefix(ArrayList subs)
		{
			
			try 
			{
				if ( currentSortBy == SubstanceSortOrder.Name )
				{
					foreach ( Substance sub in subs )
						sub.Prefix = "";
				}
				else if ( currentSortBy == SubstanceSortOrder.CAS_RN )
				{
					foreach ( Substance sub in subs ) 
						sub.Prefix = sub.CASNumber;
				}
				else 
				{
					ArrayList subIDs = new ArrayList();
					foreach ( Substance sub in subs ) 
						subIDs.Add(sub.SubstanceID);

					// All identifiers are fetched in one call, then matched to substances by id in
					// the loop below.
					ArrayList identifiers = substanceDAO.GetIdentifiersByIDs(subIDs, currentSortBy);

                    foreach ( Substance sub in subs ) 
					{
						// Placeholders are used when no identifier is found; made of letters, they
						// sort after digit-led identifiers, e.g. "XXXX" after "1005".
						if ( currentSortBy == SubstanceSortOrder.STCC )
							sub.Prefix = "XX XXX XX"; // Set default to mean that there is no STCC assigned to substance
						else 
							sub.Prefix = "XXXX"; // Set default to mean that there is no NA/UN assigned to substance
						// When a substance has several identifiers, the first matching pair
						// returned wins.
						foreach ( SubstanceDAO.IDIdentPair idIdentPair in identifiers )
						{
							if ( idIdentPair.SubstanceID == sub.SubstanceID )
							{
								sub.Prefix = idIdentPair.Identifier;
								break;
							}
						}
					}
				}

				return subs;
			}
			catch (DataAccessException e)
			{
				throw new SearchException("Search.SetSubstancePrefix", e);
			}
		}

		/// <summary>
		/// Sort the collection of Substance objects based on the prefix and name
		/// </summary>
		/// <param name="subs">subs to be sorted</param>
		/// <returns>sorted subs.</returns>
		private ArrayList SortSubstances(ArrayList subs)
		{
			// ArrayList.Sort is not stable, so entries that compare equal may swap places between
			// calls.
			switch (currentSortBy)
			{
				case SubstanceSortOrder.CAS_RN:
				case SubstanceSortOrder.STCC:
				case SubstanceSortOrder.UN_NA:
					subs.Sort( new PrefixComparer() );
					break;
				case SubstanceSortOrder.Name:
					subs.Sort( new NameComparer() );
					break;
			}

			return subs;
		}
	}
}
