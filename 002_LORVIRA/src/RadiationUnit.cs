using System;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Logic;

/// <summary>
/// Radiation unit object, i.e. Roentgens, mSv, etc
/// </summary>
public class RadiationUnit
{
  #region Data members
  private int radiationUnitId;
  private String name;
  private String abbreviation;
  private List<RadiationUnitMultiple> multiples;
  private List<ExpandedRadiationUnit> expandedRadiationUnits;
  #endregion
  #region Properties
  /// <summary>
  /// Get the radiation unit ID
  /// </summary>
  public int RadiationUnitId
  {
    get { return this.radiationUnitId; }
    set { this.radiationUnitId = value; }
  }

  /// <summary>
  /// Get the unit name
  /// </summary>
  public String Name
  {
    get { return this.name; }
    set { this.name = value; }
  }

  /// <summary>
  /// Get the unit abbreviation
  /// </summary>
  public String Abbreviation
  {
    get { return this.abbreviation; }
    set { this.abbreviation = value; }
  }

  /// <summary>
  /// Get the multiples for this unit
  /// </summary>
  public List<RadiationUnitMultiple> Multiples
  {
    get
    {
      // Loaded on first access and kept; a null result would be fetched again on the next read.
      if (multiples == null)
        multiples = RadiationUnitMultipleRepository.Instance.GetMultiplesByUnit(this);
      return multiples;
    }

  }

  /// <summary>
  /// Retrieve the collection of expanded radiation units for this unit.
  /// </summary>
  /// <returns>
  /// A List object populated with ExpandedRadiationUnit objects.
  /// </returns>
  public List<ExpandedRadiationUnit> ExpandedRadiationUnits
  {
    get
    {
      if (expandedRadiationUnits == null)
      {
        // Built once: the base unit first, then one entry per multiple in repository order, so two
        // multiples give three entries. Later changes to the multiples are not reflected.
        expandedRadiationUnits = new List<ExpandedRadiationUnit>();
        expandedRadiationUnits.Add(new ExpandedRadiationUnit(this)); // base unit
        foreach (RadiationUnitMultiple multiple in this.Multiples)
        {
          expandedRadiationUnits.Add(new ExpandedRadiationUnit(this, multiple));
        }
      }
      return expandedRadiationUnits;

    }
  }
  #endregion
  #region Constructors

  public RadiationUnit()
  {

  }

  public RadiationUnit(Int32 radiationUnitId, String name, String abbreviation)
  {
    this.RadiationUnitId = radiationUnitId;
    this.Name = name;
    this.Abbreviation = abbreviation;
  }


  #endregion
  #region object overrides
  public override bool Equals(object obj)
  {
    // Units match by ID alone; null or another type yields false. GetHashCode returns the same ID
    // to stay consistent.
    return (obj is RadiationUnit && this.RadiationUnitId == ((RadiationUnit)obj).RadiationUnitId);
  }

  public override int GetHashCode()
  {
    return this.RadiationUnitId;
  }
  #endregion
}
