/*
 * Fills a given menu or context menu with a None item and one submenu per subject type, whose
 * children are the subjects loaded from the repository for that type. Each created item is mapped
 * to its subject, with None mapped to null. Any click raises SubjectSelected with that subject and
 * the clicked item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using LORVIRA.Wiser.DataAccess.Data;
using MenuItem = System.Windows.Forms.MenuItem;

public class SubjectMenuBuilder {
  #region class SubjectSelectedEventArgs
  public class SubjectSelectedEventArgs : EventArgs {
    private SearchSubject mSubject;
    private MenuItem mSelectedItem;

    public SubjectSelectedEventArgs(SearchSubject subject, MenuItem selectedItem) {
      mSubject = subject;
      mSelectedItem = selectedItem;
    }

    public SearchSubject Subject {
      get { return mSubject; }
    }

    public MenuItem SelectedItem {
      get { return mSelectedItem; }
    }
  }
  #endregion

  #region Delegate Definition SubjectSelectedHandler
  public delegate void SubjectSelectedHandler(object sender, SubjectSelectedEventArgs e);
  #endregion

  public const string GROUP_BY_NONE_TXT = "None";

  /// <summary>
  /// Parallel to TYPES: TYPE_NAMES[i] is the label for TYPES[i]. The build loop runs over
  /// TYPES.Length, so both arrays must keep the same length and order.
  /// </summary>
  public static readonly String[] TYPE_NAMES = new String[] { "Properties", "Symptoms", "Categories", "NFPA 704", "Transport" };

  public static readonly SearchSubjectType[] TYPES = new SearchSubjectType[] { SearchSubjectType.PROPERTY, SearchSubjectType.SYMPTOM, SearchSubjectType.SUBSTANCE_CATEGORY, SearchSubjectType.NFPA, SearchSubjectType.ERG_IMAGE };

  private MenuItem mNoneItem;

  /// <summary>
  /// Adds a listener who will respond to subject changes.
  /// </summary>
  public event SubjectSelectedHandler SubjectSelected;

  private SearchSubjectRepository searchSubjectDao = new SearchSubjectRepository();

  /// <summary>
  /// Lets the shared click handler find the subject for whichever item was clicked; the None item
  /// maps to null.
  /// </summary>
  private Dictionary<MenuItem, SearchSubject> mSubjectLookup = new Dictionary<MenuItem, SearchSubject>();

  public SubjectMenuBuilder(MenuItem menuItem) {
    BuildMenuItems(menuItem.MenuItems);
  }

  public SubjectMenuBuilder(ContextMenu contextMenu) {
    BuildMenuItems(contextMenu.MenuItems);
  }

  /// <summary>
  /// Gets a handle to the "None" MenuItem item
  /// </summary>
  public MenuItem NoneItem {
    get { return mNoneItem; }
  }

  /// <summary>
  /// Fires the subject changed event
  /// </summary>
  /// <param name="e"></param>
  protected void RaiseSubjectSelected(SubjectSelectedEventArgs e) {
    // With no listeners attached, the event is null and the click is dropped.
    if (SubjectSelected != null) {
      SubjectSelected(this, e);
    }
  }



  #region Private Methods
  protected void BuildMenuItems(Menu.MenuItemCollection menuItems) {
    mNoneItem = new MenuItem();
    mNoneItem.Text = GROUP_BY_NONE_TXT;
    mNoneItem.Click += new EventHandler(ChildItem_Click);
    mSubjectLookup.Add(mNoneItem, null);
    menuItems.Add(mNoneItem);

    for (int i = 0; i < TYPES.Length; i++) {
      menuItems.Add(BuildTypeSubMenu(TYPE_NAMES[i], TYPES[i]));
    }
  }

  private MenuItem BuildTypeSubMenu(string menuItemText, SearchSubjectType subjectType) {
    MenuItem typeParent = new MenuItem();
    typeParent.Text = menuItemText;

    MenuItem itemChild;
    // One repository query per type, run while the menu is built; a type with no subjects yields
    // an empty submenu.
    ArrayList subjects = searchSubjectDao.FindByType(subjectType);
    foreach (SearchSubject childSubject in subjects) {
      itemChild = new MenuItem();
      itemChild.Text = childSubject.SearchSubjectValue;
      itemChild.Click += new EventHandler(ChildItem_Click);
      mSubjectLookup.Add(itemChild, childSubject);
      typeParent.MenuItems.Add(itemChild);
    }

    return typeParent;
  }

  private void ChildItem_Click(object sender, EventArgs e) {
    // The sender must be an item created by this builder, otherwise the dictionary lookup throws.
    RaiseSubjectSelected(new SubjectSelectedEventArgs(mSubjectLookup[(MenuItem)sender], (MenuItem)sender));
  }
  #endregion
}
