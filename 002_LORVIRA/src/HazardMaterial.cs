/*
 * Holds one material's identifying data, sort orders, hazard flags and guide page through get/set
 * method pairs. Two members fill themselves in lazily. The guide page is created empty on first
 * read if none was set. The distance records are fetched by material id from ErgMaterialDao on
 * first read and then kept. Equality and hash code rest on the material id alone, and IsHazardous
 * and GetGuidePageLabel derive their results from the stored values.
 */
using System;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Holds the emergency response information of a material.
/// </summary>
public class HazardMaterial
{
    #region Attributes
    private int materialId;
    private string name;
    private string formula;
    private int unNumber;
    private int numericSortOrder;
    private int alphaSortOrder;
    private ErgGuidePage guidePage;
    private bool mayPolymerize;
    private bool isWaterReactive;
    private bool isTih;
    private bool isChemWeapon;
    private List<HazardRecord> ergDistanceList;
    #endregion

    #region Getters and Setters
    public int GetMaterialId()
    {
        return materialId;
    }

    public void SetMaterialId(int value)
    {
        materialId = value;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public string GetFormula()
    {
        return formula;
    }

    public void SetFormula(string value)
    {
        formula = value;
    }

    public int GetUnNumber()
    {
        return unNumber;
    }

    public void SetUnNumber(int value)
    {
        unNumber = value;
    }

    public int GetNumericSortOrder()
    {
        return numericSortOrder;
    }

    public void SetNumericSortOrder(int value)
    {
        numericSortOrder = value;
    }

    public int GetAlphaSortOrder()
    {
        return alphaSortOrder;
    }

    public void SetAlphaSortOrder(int value)
    {
        alphaSortOrder = value;
    }

    public ErgGuidePage GetGuidePage()
    {
        // A new empty page has page number 0, so a label read before any page is set shows "0".
        if (guidePage == null)
        {
            guidePage = new ErgGuidePage();
        }
        return this.guidePage;
    }

    public void SetGuidePage(ErgGuidePage value)
    {
        guidePage = value;
    }

    public bool MayPolymerize()
    {
        return mayPolymerize;
    }

    public void SetMayPolymerize(bool value)
    {
        mayPolymerize = value;
    }

    public bool IsWaterReactive()
    {
        return isWaterReactive;
    }

    public void SetIsWaterReactive(bool value)
    {
        isWaterReactive = value;
    }

    public bool IsTih()
    {
        return isTih;
    }

    public void SetIsTih(bool value)
    {
        isTih = value;
    }

    public bool IsChemWeapon()
    {
        return isChemWeapon;
    }

    public void SetIsChemWeapon(bool value)
    {
        isChemWeapon = value;
    }

    public List<HazardRecord> GetErgDistances()
    {
        // Fetched with the material id current at the first call; later id changes do not refresh
        // the kept list, while a null result is fetched again on the next call.
        if (ergDistanceList == null)
        {
            ergDistanceList = ErgMaterialDao.GetDistancesByMaterialId(materialId);
        }

        return ergDistanceList;
    }
    #endregion

    /// <summary>
    /// True when any of the water-reactive, IsTih or chemical-weapon flags is set; the polymerize
    /// flag plays no part.
    /// </summary>
    public bool IsHazardous()
    {
        return this.IsWaterReactive()
            || this.IsTih()
            || this.IsChemWeapon();
    }

    #region Private Members
    private String POLYMERIZE_STR = "P";

    /// <summary>
    /// Returns the guide page number as a string. If this material may polymerize, "P" is appended.
    /// </summary>
    /// <returns>Guide page number, [P].</returns>
    public string GetGuidePageLabel()
    {
        // For example page 128 with this material's polymerize flag set gives "128P"; the flag
        // read is the material's own, not the guide page's MayPolymerize.
        String notes = this.GetGuidePage().GuidePageNumber.ToString();
        if (this.MayPolymerize())
        {
            notes += POLYMERIZE_STR;
        }
        return notes;
    }
  
    #endregion

    /// <summary>
    /// Two HazardMaterial objects with the same material id are equal whatever their other fields
    /// differ in; null or any other type gives false.
    /// </summary>
    public override bool Equals(Object obj)
    {
        bool bRet = false;

        if (obj != null && obj is HazardMaterial)
        {
            bRet = this.GetMaterialId() == ((HazardMaterial)obj).GetMaterialId();
        }

        return bRet;
    }

    /// <summary>
    /// The id itself serves as the hash, so materials equal by id always hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return this.GetMaterialId();
    }
}
