/*
 * Holds one named saved search: the search-value IDs the user chose, the result count, and the
 * lists of result IDs and hidden IDs. The ID lists are stored as text built by
 * ListStringConverter. The ArrayList properties convert on every get and set, while the AsString
 * methods read and write the stored text directly. Serialize and Deserialize cover only the
 * search-value IDs, written as a comma-terminated list.
 */
using System;
using System.Collections;
using System.Text;

using LORVIRA.Wiser.Common.Util;

namespace LORVIRA.Wiser.DataAccess.Data
{
	/// <summary>
	/// Summary description for SavedSearch.
	/// </summary>
	public class SavedSearch
	{
		/// <summary>
		/// Holds search-value IDs as strings. Serialize casts every entry to string, so fill it
		/// only through AddSearchValue or with a list of strings.
		/// </summary>
		private ArrayList savedSearchValues = new ArrayList();

		/// <summary>
		/// Null until ResultIDs or SetResultsAsString assigns it, and GetResultsAsString needs it
		/// assigned.
		/// </summary>
		private StringBuilder resultIDs;

		private StringBuilder hiddenSubstanceIDs;

		private string name;
		
		private int resultSize;
		
		public SavedSearch()
		{
		}
		
		/// <value>
		/// Property to set or get the list of searchvalues. All other search values not
		/// in this list are not included in the search
		/// </value>
		public ArrayList SavedSearchValues
		{
			get 
			{
				return savedSearchValues;
			}
			set 
			{
				savedSearchValues = value;
			}
		}
		
		/// <value>
		/// The name of the saved search. This acts as a key for the saved search.
		/// </value>
		public string Name
		{
			get 
			{
				return name;
			}
			set 
			{
				name = value;
			}
		}
		
		/// <value>
		/// Property to set or get the number of results in the saved search
		/// </value>
		public int ResultSize
		{
			get 
			{
				return resultSize;
			}
			set 
			{
				resultSize = value;
			}
		}
		
		/// <value>
		/// Property to get/set the list of results saved in the saved search.
		/// </value>
		public ArrayList ResultIDs
		{
            // Each read builds the list from the stored text, and each write stores the text form
            // of the list it is given.
            get { return ListStringConverter.StringToList(this.resultIDs); }
			set { this.resultIDs = ListStringConverter.ListToString(value); }
		}

		/// <value>
		/// Property to get the list of hidden results saved in the saved search.
		/// </value>
		public ArrayList HiddenSubstanceIDs
		{
            get { return ListStringConverter.StringToList(this.hiddenSubstanceIDs); }
			set { this.hiddenSubstanceIDs = ListStringConverter.ListToString(value); }
		}

		/// <summary>
		/// This method converts the results from an arraylist to a single String
		/// </summary>
		/// <returns>String</returns>
		public string GetResultsAsString()
		{
			// Requires resultIDs to have been set first; it returns the stored text unchanged.
			return resultIDs.ToString();
		}

		/// <summary>
		/// This method converts convets the string to a result list
		/// </summary>
		/// <param name="resultIDs"></param>
		public void SetResultsAsString(string resultIDs)
		{
			this.resultIDs = new StringBuilder(resultIDs);
		}
		
		/// <summary>
		/// This method converts the results from an arraylist to a single String
		/// </summary>
		/// <returns>String</returns>
		public string GetHiddenResultsAsString()
		{
			// Requires hiddenSubstanceIDs to have been set first, through HiddenSubstanceIDs or
			// SetHiddenResultsAsString.
			return hiddenSubstanceIDs.ToString();
		}

		/// <summary>
		/// This method converts convets the string to a result list
		/// </summary>
		/// <param name="hiddenSubstanceIDs"></param>
		public void SetHiddenResultsAsString(string hiddenSubstanceIDs)
		{
			this.hiddenSubstanceIDs = new StringBuilder(hiddenSubstanceIDs);
		}
		
		/// <summary>
		/// This method is used to add a search value to the saved search. 
		/// </summary>
		/// <param name="sv">Searchvalue to add</param>
		public void AddSearchValue(SearchValue sv)
		{
			// Stores the ID's string form, not the SearchValue object.
			savedSearchValues.Add(sv.SearchValueID.ToString());
		}

		/// <summary>
		/// This method is used to add a search value to the saved search.
		/// This overloaded version takes the searchvalueid
		/// </summary>
		/// <param name="sv">Searchvalue to add</param>
		public void AddSearchValue(string sv)
		{
			savedSearchValues.Add(sv);
		}

		public void AddSearchValues(ArrayList searchValues)
		{
			// Every element must be a SearchValue; any other type throws InvalidCastException in
			// the foreach.
			foreach (SearchValue sv in searchValues)
			{
				AddSearchValue(sv);
			}
		}
		
		/// <summary>
		/// This method is used to serialize the saved search.
		/// </summary>
		public string Serialize()
		{
			StringBuilder serializedSavedSearch = new StringBuilder();
			foreach(string id in savedSearchValues) 
			{
				// Example: IDs 3 and 7 produce 3,7, with a trailing comma, and no IDs produce an
				// empty string.
				serializedSavedSearch.Append( id ).Append( "," ); 
			}
			return serializedSavedSearch.ToString();
		}
		
		/// <summary>
		/// This method is used to deserialize the saved search.
		/// </summary>
		public static SavedSearch Deserialize( string serializedSavedSearch ) 
		{
			SavedSearch deserializedSavedSearch = new SavedSearch();
			if( serializedSavedSearch != null )
			{
				char[] seperator = new char[1] { ',' };
				string[] values = serializedSavedSearch.Split(seperator);
				foreach( string id in values )
				{
					// Skipping empty pieces drops the entry after the trailing comma, so 3,7,
					// reads back as 3 and 7. A null input gives a search with no values, and the
					// name and results are never set here.
					if( !id.Equals( "" ) )
					{
						deserializedSavedSearch.savedSearchValues.Add( id );
					}
				}
			}
			return deserializedSavedSearch;
		}
	}
}
