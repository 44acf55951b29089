/*
 * Loads the key information for a substance. It reads one row from keyinfo, decompresses its
 * wiser_data blob, and loads the optional bibliography through BiblioLoader. A KeyInfo is always
 * returned, left empty when the substance has no row. Any failure is rethrown as ChartException.
 */
using System;
using System.Data;
using DataAccess = LORVIRA.Wiser.DataAccess;

/// <summary>
/// Loads the key information of a substance.
/// </summary>
public class KeyInfoLoader
{
    private static string KEYINFO_ID = "keyinfo_id";
    private static string SUBSTANCE_ID = "substance_id";
    /// <summary>
    /// Position of biblio_id in the select list below; position 2 is wiser_data, which is read as
    /// bytes.
    /// </summary>
    private const int BIBLIO_ID_COL = 3;

    public KeyInfoLoader()
    {
    }

    public KeyInfo GetKeyInfo(DataAccess.Data.Substance substance)
    {
        IDataReader reader = null;
        System.Data.IDbConnection connection = DatabaseConnection.Instance.GetConnection();
        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = "select keyinfo_id, substance_id, wiser_data, biblio_id from keyinfo where substance_id=" + substance.SubstanceID;
                command.CommandType = CommandType.Text;
                DatabaseConnection.OpenConnection(connection);
                reader = command.ExecuteReader(CommandBehavior.SingleRow);
            }

            // Created before reading, so a substance without a keyinfo row yields an empty object
            // rather than null.
            KeyInfo keyinfo = new KeyInfo();
            if (reader.Read())
            {
                keyinfo.KeyInfoId = (int)reader[KEYINFO_ID];
                keyinfo.SubstanceId = (int)reader[SUBSTANCE_ID];
                // get bytes
                long size = reader.GetBytes(2, 0, null, 0, 0);
                // The first GetBytes call, with a null buffer, returned the blob length, which
                // sizes this array. The second call copies the data into it.
                byte[] compressedData = new byte[size];
                reader.GetBytes(2, 0, compressedData, 0, compressedData.Length);

                keyinfo.WiserData = BinaryDataConverter.Decompress(compressedData);
                // A null biblio_id means no bibliography is loaded, and Bibliography is left
                // unset.
                if (!(reader.IsDBNull(BIBLIO_ID_COL))) 
                {
                    keyinfo.Bibliography = new BiblioLoader().LoadBiblio((int)reader[BIBLIO_ID_COL]);
                }
            }

            return keyinfo;
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving keyinfo for substanceID " + substance.SubstanceID, e);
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
