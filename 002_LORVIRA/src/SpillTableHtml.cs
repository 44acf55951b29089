/*
 * Builds HTML tables of initial isolation and protective action distances for spills, in one of
 * two layouts. In the combined layout each record is one table row holding both small- and
 * large-spill distances. In the separate layout two tables are built, one per spill size. There
 * each record takes a day row and a night row, with its leading cells spanning both.
 * BuildSpillTablesWithRowspan renders material records with an optional TIH gas column, and
 * BuildDistanceTables renders hazard records with an optional note column. The layout flows
 * through the static tableFormatRowspan field, whose numeric value is also written as the rowspan
 * attribute.
 */
using System;
using System.Text;
using System.Collections.Generic;

public static class SpillTableHtml
{
    private const string REPLACE_TIME_OF_DAY = "TIME_OF_DAY";
    /// <summary>
    /// The SPILL_SIZE and REPLACE_TEXT tokens are filled by string Replace, so their text must
    /// match the placeholders inside the templates exactly.
    /// </summary>
    private const string REPLACE_SIZE_OF_SPILL = "SPILL_SIZE";
    private const string REPLACE_TEXT = "REPLACE_TEXT";

    #region "Normal" table formatting with Separate Small/Large spill tables
    /// <summary>
    /// Separate-layout header with ID and material columns. Its caption cell spans four columns,
    /// and SPILL_SIZE becomes the small or large spill caption.
    /// </summary>
    private const string TIIPAD_TABLE_START_TO_UNNA_MATERIAL =
        "<table border=\"1\" class=\"ergDistanceTableSep\">" +
             "<tr>" +
             "<td colspan=\"4\" align=\"center\">SPILL_SIZE</td>" +
             "</tr>" +
             "<tr>" +
             "<th>ID</th>" +
             "<th>MATERIAL</th>" +
             "<th>First ISOLATE in all Directions</th>" +
             "<th>Then PROTECT Downwind</th>" +
             "</tr>";

    /// <summary>
    /// Separate-layout header for hazard records that carry a note column, with three columns below
    /// the caption.
    /// </summary>
    private const string TIIPAD_TABLE_START_TO_NOTE =
        "<br/><table border=\"1\" class=\"ergDistanceTable\">" +
             "<tr>" +
             "<td colspan=\"3\" align=\"center\">SPILL_SIZE</td>" +
             "</tr>" +
             "<tr>" +
             "<th>NOTE</th>" +
             "<th>First ISOLATE in all Directions</th>" +
             "<th>Then PROTECT Downwind</th>" +
             "</tr>";

    /// <summary>
    /// Same as the note header, but without the NOTE column.
    /// </summary>
    private const string TIIPAD_TABLE_START_NO_NOTE =
        "<br/><table border=\"1\" class=\"ergDistanceTable\">" +
             "<tr>" +
             "<td colspan=\"3\" align=\"center\">SPILL_SIZE</td>" +
             "</tr>" +
             "<tr>" +
             "<th>First ISOLATE in all Directions</th>" +
             "<th>Then PROTECT Downwind</th>" +
             "</tr>";
    #endregion

    #region "Combined" table formatting (i.e. Small and Large spill information in the same table)
    /// <summary>
    /// Token inside TIIPAD_COMBINED_TABLE_HEADER_PART1. It is replaced by one of the three
    /// leading-header strings below: ID and name for materials, Note for hazards with notes, or
    /// nothing.
    /// </summary>
    private const string COMBINED_TH_ID_REPLACE = "th-id-here";
    private const string COMBINED_TH_ID_TH = "<th rowspan=\"3\">ID<br/>No.</th><th rowspan=\"3\">NAME OF MATERIAL</th>";
    private const string COMBINED_TH_ID_NOTE = "<th rowspan=\"3\">Note</th>";
    private const string COMBINED_TH_ID_NO_NOTE = "";
    /// <summary>
    /// First part of the combined header. It leaves its second row open so that TIH_TH can be
    /// appended before PART2 closes that row.
    /// </summary>
    private const string TIIPAD_COMBINED_TABLE_HEADER_PART1 =
        "<br/><table border=\"1\" class=\"ergDistanceTable\">" +
             "<tr>" +
             "<th colspan=\"9\"><FONT size=\"2\"><B>Initial Isolation and Protective Action Distances</B></FONT></th>" +
             "</tr>" +
             "th-id-here" +
             "<td colspan=\"3\" align=\"center\" style=\"border: solid 1px Black;\"><b>Small Spills</b><BR/>(From a small package or small leak from a large package)</td>" +
             "<td colspan=\"3\" align=\"center\" style=\"border: solid 1px Black;\"><b>Large Spills</b><BR/>(From a large package or many small packages)</td>";

    private const string TIH_TH = "<th rowspan=\"3\">TIH Gas(es) Produced when spilled in water</th>";

    private const string TIIPAD_COMBINED_TABLE_HEADER_PART2 =
             "</tr>" +
             "<tr>" +
             "<th rowspan=\"2\">First ISOLATE in all Directions</th>" +
             "<th colspan=\"2\">Then PROTECT persons Downwind during</th>" +
             "<th rowspan=\"2\">First ISOLATE in all Directions</th>" +
             "<th colspan=\"2\">Then PROTECT persons Downwind during</th>" +
             "</tr>" +
             "<tr>" +
             "<th>Day</th>" +
             "<th>Night</th>" +
             "<th>Day</th>" +
             "<th>Night</th>" +
             "</tr>";

    /// <summary>
    /// Separate-layout row added under a material's day and night rows when it has TIH gases.
    /// REPLACE_TEXT receives the gas list.
    /// </summary>
    private const string TIIPAD_TIH_GAS_PRODUCED =
        "<tr>" +
             "<td colspan=\"2\"><B>TIH Gas(es) Produced when spilled in water</B></td>" +
             "<td colspan=\"2\" BGCOLOR=\"white\" align=\"center\">REPLACE_TEXT</td>" +
        "</tr>";

    private const string TIIPAD_TABLE_CLOSE =
      "</table>";

    /// <summary>
    /// -1 marks the category id as not yet loaded.
    /// </summary>
    private static int m_ergDotCategoryId = -1;
    private static int TableCategoryId
    {
        get
        {
            // The id is loaded on first use and cached for the process. If the lookup returns a
            // negative id, the query runs again on the next access. A ChartException is wrapped in
            // SubstanceElementsException.
            if (m_ergDotCategoryId < 0)
            {
                try
                {
                    ElementCategoryRepository gw = new ElementCategoryRepository();
                    m_ergDotCategoryId = gw.GetIdByAbbreviation("DOT");
                }
                catch (ChartException dae)
                {
                    throw new SubstanceElementsException("GuidePageDataFormatter init", dae);
                }
            }
            return m_ergDotCategoryId;
        }
    }
    #endregion
    /// <summary>
    /// The numeric values are written into rowspan attributes. With 1, each record stays on one
    /// row. With 2, the ID, name and isolation cells span the day row and the night row below it.
    /// </summary>
    private enum TableFormatRowSpan
    {
        COMBINED_SPILLS_ROWSPAN = 1,
        SEPARATE_SPILLS_ROWSPAN = 2
    }

    /// <summary>
    /// Static. BuildSpillTablesWithRowspan copies it into a local per call. Once BuildDistanceTables
    /// switches it to SEPARATE, it stays that way for every later call in the process.
    /// </summary>
    private static TableFormatRowSpan tableFormatRowspan = TableFormatRowSpan.COMBINED_SPILLS_ROWSPAN;

    #region "Normal" table formatting with Separate Small/Large spill tables
    private const string TIIPAD_SPILL_SIZE_LARGE = "<b>LARGE SPILLS</b> - (From a large package or many small packages)";
    private const string TIIPAD_SPILL_SIZE_SMALL = "<b>SMALL SPILLS</b> - (From a small package or small leak from a large package)";
    private const string TIIPAD_TABLE_ROW_CLOSE = "</td></tr>";
    private const string TIIPAD_TABLE_DIST_DAY = "</td><td class=\"ergDistanceDay\"><B>DAY</B><br/>";
    private const string TIIPAD_TABLE_DIST_NIGHT = "<td class=\"ergDistanceNight\"><B>NIGHT</B><br/>";
    #endregion

    #region "Combined" table formatting (i.e. Small and Large spill information in the same table)
    private const string TIIPAD_TABLE_DIST_DAY_COMBINED = "</td><td class=\"ergDistanceDay\">";
    private const string TIIPAD_TABLE_DIST_NIGHT_COMBINED = "<td class=\"ergDistanceNight\">";
    #endregion
    /// <summary>
    /// REPLACE_TEXT becomes ANCHOR_SMALL or ANCHOR_LARGE to create named in-page targets.
    /// TIIPAD_LINK and the WinCE link point at the one named Large.
    /// </summary>
    private const string TIIPAD_ANCHOR = "<A name=\"REPLACE_TEXT\"></A>";
    private const string TIIPAD_LINK = "<A href=\"#Large\" >Go to Large Spills</A><br/><br/>";
    private const string ANCHOR_SMALL = "Small";
    private const string ANCHOR_LARGE = "Large";

    internal static string BuildSpillTablesWithRowspan(List<MaterialRecord> evacuationDistances, bool toScreen)
    {
        // Duplicate records are merged before anything else, so the TIH scan and the rows both
        // work on the merged list.
        List<MaterialRecord> evacDist = ErgMaterialDao.MergeDuplicateEntries(evacuationDistances);
        // Local copy, so the toScreen switch below affects only this call and never the static
        // field.
        TableFormatRowSpan tableFormatRowspan = SpillTableHtml.tableFormatRowspan;
        StringBuilder sb = new StringBuilder();
        sb.Append("<a name=\"top\"></a>");

        // Building this link reads TableCategoryId, which may query the repository on first use
        // and can throw SubstanceElementsException.
        sb.Append("IF THERE IS A FIRE, or IF A FIRE IS INVOLVED, go directly to the ").Append(LinkBuilder.BuildUrlWithParam("dataElement", "catId", TableCategoryId.ToString(), "", "ERG guide page")).Append(" and use the evacuation information shown under PUBLIC SAFETY.<br/><br/>");

        // The map link appears only when the app is not a web app and the output is not for
        // screen.
        if (!AppState2.IsWebApp && !toScreen)
            sb.Append(LinkBuilder.BuildUrl("map", "View protective distances overlayed on a map")).Append("<br/>");

        if (toScreen)
        {
            tableFormatRowspan = TableFormatRowSpan.SEPARATE_SPILLS_ROWSPAN;
            sb.Append(TIIPAD_LINK);
        }

        // In the separate layout this becomes '</td><td align="center" rowspan=2>', so the cell
        // also covers the night row. In the combined layout rowspan=1 keeps each cell to its own
        // row.
        string rowspan1 = "</td><td align=\"center\" rowspan=" + (int)tableFormatRowspan + ">";
        string rowspan2 = "</td><td align=\"center\" rowspan=" + (int)tableFormatRowspan + ">";
        string rowWithDay = "<tr class=\"ergDistanceInfo\" align=\"center\"><td rowspan=" + (int)tableFormatRowspan + ">";
        StringBuilder sbSmallTable = new StringBuilder();
        StringBuilder sbLargeTable = new StringBuilder();
        StringBuilder sbCombinedTable = new StringBuilder();

        // check to see if there are TIHs in this collection
        bool isThereTIH = false;
        // A single water-reactive record is enough to add the TIH column to every row
        // of the combined table.
        foreach (MaterialRecord l in evacDist)
        {
            if (l.IsWaterReactive != 0)
            {
                isThereTIH = true;
                break;
            }
        }

        foreach (MaterialRecord l in evacDist)
        {
            StringBuilder row = new StringBuilder();
            string tihString = GetTIHString(l);

            // The combined case fills one table. Every other value falls to default and fills both
            // the small and large tables.
            switch (tableFormatRowspan)
            {
                case TableFormatRowSpan.COMBINED_SPILLS_ROWSPAN:
                    // Each cell stacks the evacuation distance above the plain distance with a
                    // <br/>. The name cell turns newlines into <hr> separators.
                    row.Append(rowWithDay)
                    .Append(l.UnNumber)
                    .Append(rowspan1).Append(l.Name.Replace("\n","<hr>"))
                    .Append(rowspan2).Append(l.SmallDistanceMeter.Isolation).Append("<br/>").Append(l.SmallDistance.Isolation)
                    .Append(TIIPAD_TABLE_DIST_DAY_COMBINED).Append(l.SmallDistanceMeter.ProtectionDay).Append("<br/>").Append(l.SmallDistance.ProtectionDay)
                    .Append("</td>")
                    .Append(TIIPAD_TABLE_DIST_NIGHT_COMBINED).Append(l.SmallDistanceMeter.ProtectionNight).Append("<br/>").Append(l.SmallDistance.ProtectionNight).Append(rowspan2)
                    .Append(l.LargeDistanceMeter.Isolation).Append("<br/>").Append(l.LargeDistance.Isolation)
                    .Append(TIIPAD_TABLE_DIST_DAY_COMBINED).Append(l.LargeDistanceMeter.ProtectionDay).Append("<br/>").Append(l.LargeDistance.ProtectionDay)
                    .Append("</td>")
                    .Append(TIIPAD_TABLE_DIST_NIGHT_COMBINED).Append(l.LargeDistanceMeter.ProtectionNight).Append("<br/>").Append(l.LargeDistance.ProtectionNight);

                    // A record with gas text gets it in an extra cell. When this record has none
                    // but isThereTIH is set, "N/A" fills the cell, so every row has as many
                    // columns as the header that adds TIH_TH. With no TIH anywhere, the row ends
                    // after the large-spill night distance.
                    if (tihString != null)
                    {
                        row.Append("<td BGCOLOR=\"white\">").Append(tihString);
                    }
                    else if (isThereTIH)
                    {
                        row.Append("<td BGCOLOR=\"white\">").Append("N/A");
                    }
                    row.Append("</td>").Append(TIIPAD_TABLE_ROW_CLOSE);
                    sbCombinedTable.Append(row.ToString());
                    break;
                default:
                    // Day row: ID, name and small-spill isolation span two rows, then the day
                    // distance. The row is closed, and a second row holds only the night distance.
                    row.Append(rowWithDay).Append(l.UnNumber).Append(rowspan1).Append(l.Name.Replace("\n","<hr>")).Append(rowspan2).Append(l.SmallDistanceMeter.Isolation).Append("<br/>").Append(l.SmallDistance.Isolation)
                    .Append(TIIPAD_TABLE_DIST_DAY).Append(l.SmallDistanceMeter.ProtectionDay).Append("<br/>").Append(l.SmallDistance.ProtectionDay)
                    .Append(TIIPAD_TABLE_ROW_CLOSE)
                    .Append("<tr align=\"center\">")
                    .Append(TIIPAD_TABLE_DIST_NIGHT).Append(l.SmallDistanceMeter.ProtectionNight).Append("<br/>").Append(l.SmallDistance.ProtectionNight)
                    .Append(TIIPAD_TABLE_ROW_CLOSE);
                    
                    // In this layout the TIH text is a full extra row after the night row, not a
                    // column.
                    if (tihString != null)
                    {
                        row.Append(TIIPAD_TIH_GAS_PRODUCED.Replace(REPLACE_TEXT,tihString));
                    }

                    sbSmallTable.Append(row.ToString());

                    // A fresh builder starts the large-spill rows of the same record for the
                    // second table.
                    row = new StringBuilder();
                    row.Append(rowWithDay).Append(l.UnNumber).Append(rowspan1).Append(l.Name.Replace("\n","<hr>")).Append(rowspan2).Append(l.LargeDistanceMeter.Isolation).Append("<br/>").Append(l.LargeDistance.Isolation)
                    .Append(TIIPAD_TABLE_DIST_DAY).Append(l.LargeDistanceMeter.ProtectionDay).Append("<br/>").Append(l.LargeDistance.ProtectionDay)
                    .Append(TIIPAD_TABLE_ROW_CLOSE)
                    .Append("<tr align=\"center\">")
                    .Append(TIIPAD_TABLE_DIST_NIGHT).Append(l.LargeDistanceMeter.ProtectionNight).Append("<br/>").Append(l.LargeDistance.ProtectionNight)
                    .Append(TIIPAD_TABLE_ROW_CLOSE);

                    if (tihString != null)
                    {
                        row.Append(TIIPAD_TIH_GAS_PRODUCED.Replace(REPLACE_TEXT, tihString));
                    }

                    sbLargeTable.Append(row.ToString());
                    break;
            }
        }

        // Combined output: an anchor named Large, the header with ID and name columns, the TIH
        // column header if any record is water-reactive, then all rows.
        if (tableFormatRowspan == TableFormatRowSpan.COMBINED_SPILLS_ROWSPAN)
        {
            string combinedTableHeader = TIIPAD_COMBINED_TABLE_HEADER_PART1.Replace(COMBINED_TH_ID_REPLACE, COMBINED_TH_ID_TH);

            sb.Append(TIIPAD_ANCHOR.Replace(REPLACE_TEXT, ANCHOR_LARGE));

            sb.Append(combinedTableHeader);

            if (isThereTIH)
            {
                sb.Append(TIH_TH);
            }


            sb.Append(TIIPAD_COMBINED_TABLE_HEADER_PART2)
                .Append(sbCombinedTable.ToString())
                .Append(TIIPAD_TABLE_CLOSE);
            
        }
        else
        {
            // Separate output: the small table under anchor Small, then the large table under
            // anchor Large. Each is followed by a link back to the anchor named top.
            sb.Append(TIIPAD_ANCHOR.Replace(REPLACE_TEXT, ANCHOR_SMALL));

            // Just like TIIPAD_ANCHOR above, SPILL_SIZE is contained within the tables html. 
            // We need to .Replace / fill in the relevant content.
            sb.Append(TIIPAD_TABLE_START_TO_UNNA_MATERIAL.Replace(REPLACE_SIZE_OF_SPILL, TIIPAD_SPILL_SIZE_SMALL))
            .Append(sbSmallTable.ToString())
            .Append(TIIPAD_TABLE_CLOSE)
            .Append("<BR/><br/><a href=\"#top\">Go to Small Spills</a><br/><br/>");

            sb.Append(TIIPAD_ANCHOR.Replace(REPLACE_TEXT, ANCHOR_LARGE));
            sb.Append(TIIPAD_TABLE_START_TO_UNNA_MATERIAL.Replace(REPLACE_SIZE_OF_SPILL, TIIPAD_SPILL_SIZE_LARGE))
            .Append(sbLargeTable.ToString())
            .Append(TIIPAD_TABLE_CLOSE)
            .Append("<br/><BR/><a href=\"#top\">Go to Small Spills</a><br/><br/>");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Renders hazard records in the same two layouts. It has no screen flag, so the layout comes
    /// only from the static field, which the WinCE branch switches.
    /// </summary>
    public static string BuildDistanceTables(List<HazardRecord> islItems)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<a name=\"top\"></a>");

        if (Environment.OSVersion.Platform == PlatformID.WinCE)
        {
            tableFormatRowspan = TableFormatRowSpan.SEPARATE_SPILLS_ROWSPAN;
            // This link targets the anchor named Large that is written before the large table
            // further down.
            sb.Append("<A href=\"#" + ANCHOR_LARGE + "\" >Go To Large Spills</A><BR/>");
        }

        string rowspan1 = "</td><td align=\"center\" rowspan=" + (int)tableFormatRowspan + ">";
        string rowspan2 = "</td><td align=\"center\" rowspan=" + (int)tableFormatRowspan + ">";
        // Opens every row. Its first cell spans 1 or 2 rows depending on the layout.
        string tagCloseWithRowspan = "<tr BGCOLOR=\"white\" align=\"center\"><td rowspan=" + (int)tableFormatRowspan + ">";
        StringBuilder sbSmallTable = new StringBuilder();
        StringBuilder sbLargeTable = new StringBuilder();
        StringBuilder sbCombinedTable = new StringBuilder();

        // Only the first record decides whether a note column exists. If its note is empty, every
        // later note is left out. If it has one, records without a note show "N/A" instead. An
        // empty list throws here, because element 0 is read.
        bool hasNote = (islItems[0].Note.Length > 0);
        
        foreach (HazardRecord resultItem in islItems)
        {
            StringBuilder row = new StringBuilder();
            string note = resultItem.Note.Length > 0 ? resultItem.Note : "N/A";

            switch (tableFormatRowspan)
            {
                case TableFormatRowSpan.COMBINED_SPILLS_ROWSPAN:
                    row.Append(tagCloseWithRowspan);
                    if (hasNote)
                    {
                        row.Append(note).Append(rowspan1);
                    }
                    // Combined row: small isolation, day and night, then large isolation, day and
                    // night. Each cell stacks the meter-based distance over the other with <br/>.
                    row.Append(resultItem.SmallDistanceMeter.Isolation).Append("<br/>").Append(resultItem.SmallDistance.Isolation)
                    .Append(TIIPAD_TABLE_DIST_DAY_COMBINED).Append(resultItem.SmallDistanceMeter.ProtectionDay).Append("<br/>").Append(resultItem.SmallDistance.ProtectionDay)
                    .Append("</td><td class=\"ergDistanceNight\">").Append(resultItem.SmallDistanceMeter.ProtectionNight).Append("<br/>").Append(resultItem.SmallDistance.ProtectionNight)
                    .Append(rowspan2)
                    .Append(resultItem.LargeDistanceMeter.Isolation).Append("<br/>").Append(resultItem.LargeDistance.Isolation)
                    .Append(TIIPAD_TABLE_DIST_DAY_COMBINED).Append(resultItem.LargeDistanceMeter.ProtectionDay).Append("<br/>").Append(resultItem.LargeDistance.ProtectionDay)
                    .Append("</td><td class=\"ergDistanceNight\">").Append(resultItem.LargeDistanceMeter.ProtectionNight).Append("<br/>").Append(resultItem.LargeDistance.ProtectionNight).Append("</td>")
                    .Append(TIIPAD_TABLE_ROW_CLOSE);
                    sbCombinedTable.Append(row.ToString());
                    break;
                default:
                    row.Append(tagCloseWithRowspan);
                    if (hasNote)
                    {
                        row.Append(note).Append(rowspan1);
                    }
                    // Separate layout: a day row whose note and isolation cells span two rows,
                    // then a night-only row. The large table gets its own pair of rows below.
                    row.Append(resultItem.SmallDistanceMeter.Isolation).Append("<br/>").Append(resultItem.SmallDistance.Isolation)
                    .Append(TIIPAD_TABLE_DIST_DAY).Append(resultItem.SmallDistanceMeter.ProtectionDay).Append("<br/>").Append(resultItem.SmallDistance.ProtectionDay)
                    .Append(TIIPAD_TABLE_ROW_CLOSE)
                    .Append("<tr align=\"center\"><td class=\"ergDistanceNight\"><B>NIGHT</B><br/>")
                    .Append(resultItem.SmallDistanceMeter.ProtectionNight).Append("<br/>").Append(resultItem.SmallDistance.ProtectionNight)
                    .Append(TIIPAD_TABLE_ROW_CLOSE);
                    sbSmallTable.Append(row.ToString());

                    row = new StringBuilder();
                    row.Append(tagCloseWithRowspan);
                    if (hasNote)
                    {
                        row.Append(note).Append(rowspan1);
                    }
                    row.Append(resultItem.LargeDistanceMeter.Isolation).Append("<br/>").Append(resultItem.LargeDistance.Isolation)
                    .Append(TIIPAD_TABLE_DIST_DAY).Append(resultItem.LargeDistanceMeter.ProtectionDay).Append("<br/>").Append(resultItem.LargeDistance.ProtectionDay)
                    .Append(TIIPAD_TABLE_ROW_CLOSE)
                    .Append("<tr align=\"center\"><td class=\"ergDistanceNight\"><B>NIGHT</B><br/>")
                    .Append(resultItem.LargeDistanceMeter.ProtectionNight).Append("<br/>").Append(resultItem.LargeDistance.ProtectionNight)
                    .Append(TIIPAD_TABLE_ROW_CLOSE);
                        sbLargeTable.Append(row.ToString());

                    break;
            }
        }

        if (tableFormatRowspan == TableFormatRowSpan.COMBINED_SPILLS_ROWSPAN)
        {
            // The header token becomes a Note column or nothing, matching whether each row starts
            // with a note cell.
            string combinedTableHeader = 
                (hasNote ? TIIPAD_COMBINED_TABLE_HEADER_PART1.Replace(COMBINED_TH_ID_REPLACE, COMBINED_TH_ID_NOTE) : 
                           TIIPAD_COMBINED_TABLE_HEADER_PART1.Replace(COMBINED_TH_ID_REPLACE, COMBINED_TH_ID_NO_NOTE));

            sb.Append(combinedTableHeader)
                .Append(TIIPAD_COMBINED_TABLE_HEADER_PART2)
                .Append(sbCombinedTable.ToString())
                .Append(TIIPAD_TABLE_CLOSE);
        }
        else
        {
            // Both spill-size tables use the same chosen header, with SPILL_SIZE replaced by the
            // small or the large caption.
            string header = hasNote ? TIIPAD_TABLE_START_TO_NOTE : TIIPAD_TABLE_START_NO_NOTE;
            sb.Append(TIIPAD_ANCHOR.Replace(REPLACE_TEXT, ANCHOR_SMALL)).Append(header.Replace(REPLACE_SIZE_OF_SPILL, TIIPAD_SPILL_SIZE_SMALL))
            .Append(sbSmallTable.ToString())
            .Append(TIIPAD_TABLE_CLOSE).Append("<BR/><a href=\"#top\">Go To Small Spills</a><br/>");

            sb.Append(TIIPAD_ANCHOR.Replace(REPLACE_TEXT, ANCHOR_LARGE)).Append(header.Replace(REPLACE_SIZE_OF_SPILL, TIIPAD_SPILL_SIZE_LARGE))
            .Append(sbLargeTable.ToString())
            .Append(TIIPAD_TABLE_CLOSE).Append("<BR/><a href=\"#top\">Go To Small Spills</a><br/>");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Returns null when the material has no TIH gases. Otherwise it returns one line per distinct
    /// formula: the first comma-separated name, then the formula in parentheses, ending with " \n".
    /// For example, a gas named "Alpha, Beta" with formula F, followed by another gas with formula
    /// F, yields "Alpha (F) \n" once.
    /// </summary>
    private static string GetTIHString(MaterialRecord evacDist)
    {
        string tihString = null;
        if (evacDist.TihGases.Count > 0)
        {
            StringBuilder sbTIH = new StringBuilder();
            List<string> formulas = new List<string>();
            foreach (HazardMaterial ti in evacDist.TihGases)
            {
                // Skips a gas whose formula is already listed, by an exact ordinal match.
                if (!formulas.Contains(ti.GetFormula()))
                {
                    formulas.Add(ti.GetFormula());
                    string nameTIH = ti.GetName();

                    // if there is more than one name for the gas,
                    // take only the first name
                    if (nameTIH.IndexOf(",") >= 0)
                    {
                        nameTIH = nameTIH.Split(',')[0];
                    }

                    sbTIH.Append(nameTIH + " (" + ti.GetFormula() + ") \n");
                }
            }
            tihString = sbTIH.ToString();
        }
        return tihString;
    }
}
