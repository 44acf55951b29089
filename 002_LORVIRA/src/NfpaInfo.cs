using System.Collections;
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Encapsulates hazard color code information for the NFPA Hazardous material
///detection symbols.
/// </summary>
public class NfpaInfo
{
    //Constructors
    /*
    * Default constructor.
    */
    public NfpaInfo()
    {
    }


//Accessors and Mutators
    public int NfpaInfoId
    {
        get { return nfpaInfoId; }
        set { nfpaInfoId = value; }
    }

    public int SubstanceId
    {
        get { return substanceID; }
        set { substanceID = value; }
    }

    public HazardInfo HealthHazard
    {
        // Each rating lives in a Hashtable under a fixed key; an unset rating returns null.
        get { return (HazardInfo) nfpaHazards[HEALTH_HAZARD_KEY]; }
        set { nfpaHazards[HEALTH_HAZARD_KEY] = value; }
    }

    public HazardInfo FlammabilityHazard
    {
        get { return (HazardInfo) nfpaHazards[FLAMMABILITY_HAZARD_KEY]; }
        set { nfpaHazards[FLAMMABILITY_HAZARD_KEY] = value; }
    }

    public HazardInfo InstabilityHazard
    {
        get { return (HazardInfo) nfpaHazards[INSTABILITY_HAZARD_KEY]; }
        set { nfpaHazards[INSTABILITY_HAZARD_KEY] = value; }
    }

    public HazardInfo SpecialHazard
    {
        get { return (HazardInfo) nfpaHazards[SPECIAL_HAZARD_KEY]; }
        set { nfpaHazards[SPECIAL_HAZARD_KEY] = value; }
    }

    public string QualifyingDescription
    {
        get { return qualifyingDescription; }
        set { qualifyingDescription = value; }
    }
    private const string HEALTH_HAZARD_KEY = "health";
    private const string FLAMMABILITY_HAZARD_KEY = "flammability";
    private const string INSTABILITY_HAZARD_KEY = "instability";
    private const string SPECIAL_HAZARD_KEY = "special";
    private int nfpaInfoId;
    private int substanceID;
    private Hashtable nfpaHazards = new Hashtable();
    private string qualifyingDescription;
}
