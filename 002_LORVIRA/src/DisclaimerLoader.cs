/*
 * Loads one disclaimer by its short name from the disclaimer table and returns it as a Disclaimer,
 * or null when no row matches. The two public static fields hold short-name values. Any failure is
 * rethrown as ChartException, and the reader and connection are closed in every case.
 */
using System;
using LORVIRA.Wiser.DataAccess.Data;
using System.Data;

public class DisclaimerLoader
{
    public static string WISER_SHORTNAME = "WISER";
    public static string MICROMEDEX_SHORTNAME = "Micromedex";

    /// <summary>
    /// Column names read from the reader by name.
    /// </summary>
    private static string DISCLAIMER_ID = "disclaimer_id";
    private static string NAME = "name";
    private static string SHORT_NAME = "short_name";
    private static string DISCLAIMER_TEXT = "disclaimer_text";

    public DisclaimerLoader()
    {
    }

    public Disclaimer GetDisclaimer(string shortName)
    {
        IDataReader reader = null;
        System.Data.IDbConnection connection = DatabaseConnection.Instance.GetConnection();
        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                // Single quotes are doubled so the name stays inside the SQL literal. A null name
                // becomes an empty string, so Replace is never called on null.
                command.CommandText = "Select * from disclaimer where short_name='" + (shortName ?? string.Empty).Replace("'", "''") + "'";
                command.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(connection);
                reader = command.ExecuteReader();
            }

            Disclaimer disclaimer = null;

            // Only the first matching row is read.
            if (reader.Read())
            {
                disclaimer = new Disclaimer();
                // These direct casts throw on a null column; that error is wrapped in
                // ChartException below.
                disclaimer.DisclaimerID = (int)reader[DISCLAIMER_ID];
                disclaimer.Name = (string)reader[NAME];
                disclaimer.ShortName = (string)reader[SHORT_NAME];
                disclaimer.DisclaimerText = (string)reader[DISCLAIMER_TEXT];
            }
            return disclaimer;

        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving disclaimer for " + shortName, e);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }

            if (connection != null)
            {
                DatabaseConnection.CloseConnection(connection);
            }
        }
    }
}
