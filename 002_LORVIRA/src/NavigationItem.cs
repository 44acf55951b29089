/*
 * Describes one item in a tree of tools and reference topics, with a name, an optional short name,
 * an icon, a tool ID and a parent ID. Loading goes through a shared ToolItemDao. The static
 * methods fetch the root items or single items by ID, GetChildren asks for this item's children,
 * and Parent loads the parent on first use.
 */
using System;
using System.Collections;

/// <summary>
/// Data Access - reference topic tools
/// </summary>
public class NavigationItem
{
    /// <summary>
    /// Stays -1 for items made with the parameterless constructor until Id is set.
    /// </summary>
    private int mId = -1;
    private String mName;
    private String mPpcName;
    private byte[] mIcon;
    /// <summary>
    /// NO_TOOL (-1) means no tool is attached to the item.
    /// </summary>
    private int mToolId = NO_TOOL;
    private int mParentId;
    private NavigationItem mParent;
    
    public static int NO_TOOL = -1;

    private static ToolItemDao sDao = new ToolItemDao();

    /// <summary>
    /// GetByTool casts each value to int and uses it as an item ID, so these numbers must match the
    /// stored IDs.
    /// </summary>
    public enum Tool
    {
        Erg = 1,
        DoseEstimator = 3,
        StartAlgorithm = 4,
        JumpStartAlgorithm = 5,
        RefRadEmergencyContacts = 7,
        RefRadInitialOnsite = 8,
        RefRadManualFirstResponders = 9,
        RefRadPocketGuide = 10,
        Wmd = 11,
        RadUnitConverter = 14
    }
    
    public NavigationItem()
    {
    }

    public NavigationItem(int id, String name, String ppcName, byte[] icon, int toolId, int parentId)
    {
        mId = id;
        mName = name;
        mPpcName = ppcName;
        mIcon = icon;
        mToolId = toolId;
        mParentId = parentId;
    }

    public int Id
    {
        get { return mId; }
        set { mId = value; }
    }

    public String Name
    {
        get { return mName; }
        set { mName = value; }
    }

    public String PpcName
    {
        get
        {
            // Only null falls back to Name; an empty string is returned as it is.
            if (mPpcName == null)
            {
                return Name;
            } 
            else
            {
                return mPpcName;
            }
        }
    }
    
    public byte[] Icon
    {
        get { return mIcon; }
    }

    public int ToolId
    {
        get { return mToolId; }
        set { mToolId = value; }
    }

    public int ParentId
    {
        get { return mParentId; }
        set { mParentId = value; }
    }
    
    public NavigationItem Parent
    {
        get
        {
            // A parent ID of 0 means no parent. A loaded parent is cached, but a null result is
            // looked up again on the next read.
            if (mParent == null && mParentId != 0)
            {
                mParent = new ToolItemDao().GetToolItemById(mParentId);
            }

            return mParent;
        }
        set { mParent = value; }
    }

    public ArrayList GetChildren()
    {
        // Not cached: each call queries the DAO again.
        return sDao.GetChildToolItems(this);
    }

    public static ArrayList GetAll()
    {
        return sDao.GetRootToolItems();
    }
    
    public static NavigationItem GetByTool(Tool tool)
    {
        return sDao.GetToolItemById((int)tool);
    }

    public static NavigationItem GetById(int id)
    {
        return sDao.GetToolItemById(id);
    }
}
