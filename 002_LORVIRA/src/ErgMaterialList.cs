using System;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;

public class ErgMaterialList {

  /// <summary>
  /// -1 marks that no count has been fetched yet, as a real count is never negative.
  /// </summary>
  private const int UNINIT_NUM_MATERIALS = -1;

  private int numMaterialsVisible;

  private string searchText;

  private MaterialSortOrder sortOrder;

  private bool materialsCacheInvalid;

  private int numMaterialsCache = UNINIT_NUM_MATERIALS;

  public ErgMaterialList() {
  }

  /// <summary>
  /// Fetches the list of materials to display
  /// </summary>
  /// <param name="startMaterial">the offset of the material to start at</param>
  /// <returns></returns>
  public List<HazardMaterial> GetMaterials(int startMaterial) {
    // A negative page size means no page is fetched, and null is returned instead of a list.
    if (numMaterialsVisible < 0) {
      return null;
    }

    return ErgMaterialDao.FindMaterials(startMaterial, numMaterialsVisible, searchText, sortOrder);
  }

  public MaterialSortOrder SortOrder {
    get { return sortOrder; }
    set { sortOrder = value; }
  }

  /// <summary>
  /// Changing the search text forces the count to be fetched again. Changing SortOrder does not,
  /// even though CountMaterials takes the sort order.
  /// </summary>
  public string SearchText {
    get { return searchText; }
    set {
      searchText = value;
      materialsCacheInvalid = true;
    }
  }

  /// <summary>
  /// Gets the number of materials that should be displayed at a time
  /// </summary>
  public int NumMaterialsVisible {
    get { return numMaterialsVisible; }
    set { numMaterialsVisible = value; }
  }

  /// <summary>
  /// Gets the total number of materials in the lookup.
  /// </summary>
  public int NumDisplayMaterials {
    get {
      try {
        // Perform a materials search if necessary
        if (numMaterialsCache == UNINIT_NUM_MATERIALS || materialsCacheInvalid) {
          // The count is cached and queried again only after the first read or after SearchText
          // changes.
          numMaterialsCache = ErgMaterialDao.CountMaterials(sortOrder, searchText);
          materialsCacheInvalid = false;
        }
      }
      catch (Exception exps) {
        throw new Exception("ErgMaterialList.NumDisplayMaterials", exps);
      }
      return numMaterialsCache;
    }
  }
}
