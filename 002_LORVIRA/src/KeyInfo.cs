using System;

/// <summary>
/// Data Access - Key Information
/// </summary>
public class KeyInfo
{
    /** Unique identifier */
    private int keyInfoID;
    
    /** Unique identifier for the associated substance */
    private int substanceID;
    
    /** Key content for the substance */
    private String wiserData;
    
    /** Bibliography related to this substance */
    private Citation bibliography;

    /// <summary>
    /// Fields keep their defaults until a loader sets them; the Bibliography stays null when none
    /// is assigned.
    /// </summary>
    public KeyInfo()
    {
    }
    
    public int KeyInfoId
    {
        get { return keyInfoID; }
        set { this.keyInfoID = value; }
    }

    public int SubstanceId
    {
        get { return substanceID; }
        set { this.substanceID = value; }
    }
    
    public String WiserData
    {
        get { return wiserData; }
        set { this.wiserData = value; }
    }

    public Citation Bibliography
    {
        get { return bibliography; }
        set { this.bibliography = value; }
    }
}
