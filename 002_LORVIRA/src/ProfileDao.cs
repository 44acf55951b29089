/// <summary>
/// Loads user profiles for the login screen in display_order.
/// </summary>
public class ProfileDao
{
	private static string PROFILE_ID = "profile_id";
	private static string NAME = "name";
	
	public ProfileDao()
	{
	}
	
	/**
	 * Retrieves all data columns from profile data table so they can be
	 * used in building iterface user login
	 */
	public System.Collections.ArrayList GetProfiles()
	{
        System.Collections.ArrayList userList = new System.Collections.ArrayList();
        LORVIRA.Wiser.DataAccess.Data.Profile user = null;
        System.Data.IDataReader reader = null;
		
		System.Data.IDbConnection dbCon = DatabaseConnection.Instance.GetConnection();
		try
		{
			using(System.Data.IDbCommand dbcmd = dbCon.CreateCommand())
			{
				dbcmd.CommandText = "Select * from profile order by display_order";
				dbcmd.CommandType = System.Data.CommandType.Text;

				DatabaseConnection.OpenConnection(dbCon);
				
				reader = dbcmd.ExecuteReader();
			}
			
			while(reader.Read())
			{
				// Column 2 is read as DisplayOrder and column 3 as the icon blob, so the profile
				// table's column order must match.
				int iconStore = 2;

				user = new LORVIRA.Wiser.DataAccess.Data.Profile();

				user.ProfileID = (int) reader[PROFILE_ID];
				user.User = (string) reader[NAME];
				if(! reader.IsDBNull(iconStore))
				{
					user.DisplayOrder = (int) reader[iconStore];
				}

				//evaluate the image data
				long size = reader.GetBytes(3, 0, null, 0, 0);
				byte[] buffer = new byte[size];
				reader.GetBytes(3, 0, buffer, 0, buffer.Length);
				user.Icon = buffer;

				userList.Add(user);

			}// end while loop
		}
		catch(System.Exception e)
		{
			throw new ChartException("Error retrieving profile data!", e);
		}
		finally
		{
			if(reader != null)
				reader.Close();
				
			if(dbCon != null)
				DatabaseConnection.CloseConnection(dbCon);
		}
		return userList;
	}
}
