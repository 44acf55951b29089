/*
 * Reads element categories from the element_category table, matched by abbreviation or by id. Each
 * query gets a connection from DatabaseConnection and binds its key as a parameter. It opens the
 * connection just before executing the command, and always closes the reader and the connection in
 * finally. Any failure, including "not found" in GetById, reaches the caller as a ChartException.
 * The public abbreviation constants are the keys callers pass in.
 */
using System;
using System.Text;
using System.Data;
using log4net;

public class  ElementCategoryRepository
{
	/// <summary>
	/// A group of four abbreviations that also appear as separate constants below.
	/// </summary>
	public static string[] MICRO_MEDEX_ELEMENTS_ABBRVS = {"EMTR", "EMCE", "EMLAB", "EMTOX"};
	public const string ABBREV_STCC = "STCC";
	public const string ABBREV_SHPN = "SHPN";
	public const string ABBREV_AEGL = "AEGL";
	public const string ABBREV_ERG_DOT = "DOT";
	public const string ABBREV_EMCE = "EMCE";
	public const string ABBREV_EMLAB = "EMLAB";
	public const string ABBREV_EMTOX = "EMTOX";
	public const string ABBREV_EMTR = "EMTR";
	public const string ABBREV_KEY_INFO = "KEYI";
	public const string ABBREV_NFPA = "NFPA";
	public const string ABBREV_SCAT = "SCAT";
	public const string ABBREV_PROTD = "PROTD";
	public const string ABBREV_WMD = "WMD";
	public const string ABBREV_FORMULA = "MF";
	public const string ABBREV_WEIGHT = "MW";
	public const string ABBREV_DEN_SPGRAV = "DEN";
	public const string ABBREV_VAPOR_DENS = "VAPD";
	public const string ABBREV_VAPOR_PRESSURE = "VAP";
	public const string ABBREV_FLASH_PT = "FLPT";
	public const string ABBREV_PH = "PH";
	public const string ABBREV_MELTING_PT = "MP";
	public const string ABBREV_BOILING_PT = "BP";
	public const string ABBREV_AUTOIGNITE_TEMP = "AUTO";
	public const string ABBREV_VISCOSITY = "VISC";
	public const string ABBREV_SOLUBILITY = "SOL";

	/// <summary>
	/// Column names used to read values out of the result rows by name.
	/// </summary>
	private static string ELEMENT_CATEGORY_ID = "element_category_id";
	private static string NAME = "name";
	private static string ABBREVIATION = "abbreviation";
	private static string SHORT_NAME = "short_name";
	private static string PROVIDER_CLASS = "provider_class";

	/// <summary>
    /// Default constructor.
    /// </summary>
	public ElementCategoryRepository() 
	{ 
	}

	/// <summary>
	/// Returns -1 when no category has the abbreviation, so callers can test for -1 instead of
	/// null.
	/// </summary>
	public int GetIdByAbbreviation(string abbreviation)
	{
		ElementCategory catg = GetByAbbreviation(abbreviation);
		if (catg != null)
		{
			return catg.Id;
		}

		return -1;
	}

	public ElementCategory GetByAbbreviation(string abbreviation)
	{
		IDataReader reader = null;
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		try
		{
			using (IDbCommand selectCmd = conn.CreateCommand())
			{
				selectCmd.CommandText = "select element_category_id, name, abbreviation, provider_class" +
					" from element_category where abbreviation=@abbreviation";
				selectCmd.CommandType = CommandType.Text;

				IDbDataParameter param = selectCmd.CreateParameter();
				param.ParameterName = "@abbreviation";
				param.DbType = DbType.String;
				param.Direction = ParameterDirection.Input;
				// A null abbreviation is sent as an empty string rather than as a null parameter.
				param.Value = abbreviation ?? string.Empty;
				selectCmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(conn);
				// SingleRow asks for at most one row, so if several rows share an abbreviation
				// only the first one returned is used.
				reader = selectCmd.ExecuteReader(CommandBehavior.SingleRow);
			}
				
			if (reader.Read())
			{
				ElementCategory el = new ElementCategory();
                el.Id = (int)reader[ELEMENT_CATEGORY_ID];
                el.Name = (string)reader[NAME];
                el.Abbreviation = (string)reader[ABBREVIATION];
                // The name, abbreviation and provider_class columns are cast directly, so a
                // database NULL in any of them makes the cast fail and is rethrown as a
                // ChartException.
                el.ProviderClassName = (string)reader[PROVIDER_CLASS];
				return el;
			}
		}
		catch(Exception e)
		{
			throw new ChartException("Error retrieving element category id for " + abbreviation, e);
		}
		finally
		{
			if (reader != null)
			{
				reader.Close();
			}

			if (conn != null)
			{
				DatabaseConnection.CloseConnection(conn);
			}
		}				

		// Reached only when no row matched; an error would have thrown instead.
		return null;
	}

	/// <summary>
	/// Like GetByAbbreviation, but the category must also have a menu_item row. The inner join
	/// drops categories without one, and the name comes from menu_item, not element_category.
	/// </summary>
	public ElementCategory GetWithMenuItem(string abbreviation)
	{
		IDataReader reader = null;
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		try
		{
			using (IDbCommand selectCmd = conn.CreateCommand())
			{
				selectCmd.CommandText = "SELECT element_category.element_category_id, element_category.abbreviation, menu_item.name, menu_item.short_name, element_category.provider_class " + 
					"FROM element_category INNER JOIN menu_item ON element_category.element_category_id = menu_item.element_category_id " +
					"WHERE     (element_category.abbreviation = @abbreviation)";
				selectCmd.CommandType = CommandType.Text;

				IDbDataParameter param = selectCmd.CreateParameter();
				param.ParameterName = "@abbreviation";
				param.DbType = DbType.String;
				param.Direction = ParameterDirection.Input;
				param.Value = abbreviation ?? string.Empty;
				selectCmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(conn);
				reader = selectCmd.ExecuteReader(CommandBehavior.SingleRow);
			}
				
			if (reader.Read())
			{
				ElementCategory el = new ElementCategory();
                el.Id = (int) reader[ELEMENT_CATEGORY_ID];
                el.Name = (string) reader[NAME];
                el.Abbreviation = (string) reader[ABBREVIATION];
                el.ProviderClassName = (string) reader[PROVIDER_CLASS];
				// Index 3 is menu_item.short_name in the select list; it is the only column
				// allowed to be NULL here, and ShortName keeps its default when it is.
				if (!reader.IsDBNull(3)) {
					el.ShortName = (string) reader[SHORT_NAME];
				}
				return el;
			}
		}
		catch(Exception e)
		{
			throw new ChartException("Error retrieving element category id for " + abbreviation, e);
		}
		finally
		{
			if (reader != null)
			{
				reader.Close();
			}

			if (conn != null)
			{
				DatabaseConnection.CloseConnection(conn);
			}
		}				

		return null;
	}

	public ElementCategory GetById(int id)
	{
		IDbConnection conn = null;
		IDataReader reader = null;
		ElementCategory cat = null;

		try
		{
			conn = DatabaseConnection.Instance.GetConnection();

			using (IDbCommand selectCmd = conn.CreateCommand())
			{
				selectCmd.CommandText = "select ec.name, ec.abbreviation, ec.provider_class from element_category ec where element_category_id=@elCatId";
				selectCmd.CommandType = CommandType.Text;

				IDbDataParameter param = selectCmd.CreateParameter();
				param.ParameterName = "@elCatId";
				param.DbType = DbType.Int32;
				param.Direction = ParameterDirection.Input;
				param.Value = id;
				selectCmd.Parameters.Add(param);

				DatabaseConnection.OpenConnection(conn);
				reader = selectCmd.ExecuteReader();
			}
				
			if (reader.Read())
			{
				cat = new ElementCategory();
				// The id is taken from the argument, not from the row, since the query does not
				// select it.
				cat.Id = id;
				// DbHelper.GetString reads by position: 0 is name, 1 is abbreviation, 2 is
				// provider_class.
				cat.Name = DbHelper.GetString(reader, 0);
				cat.Abbreviation = DbHelper.GetString(reader, 1);
				cat.ProviderClassName = DbHelper.GetString(reader, 2);
			}
			else
			{
				// This not-found exception is caught by the catch below and rethrown wrapped in
				// the general retrieval message.
				throw new ChartException("The requested element category (" + id + ") does not exist.");
			}
		}
		catch(Exception e)
		{
			throw new ChartException("Error retrieving element category information.", e);
		}
		finally
		{
			if (reader != null)
			{
				reader.Close();
			}

			if (conn != null)
			{
				DatabaseConnection.CloseConnection(conn);
			}
		}

		return cat;
	}
}
