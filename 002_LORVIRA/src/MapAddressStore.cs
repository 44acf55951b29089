/*
 * Keeps map addresses as ADDRESS elements, each with a Name attribute, under a MAPADDRESSLIST
 * element in the XML document held by the XmlStore base. The constructor makes sure the list
 * element exists: if it is missing, it appends one under the first element named rootNode and
 * saves the file. The public methods pass through to AddValue, GetValue, GetValues and
 * DeleteValue. These change or read xmlDoc in memory and do not call Save themselves.
 */
using System;
using System.Xml;
using System.Collections;

/// <summary>
/// Reads / Sets the map addresses kept in the XML store
/// </summary>
internal class MapAddressStore : XmlStore
{
    private static string MAPADDRESSLIST_TAG = "MAPADDRESSLIST";
    private static string ADDRESS_TAG = "ADDRESS";
    private static string ADDRESS_NAME = "Name";

    public MapAddressStore(string fileName, string rootNode ) : base(fileName, rootNode)
    {

        // Searches the whole document, so a list element anywhere in the file counts as already
        // present.
        XmlNodeList mapAddressNodes = this.xmlDoc.GetElementsByTagName(MAPADDRESSLIST_TAG);

        // Maladdress configuration item does NOT exist - create it
        if (mapAddressNodes.Count == 0)
        {

            // Get a reference to the RootNode
            XmlNodeList rootNodeList = this.xmlDoc.GetElementsByTagName(rootNode);

            // Create the element itself
            XmlNode nodeElement = xmlDoc.CreateElement(MAPADDRESSLIST_TAG);

            // Get  Append it as a child the RootNode
           rootNodeList[0].AppendChild(nodeElement);

            // Commit the change to the file
            base.Save();
        }		
    }
    public void AddAddress(string _address)
    {
        this.AddValue(_address);
    }

    public string FindAddress(string key)
    {
        return (string)this.GetValue(key);
    }

    public System.Collections.ArrayList GetAllAddresses()
    {
        return this.GetValues();
    }

    public void RemoveAddress(string key)
    {
        this.DeleteValue(key);
    }

    protected override void AddValue(object node)
    {
        XmlNodeList mapAdressList = this.xmlDoc.GetElementsByTagName(MAPADDRESSLIST_TAG);
        XmlElement child = xmlDoc.CreateElement(ADDRESS_TAG);

        child.SetAttribute(ADDRESS_NAME, (string)node);
        // The new address is placed after the last child of the first list element, so addresses
        // keep the order they were added in. Duplicates are not checked.
        mapAdressList[0].InsertAfter(child, mapAdressList[0].LastChild);
       
    }

    /// <summary>
    /// Returns the stored string that equals the key, which is the key itself, or null if none
    /// matches. Only the first attribute of each ADDRESS element is compared, and a null key
    /// throws.
    /// </summary>
    protected override Object GetValue(string key)
    {
        string ret = null;
        XmlNodeList mapAdressRow = this.xmlDoc.GetElementsByTagName(ADDRESS_TAG);
        foreach (XmlNode node in mapAdressRow)
        {
            if (key.Equals(node.Attributes.Item(0).Value))
            {
                ret = node.Attributes.Item(0).Value;
                break;
            }
        }
        return ret;
    }

    protected override System.Collections.ArrayList GetValues()
    {
        ArrayList retList = new ArrayList();
        XmlNodeList mapAdressRow = this.xmlDoc.GetElementsByTagName(ADDRESS_TAG);
        foreach (XmlNode node in mapAdressRow)
        {
             // Each value goes through GetValue, which returns the first match. Two entries "A"
             // therefore give ["A", "A"].
             retList.Add(this.GetValue(node.Attributes.Item(0).Value));
        }
        return retList;
    }
    
    protected override void DeleteValue(string key)
    {
        XmlNode Parent;
        XmlNodeList mapAdressRow = this.xmlDoc.GetElementsByTagName(ADDRESS_TAG);

        foreach (XmlNode node in mapAdressRow)
        {
            // Only the first matching element is removed. A key with no match changes nothing.
            if (key.Equals(node.Attributes.Item(0).Value))
            {
                Parent = node.ParentNode;
                Parent.RemoveChild(node);
                break;
            }
        }
    }
    /// <summary>
    /// Removes the whole MAPADDRESSLIST element, not just its children. Afterwards AddValue finds
    /// no list element to add to.
    /// </summary>
    public void ClearAddressList()
    {
        XmlNodeList mapAdresses = this.xmlDoc.GetElementsByTagName(MAPADDRESSLIST_TAG);
        XmlNode Parent = mapAdresses[0].ParentNode;
        Parent.RemoveChild(mapAdresses[0]);
    }

}
