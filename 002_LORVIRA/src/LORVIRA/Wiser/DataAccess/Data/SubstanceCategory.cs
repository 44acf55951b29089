using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using LORVIRA.Wiser.Logic;

namespace LORVIRA.Wiser.DataAccess.Data
{
  /// <summary>
  /// Substance category class
  /// </summary>
  public class SubstanceCategory
  {
    #region Data members
    /// <summary>
    /// Name of the "Biological" top-level category
    /// </summary>
    public const string BIOLOGICAL_NAME = "Biological";

    /// <summary>
    /// Parent ID value of a category without a parent
    /// </summary>
    public static int NO_PARENT = -1;

    /// <summary>
    /// Search value ID of a category without a search value
    /// </summary>
    public static int NO_SEARCH_VALUE = -1;

    private int substanceCategoryId;
    private string name;


    /// <summary>
    /// Test if our parent has been set
    /// </summary>
    protected bool parentAssigned = false;
    /// <summary>
    /// Test to see if children have been set
    /// </summary>
    protected bool childrenAssigned = false;
    private int parentId = NO_PARENT;
    private int searchValueId = NO_SEARCH_VALUE;
    private SubstanceCategory parent;

    private ArrayList children = new ArrayList();
    #endregion

    #region Convenience methods
    /// <summary>
    /// Get all the root categories
    /// </summary>
    /// <returns></returns>
    public static List<SubstanceCategory> GetRootCategories()
    {
      // Builds the whole tree in one pass from a single DAO call, linking copies so the DAO's own
      // objects are left untouched.
      List<SubstanceCategory> roots = new List<SubstanceCategory>();
      List<SubstanceCategory> allCategories =
          new SubstanceCategoryDao().GetAll();
      // generate a new hashtable of category ID->category object
      Dictionary<int, SubstanceCategory> hash =
          new Dictionary<int, SubstanceCategory>();
      SubstanceCategory newCat = null;
      SubstanceCategory parent = null;
      // GetAll must list each parent before its children: the hash lookup throws
      // KeyNotFoundException for a parent not yet seen, and a duplicate ID makes hash.Add throw
      // ArgumentException.
      foreach (SubstanceCategory cat in allCategories)
      {
        // The copy carries only ID, name, parent ID and search value ID; parent and children start
        // unset.
        newCat = new SubstanceCategory(cat);
        if (newCat.ParentId == NO_PARENT)
        {
          // if this category object has no parent id, add it right away
          roots.Add(newCat);
        }
        else
        {
          // otherwise, grab its parent from the hash and link the 
          // category object to its parent and vice-versa
          parent = hash[newCat.ParentId];
          parent.AddChild(newCat);
          newCat.Parent = parent;
        }
        // add the new category object to the hash
        hash.Add(newCat.SubstanceCategoryId, newCat);
      }

      // set all the parent and child lists as populated
      // since we have manually populated all the lists
      foreach (SubstanceCategory cat in hash.Values)
      {
        // Marking every node as assigned stops later Parent or Children reads from lazy loading:
        // roots would otherwise call PopulateParent, which throws, and leaves would query the DAO.
        cat.parentAssigned = true;
        cat.childrenAssigned = true;
      }

      // e.g. IDs 1 (parent -1), 2 (parent 1) and 3 (parent 2) give one root, 1, whose child is 2,
      // whose child is 3.
      return roots;
    }

    /// <summary>
    /// Get the categories for a given app mode
    /// </summary>
    /// <param name="modeTdc">the app mode</param>
    /// <returns>the list of categories</returns>
    public static List<SubstanceCategory> GetCategories(AppModeTdc modeTdc)
    {
      return new SubstanceCategoryDao().GetByMode(modeTdc);
    }

    /// <summary>
    /// Get associated categories
    /// </summary>
    /// <param name="substanceCategoryIDs">Category ID List</param>
    /// <returns>the list of categories</returns>
    public static List<SubstanceCategory> GetCategories(List<int> substanceCategoryIDs)
    {
      return new SubstanceCategoryDao().GetByIds(substanceCategoryIDs);
    }

    /// <summary>
    /// Get the child categories of a category
    /// </summary>
    /// <param name="parentCategory">the parent category object</param>
    /// <returns>the child categories</returns>
    public static List<SubstanceCategory> GetChildCategories(SubstanceCategory parentCategory)
    {
      return new SubstanceCategoryDao().GetChildren(parentCategory);
    }

    #endregion
    #region Constructors

    /// <summary>
    /// Default constructor
    /// </summary>
    public SubstanceCategory() { }

    /// <summary>
    /// Construct from an existing category object
    /// </summary>
    /// <param name="cat">given category object</param>
    public SubstanceCategory(SubstanceCategory cat) :
        this(cat.SubstanceCategoryId,
            cat.Name,
            cat.ParentId,
            cat.searchValueId) { }

    /// <summary>
    /// Construct from given elements
    /// </summary>
    /// <param name="substanceCategoryId">the unique id</param>
    /// <param name="name">the display name</param>
    /// <param name="parentId">the parent category ID</param>
    public SubstanceCategory(int substanceCategoryId, string name, int parentId, int searchValueId)
    {
      this.SubstanceCategoryId = substanceCategoryId;
      this.Name = name;
      this.ParentId = parentId;
      this.SearchValueId = searchValueId;
    }
    #endregion
    #region Methods

    /// <summary>
    /// Get the substance category ID
    /// </summary>
    public int SubstanceCategoryId
    {
      get { return substanceCategoryId; }
      set { substanceCategoryId = value; }
    }

    /// <summary>
    /// Get the category name
    /// </summary>
    public string Name
    {
      get { return name; }
      set { name = value; }
    }

    /// <summary>
    /// Get the parent ID
    /// </summary>
    public int ParentId
    {
      get { return parentId; }
      set { parentId = value; }
    }

    /// <summary>
    /// Get the search value id
    /// </summary>
    public int SearchValueId
    {
      get { return searchValueId; }
      set { searchValueId = value; }
    }
    /// <summary>
    /// Get the parent object
    /// </summary>
    [XmlIgnore]
    public SubstanceCategory Parent
    {
      get
      {
        // Without an assigned parent this calls PopulateParent, which throws NotSupportedException
        // here, so IsRoot only works on categories from GetRootCategories or with Parent set,
        // unless a subclass overrides it.
        if (!parentAssigned)
        {
          // populate it
          PopulateParent();
        }
        return parent;
      }

      set
      {
        parent = value;
        parentAssigned = true;
      }
    }

    /// <summary>
    /// Get the children objects
    /// </summary>
    [XmlIgnore]
    public ArrayList Children
    {
      get
      {
        // AddChild and the setter both mark children as assigned, so after either one the DAO is
        // never asked for more children.
        if (!childrenAssigned)
        {
          // populate it
          PopulateChildren();
        }
        return children;
      }

      set
      {
        children = value;
        childrenAssigned = true;
      }
    }

    /// <summary>
    /// Test is this is a leaf
    /// </summary>
    public bool IsLeaf
    {
      // May trigger a DAO query when children were never assigned.
      get { return Children.Count == 0; }
    }

    /// <summary>
    /// Test if this is the root
    /// </summary>
    public bool IsRoot
    {
      get { return Parent == null; }
    }

    /// <summary>
    /// Add a child
    /// </summary>
    /// <param name="child">the child to add</param>
    public void AddChild(SubstanceCategory child)
    {
      children.Add(child);
      childrenAssigned = true;
    }
    #endregion
    #region Protected data population methods

    /// <summary>
    /// Populate our parent
    /// </summary>
    protected virtual void PopulateParent()
    {
      // Subclasses that read Parent on categories not linked by GetRootCategories must override
      // this.
      throw new NotSupportedException();
    }

    /// <summary>
    /// Populate the children for this node
    /// </summary>
    protected virtual void PopulateChildren()
    {
      children.AddRange(new SubstanceCategoryDao().GetChildren(this));
    }
    #endregion
    #region System.Object overrides
    /// <summary>
    /// Override the equals method
    /// </summary>
    /// <param name="obj">the object to compare</param>
    /// <returns>true of the category IDs match, else false</returns>
    public override bool Equals(object obj)
    {
      // Equality and hash code use only the category ID; name, parent and search value are
      // ignored, which keeps the two consistent for dictionary keys.
      bool result = false;
      if (obj != null && obj is SubstanceCategory)
      {
        SubstanceCategory cat = (SubstanceCategory)obj;
        result = (cat.SubstanceCategoryId == this.SubstanceCategoryId);
      }
      return result;
    }

    /// <summary>
    /// Get the hash code for this object
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
      return SubstanceCategoryId;
    }
    #endregion
  }
}
