using System;
using System.Collections;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// SubstanceMenuLoader provides methods for retrieving menu items from the database.
/// </summary>
public class SubstanceMenuLoader
{
	#region Constructors

	public SubstanceMenuLoader()
	{
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Retrieves all the menu items.
	/// </summary>
	/// <param name="substance">Substance currently being viewed.</param>
	/// <param name="profile">The current logged in users profile.</param>
	/// <returns>An ArrayList of MenuItems.</returns>
	public ArrayList GetSubstanceMenuItems(Substance substance, Profile profile)
	{
		// Items keep the query's display order, so parents are not guaranteed to come before their
		// children.
		ArrayList list = new ArrayList();
		MenuItem item = null;
		IDataReader reader = null;
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();

		try
		{
			using (IDbCommand cmd = conn.CreateCommand())
			{
				IDataParameter parm = null;

				// Fill command structure from parameters
				cmd.CommandText = MENU_SELECT;
				cmd.CommandType = CommandType.Text;

				parm = cmd.CreateParameter();
				parm.ParameterName = "@substanceId";
				parm.DbType = DbType.Int32;
				// Substance and profile must not be null; a null one fails here and is reported as
				// a menu error.
				parm.Value = substance.SubstanceID;
				cmd.Parameters.Add(parm);

				parm = cmd.CreateParameter();
				parm.ParameterName = "@profileId";
				parm.DbType = DbType.Int32;
				parm.Value = profile.ProfileID;
				cmd.Parameters.Add(parm);

				// Prepare runs before the connection is opened, so it depends on the provider
				// accepting that order.
				cmd.Prepare();

				// Open connection and data reader just before we actually will use it
				DatabaseConnection.OpenConnection(conn);
				// Execute and return the data reader
				reader = cmd.ExecuteReader();
			}
			while (reader.Read())
			{
				item = new MenuItem();
				item.MenuItemID = (int)reader[MENU_ITEM_ID_RET];
				item.Name = (string)reader[NAME_RET];
				// The short name, parent and element category are optional columns; a NULL leaves
				// the item's default value.
				if (!reader.IsDBNull(SHORT_NAME_RET))
					item.ShortName = (string)reader[SHORT_NAME_RET];
				if (!reader.IsDBNull(PARENT_MENU_ITEM_ID_RET))
					item.ParentMenuItemID = (int)reader[PARENT_MENU_ITEM_ID_RET];
				if (!reader.IsDBNull(ELEMENT_CAT_RET))
					item.ElementCategoryID = (int)reader[ELEMENT_CAT_RET];
				list.Add(item);
			}
			// Returning inside the try still runs the finally block, so the reader and connection
			// are closed first.
			return list;
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving menu items", e);
		}
		finally
		{
			if (reader != null)
				reader.Close();

			if (conn != null)
				DatabaseConnection.CloseConnection(conn);
		}
	}

	#endregion

	#region Class Variables

	// This SQL statement selects all menu items that go apply to this substance and profile.
	private const string MENU_SELECT=
		"SELECT DISTINCT m.menu_item_id, m.name, m.short_name, m.parent_menu_item_id, m.element_category_id " +
		"FROM substance_category_key sck INNER JOIN substance_cat_menu_item_key scmi " +
		"ON sck.substance_category_id = scmi.substance_category_id INNER JOIN " +
		"menu_item m ON scmi.menu_item_id = m.menu_item_id LEFT OUTER JOIN " +
		"profile_menu_item_key pmi ON m.menu_item_id = pmi.menu_item_id WHERE (sck.substance_id = @substanceId) " +
		"AND ((parent_menu_item_id IS NULL AND element_category_id IS NOT NULL AND pmi.profile_id = @profileId) " +
		"OR (parent_menu_item_id IS NULL AND element_category_id IS NULL) " +
		"OR (parent_menu_item_id IS NOT NULL)) " +
		"ORDER BY m.display_order";

	// Return positions
	private const int MENU_ITEM_ID_RET = 0;
	/// <summary>
	/// These positions must match the column order in MENU_SELECT; reordering the SELECT breaks the
	/// reads below.
	/// </summary>
	private const int NAME_RET = 1;
	private const int SHORT_NAME_RET = 2;
	private const int PARENT_MENU_ITEM_ID_RET = 3;
	private const int ELEMENT_CAT_RET = 4;

	#endregion
}
