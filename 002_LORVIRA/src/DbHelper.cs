using System;
using System.Data;
using System.Text;

public class DbHelper
{
    /** Char consts to be used anywhere like ButtonWildcard, BrowseList etc */
    public const char WILDCARD_APP = '*';
    private const char WILDCARD_SQL = '%';

    /**
     * Convenience routine for returning a String value from a reader.
     * Returns null when the column is null.
     */
    public static String GetString(IDataReader reader, int columnIndex)
    {
        String value = null;

        if (!reader.IsDBNull(columnIndex))
        {
            // This cast needs the column to hold text; other column types throw
            // InvalidCastException.
            value = (String)reader[columnIndex];
        }
        return value;
    }

    /** Convenience routine for returning a date from a reader, or Date.Today when the column is null */
    public static DateTime GetDate(IDataReader reader, int columnIndex)
    {
        // A null column gives today's date rather than an error or MinValue, so callers cannot
        // tell that the value was missing.
        DateTime today = System.DateTime.Today;

        if (!reader.IsDBNull(columnIndex))
        {
            today = (DateTime)reader[columnIndex];
        }
        return today;
    }

    /**
     * Convenience routine for getting a BLOB from a reader.  Returns null when the column
     * is null.
     */
    public static Byte[] GetBytes(IDataReader reader, int columnIndex)
    {
        Byte[] icon = null;
        if (!reader.IsDBNull(columnIndex))
        {
            // The total number of bytes.
            Int64 size = reader.GetBytes(columnIndex, 0L, null, 0, 0);

            /* Allocate a buffer with the size. */
            icon = new Byte[size];

            reader.GetBytes(columnIndex, 0L, icon, 0, icon.Length);
        }
        return icon;
    }


    /**
     * Create a LIKE parameter for a command based on the condition of a WISER Button Text
     * and other button codes.
     */
    public static IDbDataParameter CreateLikeParameter(IDbCommand pcmd, String pname, String ptxt)
    {
        // Example: "AB*C[" becomes "AB%C%". A null ptxt gives only "%", which matches every row.
        StringBuilder bldr = new StringBuilder(ptxt);

        // Remove any "[" chars - they're unnecessary
        bldr.Replace("[", "");

        // If it has the WISER wildcard char, change it to the SQL wildcard version
        bldr.Replace(WILDCARD_APP, WILDCARD_SQL);

        // Add the SQL wildcard to the end
        bldr.Append(WILDCARD_SQL);

        IDbDataParameter parm = pcmd.CreateParameter();
        parm.ParameterName = pname;
        parm.DbType = DbType.String;
        parm.Direction = ParameterDirection.Input;
        // The parameter is built but not added to the command; the caller must add it.
        parm.Value = bldr.ToString();

        return parm;
    }

    /**
     * Utility function to help make database calls simpler/shorter: create a parameter
     * with the given value and add it to the Command.
     */
    public static void AddParameter(IDbCommand cmd, String name, Object val)
    {
        IDbDataParameter param = cmd.CreateParameter();
        param.ParameterName = name;
        // A null value is passed as is; use DBNull.Value to send SQL NULL.
        param.Value = val;
        cmd.Parameters.Add(param);
    }
}
