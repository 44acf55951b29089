/*
 * Reads the menu entries to show for one substance under one user profile. GetMenuItems binds the
 * substance and profile ids into MENU_SELECT and reads each row by the *_RET positions. It returns
 * the items in display order, and the reader and connection are closed in finally whatever the
 * outcome.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
	/// <summary>
	/// Data Access Object for the MenuItem.
	/// </summary>
	public class MenuDAO
	{
		/// <summary>
		/// These positions must match the column order of MENU_SELECT's select list; reordering
		/// that list means renumbering these.
		/// </summary>
		private const int MENU_ITEM_ID_RET = 0;
		private const int NAME_RET = 1;
		private const int SHORT_NAME_RET = 2;
		private const int PARENT_MENU_ITEM_ID_RET = 3;
		private const int ELEMENT_CAT_RET = 4;

		/// <summary>
		/// An item is kept when the substance belongs to a category mapped to it and the item is a
		/// child item, a top-level item with no element category, or a top-level item with an
		/// element category linked to the given profile. DISTINCT removes repeats that arise when
		/// several categories or profile links point to the same item.
		/// </summary>
		private const string MENU_SELECT=
			"SELECT DISTINCT m.menu_item_id, m.name, m.short_name, m.parent_menu_item_id, " +
			"m.element_category_id " +
			"FROM substance_category_key sck " +
			"INNER JOIN substance_cat_menu_item_key scmi ON sck.substance_category_id = scmi.substance_category_id " +
			"INNER JOIN menu_item m ON scmi.menu_item_id = m.menu_item_id " +
			"LEFT OUTER JOIN profile_menu_item_key pmi ON m.menu_item_id = pmi.menu_item_id " +
			"WHERE (sck.substance_id = @substanceId) " +
			"AND ((parent_menu_item_id IS NULL AND element_category_id IS NOT NULL AND pmi.profile_id = @profileId) " +
			"OR (parent_menu_item_id IS NULL AND element_category_id IS NULL) OR (parent_menu_item_id IS NOT NULL)) " +
			"ORDER BY m.display_order";


        public MenuDAO()
		{
		}

		/// <summary>
		/// Gets all menu items for a substance and profile
		/// </summary>
		/// <param name="substance"></param>
		/// <param name="profile"></param>
		/// <returns></returns>
		public ArrayList GetMenuItems(Substance substance, Profile profile)
		{
			ArrayList menuItems = new ArrayList();
			MenuItem menuItem=null;
			IDataReader dataRdr = null;
			IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

			try
			{
				using (IDbCommand dbCmd = conn.CreateCommand())
				{
					IDataParameter param = null;
					dbCmd.CommandText=MENU_SELECT;
					dbCmd.CommandType=CommandType.Text;

					param = dbCmd.CreateParameter();
					param.ParameterName = "@substanceId";
					param.DbType = DbType.Int32;
					param.Value = substance.SubstanceID;
					dbCmd.Parameters.Add(param);

					param = dbCmd.CreateParameter();
					param.ParameterName = "@profileId";
					param.DbType = DbType.Int32;
					param.Value = profile.ProfileID;
					dbCmd.Parameters.Add(param);

					dbCmd.Prepare();

					DbConnectionFactory.Open(conn);

					dataRdr = dbCmd.ExecuteReader();
				}

				while (dataRdr.Read())
				{
					menuItem = new MenuItem();

					menuItem.MenuItemID = (int) dataRdr[MENU_ITEM_ID_RET];
					// Name is cast without a NULL check, so a NULL name fails the cast and
					// surfaces as DataAccessException.
					menuItem.Name = (string) dataRdr[NAME_RET];
					// Optional columns leave the MenuItem's defaults in place when NULL.
					if (!dataRdr.IsDBNull(SHORT_NAME_RET))
					{
						menuItem.ShortName = (string) dataRdr[SHORT_NAME_RET];
					}
					if (!dataRdr.IsDBNull(PARENT_MENU_ITEM_ID_RET))
					{
						menuItem.ParentMenuItemID = (int) dataRdr[PARENT_MENU_ITEM_ID_RET];
					}
					if (!dataRdr.IsDBNull(ELEMENT_CAT_RET))
					{
						menuItem.ElementCategoryID = (int) dataRdr[ELEMENT_CAT_RET];
					}

					menuItems.Add(menuItem);
				}

				// The list is empty when no item matches.
				return menuItems;
			}
			catch (Exception e)
			{
				throw new DataAccessException("Error retrieving menu items", e);
			}
			finally
			{
				// close Data Reader
				if (dataRdr != null)
					dataRdr.Close();

				// close connection
				if (conn != null)
					DbConnectionFactory.Close(conn);
			}
		}
	}
}
