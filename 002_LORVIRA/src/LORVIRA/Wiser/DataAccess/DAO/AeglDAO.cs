/*
 * Loads the one aegl row for a substance into an Aegl, reading the columns by position. The layout
 * must be id, substance id, units, stage, an optional date, three levels of five text columns
 * each, and optional notes, which is 21 columns in all. When no row exists, an empty Aegl is
 * returned rather than null.
 */
using System;
using System.Collections;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
	/// <summary>
	/// DAO for AEGL object retrieval 
	/// </summary>
	public class AeglDAO 
	{

        public AeglDAO() {}

        public Aegl FindBySubstance(Substance substance) 
		{
            Aegl aegl = new Aegl();
            IDataReader rs = null;
            IDbConnection dbConn = DbConnectionFactory.Instance.GetConnection();

            try 
			{
                using (IDbCommand dbCmd = dbConn.CreateCommand()) 
				{
                    dbCmd.CommandText = "SELECT * FROM aegl WHERE substance_id=" +
                                      substance.SubstanceID;
                    dbCmd.CommandType = CommandType.Text;
                    DbConnectionFactory.Open(dbConn);
                    // Only the command is disposed when the using block ends; the reader and the
                    // open connection stay in use until the finally block.
                    rs = dbCmd.ExecuteReader(CommandBehavior.SingleRow);
                }
                if (rs.Read()) 
				{
                    int field = 0;
                    aegl.AeglId = rs.GetInt32(field++);
                    aegl.SubstanceId = rs.GetInt32(field++);
                    aegl.Units = rs.GetString(field++);
                    aegl.Stage = rs.GetString(field++);
                    if (!rs.IsDBNull(field)) 
					{
                        aegl.Date = rs.GetString(field);
                    }
                    field++;
                    ArrayList levels = new ArrayList();
                    // Level 1 reads columns 5 to 9, level 2 reads 10 to 14 and level 3 reads 15 to
                    // 19, which leaves notes at column 20. A null in any level column makes
                    // GetString throw, and that is wrapped below.
                    for (int i = 1; i <= 3; i++) 
					{
                        levels.Add(new Aegl.AegLevel(i, rs.GetString(field++),
                                                    rs.GetString(field++), rs.GetString(field++),
                                                    rs.GetString(field++), rs.GetString(field++)));
                    }
                    aegl.Levels = levels;
                    if (!rs.IsDBNull(field)) 
					{
                        aegl.Notes = rs.GetString(field);
                    }
                    field++;
                }
                return aegl;
            }
            catch (Exception e) 
			{
                // Type or null errors in the required columns also end up here, together with the
                // substance id.
                throw new DataAccessException("Error retrieving aegl for substanceID " +
                                              substance.SubstanceID, e);
            }
            finally 
			{
                if (rs != null) 
				{
                    rs.Close();
                }
                if (dbConn != null) 
				{
                    DbConnectionFactory.Close(dbConn);
                }
            }
        }

	}
}
