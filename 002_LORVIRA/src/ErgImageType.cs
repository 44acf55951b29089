using System;

/// <summary>
/// Plain data holder with no equality override, so two instances with the same ID are different
/// objects to Equals and dictionaries.
/// </summary>
public class ErgImageType
{
  #region Data members
  private int       ergImageTypeId;
  private String    name;
  private String    title;
  #endregion
  #region Accessors and Mutators
  #region ErgImageTypeId
  /// <summary>
  /// Retrieve the ERG image type id.
  /// </summary>
  /// <returns>A int value containing the ERG image type id.</returns>
  public int ErgImageTypeId
  {
    get      { return (this.ergImageTypeId); }
    set      { this.ergImageTypeId = value; }
  } 
  #endregion
  #region Name
  /// <summary>
  /// Retrieve the ERG image type name.
  /// </summary>
  public String Name
  {
    get      { return (this.name); }
    set      { this.name = value; }
  } 
  #endregion
  #region Title
  /// <summary>
  /// Retrieve the ERG image type title.
  /// </summary>
  public String Title
  {
    get      { return (this.title); }
    set      { this.title = value; }
  } 
  #endregion
  #endregion
}
