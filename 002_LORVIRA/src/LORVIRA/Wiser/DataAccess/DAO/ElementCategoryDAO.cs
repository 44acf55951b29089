/*
 * Looks up one element_category row by its abbreviation and maps it to an ElementCategory, either
 * from the table alone or joined to menu_item for a menu name and short name. Each lookup takes a
 * connection from DbConnectionFactory, opens it, reads at most one row, and always closes the
 * reader and the connection in the finally block, so no connection stays open between calls. A
 * missing row gives null, or -1 for the ID lookup, and any failure is rethrown as
 * DataAccessException with the abbreviation in the message.
 */
using System;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
	public class ElementCategoryDAO
	{
		private static string ELEMENT_CATEGORY_ID = "element_category_id";
		private static string NAME = "name";
		private static string ABBREVIATION = "abbreviation";
		private static string SHORT_NAME = "short_name";
	
		public ElementCategoryDAO()
		{

		}

		/// <summary>
		/// Returns -1 when no category has this abbreviation, so callers get an int back instead of
		/// handling null.
		/// </summary>
		public int FindElementCategoryIdByAbbreviation(string abbreviation)
		{
			ElementCategory category = FindElementCategoryByAbbreviation(abbreviation);
			
			if(category == null)
				return -1;

			return category.ElementCategoryID;
		}

		public ElementCategory FindElementCategoryByAbbreviation(string abbreviation)
		{
			IDataReader reader = null;
			IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

			try 
			{
				using(IDbCommand cmd = conn.CreateCommand()) 
				{
					cmd.CommandText = "select * from element_category where abbreviation=@abbreviation";
					cmd.CommandType = CommandType.Text;
					IDbDataParameter param = cmd.CreateParameter();
					param.ParameterName = "@abbreviation";
					// A null abbreviation is bound as an empty string, so the query still runs and
					// matches only rows whose abbreviation is empty.
					param.Value = (object)abbreviation ?? string.Empty;
					cmd.Parameters.Add(param);
					DbConnectionFactory.Open(conn);
					// SingleRow means only the first matching row is read when several rows share
					// the abbreviation.
					reader = cmd.ExecuteReader(CommandBehavior.SingleRow);
				}
				
				if(reader.Read()) 
				{
					ElementCategory category = new ElementCategory();

					// The fields are copied out before the return, because the finally block then
					// closes the reader.
					category.ElementCategoryID = (int)reader[ELEMENT_CATEGORY_ID];
					category.Name = (string)reader[NAME];
					category.Abbreviation = (string)reader[ABBREVIATION];
					return category;
				}
			} 
			catch(Exception ex) 
			{
				throw new DataAccessException("Error retrieving element category id for " + abbreviation, ex);
			} 
			finally 
			{
				if(reader != null)
					reader.Close();
				if(conn != null)
					DbConnectionFactory.Close(conn);
			}

			return null;
		}

		public ElementCategory FindElementCategoryMenuDataByAbbrev(string abbreviation)
		{
			IDataReader reader = null;
			IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

			try 
			{
				using(IDbCommand cmd = conn.CreateCommand()) 
				{
					// Because of the inner join, a category with no menu_item row gives no result
					// and the method returns null. Name here comes from the menu item, not the
					// category.
					cmd.CommandText = "SELECT element_category.element_category_id, element_category.abbreviation, menu_item.name, menu_item.short_name FROM element_category INNER JOIN menu_item ON element_category.element_category_id = menu_item.element_category_id WHERE     (element_category.abbreviation = @abbreviation)";
					cmd.CommandType = CommandType.Text;
					IDbDataParameter param = cmd.CreateParameter();
					param.ParameterName = "@abbreviation";
					param.Value = (object)abbreviation ?? string.Empty;
					cmd.Parameters.Add(param);
					DbConnectionFactory.Open(conn);
					reader = cmd.ExecuteReader(CommandBehavior.SingleRow);
				}
				
				if(reader.Read()) 
				{
					ElementCategory category = new ElementCategory();

					category.ElementCategoryID = (int)reader[ELEMENT_CATEGORY_ID];
					category.Name = (string)reader[NAME];
					category.Abbreviation = (string)reader[ABBREVIATION];
					// Column 3 is short_name in the select list and may be NULL. In that case
					// ShortName keeps whatever value a new ElementCategory starts with.
					if (reader.IsDBNull(3) == false) category.ShortName = (string)reader[SHORT_NAME];
					return category;
				}
			} 
			catch(Exception ex) 
			{
				throw new DataAccessException("Error retrieving element category id for " + abbreviation, ex);
			} 
			finally 
			{
				if(reader != null)
					reader.Close();
				if(conn != null)
					DbConnectionFactory.Close(conn);
			}

			return null;
		}
	}
}
