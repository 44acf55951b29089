/*
 * Reads the element rows stored for a substance from the database. GetElementCategories collects
 * the category ids of a substance's elements into a BinarySearchTree. GetElementData loads, for
 * one substance and one category, each element's id, its decompressed data and, when present, its
 * bibliography. Both methods open a connection from the DatabaseConnection singleton, close the
 * reader and then the connection in finally, and rethrow any failure wrapped in a ChartException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Reads element categories and element data of a substance.
/// </summary>
public class ElementDataAccess
{
	/// <summary>
	/// Column read by name in GetElementCategories. Its value must be an int, because a null or any
	/// other type fails the cast and reaches the caller as a ChartException.
	/// </summary>
	private static string ELEMENT_CATEGORY_ID = "element_category_id";

	public ElementDataAccess()
	{
	}

	#region public methods -----------------------------
	//*************************************
	public BinarySearchTree GetElementCategories(Substance substance)
	{
		IDataReader rows = null;
		// The connection is taken before the try, so a failure here reaches the caller as it is,
		// without the ChartException wrapping.
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		try
		{
			using (IDbCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = "Select element_category_id from element where substance_id=@subId";
				cmd.CommandType = CommandType.Text;

				IDbDataParameter pSubstance = cmd.CreateParameter();
				pSubstance.ParameterName = "@subId";
				pSubstance.DbType = DbType.Int32;
				pSubstance.Direction = ParameterDirection.Input;
				pSubstance.Value = substance.SubstanceID;
				cmd.Parameters.Add(pSubstance);

				DatabaseConnection.OpenConnection(conn);
				rows = cmd.ExecuteReader();

				BinarySearchTree categories = new BinarySearchTree();
				while (rows.Read())
				{
					categories.Insert((int)rows[ELEMENT_CATEGORY_ID]);
				}
				return categories;
			}
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving elements for substance id " + substance.SubstanceID, e);
		}
		finally
		{
			if (rows != null) rows.Close();
			if (conn != null)
				DatabaseConnection.CloseConnection(conn);
		}
	}

	//*************************************
	public List<CategoryEntry> GetElementData(Substance substance, int elementCategoryId)
	{
		IDbConnection conn = null;
		IDataReader rows = null;
		BiblioLoader biblioLoader = new BiblioLoader();
		List<CategoryEntry> entries = new List<CategoryEntry>();
		try
		{
			conn = DatabaseConnection.Instance.GetConnection();
			using (IDbCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = "select e.element_id, e.wiser_data, e.biblio_id from element e where e.substance_id = @subId and e.element_category_id = @elCatId";
				cmd.CommandType = CommandType.Text;

				IDbDataParameter pSubstance = cmd.CreateParameter();
				pSubstance.ParameterName = "@subId";
				pSubstance.DbType = DbType.Int32;
				pSubstance.Direction = ParameterDirection.Input;
				pSubstance.Value = substance.SubstanceID;
				cmd.Parameters.Add(pSubstance);

				IDbDataParameter pCategory = cmd.CreateParameter();
				pCategory.ParameterName = "@elCatId";
				pCategory.DbType = DbType.Int32;
				pCategory.Direction = ParameterDirection.Input;
				pCategory.Value = elementCategoryId;
				cmd.Parameters.Add(pCategory);

				DatabaseConnection.OpenConnection(conn);
				rows = cmd.ExecuteReader();
			}
			while (rows.Read())
			{
				// A GetBytes call with a null buffer returns the full length of the wiser_data
				// field. The array is sized from that length and a second call copies the bytes,
				// so a 300-byte value gives a 300-byte array filled in one read.
				long length = rows.GetBytes(1, 0L, null, 0, 0);
				byte[] data = new byte[length];
				rows.GetBytes(1, 0L, data, 0, data.Length);
				// A null biblio_id gives an entry without a bibliography. Otherwise the
				// BiblioLoader loads the bibliography by id, once for each row.
				if (rows.IsDBNull(2))
				{
					entries.Add(new CategoryEntry(rows.GetInt32(0), BinaryDataConverter.Decompress(data)));
				}
				else
				{
					entries.Add(new CategoryEntry(rows.GetInt32(0), BinaryDataConverter.Decompress(data), biblioLoader.LoadBiblio(rows.GetInt32(2))));
				}
			}
		}
		catch (Exception e)
		{
			throw new ChartException("Error retrieving data for element data", e);
		}
		finally
		{
			if (rows != null) rows.Close();
			if (conn != null)
				DatabaseConnection.CloseConnection(conn);
		}
		return entries;
	}
	#endregion
}
