using System;
using System.Collections.Generic;
using System.Collections;

using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Logic;
using LORVIRA.Wiser.Logic.Providers;

using log4net;

/// <summary>
/// Represents a <see cref="Substance"/>'s elements.
/// </summary>
public class SubstanceElements
{
    private const string DEF_PROVIDER_NAMESPACE_SUFFIX = ".Providers.";

    private const string PROVIDER_CREATE_ERR = "Error creating an element provider for element category ID = ";
    
    #region Instance Variables

    private static readonly ILog LOG;

    private static int m_keyInfoCategoryId;

    /// <summary>
    /// Helpful delimiter definitions
    /// </summary>
    private readonly char[] FULL_CLASS_NAME_DELIMS = { '.' };

    /// <summary>
    /// Set of "disclaimer" categories.  
    /// Key: element category id.
    /// Value: Disclaimer short names.
    /// </summary>
    private static Hashtable m_categoryToDisclaimer;

    /// <summary>
    /// All element category id's of a given substance.
    /// </summary>
    private BinarySearchTree existingElements;
    

    /// <summary>
    /// Cache of element category providers.
    /// </summary>
    private Dictionary<string, ElementProvider> providerCache;

    private ElementDataAccess elementDAO;
    private Substance substance;
    private SubstanceMenuLoader menuDAO;
    private ArrayList dataMenuItems;
    private ElementCategoryRepository elementCategoryDAO;
    private DisclaimerLoader disclaimerDAO = new DisclaimerLoader();

    #endregion


    #region Class Methods

    public SubstanceElements(Substance sub)
    {
        substance = sub;
        menuDAO = new SubstanceMenuLoader();
        elementDAO = new ElementDataAccess();
        elementCategoryDAO = new ElementCategoryRepository();
        providerCache = new Dictionary<string, ElementProvider>();
    }


    /// <summary>
    /// Static setup looks up the key-information category id and maps every MICROMEDEX category id
    /// to its disclaimer name. A lookup failure surfaces from the type initializer, after which the
    /// class cannot be used.
    /// </summary>
    static SubstanceElements()
    {
        LOG = LogManager.GetLogger(typeof(SubstanceElements));
        try 
        {
            ElementCategoryRepository ecd = new ElementCategoryRepository();
            
            m_keyInfoCategoryId = ecd.GetIdByAbbreviation("KEYI");
            
            m_categoryToDisclaimer = new Hashtable();
            foreach(string abbrv in ElementCategoryRepository.MICRO_MEDEX_ELEMENTS_ABBRVS)
            {
                // Add throws if two abbreviations resolve to the same category id.
                m_categoryToDisclaimer.Add(ecd.GetIdByAbbreviation(abbrv), DisclaimerLoader.MICROMEDEX_SHORTNAME);
            }
        }
        catch (ChartException e)
        {
            throw new SubstanceElementsException("SubstanceElements init", e);
        }
    }

    public ElementCategory FindElementByName(string abrev)
    {
        ElementCategoryRepository dao = new ElementCategoryRepository();
        return dao.GetByAbbreviation(abrev);
    }

    public ElementCategory FindElementByCode(string abrev)
    {
        ElementCategoryRepository dao = new ElementCategoryRepository();
        return dao.GetWithMenuItem(abrev);
    }

    /// <summary>
    /// Creates a list of "menu items" for use in the element selection screen.
    /// </summary>
    /// <returns>A list of "menu items".</returns>
    public ArrayList GetMenuItems(Profile profile)
    {
        try
        {
            // The substance's category ids are fetched once per instance and reused by
            // HasElementData.
            if (existingElements == null)
            {
                existingElements = elementDAO.GetElementCategories(substance);
            }

            // The menu is built once. Later calls return the first list, whatever profile they
            // pass.
            if (dataMenuItems != null)
            {
                return dataMenuItems;
            }

            dataMenuItems = new ArrayList();

            Hashtable parents = new Hashtable();
            ArrayList tempMenuItems = menuDAO.GetSubstanceMenuItems(substance, profile);

            // Parents must come before their children in the loaded list, because each child looks
            // up its parent by id in the parents table as the loop goes.
            foreach (MenuItem tempMenu in tempMenuItems)
            {
                DataMenuItem dataMenu = new DataMenuItem(tempMenu);

                if (tempMenu.ElementCategoryIdIsNull())
                { // no element attached; it's a parent
                    dataMenuItems.Add(dataMenu);
                    parents.Add(dataMenu.MenuItemID, dataMenu);
                }
                else // data element (not a parent)
                {
                    dataMenu.HasData = HasElementData(tempMenu.ElementCategoryID);

                    if (tempMenu.ParentMenuItemIdIsNull())
                    {
                        dataMenuItems.Add(dataMenu);
                    }
                    else
                    { // nest it under its parent
                        DataMenuItem parent = (DataMenuItem)parents[dataMenu.ParentMenuItemID];

                        if (parent.Children == null)
                        {
                            parent.Children = new ArrayList();
                        }

                        parent.Children.Add(dataMenu);
                    }
                }
            }

            // Remove the empty menu items
            ArrayList forRemoval = new ArrayList();
            int i = 0;
            foreach (DataMenuItem cur in dataMenuItems)
            {
                if (cur.ElementCategoryIdIsNull() && (cur.Children == null))
                {
                    forRemoval.Add(i);
                }
                i++;
            }

            // Removing from the end keeps the earlier saved indexes valid.
            for (int j = forRemoval.Count - 1; j >= 0; j--)
            {
                dataMenuItems.RemoveAt((int)forRemoval[j]);
            }

            return dataMenuItems;
        }
        catch (ChartException e)
        {
            dataMenuItems = null;
            throw new SubstanceElementsException("SubstanceElements.GetMenuItems", e);
        }
    

    }


    /// <summary>
    /// Used in generating the element selection screen.  <br />
    /// (Enable/disable) just the "live" items (ie, that exist with Wiser data).
    /// </summary>
    /// <param name="elementCategory">An element category ID.</param>
    /// <returns>True if the element has existing data on that element.</returns>
    public bool HasElementData(int elementCategory)
    {
        // The key-information topic is always shown as having data.
        if (elementCategory == m_keyInfoCategoryId)
        {
            return true;
        }

        return existingElements.Contains(elementCategory);
    }

    #endregion // Class Methods

}
