/*
 * Builds two fixed in-memory lists of HazmatEntry items when constructed, one ordered by
 * identification number and one by name, and exposes each through a property. Entries without a
 * number use -1 as their id and are listed ahead of the numbered ones in the numeric list. The two
 * lists are filled separately, so the alphabetic list holds names such as AC and Acetal that the
 * numeric list does not.
 */
using System.Collections;

public class HazmatIndex
{
  // This list stores the actual guide number list in numberical order
  private ArrayList numericList = new ArrayList();    
  // This stores the guide lists in alphabetic order
  private ArrayList alphabeticList = new ArrayList();
  


  public HazmatIndex(){
    LoadNumericEntries();
    LoadAlphabeticEntries();
  }
  
  /// <summary>
  /// Generates the numericList
  /// </summary>
  public void LoadNumericEntries() {

    // Each call appends to the list without clearing it, so calling this again after the
    // constructor adds a second copy of every entry.
    numericList.Add(new HazmatEntry(-1, 112, "Ammonium nitrate-fuel oil mixtures"));
    numericList.Add(new HazmatEntry(-1, 158, "Biological agents"));
    numericList.Add(new HazmatEntry(-1, 112, "Blasting agent, n.o.s."));
    numericList.Add(new HazmatEntry(-1, 112, "Explosive A"));
    numericList.Add(new HazmatEntry(-1, 112, "Explosive B"));
    numericList.Add(new HazmatEntry(-1, 114, "Explosive C"));
    numericList.Add(new HazmatEntry(-1, 112, "Explosives, division 1.1, 1.2, 1.3, 1.5 or 1.6"));
    numericList.Add(new HazmatEntry(-1, 114, "Toxins"));
    // Names that share one number, such as the two Acetylene entries under 1001, are separate
    // entries with the same id and guide number.
    numericList.Add(new HazmatEntry(1001, 116, "Acetylene"));
    numericList.Add(new HazmatEntry(1001, 116, "Acetylene, dissolved"));
    numericList.Add(new HazmatEntry(1002, 122, "Air, Compressed"));
    numericList.Add(new HazmatEntry(1003, 122, "Air, refrigerated liquid (cryogenic liquid)"));
    numericList.Add(new HazmatEntry(1003, 122, "Air, refrigerated liquid (cryogenic liquid) non-pressurized"));
    numericList.Add(new HazmatEntry(1005, 125, "Ammonia, anhydrous"));
  }

  /// <summary>
  /// Gernerates an alphabeticList
  /// </summary>
  public void LoadAlphabeticEntries() {

    // Kept in name order by hand; a new entry must be inserted at its alphabetic place, since
    // nothing sorts the list.
    alphabeticList.Add(new HazmatEntry(1051, 117, "AC"));
    alphabeticList.Add(new HazmatEntry(1956, 126, "Accumulators, pressurized, pneumatic or hydraulic"));
    alphabeticList.Add(new HazmatEntry(1088, 127, "Acetal"));
    alphabeticList.Add(new HazmatEntry(1089, 129, "Acetaldehyde"));
    alphabeticList.Add(new HazmatEntry(1841, 171, "Acetaldehyde ammonia"));
    alphabeticList.Add(new HazmatEntry(2332, 129, "Acetaldehyde oxime"));
    alphabeticList.Add(new HazmatEntry(1001, 116, "Acetylene"));
    alphabeticList.Add(new HazmatEntry(1001, 116, "Acetylene, dissolved"));
    alphabeticList.Add(new HazmatEntry(1002, 122, "Air, Compressed"));
    alphabeticList.Add(new HazmatEntry(1003, 122, "Air, refrigerated liquid (cryogenic liquid)"));
    alphabeticList.Add(new HazmatEntry(1003, 122, "Air, refrigerated liquid (cryogenic liquid) non-pressurized"));
    alphabeticList.Add(new HazmatEntry(1005, 125, "Ammonia, anhydrous"));
    alphabeticList.Add(new HazmatEntry(-1, 112, "Ammonium nitrate-fuel oil mixtures"));
    alphabeticList.Add(new HazmatEntry(-1, 158, "Biological agents"));
    alphabeticList.Add(new HazmatEntry(-1, 112, "Blasting agent, n.o.s."));
    alphabeticList.Add(new HazmatEntry(-1, 112, "Explosive A"));
    alphabeticList.Add(new HazmatEntry(-1, 112, "Explosive B"));
    alphabeticList.Add(new HazmatEntry(-1, 114, "Explosive C"));
    alphabeticList.Add(new HazmatEntry(-1, 112, "Explosives, division 1.1, 1.2, 1.3, 1.5 or 1.6"));
    alphabeticList.Add(new HazmatEntry(-1, 114, "Toxins"));


  }

  /// <summary>
  /// Simple Accesor for the alphabeticList
  /// </summary>
  public ArrayList AlphabeticList {
    get {
      // Returns the list object itself, so entries a caller adds or removes change what every
      // later reader of this index sees.
      return alphabeticList;
    }
  }

  /// <summary>
  /// Simple accesor for the numericList
  /// </summary>
  public ArrayList NumericList {
    get {
      // Same shared list object as above, so a caller's changes stay in the index.
      return numericList;
    }
  }
}
