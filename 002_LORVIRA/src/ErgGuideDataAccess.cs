/*
 * Reads ERG guide data from the database: the list of guide pages with their headers, the
 * sentences of one page, the guide pages linked to a substance, and the distances of one guide.
 * Every method follows the same pattern: get a connection from the DatabaseConnection singleton,
 * run a text command, map the reader rows into objects, close the reader and then the connection
 * in finally, and wrap any failure in a ChartException. Guide pages from GetSubstanceGuidePages
 * carry only a number and a polymerize flag. GetGuideSentences fills in the header of such a page
 * from its sentences, and the page number is the key that GetGuideSentences and GetGuideDistances
 * look up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;

/// <summary>
/// Summary description for ErgGuideDataAccess.
/// </summary>
public class ErgGuideDataAccess
{
	#region private constants
	/// <summary>
	/// Joins each guide page row to its sentence and keeps only sentences with code 2, which
	/// GetGuidePages uses as page headers. Rows come back in page number order, and a page with
	/// more than one such sentence appears more than once.
	/// </summary>
	private const string GUIDE_PAGE_HEADER_QUERY = @"SELECT  p.page, s.value FROM erg_guide_page p INNER JOIN erg_sentence s ON s.erg_sentence_id = p.erg_sentence_id  where s.code = 2 order by p.page ";

	#endregion

	public ErgGuideDataAccess()
	{
	}

	#region public static methods ----------------------
	public static List<ErgGuidePage> GetGuidePages()
	{
		List<ErgGuidePage> list = new List<ErgGuidePage>();
        IDataReader rows = null;
        IDbConnection conn = DatabaseConnection.Instance.GetConnection();

	try
	{
        using (IDbCommand cmd = conn.CreateCommand())
        {
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = GUIDE_PAGE_HEADER_QUERY;
            DatabaseConnection.OpenConnection(conn);

            rows = cmd.ExecuteReader();
        }
        // The reader outlives the using block. Only the command is disposed there, and the reader
        // is closed in finally.
        while (rows.Read())
        {
            ErgGuidePage gp = new ErgGuidePage();
            gp.GuidePageNumber = rows.GetInt32(0);
            // The header column is read with GetString, so a null sentence value fails and is
            // rethrown as a ChartException.
            gp.HazardHeader = rows.GetString(1);
            list.Add(gp);
        }
	}
	catch(Exception e)
	{
		throw new ChartException("Error retrieving ERG guide page list", e);
	}
	finally
	{
        if (rows != null) rows.Close();
        if (conn != null)
            DatabaseConnection.CloseConnection(conn);
	}
		return list;
	}

	//****************************************
	public static List<ErgSentence> GetGuideSentences(ErgGuidePage guidePage)
	{
		List<ErgSentence> list = new List<ErgSentence>();
        IDataReader rows = null;
        IDbConnection conn = DatabaseConnection.Instance.GetConnection();
	
		try
		{
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // Sentences are ordered by erg_guide_page_id, so the list follows the order of the
                // page's rows and not the order of the sentence ids.
                cmd.CommandText = @"SELECT s.erg_sentence_id, s.value, s.code FROM erg_sentence s join erg_guide_page p on s.erg_sentence_id=p.erg_sentence_id where page = @page order by p.erg_guide_page_id ";

                IDbDataParameter pPage = cmd.CreateParameter();
                pPage.ParameterName = "@page";
                pPage.DbType = DbType.Int32;
                pPage.Direction = ParameterDirection.Input;
                pPage.Value = guidePage.GuidePageNumber;
                cmd.Parameters.Add(pPage);

                DatabaseConnection.OpenConnection(conn);

                rows = cmd.ExecuteReader();
            }
            while (rows.Read())
            {
                ErgSentence res = new ErgSentence();
                res.ErgSentenceID = rows.GetInt32(0);
                res.StringValue = rows.GetString(1);
                res.Code = rows.GetInt32(2);
                list.Add(res);
            }
            // Only a page without a header is changed, so a header set by GetGuidePages is kept.
            // The caller's page object is updated in place.
            if (guidePage.HazardHeader == null)
            {
                // The header is the first sentence with code 2; a page without one keeps a null
                // header.
                ErgSentence header = list.Find(s => s.Code == 2);
                if (header != null)
                    guidePage.HazardHeader = header.StringValue;
            }
		}
		catch(Exception e)
		{
			throw new ChartException("Error retrieving ERG Guide Page sentences for guide page " + guidePage.GuidePageNumber, e);
		}
		finally
		{
            if (rows != null) rows.Close();
            if (conn != null)
                DatabaseConnection.CloseConnection(conn);
		}
		return list;
	}
	#endregion

	#region public methods -----------------------------
	//*************************************
	public List<ErgGuidePage> GetSubstanceGuidePages(Substance substance)
	{
		List<ErgGuidePage> guides = new List<ErgGuidePage>();
        IDataReader rows = null;


        IDbConnection conn = DatabaseConnection.Instance.GetConnection();

	try
	{
        using (IDbCommand cmd = conn.CreateCommand())
        {
            cmd.CommandType = CommandType.Text;
            // GROUP BY guide_number collapses duplicates, and may_polymerize is set when any
            // material in that group may polymerize.
            cmd.CommandText = @"SELECT wep.guide_number, MAX(wep.may_polymerize) FROM erg_material wep INNER JOIN substance_erg_material_key spi ON spi.erg_material_id = wep.erg_material_id WHERE spi.substance_id= @substanceId GROUP BY wep.guide_number";

            IDbDataParameter pSubstance = cmd.CreateParameter();
            pSubstance.ParameterName = "@substanceId";
            pSubstance.DbType = DbType.Int32;
            pSubstance.Direction = ParameterDirection.Input;
            pSubstance.Value = substance.SubstanceID;
            cmd.Parameters.Add(pSubstance);

            DatabaseConnection.OpenConnection(conn);

            rows = cmd.ExecuteReader();
        }
        while (rows.Read())
        {
            // Rows with a null guide number are skipped and not added to the list.
            if (!rows.IsDBNull(0))
            {
                ErgGuidePage guide = new ErgGuidePage();
                guide.GuidePageNumber = rows.GetInt32(0);
                // The MAX result is read as a 16-bit integer and any nonzero value sets
                // MayPolymerize, so 0 gives false and 1 gives true.
                guide.MayPolymerize = (rows.GetInt16(1) == 0) ? false : true;
                guides.Add(guide);
            }
        }
	}
	catch(Exception sqx)
	{
		throw new ChartException("Error retrieving ERG info for substance ID " + substance.SubstanceID, sqx);
	}

	finally
	{
        if (rows != null) rows.Close();
        if (conn != null)
            DatabaseConnection.CloseConnection(conn);
	}
		return guides;
	}

	//****************************************************
	public GuideDistances GetGuideDistances(ErgGuidePage guidePage)
	{
        IDataReader rows = null;
        IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		try
		{
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // Columns are read by name below, so the mapping does not depend on the column
                // order that SELECT * returns.
                cmd.CommandText = @"SELECT * FROM erg_guide_distances WHERE guide_number=@guideNumber";

                IDbDataParameter pGuide = cmd.CreateParameter();
                pGuide.ParameterName = "@guideNumber";
                pGuide.DbType = DbType.Int32;
                pGuide.Direction = ParameterDirection.Input;
                pGuide.Value = guidePage.GuidePageNumber;
                cmd.Parameters.Add(pGuide);

                DatabaseConnection.OpenConnection(conn);

                rows = cmd.ExecuteReader();
            }
            // Stays null when the guide has no distances row. If there are several rows, only the
            // first is read.
            GuideDistances erg = null;
            if (rows.Read())
            {
                erg = new GuideDistances();
                erg.ErgGuideDistancesId = (int)rows["erg_guide_distances_id"];
                erg.GuideNumber = (int)rows["guide_number"];

                GuideDistances.DistanceInfo dis = new GuideDistances.DistanceInfo();
                // The isolation distance, its two labels and its sentence id are required. A null
                // in any of them fails its cast, and the whole call ends in a ChartException.
                dis.DistanceValue = (int)rows["iso"];
                dis.MetricLabel = (string)rows["iso_metric_label"];
                dis.StdLabel = (string)rows["iso_std_label"];
                dis.SentenceId = (int)rows["iso_sentence_id"];
                erg.Isolation = dis;

                // The solid isolation, evacuation and fire distances are optional and stay unset
                // when their value column is null. The solid isolation entry gets no sentence id.
                if (rows["iso_solid"] != DBNull.Value)
                {
                    dis = new GuideDistances.DistanceInfo();
                    dis.DistanceValue = (int)rows["iso_solid"];
                    dis.MetricLabel = (string)rows["iso_solid_metric_label"];
                    dis.StdLabel = (string)rows["iso_solid_std_label"];
                    erg.IsolationSolid = dis;
                }

                if (rows["evac"] != DBNull.Value)
                {
                    dis = new GuideDistances.DistanceInfo();
                    dis.DistanceValue = (int)rows["evac"];
                    dis.MetricLabel = (string)rows["evac_metric_label"];
                    dis.StdLabel = (string)rows["evac_std_label"];
                    dis.SentenceId = (int)rows["evac_sentence_id"];
                    erg.Evacuation = dis;
                }

                // Read whether or not an evacuation distance exists. The column must hold a byte,
                // and any value above zero means downwind.
                erg.IsDownwindEvacuation = ((byte)rows["evac_is_downwind"]) > 0;

                if (rows["fire"] != DBNull.Value)
                {
                    dis = new GuideDistances.DistanceInfo();
                    dis.DistanceValue = (int)rows["fire"];
                    dis.MetricLabel = (string)rows["fire_metric_label"];
                    dis.StdLabel = (string)rows["fire_std_label"];
                    dis.SentenceId = (int)rows["fire_sentence_id"];
                    erg.Fire = dis;
                }
            }
            return erg;
		}
		catch(Exception e)
		{
			throw new ChartException("Error retrieving guide distances info for guide " + guidePage.GuidePageNumber, e);
		}
		finally
		{
            if (rows != null) rows.Close();
            if (conn != null)
                DatabaseConnection.CloseConnection(conn);
		}
	}
	#endregion
}
