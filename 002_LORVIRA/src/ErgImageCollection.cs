using System;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Logic;

#region ErgImageCollection class

/// <summary>
/// Both setters mark the image list for reload; ErgImages queries the repository once after the list
/// is marked.
/// </summary>
public class ErgImageCollection
{
  #region Member Variables

  private bool mRestrictToSearchValues = false;
  private ErgImageEnums mErgImageTypeValue;
  private ErgImageType mErgImageType;
  private List<ErgImage> mErgImageList;
  private bool mDirty = true;

  #endregion
  #region Constructors

  public ErgImageCollection()
  {
  }

  #endregion
  #region Public Properties

  /// <summary>
  /// If true, restrict the image list to those matching the current ERG search terms.
  /// If false, or if search terms are not defined, return the entire set of images.
  /// </summary>
  public bool RestrictToSearchValues
  {
    get { return mRestrictToSearchValues; }
    set { this.mRestrictToSearchValues = value; mDirty = true; }
  }

  public ErgImageEnums ErgImageTypeValue
  {
    get { return mErgImageTypeValue; }
    // The type is resolved by the enum member's name, so each ErgImageEnums name must match a
    // stored image type name.
    set { mErgImageTypeValue = value; mErgImageType = ErgImageRepository.GetImageTypeByName(value.ToString()); mDirty = true; }
  }

  /// <summary>
  /// Returns the list of ERG Images, either for the entire image type or for the set filtered by
  /// the current search terms.
  /// </summary>
  public List<ErgImage> ErgImages
  {
    get
    {
      if (mDirty)
      {
        mErgImageList = ErgImageRepository.GetImagesByType(mErgImageType, mRestrictToSearchValues);
        mDirty = false;
      }
      return mErgImageList;
    }
  }

  /// <summary>
  /// Setting true makes ErgImages query the repository again on its next read.
  /// </summary>
  public bool ForceUpdate
  {
    set { if (value) mDirty = true; }
  }

  public string DescriptiveText
  {
    // Doubling "&" makes Windows Forms show a literal ampersand instead of an access-key
    // underline. Throws NullReferenceException until ErgImageTypeValue is set.
    get { return mErgImageType.Title.Replace("&", "&&"); }
  }    
  #endregion
}
#endregion
