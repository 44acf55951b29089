/*
 * Turns spill-distance records into HTML tables of initial isolation and protective-action
 * distances, showing each value in miles above kilometres, for small and large spills.
 * formatTiipadInfo first merges adjacent records that differ only in name through
 * CombineLikeTiipadRows. It then collects TIH gas names per record with BuildGasString and builds
 * row HTML from template constants whose placeholder tokens are swapped in with string Replace.
 * formatSingleTiipadInfo lays out the same distances for one material's ErgDistance entries, using
 * an optional note column instead of ID and name. Both methods read the shared static
 * platformFormatId: 1 gives one combined nine-column table with a row per record, and 2 gives
 * separate small and large tables in which each record takes two rows, day above night.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.Logic.Util
{
    /// <summary>
    /// This class handles all formatting of the Tiipad Information
    /// It was abstracted out of ReportUtils to help offload some of the
    /// formatting that is going to happen in the way that we consume the
    /// ERG data.
    /// 
    /// This class is meant to be referenced as a static class, no instance is needed.
    /// </summary>
    public static class TiipadDataFormatter
    {
        /// <summary>
        /// ids to represent different formatting possibilities by platform.
        /// </summary>
        static int platformFormatId = 1;

        #region Public Accessors
        /// <summary>
        /// Formats Tiipad information in the same way as the ERGText report.
        /// </summary>
        /// <param name="dotIsoList">a list of Tiipad objects</param>
        /// <param name="hasErgData">a boolean representing whether or not this has
        /// ERG data behind it.</param>
        /// <returns></returns>
        internal static string formatTiipadInfo(List<Tiipad> dotIsoList, bool hasErgData, string dotCategory)
        {
            // Merging runs first and changes the Name of the input rows, so callers see appended
            // notes and merged names on their own objects afterwards.
            List<Tiipad> combinedList = CombineLikeTiipadRows(dotIsoList);

            StringBuilder sb = new StringBuilder();

            sb.Append(TIIPAD_STYLE);

            sb.Append("<a name=\"top\"></a>");
            if (hasErgData)
            {
                sb.Append("Related WISER data:&nbsp;" + "<a href=\"wiser://" + dotCategory + "\">ERG Guide page</a></br>");
            }

            //Modification for the TouchFLO platform
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                // Must precede the rowspan strings below, which take in the value when they are
                // built.
                platformFormatId = 2;
                sb.Append(TIIPAD_LINK);
            }

            // Example: with platformFormatId 2 this yields "</td><td align=center rowspan=2>", so
            // the name cell covers both the day row and the night row; with 1 it spans a single
            // row.
            string STARTROWSPAN = "</td><td align=center rowspan=" + platformFormatId + ">";
            string ISO_DISTROWSPAN = "</td><td align=center rowspan=" + platformFormatId + "><font size=\"2\">";
            string UNROWSPAN = "<tr BGCOLOR=\"white\" height=\"100\" align=center><td rowspan=" + platformFormatId + ">";

            //Here we want to format the data and return the bit of HTML-ish
            //containing the bit of information we need.
            StringBuilder formattedStringSmall = new StringBuilder();
            StringBuilder formattedStringLarge = new StringBuilder();
            StringBuilder formattedStringCombined = new StringBuilder();

            StringBuilder rowBuilder;

            foreach (Tiipad row in combinedList)
            {
                rowBuilder = new StringBuilder();

                // Computed once per record and used both for the gas cell and to decide whether a
                // gas row is added.
                string gasNames = BuildGasString(row);

                // One table row per record: ID, name, small isolation, small day, small night,
                // large isolation, large day, large night and gas, matching the nine columns of
                // TIIPAD_TABLE_START_TO_UNNA_COMBINED.
                if (platformFormatId == 1)
                {
                    // format the reformatted numbers for the TouchFLO platform
                    rowBuilder.Append(UNROWSPAN)
                        .Append(row.UnNumber)
                        .Append(STARTROWSPAN)
                        .Append(row.Name.Replace("\n", "<hr>"))
                        .Append(ISO_DISTROWSPAN)
                        .Append(row.SmallDistances.Isolation) // miles
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.Isolation) // km
                        .Append(TIIPAD_TABLE_DIST_DAY_COMBINED.Replace(REPLACE_COLOR, REPLACE_COLOR_DAY))
                        .Append(row.SmallDistances.ProtectiveDistanceDay) //mi
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.ProtectiveDistanceDay) // km
                        .Append("</td>" + TIIPAD_TABLE_DIST_NIGHT_COMBINED.Replace(REPLACE_COLOR, REPLACE_COLOR_NIGHT))
                        .Append(row.SmallDistances.ProtectiveDistanceNight) // mi
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.ProtectiveDistanceNight) // km
                        .Append(ISO_DISTROWSPAN)
                        .Append(row.LargeDistances.Isolation) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.Isolation) // km
                        .Append(TIIPAD_TABLE_DIST_DAY_COMBINED.Replace(REPLACE_COLOR, REPLACE_COLOR_DAY))
                        .Append(row.LargeDistances.ProtectiveDistanceDay) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.ProtectiveDistanceDay) // km
                        .Append("</td>" + TIIPAD_TABLE_DIST_NIGHT_COMBINED.Replace(REPLACE_COLOR, REPLACE_COLOR_NIGHT))
                        .Append(row.LargeDistances.ProtectiveDistanceNight) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.ProtectiveDistanceNight) // km
                        .Append("</font></td><td BGCOLOR=\"white\">")
                        .Append(gasNames)
                        .Append("</td>")
                        .Append(TIIPAD_TABLE_ROW_CLOSE);
                    formattedStringCombined.Append(rowBuilder.ToString());
                }
                else
                {
                    // format the reformatted numbers for the other platforms
                    rowBuilder.Append(UNROWSPAN)
                        .Append(row.UnNumber)
                        .Append(STARTROWSPAN)
                        .Append(row.Name.Replace("\n", "<hr>"))
                        .Append(ISO_DISTROWSPAN)
                        .Append(row.SmallDistances.Isolation) // mi
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.Isolation) // km
                        .Append(TIIPAD_TABLE_DIST_DAY.Replace(REPLACE_COLOR, REPLACE_COLOR_DAY))
                        .Append(row.SmallDistances.ProtectiveDistanceDay) // mi
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.ProtectiveDistanceDay)// km
                        .Append(TIIPAD_TABLE_ROW_CLOSE)
                        .Append("<tr align=center>" + TIIPAD_TABLE_DIST_NIGHT.Replace(REPLACE_COLOR, REPLACE_COLOR_NIGHT))
                        .Append(row.SmallDistances.ProtectiveDistanceNight) // mi
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.ProtectiveDistanceNight)// km
                        .Append(TIIPAD_TABLE_ROW_CLOSE);
                    // Any occurrence of "None" suppresses the gas row, so the row is left out both
                    // when BuildGasString found no gases and when a gas name itself contains that
                    // text.
                    if (gasNames.IndexOf("None") < 0)
                    {
                        rowBuilder.Append(TIIPAD_TIH_GAS_PRODUCED.Replace(REPLACE_TEXT, gasNames));
                    }
                    // Small-spill HTML goes into its own buffer, so all small rows end up in one
                    // table and all large rows in another.
                    formattedStringSmall.Append(rowBuilder.ToString());

                    // A fresh builder holds the large-spill rows of the same record, laid out like
                    // the small ones. The first table row carries ID, name, isolation and day
                    // distance, and the second carries only the night cell, while the rowspan=2
                    // cells cover the gap.
                    rowBuilder = new StringBuilder();
                    rowBuilder.Append(UNROWSPAN)
                        .Append(row.UnNumber)
                        .Append(STARTROWSPAN)
                        .Append(row.Name.Replace("\n", "<hr>"))
                        .Append(ISO_DISTROWSPAN)
                        .Append(row.LargeDistances.Isolation) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.Isolation) // km
                        .Append(TIIPAD_TABLE_DIST_DAY.Replace(REPLACE_COLOR, REPLACE_COLOR_DAY))
                        .Append(row.LargeDistances.ProtectiveDistanceDay) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.ProtectiveDistanceDay)// km
                        .Append(TIIPAD_TABLE_ROW_CLOSE)
                        .Append("<tr align=center>" + TIIPAD_TABLE_DIST_NIGHT.Replace(REPLACE_COLOR, REPLACE_COLOR_NIGHT))
                        .Append(row.LargeDistances.ProtectiveDistanceNight) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.ProtectiveDistanceNight)// km
                        .Append(TIIPAD_TABLE_ROW_CLOSE);

                    if (gasNames.IndexOf("None") < 0)
                    {
                        rowBuilder.Append(TIIPAD_TIH_GAS_PRODUCED.Replace(REPLACE_TEXT, gasNames));
                    }
                    formattedStringLarge.Append(rowBuilder.ToString());
                }
            }
            // The combined layout writes a single table, preceded only by the Large anchor; the
            // #top links return to the anchor written at the start of the output.
            if (platformFormatId == 1)
            {
                sb.Append(TIIPAD_ANCHOR.Replace(REPLACE_TEXT, ANCHOR_LARGE))
                 .Append(TIIPAD_TABLE_START_TO_UNNA_COMBINED)
                 .Append(formattedStringCombined.ToString())
                 .Append(TIIPAD_TABLE_CLOSE)
                 .Append("<BR><a href=\"#top\">Go to Small Spills</a><br/>");
            }
            else
            {
                // The small table comes first and the large one second, each preceded by its named
                // anchor so the link at the top can jump to #Large; the spill-size caption
                // replaces the SPILL_SIZE token in each header.
                sb.Append(TIIPAD_ANCHOR.Replace(REPLACE_TEXT, ANCHOR_SMALL))
                    .Append(TIIPAD_TABLE_START_TO_UNNA_MATERIAL.Replace(REPLACE_SIZE_OF_SPILL, TIIPAD_SPILL_SIZE_SMALL))
                    .Append(formattedStringSmall.ToString())
                    .Append(TIIPAD_TABLE_CLOSE)
                    .Append("<BR><a href=\"#top\">Go to Small Spills</a><br/>");

                sb.Append(TIIPAD_ANCHOR.Replace(REPLACE_TEXT, ANCHOR_LARGE))
                    .Append(TIIPAD_TABLE_START_TO_UNNA_MATERIAL.Replace(REPLACE_SIZE_OF_SPILL, TIIPAD_SPILL_SIZE_LARGE))
                    .Append(formattedStringLarge.ToString())
                    .Append(TIIPAD_TABLE_CLOSE)
                    .Append("<BR><a href=\"#top\">Go to Small Spills</a><br/>");
            }
            return sb.ToString();
        }



        /// <summary>
        /// Formats a single tiipad entry in the same way as the ERG report.
        /// </summary>
        /// <param name="dotIsoList">a list of ErgDistances objects</param>
        /// <returns>a string of HTMLish for consumption by the mobile AT platform</returns>
        internal static string formatSingleTiipadInfo(List<ErgDistance> dotIsoList)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(TIIPAD_STYLE);
            sb.Append("<a name=\"top\"></a>");
            // Same platform switch as formatTiipadInfo, writing the jump-to-large link inline.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                platformFormatId = 2;
                sb.Append("<A href=\"#Large\" >Go To Large Spills</A><BR>");
            }

            string STARTROWSPAN = "</td><td align=center rowspan=" + platformFormatId + ">";
            string ISO_DISTROWSPAN = "</td><td align=center rowspan=" + platformFormatId + "><font size=\"2\">";
            string UNROWSPAN = "<tr BGCOLOR=\"white\" height=\"100\" align=center><td rowspan=" + platformFormatId + ">";

            //Here we want to format the data and return the bit of HTML-ish
            //containing the bit of information we need.
            StringBuilder formattedStringSmall = new StringBuilder();
            StringBuilder formattedStringLarge = new StringBuilder();
            StringBuilder formattedStringCombined = new StringBuilder();

            // The first entry alone decides whether a note column appears. An empty list throws
            // when element 0 is read here, and a later entry's note is shown only if the first
            // entry has one.
            bool noteExists = (dotIsoList[0].Note.Length > 0);

            StringBuilder rowBuilder;

            foreach (ErgDistance row in dotIsoList)
            {
                rowBuilder = new StringBuilder();

                // Entries without a note get N/A, so the note column stays filled once the first
                // entry has set it up.
                string note = (row.Note.Length > 0) ? row.Note : "N/A";
                if (platformFormatId == 1)
                {
                    // format the reformatted numbers for the TouchFLO platform
                    rowBuilder.Append(UNROWSPAN)
                        .Append(STARTROWSPAN);
                    // The ID cell stays empty and the note, if any, goes in the name cell, so the
                    // values line up with the nine columns of the combined header.
                    if (noteExists)
                    {
                        rowBuilder.Append(note);
                    }
                    rowBuilder.Append(ISO_DISTROWSPAN);
                    // The last cell of this row is written empty; no gas names are produced for
                    // these entries.
                    rowBuilder.Append(row.SmallDistances.Isolation) // miles
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.Isolation) // km
                        .Append(TIIPAD_TABLE_DIST_DAY_COMBINED.Replace(REPLACE_COLOR, REPLACE_COLOR_DAY))
                        .Append(row.SmallDistances.ProtectiveDistanceDay) //mi
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.ProtectiveDistanceDay) // km
                        .Append("</td>" + TIIPAD_TABLE_DIST_NIGHT_COMBINED.Replace(REPLACE_COLOR, REPLACE_COLOR_NIGHT))
                        .Append(row.SmallDistances.ProtectiveDistanceNight) // mi
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.ProtectiveDistanceNight) // km
                        .Append(ISO_DISTROWSPAN)
                        .Append(row.LargeDistances.Isolation) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.Isolation) // km
                        .Append(TIIPAD_TABLE_DIST_DAY_COMBINED.Replace(REPLACE_COLOR, REPLACE_COLOR_DAY))
                        .Append(row.LargeDistances.ProtectiveDistanceDay) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.ProtectiveDistanceDay) // km
                        .Append("</td>" + TIIPAD_TABLE_DIST_NIGHT_COMBINED.Replace(REPLACE_COLOR, REPLACE_COLOR_NIGHT))
                        .Append(row.LargeDistances.ProtectiveDistanceNight) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.ProtectiveDistanceNight) // km
                        .Append("</font></td><td BGCOLOR=\"white\">")
                        .Append("")
                        .Append("</td>")
                        .Append(TIIPAD_TABLE_ROW_CLOSE);
                    formattedStringCombined.Append(rowBuilder.ToString());
                }
                else
                {
                    // format the reformatted numbers for the other platforms
                    rowBuilder.Append(UNROWSPAN);
                    if (noteExists)
                    {
                        rowBuilder.Append(note)
                        .Append(ISO_DISTROWSPAN);
                    }
                    rowBuilder.Append(row.SmallDistances.Isolation)// mi
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.Isolation) // km
                        .Append(TIIPAD_TABLE_DIST_DAY.Replace(REPLACE_COLOR, REPLACE_COLOR_DAY))
                        .Append(row.SmallDistances.ProtectiveDistanceDay) // mi
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.ProtectiveDistanceDay) // km
                        .Append(TIIPAD_TABLE_ROW_CLOSE)
                        .Append("<tr align=center>" + TIIPAD_TABLE_DIST_NIGHT.Replace(REPLACE_COLOR, REPLACE_COLOR_NIGHT))
                        .Append(row.SmallDistances.ProtectiveDistanceNight) // mi
                        .Append("<br>")
                        .Append(row.SmallDistancesMeter.ProtectiveDistanceNight) // km
                        .Append(TIIPAD_TABLE_ROW_CLOSE);
                    formattedStringSmall.Append(rowBuilder.ToString());

                    rowBuilder = new StringBuilder();
                    rowBuilder.Append(UNROWSPAN);
                    if (noteExists)
                    {
                        rowBuilder.Append(note)
                        .Append(ISO_DISTROWSPAN);
                    }
                    rowBuilder.Append(row.LargeDistances.Isolation) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.Isolation) // km
                        .Append(TIIPAD_TABLE_DIST_DAY.Replace(REPLACE_COLOR, REPLACE_COLOR_DAY))
                        .Append(row.LargeDistances.ProtectiveDistanceDay) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.ProtectiveDistanceDay) // km
                        .Append(TIIPAD_TABLE_ROW_CLOSE)
                        .Append("<tr align=center>" + TIIPAD_TABLE_DIST_NIGHT.Replace(REPLACE_COLOR, REPLACE_COLOR_NIGHT))
                        .Append(row.LargeDistances.ProtectiveDistanceNight) // mi
                        .Append("<br>")
                        .Append(row.LargeDistancesMeter.ProtectiveDistanceNight) // km
                        .Append(TIIPAD_TABLE_ROW_CLOSE);

                    formattedStringLarge.Append(rowBuilder.ToString());
                }
            }
            if (platformFormatId == 1)
            {
                sb.Append(TIIPAD_ANCHOR.Replace(REPLACE_TEXT, ANCHOR_LARGE))
                 .Append(TIIPAD_TABLE_START_TO_UNNA_COMBINED)
                 .Append(formattedStringCombined.ToString())
                 .Append(TIIPAD_TABLE_CLOSE)
                 .Append("<BR><a href=\"#top\">Go to Small Spills</a><br/>");
            }
            else
            {
                // The note header has three columns and the no-note header two, matching whether
                // the rows carry a note cell; both give the caption a colspan of 3.
                string tableToUse = noteExists ? TIIPAD_TABLE_START_TO_NOTE : TIIPAD_TABLE_START_NO_NOTE;


                sb.Append(TIIPAD_ANCHOR.Replace(REPLACE_TEXT, ANCHOR_SMALL))
                    .Append(tableToUse.Replace(REPLACE_SIZE_OF_SPILL, TIIPAD_SPILL_SIZE_SMALL))
                    .Append(formattedStringSmall.ToString())
                    .Append(TIIPAD_TABLE_CLOSE)
                    .Append("<BR><a href=\"#top\">Go To Small Spills</a><br/>");

                sb.Append(TIIPAD_ANCHOR.Replace(REPLACE_TEXT, ANCHOR_LARGE))
                    .Append(tableToUse.Replace(REPLACE_SIZE_OF_SPILL, TIIPAD_SPILL_SIZE_LARGE))
                    .Append(formattedStringLarge.ToString())
                    .Append(TIIPAD_TABLE_CLOSE)
                    .Append("<BR><a href=\"#top\">Go To Small Spills</a><br/>");
            }
            return sb.ToString();
        }

        #endregion



        #region Private Helper Methods


        /// <summary>
        /// Builds a formatted gas string.
        /// </summary>
        /// <param name="tiipad">the row to build the string for</param>
        /// <returns>a formatted gas string for the row.</returns>
        private static string BuildGasString(Tiipad tiipad)
        {
            // "None" is the default result, which both callers test for to leave out the gas row.
            string gasNames = "None";

            if (tiipad.TihGases.Count > 0)
            {
                StringBuilder gases = new StringBuilder();
                List<string> seenFormulas = new List<string>();
                foreach (ErgMaterial gas in tiipad.TihGases)
                {
                    // Duplicates are skipped by an exact ordinal match on the formulas already
                    // listed.
                    if (!seenFormulas.Contains(gas.Formula))
                    {
                        seenFormulas.Add(gas.Formula);
                        string gasName = gas.Name;
                        // Only the part before the first comma is kept; for example, "Name,
                        // qualifier" becomes "Name".
                        if (gasName.IndexOf(",") >= 0)
                        {
                            gasName = gasName.Split(',')[0];
                        }
                        // Each entry ends with a space and a newline, which HTML renders as plain
                        // whitespace, so entries appear one after another on the same line.
                        gases.Append(gasName + " (" + gas.Formula + ") \n");
                    }
                }
                gasNames = gases.ToString();
            }
            return gasNames;
        }


        /// <summary>
        /// This hideous method does the heavy lifting to combine the rows in the TIIPAD report that have
        /// the same ID but vary in only the TIH Gases section.  Unfortunately, these had been split from each
        /// other in the Access DB because all TIH gases did not apply to some TIHs.
        /// </summary>
        /// <param name="dotIsoList">The datatable returned from the service call that we are going to reformat.</param>
        /// <returns>The properly reformatted table of isolation zones with TIH gases added to the resulting string.</returns>
        ///
        private static List<Tiipad> CombineLikeTiipadRows(List<Tiipad> dotIsoList)
        {
            List<Tiipad> newTiipadList = new List<Tiipad>();
            bool combined = false;
            Tiipad lastTiipadRow = null;

            // the first time through this we need to add the first entry
            // of the table onto the formatted list.
            // then, for each row thereafter, we need to peek and see if
            // the ID of the previous row is the same, if so, we add the
            // TIH gas to the tih gas list (which we need to instantiate),
            // else we add the row to the new list, rinse and repeat.
            foreach (Tiipad row in dotIsoList)
            {
                // The note is appended to the row's own Name before comparing, so a merged name
                // carries every merged row's note; this changes the caller's objects.
                if (row.Note.Length > 0)
                {
                    row.Name += " " + row.Note;
                }
                // The first row is only remembered. From the second on, each row is compared with
                // the one just before it, so only adjacent rows can merge and input order matters.
                if (lastTiipadRow != null)
                {
                    // Rows merge only when the UN number and all twelve distance values, in both
                    // units, are equal; any difference keeps them separate.
                    if (row.UnNumber != lastTiipadRow.UnNumber ||

                        row.LargeDistances.Isolation != lastTiipadRow.LargeDistances.Isolation ||
                        row.LargeDistancesMeter.Isolation != lastTiipadRow.LargeDistancesMeter.Isolation ||

                        row.LargeDistances.ProtectiveDistanceDay != lastTiipadRow.LargeDistances.ProtectiveDistanceDay ||
                        row.LargeDistancesMeter.ProtectiveDistanceDay != lastTiipadRow.LargeDistancesMeter.ProtectiveDistanceDay ||

                        row.LargeDistances.ProtectiveDistanceNight != lastTiipadRow.LargeDistances.ProtectiveDistanceNight ||
                        row.LargeDistancesMeter.ProtectiveDistanceNight != lastTiipadRow.LargeDistancesMeter.ProtectiveDistanceNight ||

                        row.SmallDistances.Isolation != lastTiipadRow.SmallDistances.Isolation ||
                        row.SmallDistancesMeter.Isolation != lastTiipadRow.SmallDistancesMeter.Isolation ||

                        row.SmallDistances.ProtectiveDistanceDay != lastTiipadRow.SmallDistances.ProtectiveDistanceDay ||
                        row.SmallDistancesMeter.ProtectiveDistanceDay != lastTiipadRow.SmallDistancesMeter.ProtectiveDistanceDay ||

                        row.SmallDistances.ProtectiveDistanceNight != lastTiipadRow.SmallDistances.ProtectiveDistanceNight ||
                        row.SmallDistancesMeter.ProtectiveDistanceNight != lastTiipadRow.SmallDistancesMeter.ProtectiveDistanceNight)
                    {
                        combined = false;
                    }
                    else
                    {
                        // Example: rows named A and B with identical UN numbers and distances give
                        // B the name A, a newline, then B, later shown with an <hr> between them.
                        // A is not added, and B carries on and may absorb a third row. B also
                        // takes over A's TihGases.
                        row.Name = lastTiipadRow.Name + "\n" + row.Name;
                        row.TihGases.AddRange(lastTiipadRow.TihGases);
                        combined = true;
                    }
                    if (!combined)
                    {
                        // A row is written only when the next row did not merge into it, so each
                        // run of like rows contributes just its last, fully merged row.
                        newTiipadList.Add(lastTiipadRow);
                    }

                }
                lastTiipadRow = row;
            }
            // Adds the final row, which no later row could check; with an empty input the loop
            // never runs and the list holds a single null entry.
            newTiipadList.Add(lastTiipadRow);

            return newTiipadList;
        }

        #endregion



        #region Formatting Constants


        // haven't tested this on the touchflo, best guess are the numbers the TouchFLO Tiipad File has.
        #region TiipadStrings

        private const string REPLACE_TIME_OF_DAY = "TIME_OF_DAY";
        /// <summary>
        /// Token in the table headers, replaced by TIIPAD_SPILL_SIZE_SMALL or
        /// TIIPAD_SPILL_SIZE_LARGE.
        /// </summary>
        private const string REPLACE_SIZE_OF_SPILL = "SPILL_SIZE";
        /// <summary>
        /// Token in the day and night cell templates, replaced by REPLACE_COLOR_DAY or
        /// REPLACE_COLOR_NIGHT, so night cells get a grey background.
        /// </summary>
        private const string REPLACE_COLOR = "REPLACE_COLOR";
        private const string REPLACE_COLOR_NIGHT = "#9F9F9F";
        private const string REPLACE_COLOR_DAY = "white";
        /// <summary>
        /// Token used both in TIIPAD_ANCHOR, for the anchor name, and in TIIPAD_TIH_GAS_PRODUCED,
        /// for the gas list.
        /// </summary>
        private const string REPLACE_TEXT = "REPLACE_TEXT";

        /// <summary>
        /// CSS for the boldtable class used by every table below, setting a 7pt black Arial font.
        /// </summary>
        private const string TIIPAD_STYLE =
            "<Style>.boldtable, .boldtable TD, .boldtable TH"
            + "{font-family:arial;font-size:7pt;color:black;}"
            + " A { border-bottom: thick }"
            + "</Style>";


        /// <summary>
        /// Four-column header for the two-row layout of formatTiipadInfo: ID, material, isolate and
        /// protect, with SPILL_SIZE as a caption spanning all four.
        /// </summary>
        private const string TIIPAD_TABLE_START_TO_UNNA_MATERIAL =
            "<FONT FACE=\"Arial\" SIZE=\"1\">"
            + "<table border=\"1\" class=\"boldtable\" BGCOLOR=\"#46A050\">"
            + "<tr BGCOLOR=\"#46A050\"><td colspan=\"4\" align=center>SPILL_SIZE</td></tr>"
            + "<tr BGCOLOR=\"#46A050\"><th>ID</th><th>MATERIAL</th>"
            + "<th>First ISOLATE in all Directions</th>"
            + "<th>Then PROTECT Downwind</th></tr>";

        private const string TIIPAD_TABLE_START_TO_NOTE =
            "<br><FONT FACE=\"Arial\" SIZE=\"1\">"
            + "<table border=\"1\" class=\"boldtable\" BGCOLOR=\"#46A050\">"
            + "<tr BGCOLOR=\"#46A050\"><td colspan=\"3\" align=center>SPILL_SIZE</td></tr>"
            + "<tr BGCOLOR=\"#46A050\"><th>NOTE</th>"
            + "<th>First ISOLATE in all Directions</th>"
            + "<th>Then PROTECT Downwind</th></tr>";

        private const string TIIPAD_TABLE_START_NO_NOTE =
            "<br><FONT FACE=\"Arial\" SIZE=\"1\">"
            + "<table border=\"1\" class=\"boldtable\" BGCOLOR=\"#46A050\">"
            + "<tr BGCOLOR=\"#46A050\"><td colspan=\"3\" align=center>SPILL_SIZE</td></tr>"
            + "<tr BGCOLOR=\"#46A050\"><th>First ISOLATE in all Directions</th>"
            + "<th>Then PROTECT Downwind</th></tr>";

        /// <summary>
        /// Nine-column header for the one-row layout. The small and large spill groups each span
        /// three columns, with a Day/Night subheader beneath each protect group.
        /// </summary>
        private const string TIIPAD_TABLE_START_TO_UNNA_COMBINED =
            "<br><FONT FACE=\"Arial\" SIZE=\"1\">"
            + "<table border=\"1\" class=\"boldtable\" BGCOLOR=\"#46A050\">"
            + "<tr BGCOLOR=\"#46A050\">"
            + "<th colspan=\"9\">"
            + "<FONT size=\"3\"><B>TABLE OF INITIAL ISOLATION AND PROTECTIVE ACTION DISTANCES</B></FONT>"
            + "</th></tr><tr BGCOLOR=\"#46A050\">"
            + "<th/><th/>"
            + "<td colspan=\"3\" align=center>"
            + "SMALL SPILLS<BR>(From a small package or small leak from a large package)"
            + "</td>"
            + "<td colspan=\"3\" align=center>"
            + "LARGE SPILLS<BR>(From a large package or many small packages)"
            + "</td><th rowspan=\"3\">"
            + "TIH Gas(es) Produced when spilled in water"
            + "</th></tr>"
            + "<tr BGCOLOR=\"#46A050\">"
            + "<th rowspan=\"2\">ID<BR>No.</th>"
            + "<th rowspan=\"2\">NAME OF MATERIAL</th>"
            + "<th rowspan=\"2\">First ISOLATE in all Directions</th>"
            + "<th colspan=\"2\">Then PROTECT persons Downwind during</th>"
            + "<th rowspan=\"2\">First ISOLATE in all Directions</th>"
            + "<th colspan=\"2\">Then PROTECT persons Downwind during</th>"
            + "</tr>" + "<tr>" + "<th>Day</th><th>Night</th>" + "<th>Day</th><th>Night</th>" + "</tr>";

        /// <summary>
        /// Extra row appended after a record in the two-row layout, listing the TIH gases in a cell
        /// that spans two columns.
        /// </summary>
        private const string TIIPAD_TIH_GAS_PRODUCED =
            "<tr><td BGCOLOR=\"#46A050\"colspan=\"2\">"
            + "<B>TIH Gas(es) Produced when spilled in water</B></td>"
            + "<td colspan=\"2\" BGCOLOR=\"white\" align=center>REPLACE_TEXT</td></tr>";

        private const string TIIPAD_TABLE_CLOSE = "</table></FONT>";
        private const string TIIPAD_SPILL_SIZE_LARGE = "<b>LARGE SPILLS</b> - (From a large package or many small packages)";
        private const string TIIPAD_SPILL_SIZE_SMALL = "<b>SMALL SPILLS</b> - (From a small package or small leak from a large package)";
        /// <summary>
        /// Closes the font, cell and row opened by the preceding cell template.
        /// </summary>
        private const string TIIPAD_TABLE_ROW_CLOSE = "</font></td></tr>";
        /// <summary>
        /// Closes the isolation cell and opens the day cell with a DAY label; the distance value
        /// follows after the BR.
        /// </summary>
        private const string TIIPAD_TABLE_DIST_DAY = "</font></td><td align=center BGCOLOR=\"REPLACE_COLOR\"><font size=\"2\"><B>DAY</B><BR>";
        private const string TIIPAD_TABLE_DIST_NIGHT = "<td align=center BGCOLOR=\"REPLACE_COLOR\"><FONT size=\"2\"><B>NIGHT</B><BR>";
        /// <summary>
        /// Same as TIIPAD_TABLE_DIST_DAY but without the label, because the combined header already
        /// names Day and Night.
        /// </summary>
        private const string TIIPAD_TABLE_DIST_DAY_COMBINED = "</font></td><td align=center BGCOLOR=\"REPLACE_COLOR\"><font size=\"2\">";
        private const string TIIPAD_TABLE_DIST_NIGHT_COMBINED = "<td align=center BGCOLOR=\"REPLACE_COLOR\"><FONT size=\"2\">";
        /// <summary>
        /// Anchor template; REPLACE_TEXT becomes ANCHOR_SMALL or ANCHOR_LARGE, and the Large anchor
        /// is the target of the #Large link.
        /// </summary>
        private const string TIIPAD_ANCHOR = "<A name=\"REPLACE_TEXT\"/>";
        private const string TIIPAD_LINK = "<A href=\"#Large\" >Go to Large Spills</A><BR>";
        private const string ANCHOR_SMALL = "Small";
        private const string ANCHOR_LARGE = "Large";
        #endregion
        #endregion
    }
}
