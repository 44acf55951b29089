/*
 * Reads WMD guide pages from the database, either one page by id or a list by substance. Both
 * methods take a connection from the shared instance, run a parameterized query and map each row
 * into a GuidePageEntry. Both close the reader and connection in finally and wrap any failure in
 * ChartException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVIRA.Wiser.DataAccess.Data;

public class WmdQuery {
    public GuidePageEntry GetGuidePageById(int id) {
        // Stays null when no row matches the id.
        GuidePageEntry guidePage = null;
        IDataReader rs = null;
        IDbConnection conn = DatabaseConnection.Instance.GetConnection();
        try {
            using (IDbCommand cmd = conn.CreateCommand()) {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT * FROM wmd_guide_page where wmd_guide_page_id = @wmdGuidePageId";
                DbHelper.AddParameter(cmd, "@wmdGuidePageId", id);
                DatabaseConnection.OpenConnection(conn);
                rs = cmd.ExecuteReader();
            }

            // Only the first row is read; a NULL in any mapped column fails its cast and surfaces
            // as ChartException.
            if (rs.Read()) {
                guidePage = new GuidePageEntry((int)rs["wmd_guide_page_id"], (string)rs["name"], (int)rs["page_number"],
                                            (string)rs["content"]);
            }
        } catch (Exception e) {
            throw new ChartException("Error retrieving WMD Guide Page by id", e);
        } finally {
            if (rs != null) {
                rs.Close();
            }
            if (conn != null) {
                DatabaseConnection.CloseConnection(conn);
            }
        }

        return guidePage;
    }

    public List<GuidePageEntry> GetGuidePagesBySubstance(Substance substance) {
        // Returned empty, not null, when the substance has no linked pages.
        List<GuidePageEntry> guidePages = new List<GuidePageEntry>();
        IDataReader rs = null;
        IDbConnection conn = DatabaseConnection.Instance.GetConnection();
        try {
            using (IDbCommand cmd = conn.CreateCommand()) {
                cmd.CommandType = CommandType.Text;
                // The join yields one entry per matching link row in wmd_guide_page_substance.
                cmd.CommandText = "SELECT wgp.* " +
                                  "FROM wmd_guide_page wgp INNER JOIN wmd_guide_page_substance wgps " +
                                  "ON wgp.wmd_guide_page_id = wgps.wmd_guide_page_id " +
                                  "WHERE wgps.substance_id = @substanceId";
                // A null substance throws here, inside the try, and is wrapped like other
                // failures.
                DbHelper.AddParameter(cmd, "@substanceId", substance.SubstanceID);
                DatabaseConnection.OpenConnection(conn);
                rs = cmd.ExecuteReader();
            }

            while (rs.Read()) {
                guidePages.Add(new GuidePageEntry((int)rs["wmd_guide_page_id"], (string)rs["name"], (int)rs["page_number"],
                                           (string)rs["content"]));
            }
        } catch (Exception e) {
            throw new ChartException("Error retrieving WMD Guide Page by substance", e);
        } finally {
            // The reader is closed before the connection is released.
            if (rs != null) {
                rs.Close();
            }
            if (conn != null) {
                DatabaseConnection.CloseConnection(conn);
            }
        }

        return guidePages;
    }
}
