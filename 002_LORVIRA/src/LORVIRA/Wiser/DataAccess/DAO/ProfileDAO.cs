/*
 * Loads all user profiles from the profile table in display_order, including each profile's icon
 * bytes. Any failure is rethrown as a DataAccessException. It follows the same open, read and
 * close-in-finally pattern as the other DAOs.
 */
using System;
using System.Collections;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
	public class ProfileDAO
	{
		private static string PROFILE_ID = "profile_id";
        private static string NAME = "name";
      
		public ProfileDAO()
		{
		}

		public ArrayList GetProfiles()
		{
			ArrayList profiles = new ArrayList();
			Profile profile = null;
			IDataReader dataReader = null;

			IDbConnection connection = Util.DbConnectionFactory.Instance.GetConnection();

			try
			{
				using (IDbCommand command = connection.CreateCommand())
				{
					command.CommandText = "Select * from profile order by display_order";
					command.CommandType = CommandType.Text;
					DbConnectionFactory.Open(connection);
										
					dataReader = command.ExecuteReader();
				}

				while(dataReader.Read())
				{
					// Ordinal 2 is read as the display order and ordinal 3 as the icon, so these
					// select * reads depend on the table's column order.
					int displayOrderIndex=2;
					profile = new Profile();

					profile.ProfileID = (int)dataReader[PROFILE_ID];
					profile.User = (string)dataReader[NAME];
					if(!dataReader.IsDBNull(displayOrderIndex))
					{
						profile.DisplayOrder = (int)dataReader[displayOrderIndex];
					}
					
					// A null buffer makes GetBytes return the blob's length; the array is sized
					// with it, and the second call copies the bytes.
					long length = dataReader.GetBytes(3, 0, null, 0, 0);
					byte[] byteIcon = new byte[length];
					dataReader.GetBytes(3, 0, byteIcon, 0, byteIcon.Length);
					profile.Icon = byteIcon;

					profiles.Add(profile);
				}

				return profiles;
			}
			catch (Exception e)
			{
				throw new DataAccessException(
					"Error retrieving profile data!",
					e);
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
                if(connection!=null)DbConnectionFactory.Close(connection);
			}
		}
	}
}
