/*
 * Reads emergency guide pages from the erg_ tables. FindList returns every page number with its
 * header sentence. FindSentences returns one page's sentences in order and fills in the page's
 * header when it is missing. FindBySubstance returns the guide pages linked to a substance, each
 * with its may-polymerize flag. Every method gets a connection from DbConnectionFactory, opens it
 * just before executing and reads after the command is disposed. The reader and connection are
 * closed in finally, and any failure is rethrown as DataAccessException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
    // Data Access Object for the Shipping Guide Page.
    public class GuidePageDAO
    {
        /// <summary>
        /// Only sentences with code 2 are taken as page headers, one row per such sentence in page
        /// order, so a page without one does not appear in FindList.
        /// </summary>
        private const string GUIDE_PAGE_HEADER_QUERY = @"SELECT  p.page, s.value FROM erg_guide_page p INNER JOIN erg_sentence s ON s.erg_sentence_id = p.erg_sentence_id  where s.code = 2 order by p.page ";

        public GuidePageDAO()
        {
        }

        /// <summary>
        /// Static, so no instance is needed for the page list.
        /// </summary>
        public static List<ErgGuidePage> FindList()
        {
            List<ErgGuidePage> returnVal = new List<ErgGuidePage>();

            IDataReader dataRdr = null;
            var conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (var dbCmd = conn.CreateCommand())
                {
                    dbCmd.CommandType = CommandType.Text;
                    dbCmd.CommandText = GUIDE_PAGE_HEADER_QUERY;

                    DbConnectionFactory.Open(conn);

                    dataRdr = dbCmd.ExecuteReader();
                }

                while (dataRdr.Read())
                {
                    var guide = new ErgGuidePage();
                    guide.GuidePageNumber = dataRdr.GetInt32(0);
                    // GetString fails on a NULL sentence value, which surfaces as
                    // DataAccessException.
                    guide.HazardHeader = dataRdr.GetString(1);
                    returnVal.Add(guide);
                }
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving ERG guide page list", e);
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

            // Reached only after a successful read; the list is empty when no header rows exist.
            return returnVal;
        }

        // Find a list of sentences for the guide page.
        // Sets the guide page header if the page header is null!
        public static List<ErgSentence> FindSentences(
            ErgGuidePage guidePage)
        {
            var returnVal = new List<ErgSentence>();

            IDataReader dataRdr = null;
            var conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (var dbCmd = conn.CreateCommand())
                {
                    dbCmd.CommandType = CommandType.Text;
                    // Sentences come in erg_guide_page_id order, which is the order they are keyed
                    // to the page. The code column lets callers tell header sentences from the
                    // rest.
                    dbCmd.CommandText = @"SELECT s.erg_sentence_id, s.value, s.code FROM erg_sentence s join erg_guide_page p on s.erg_sentence_id=p.erg_sentence_id where page = @page order by p.erg_guide_page_id ";

                    IDbDataParameter param = dbCmd.CreateParameter();
                    param.ParameterName = "@page";
                    param.DbType = DbType.Int32;
                    param.Value = guidePage.GuidePageNumber;
                    dbCmd.Parameters.Add(param);

                    DbConnectionFactory.Open(conn);
                    dataRdr = dbCmd.ExecuteReader();
                }

                while (dataRdr.Read())
                {
                    var sentenceData = new ErgSentence();
                    sentenceData.ErgSentenceID = dataRdr.GetInt32(0);
                    sentenceData.StringValue = dataRdr.GetString(1);
                    sentenceData.Code = dataRdr.GetInt32(2);
                    returnVal.Add(sentenceData);
                }

                // The header is taken from the first sentence with code 2; a page without one
                // keeps a null header.
                // This step changes the caller's ErgGuidePage object.
                if (guidePage.HazardHeader == null)
                {
                    ErgSentence header = returnVal.Find(s => s.Code == 2);
                    if (header != null)
                        guidePage.HazardHeader = header.StringValue;
                }

                return returnVal;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving ERG Guide Page sentences for guide page " + guidePage.GuidePageNumber, e);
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

        /// <summary>
        /// Gets the shipping guide pages for a substance by substance ID.
        /// </summary>
        /// <param name="substance"></param>
        /// <returns></returns>
        public ArrayList FindBySubstance(Substance substance)
        {
            ArrayList returnList = new ArrayList();
            IDataReader dataRdr = null;
            IDbConnection conn = DbConnectionFactory.Instance.GetConnection();

            try
            {
                using (IDbCommand dbCmd = conn.CreateCommand())
                {
                    dbCmd.CommandType = CommandType.Text;
                    // GROUP BY collapses materials that share a guide number into one row;
                    // may_polymerize is set when any material in that group may polymerize.
                    dbCmd.CommandText =
                        @"SELECT wep.guide_number, MAX(wep.may_polymerize) FROM erg_material wep " +
                        "INNER JOIN substance_erg_material_key spi ON spi.erg_material_id = wep.erg_material_id " +
                        "WHERE spi.substance_id= @substanceId GROUP BY wep.guide_number";

                    IDbDataParameter param = dbCmd.CreateParameter();
                    param.ParameterName = "@substanceId";
                    param.DbType = DbType.Int32;
                    param.Value = substance.SubstanceID;
                    dbCmd.Parameters.Add(param);

                    DbConnectionFactory.Open(conn);
                    dataRdr = dbCmd.ExecuteReader();
                }

                while (dataRdr.Read())
                {
                    // Materials with no guide number are skipped.
                    if (!dataRdr.IsDBNull(0)) // Only add if there is a guide page
                    {
                        ErgGuidePage page = new ErgGuidePage();
                        page.GuidePageNumber = dataRdr.GetInt32(0);
                        // The flag is read as a 16-bit integer, and any nonzero value means true,
                        // e.g. 1 gives true and 0 gives false.
                        page.MayPolymerize = (dataRdr.GetInt16(1) == 0 ? false : true);
                        returnList.Add(page);
                    }
                }

                return returnList;
            }
            catch (Exception e)
            {
                throw new DataAccessException("Error retrieving ERG info for substance ID " + substance.SubstanceID, e);
            }
            finally
            {
                // close Data Reader
                if (dataRdr != null)
                    dataRdr.Close();

                // close connection
                if (conn != null)
                    DbConnectionFactory.Close (conn);
            }
        }
    }
}
