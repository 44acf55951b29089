/*
 * Keeps the list of substances chosen for an incident and returns it sorted by name or by an
 * identifier. The list and the sort order are static fields, shared by every caller of the single
 * instance that GetInstance creates. Substances are added as DisplaySubstance entries. When the
 * order is not by name, GetSortedSubstances resolves each entry through SubstanceRepository, sets
 * a Prefix, sorts by prefix and then by name, and replaces the list with new DisplaySubstance
 * entries whose Identifier is that prefix. SetSortOrder must be called before GetSortedSubstances
 * for a new order to take effect.
 */
using System;
using System.Collections;

using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Summary description for IncidentSubstanceList.
/// </summary>
public class IncidentSubstanceList
{
	#region private classes ----------------------------
	/// <summary>
	/// Compares by Name and casts to DisplaySubstance, so it only suits the list in the form it is
	/// held between sorts.
	/// </summary>
	private class SubstanceNameComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			DisplaySubstance ix = (DisplaySubstance)x;
			DisplaySubstance iy = (DisplaySubstance)y;

			return ix.Name.CompareTo(iy.Name);
		}		
	}	

	/// <summary>
	/// Casts to Substance, so it is used only on the resolved list. Equal prefixes fall back to
	/// name order.
	/// </summary>
	private class SubstancePrefixComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			Substance sx = (Substance) x;
			Substance sy = (Substance) y;
			int result;

			result = sx.Prefix.CompareTo(sy.Prefix);
			if (result == 0)
			{
				return sx.Name.CompareTo(sy.Name); 
			}
			else
			{
				return result; 
			}
		}
	}

	#endregion private classes

	#region private attributes -------------------------
	private static ArrayList substances = new ArrayList();
	private static SubstanceSortOrder currentSortBy = SubstanceSortOrder.Name;
	private static IncidentSubstanceList incidentSubstanceList;
	private SubstanceRepository substanceDAO;

	#endregion
	#region constructors -------------------------------
	private IncidentSubstanceList()
	{
		substanceDAO = new SubstanceRepository();
	}

	#endregion
	#region public methods -----------------------------
	//*********************************
	public static IncidentSubstanceList GetInstance()
	{    
		if (incidentSubstanceList == null)
		{
			incidentSubstanceList = new IncidentSubstanceList();
		}
		return incidentSubstanceList;
	}
    

	#region adding/removing substances ----------------
	//****************
	public void AddSubstance(DisplaySubstance result)
	{
		// Duplicates are detected only by an exact, case-sensitive name match. A second entry with
		// the same name is ignored even if its id differs.
		bool foundMatch = false;

		foreach(DisplaySubstance ds in substances ) 
		{
			if(ds.Name == result.Name)
			{
                foundMatch = true;
				break;
			}
		}
		if(foundMatch == false)
		{
			substances.Add(result);
		}
        
	}

	//**********************
	public void RemoveSubstanceAt(int row)
	{
		// The row index refers to the list order last produced, so it matches the list that
		// GetSortedSubstances returned.
		substances.RemoveAt(row);
	}

	//********************
	public void ClearSubstances()
	{
		
		substances.Clear();
		
	}
	#endregion

	#region retrieving from DAO's -----------------------

	//************************************
	public ArrayList GetSortedSubstances()
	{
		
		if(currentSortBy != SubstanceSortOrder.Name)
		{
			ArrayList tempSubstanceList = new ArrayList();
			Substance tempSub = null;
			
			foreach(DisplaySubstance sub in substances)
			{
				tempSub = ResolveSubstance(sub);
				// The name held in the list wins over the repository name, so both the sort and
				// the rebuilt entries show the name that was added.
				if(tempSub.Name != sub.Name)
				{
					tempSub.Name = sub.Name;
				}
				tempSubstanceList.Add(tempSub);
			}
			substances = SortSubstances(SetSubstancePrefix(tempSubstanceList));

			ArrayList displaySubstances = new ArrayList();
			// The rebuilt entries show the CAS number for CAS order and the repository identifier
			// for the other orders, and they replace the previous list.
			foreach (Substance s in substances)
			{
				DisplaySubstance ds = new DisplaySubstance();
				if (currentSortBy == SubstanceSortOrder.CAS_RN)
				{
					ds.Identifier = s.CASNumber;
				}
				else
				{
					ds.Identifier = s.Prefix;
				}
				ds.Name = s.Name;
				ds.SubstanceID = s.SubstanceID;
				displaySubstances.Add(ds);
			}
			substances = displaySubstances;
		}
		else
		{
			// In name order the list is sorted in place by name.
			SortSubstances(substances);
		}
		return substances;
	}


	//****************************************************
	public void SetSortOrder(SubstanceSortOrder sortType)
	{
		
		currentSortBy = sortType;
		
	}

	//***********************
	public Substance ResolveSubstance(DisplaySubstance result)
	{
        Substance substance;
   
        try
        {
            substance = substanceDAO.GetSubstanceById(result.SubstanceID);
        }
        catch (ChartException ce)
        {
            // A repository failure becomes a BusinessException that names the entry by its
            // identifier and name joined without a space.
            throw new BusinessException("Substance for DisplaySubstance " + result.Identifier + result.Name + " not found", ce);
        }
		
		return substance;
	}
	#endregion
	#endregion

	#region private methods --------------------------

	//****************
	private ArrayList SetSubstancePrefix(ArrayList substances)
	{	
        try
        {
            if (currentSortBy == SubstanceSortOrder.Name)
            {
                foreach (Substance s in substances)
                {
                    s.Prefix = "";

                }
            }
            else if (currentSortBy == SubstanceSortOrder.CAS_RN)
            {
                foreach (Substance s in substances)
                {
                    s.Prefix = s.CASNumber;
                }
            }
            else
            {
                ArrayList ids = new ArrayList();
                foreach (Substance s in substances)
                {
                    ids.Add(s.SubstanceID);
                }

                // One repository call fetches the identifiers for all ids. Each substance then
                // takes the first matching identifier, or a placeholder prefix when none matches.
                ArrayList result = substanceDAO.GetSubstanceIdentifiers(ids, currentSortBy);
                foreach (Substance s in substances)
                {
                    if (currentSortBy == SubstanceSortOrder.STCC)
                    {
                        s.Prefix = "XX XXX XX";
                    }
                    else
                    {
                        s.Prefix = "XXXX";
                    }
                    foreach (SubstanceRepository.SubstanceIdentifier p in result)
                    {
                        if (p.SubstanceID == s.SubstanceID)
                        {
                            s.Prefix = p.Identifier;
                            break;
                        }
                    }
                }
            }
        }
        catch (ChartException ce)
        {
            throw new LogicException("Search.SetSubstancePrefix", ce);
        }
        return substances;
	}		

	//**************
	private ArrayList SortSubstances(ArrayList incidentSubs)
	{
		// Any sort order outside these four cases leaves the list unsorted.
		switch (currentSortBy)
		{
            case (SubstanceSortOrder.CAS_RN):
            case (SubstanceSortOrder.STCC):
			case (SubstanceSortOrder.UN_NA):
				incidentSubs.Sort(new SubstancePrefixComparer());
				break;
			case (SubstanceSortOrder.Name):
				incidentSubs.Sort(new SubstanceNameComparer());
				break;
		}
		
		return incidentSubs;
	}
	#endregion

}
