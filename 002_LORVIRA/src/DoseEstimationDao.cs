/*
 * Loads every dose_estimation row, in display_order, into an ArrayList of DoseEstimation objects.
 * The connection comes from the DatabaseConnection singleton, is opened just before the query
 * runs, and is closed in finally. Any failure is rethrown as a ChartException that wraps the
 * original exception.
 */
using System.Collections;
using LORVIRA.Wiser.DataAccess.Data;

public class DoseEstimationDao
{
    public System.Collections.ArrayList GetDoseEstimations()
	{
		System.Collections.ArrayList doseList = new System.Collections.ArrayList();
		
		System.Data.IDbConnection dbConn =	DatabaseConnection.Instance.GetConnection();
		System.Data.IDataReader reader = null;
		try
		{
			using(System.Data.IDbCommand cmd = dbConn.CreateCommand())
			{
				cmd.CommandText = "select dose_estimation_id, onset_time, " +
					"rad_dose, percent_vomiting from dose_estimation order by display_order";
				cmd.CommandType = System.Data.CommandType.Text;
				DatabaseConnection.OpenConnection(dbConn);
				reader = cmd.ExecuteReader();
			}
			while(reader.Read())
			{
				// Columns are read by position, so the SELECT list must stay in constructor order;
				// a NULL cell fails its cast and surfaces as ChartException.
				doseList.Add(new DoseEstimation((int) reader[0],(string) reader[1], (string) reader[2], (double) reader[3]));
			}
		}
		catch (System.Exception e)
		{
			throw new ChartException("Error retrieving dose estimation mappings.", e);
		}
		finally
		{
			if(reader != null)
				reader.Close();

			if(dbConn != null)
					DatabaseConnection.CloseConnection(dbConn);
		}
		return doseList;
	}
}
