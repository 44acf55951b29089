using System;

/** A data structure to hold the Wiser database version information */
public class DatabaseVersion
{
    /** Private data members */
    private String dbVersion;
    /// <summary>
    /// MinValue means no date was set; DbHelper.GetDate would give today instead for a null column.
    /// </summary>
    private DateTime date = DateTime.MinValue;
    

    public DatabaseVersion()
    {
    }

    public String DbVersion
    {
        get { return dbVersion; }
        set { dbVersion = value; }
    }

    public DateTime Date
    {
        get { return date; }
        set { this.date = value; }
    }
}
