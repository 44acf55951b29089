/*
 * Stores saved searches as SEARCH elements inside one SEARCHES element of an XML document managed
 * by the XmlDAO base. Each SEARCH carries the name, the result count and the hidden-result text as
 * attributes, which are read back by position, plus one PARAMS child per search-value ID. New
 * searches go to the front, and once ten exist the last one is dropped. The public methods wrap
 * the overrides; among the methods here, only the constructor calls Save.
 */
using System;
using System.Collections;
using System.Xml;
using LORVIRA.Wiser.DataAccess.Data;


namespace LORVIRA.Wiser.DataAccess.DAO
{

	public class XMLSearchDAO : XmlDAO
	{
		private static string SEARCH_TAG = "SEARCH";
		private static string SEARCHES_TAG = "SEARCHES";
		private static string PARAMS_TAG = "PARAMS";

		private static string SEARCH_NAME = "Name";
		private static string RESULTS_COUNT = "ResultsCount";
		private static string REMOVED_RESULTS = "RemovedResults";
		private static string PARAM_VALUE = "Value";

		private static int MAX_SEARCHES = 10;

		public XMLSearchDAO (string fileName, string rootNode) : base(fileName, rootNode)
		{
			// Makes sure a SEARCHES element exists under the first element named rootNode, then
			// writes the document.
			XmlNodeList foundSearch = xmlDoc.GetElementsByTagName(SEARCHES_TAG);
			if (foundSearch.Count == 0)
			{
				// Create a searches node.
				XmlNodeList configData = xmlDoc.GetElementsByTagName(rootNode);
				XmlNode newSearchesNode = xmlDoc.CreateElement(SEARCHES_TAG);
				configData[0].AppendChild(newSearchesNode);
			}
			Save();		
		}
	  
  
	  /**
	   *	Adds a searchItem to the xml document.
	   */
		public void AddSearch(SavedSearch searchItem) 
		{
			AddValue(searchItem);
		}

		/**
		 *  Returns the search item object after retrieving it. Returns null if none is found.
		 */
		public SavedSearch GetSearchItem(string searchName)
		{
			return (SavedSearch) GetValue(searchName);
		}
		
		/**
		 *  Returns all the saved searchs as an ArrayList of type SavedSearch
		 */
		public ArrayList GetAllSearchItems()
		{
			return (ArrayList) GetValues();
		}
		
		/**
		 *  Deletes the search item based on the name
		 */
		public void DeleteSearchItem(string searchName)
		{
			DeleteValue(searchName);
		}
		
		/**
		 *  Renames the saved search with the given name
		 */
		public void RenameSearch(string oldName, string newName)
		{
			foreach (XmlNode searchNode in xmlDoc.GetElementsByTagName(SEARCH_TAG))
			{
				// Matches on the first attribute, which AddValue always writes as the name. Only
				// the first SEARCH with that name is renamed, and newName is not checked against
				// existing names.
				if (oldName.Equals(searchNode.Attributes.Item(0).Value))
				{
					searchNode.Attributes.Item(0).Value = newName;
					break;
				}
			}
		}
		
		/**
		* Method takes in the saved search and adds it to the xml file.
		* It saves the name, result size and the hidden results. 
		* All the parameters that were searched are inserted as subnodes to the saved
		* search.
		*/
		protected override void AddValue(object node)
		{
			XmlNodeList foundSearch = xmlDoc.GetElementsByTagName(SEARCHES_TAG);
			XmlElement savedSearch = xmlDoc.CreateElement(SEARCH_TAG);
			savedSearch.SetAttribute(SEARCH_NAME, ((SavedSearch) node).Name);
			savedSearch.SetAttribute(RESULTS_COUNT, ((SavedSearch)node).ResultSize.ToString());
			savedSearch.SetAttribute(REMOVED_RESULTS, ((SavedSearch) node).GetHiddenResultsAsString());		

			// Add the saved search node first, dropping the oldest one when the list is full
			if (xmlDoc.GetElementsByTagName(SEARCH_TAG).Count == MAX_SEARCHES)
			{
				foundSearch[0].RemoveChild(foundSearch[0].LastChild);
				foundSearch[0].InsertBefore(savedSearch, foundSearch[0].FirstChild);		
			}
			else 
			{
				foundSearch[0].InsertBefore(savedSearch, foundSearch[0].FirstChild);		
			}
			
			// Parameter nodes are appended after the SEARCH node is already in the tree, in
			// SavedSearchValues order.
			foreach (string sv in ((SavedSearch) node).SavedSearchValues)
			{
				XmlElement savedSearchParams = xmlDoc.CreateElement(PARAMS_TAG);
				savedSearchParams.SetAttribute(PARAM_VALUE, sv);
				savedSearch.AppendChild(savedSearchParams);
			}
		}
		
		/**
		* Method gets a savedsearch from the xml file and returns it to the
		* calling method. The parameters are added to the saved search as search
		* values.
		*/
		protected override object GetValue(string key)
		{
			SavedSearch savedSearch = null;			
			foreach(XmlNode searchNode in xmlDoc.GetElementsByTagName(SEARCH_TAG))
			{
				// Lookup uses the first attribute and stops at the first match; since new searches
				// go to the front, the newest of any duplicate names wins.
				if (key.Equals(searchNode.Attributes.Item(0).Value))
				{
					savedSearch = ReadSearch(searchNode);
					break;
				}
			}
			// Null when no SEARCH has that name.
			return savedSearch;
		}
		
		/**
		* Returns all hte saved searhes as an array list of SavedSearch
		*/
		protected override ArrayList GetValues()
		{
			ArrayList searches = new ArrayList();        
			foreach(XmlNode searchNode in xmlDoc.GetElementsByTagName(SEARCH_TAG))
			{
				// Each search is read from its own node, so searches with the same name all come back.
				searches.Add(ReadSearch(searchNode));
			}
			return searches;
		}

		/**
		* Builds a SavedSearch from one SEARCH node; GetValue and GetValues both read through it.
		*/
		private static SavedSearch ReadSearch(XmlNode searchNode)
		{
			SavedSearch savedSearch = new SavedSearch();
			savedSearch.Name = searchNode.Attributes.Item(0).Value;
			// A SEARCH with only two attributes has its second attribute read as result-ID
			// text, and ResultSize becomes that list's length. With three attributes, the
			// second is the count and the third is the hidden IDs.
			if ( searchNode.Attributes.Item( 2 ) == null)
			{
				savedSearch.SetResultsAsString(searchNode.Attributes.Item(1).Value);
				savedSearch.ResultSize = savedSearch.ResultIDs.Count;
			}
			else
			{
				savedSearch.ResultSize = int.Parse(searchNode.Attributes.Item(1).Value);
				savedSearch.SetHiddenResultsAsString(searchNode.Attributes.Item(2).Value);
			}
			foreach (XmlNode parameNode in searchNode.ChildNodes)
			{
				// Every child node must have a Value attribute; otherwise GetNamedItem
				// returns null and this line throws.
				savedSearch.AddSearchValue(parameNode.Attributes.GetNamedItem(PARAM_VALUE).Value);
			}
			return savedSearch;
		}
		
		/**
		 * Deletes the search item based on its name
		 */
		protected override void DeleteValue(string key)
		{
			foreach(XmlNode searchNode in xmlDoc.GetElementsByTagName(SEARCH_TAG))
			{
				if (key.Equals(searchNode.Attributes.Item(0).Value))
				{
					// Removes only the first matching SEARCH together with its PARAMS children; a
					// name that is not found changes nothing.
					XmlNode parent =  searchNode.ParentNode;
					parent.RemoveChild(searchNode);  
					break;
				}
			}
		}
	}
}
