/*
 * Reads the NFPA ratings recorded for a substance. Each nfpa row, joined to its health,
 * flammability, instability and special hazard lookup rows, becomes an NfpaInfo with four
 * HazardInfo parts. GetNfpaInfo runs the query, and BuildAttribs maps three consecutive columns
 * for each hazard by position.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;

using LORVIRA.Wiser.DataAccess.Data;

public class NfpaDao
{
    /// <summary>
    /// These two columns are read by name; every other column is read by position.
    /// </summary>
    private static string NFPA_ID = "nfpa_id";
    private static string SUBSTANCE_ID = "substance_id";

    
    public NfpaDao()
    {
    }
    
    /// <summary>
    /// Returns an ArrayList of NfpaInfo, one per nfpa row, which is empty when the substance has
    /// none. Left outer joins keep an nfpa row even when a lookup row is missing; those columns are
    /// then NULL and the matching HazardInfo fields stay unset.
    /// </summary>
    public ArrayList GetNfpaInfo(Substance sub)
    {
        ArrayList results = new ArrayList();

        NfpaInfo nfpaDets;

        IDataReader reader = null;
        IDbConnection connection = DatabaseConnection.Instance.GetConnection();

        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = 
                    "SELECT * FROM nfpa " + 
                        "left outer join nfpa_health_hazard on nfpa.nfpa_health_hazard_value = nfpa_health_hazard.value " +
                        "left outer join nfpa_flammability_hazard on  nfpa.nfpa_flammability_hazard_value = nfpa_flammability_hazard.value " +
                        "left outer join nfpa_instability_hazard on nfpa.nfpa_instability_hazard_value = nfpa_instability_hazard.value " +
                        "left outer join nfpa_special_hazard on nfpa.nfpa_special_hazard_id = nfpa_special_hazard.nfpa_special_hazard_id " +
                        "where nfpa.substance_id = " + sub.SubstanceID;

                DatabaseConnection.OpenConnection(connection);
                reader = command.ExecuteReader();
            }

            while (reader.Read())
            {
                nfpaDets = new NfpaInfo();
                nfpaDets.NfpaInfoId = (int)reader[NFPA_ID];
                nfpaDets.SubstanceId = (int)reader[SUBSTANCE_ID];
                // The positions assume SELECT * returns nfpa's columns followed by each joined
                // table's columns in join order. Positions 7, 10, 13 and 16 start the health,
                // flammability, instability and special groups, and position 6 is the qualifying
                // description.
                nfpaDets.HealthHazard = BuildAttribs("Health", reader, 7);
                nfpaDets.FlammabilityHazard = BuildAttribs("Flammability", reader, 10);
                nfpaDets.InstabilityHazard = BuildAttribs("Instability", reader, 13);
                nfpaDets.SpecialHazard = BuildAttribs("Special", reader, 16);
                if (!reader.IsDBNull(6))
                {
                    nfpaDets.QualifyingDescription = reader.GetString(6);
                }

                results.Add(nfpaDets);
            }

            return results;
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving NFPA info for substanceID " + sub.SubstanceID, e);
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

    /// <summary>
    /// Reads value, label and description from startingIndex, startingIndex+1 and startingIndex+2,
    /// so 7 reads columns 7, 8 and 9. Any NULL column is skipped, and the value is read as an
    /// Int32.
    /// </summary>
    private HazardInfo BuildAttribs(string renderText, IDataReader reader, int startingIndex)
    {
        HazardInfo health = new HazardInfo();

        health.Name = renderText;
        if (!reader.IsDBNull(startingIndex))
        {
            health.Value = reader.GetInt32(startingIndex);
        }

        if (!reader.IsDBNull(startingIndex + 1))
        {
            health.Label = reader.GetString(startingIndex + 1);
        }

        if (!reader.IsDBNull(startingIndex + 2))
        {
            health.Description = reader.GetString(startingIndex + 2);
        }

        return health;
    }
}
