using System;
using System.Xml;
using System.Collections;

/// <summary>
/// Subclass of XmlStore providing 
/// methods to manipulate saved search information.
/// </summary>

public class SearchStore : XmlStore
{

    // Define some constants for manipulating the xml file
    private static string SEARCH_TAG = "SEARCH";
    private static string SEARCHES_TAG = "SEARCHES";
    private static string PARAMS_TAG = "PARAMS";

    private static string SEARCH_NAME = "Name";
    private static string RESULTS_COUNT = "ResultsCount";
    private static string REMOVED_RESULTS = "RemovedResults";
    private static string PARAM_VALUE = "Value";

    // Maximum number of searches that are stored in this data manager
    private static int MAX_SEARCHES = 10;
    
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="rootNode"></param>
    public SearchStore(String fileName, String rootNode) : base(fileName, rootNode)
    {
        // If we don't find a SEARCHES element, create one
        XmlNodeList nl = xmlDoc.GetElementsByTagName(SEARCHES_TAG);
        // This only adds an element the first time a file is opened; later constructions find
        // SEARCHES and add nothing. Save runs either way.
        if (nl.Count == 0)
        {
            // Get the configuration element
            XmlNodeList rootNodeList = xmlDoc.GetElementsByTagName(rootNode);

            // Add a SEARCHES element
            XmlNode searches = xmlDoc.CreateElement(SEARCHES_TAG);
            // This assumes the root element exists. rootNodeList[0] throws if the file has no
            // element with that name.
            rootNodeList[0].AppendChild(searches);
        }
        base.Save();            

    }

    public void AddSearch(SearchResultState s)
    {
        AddValue(s);
    }


    public SearchResultState GetSearchValue(String searchName)
    {
        return (SearchResultState)GetValue(searchName);
    }


    public ArrayList GetSearchValues()
    {
        return GetValues();
    }


    public void RemoveSearch(String sName)
    {
        DeleteValue(sName);
    }


    public void RenameSearch(String SNAME, String newName)
    {
        XmlNodeList nl = xmlDoc.GetElementsByTagName(SEARCH_TAG);

        foreach (XmlNode nd in nl)
        {
            // The name is read from the first attribute by position, which AddValue always writes
            // as Name.
            if (SNAME.Equals(nd.Attributes.Item(0).Value))
            {
                nd.Attributes.Item(0).Value = newName;
                break;
            }
        }
    }

    protected override void AddValue(Object node)
    {
        XmlNodeList nl = xmlDoc.GetElementsByTagName(SEARCHES_TAG);

        // Create new element for the search with a name attribute
        XmlElement s = xmlDoc.CreateElement(SEARCH_TAG);
        s.SetAttribute(SEARCH_NAME, ((SearchResultState)node).GetName());
        s.SetAttribute(RESULTS_COUNT, ((SearchResultState)node).GetResultSize().ToString());
        // Attribute order matters: the readers take Name, ResultsCount and RemovedResults by index
        // 0, 1 and 2.
        s.SetAttribute(REMOVED_RESULTS, ((SearchResultState)node).GetHiddenSubstanceIDsString());
                   
                   
       // Assumming the recorder only hold 10 searches
       if (xmlDoc.GetElementsByTagName(SEARCH_TAG).Count == MAX_SEARCHES)
        {
            // Remove the last element
            nl[0].RemoveChild(nl[0].LastChild);
            nl[0].InsertBefore(s, nl[0].FirstChild);
        }

        else
        {
            nl[0].InsertBefore(s, nl[0].FirstChild);
        }


        // Create elements for the parameters and add them to the search element
        foreach (String param in ((SearchResultState)node).GetSavedSearchValues())
        {
            XmlElement p = xmlDoc.CreateElement(PARAMS_TAG);
            p.SetAttribute(PARAM_VALUE, param);
            s.AppendChild(p);
        }
            
    }


    protected override Object GetValue(String key)
    {
        // Objects used to initialize and return the value
        SearchResultState search = null;

        // Retrieve the search element
        foreach (XmlNode nd in xmlDoc.GetElementsByTagName(SEARCH_TAG))
        {
            // Only the first search with this name is used; null is returned when none matches.
            if (key.Equals(nd.Attributes.Item(0).Value))
            {
                search = ReadSearch(nd);
                break;
            }
        }
        return search;
    }


    protected override ArrayList GetValues()
    {
        // ArrayList used to store and return all Search elements
        ArrayList values = new ArrayList();

        // Loop through the Search elements, and add each search found to our array list
        foreach (XmlNode nd in xmlDoc.GetElementsByTagName(SEARCH_TAG))
        {
            // Each entry is read from its own element, so searches that share a name keep their
            // own data.
            values.Add(ReadSearch(nd));
        }

        return values;
    }


    private SearchResultState ReadSearch(XmlNode nd)
    {
        SearchResultState search = new SearchResultState();

        search.SetName(nd.Attributes.Item(0).Value);

        // Get the old format and convert if applicable
        if (nd.Attributes.Item(2) == null)
        {
            search.SetResultIDsString(nd.Attributes.Item(1).Value);
            search.SetResultSize(search.GetResultIDs().Count);
        }

        else
        {
            // int.Parse throws FormatException if the stored count is not numeric.
            search.SetResultSize(int.Parse(nd.Attributes.Item(1).Value));
            search.SetHiddenSubstanceIDsString(nd.Attributes.Item(2).Value);
        }
        // Get search parameters
        foreach (XmlNode paramNode in nd.ChildNodes)
        {
            // Every child is taken to be a PARAMS element with a Value attribute; any
            // other child node throws here.
            search.AddSavedSearchValue(paramNode.Attributes.GetNamedItem(PARAM_VALUE).Value);
        }
        return search;
    }


    protected override void DeleteValue(string key)
    {
        // Get the search element with the name matching key and remove it
        foreach (XmlNode nd in xmlDoc.GetElementsByTagName(SEARCH_TAG))
        {
            // Only the first search with a matching name is removed; no match leaves the document
            // unchanged.
            if (key.Equals(nd.Attributes.Item(0).Value))
            {
                XmlNode parentNode = nd.ParentNode;
                parentNode.RemoveChild(nd);
                break;
            }

        }

    }

}
