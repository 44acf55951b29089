/*
 * Holds one substance's AEGL record and renders it as basic HTML: a status line, then a table with
 * one row per level across five exposure times, then the notes. When notes are set, their links
 * are rewritten so relative ones point under EPA_URL and open in a window named aegl. ToHtml reads
 * the notes back, and on Windows CE it also copies each link's target into the visible text.
 * createTableRow builds each row, strips seebelow marks and turns each asterisk into a link to the
 * notes anchor written after the table.
 */
using System;
using System.Collections;
using System.Text;

public class AeglSummary
{
    private const String EPA_URL = "http://www.epa.gov/oppt/aegl/pubs/";
    private const String HREF_START = "href=\"";

    private int aeglId;
    private int substanceId;
    private String units;
    private String stage;
    private String date;
    /// <summary>
    /// Holds AeglLevel objects. ToHtml casts each item to AeglLevel and loops over this list
    /// directly, so it must be set before ToHtml runs.
    /// </summary>
    private ArrayList levels;
    private String notes;

    public int AeglId
    {
        get { return aeglId; }
        set { this.aeglId = value; }
    }

    public int SubstanceId
    {
        get { return substanceId; }
        set { this.substanceId = value; }
    }

    public String Units
    {
        get { return units; }
        set { this.units = value; }
    }

    public String Stage
    {
        get { return stage; }
        set { this.stage = value; }
    }

    public String Date
    {
        get { return date; }
        set { this.date = value; }
    }

    public ArrayList Levels
    {
        get { return levels; }
        set { this.levels = value; }
    }

    public String Notes
    {
        get { return this.notes; }
        set
        {
            // The first Replace adds the target and puts EPA_URL in front of every href. The
            // second Replace takes EPA_URL back off where the href already began with http. So
            // href="x.pdf" ends as EPA_URL followed by x.pdf, while an absolute address keeps its
            // own text. Replace is called on value, so it must not be null.
            this.notes = value.Replace("<a href=\"",
                "<a target=\"aegl\" href=\"" + EPA_URL).Replace(
                "<a target=\"aegl\" href=\"" + EPA_URL + "http", "<a target=\"aegl\" href=\"http");
        }
    }
    
    /**
     * Display in Basic HTML
     * Not messing with table style attributes since there is no guarantee if they have ended up
     * in the DB
     */
    public String ToHtml()
    {
        StringBuilder display = new StringBuilder();
        display.Append("<b>Status:</b>&nbsp;").Append(stage);
        // The date is shown only when one is set: stage Final with date D gives Status: Final (D).
        if (date != null)
        {
            display.Append("&nbsp;(").Append(date).Append(")");
        }
        // The first column labels the level and the other five match the five limits each row
        // writes, hence colspan=6 on the units cell.
        display.Append("<br /><table border=1 width=75%>")
            .Append("<tr><th colspan=6><b>Units:</b> ").Append(units).Append("</th></tr><font size=-1>")
            .Append("<tr><th nowrap>&nbsp;</th><th> 10 min </th><th> 30 min </th>")
                .Append("<th> 60 min </th><th> 4 hr </th><th> 8 hr </th></tr>");
        foreach (AeglLevel level in levels)
        {
            createTableRow(display, level);
        }
        display.Append("</font></table><br /><br />");

        // The notes anchor is written only when there are notes; the asterisk links added in each
        // row point at it.
        if (notes != null)
        {
            display.Append("<a name=\"notes\"></a>");
            String shown = notes;

            if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                // This is needed for Pocket PC's Internet Explorer
                int aIndex = 0, aEnd, epaIndex, epaEnd;
                String epaUrlId;
                // Each link's href value is put in brackets before its closing tag. For example,
                // "<a href="x.pdf">Doc</a>" becomes "Doc (x.pdf)". Only a local copy is
                // changed, so the notes field stays as it was.
                while ((aIndex = shown.IndexOf("<a ", aIndex)) >= 0)
                {
                    aEnd = shown.IndexOf("</a>", aIndex);
                    // A link with no closing tag stops all processing, and later links in the
                    // notes are not bracketed.
                    if (aEnd < 0)
                    {
                        break;
                    }
                    epaIndex = shown.IndexOf(HREF_START, aIndex);
                    // The href counts only if it lies inside this link, before its closing tag;
                    // otherwise the link is left as it is.
                    if (epaIndex >= 0 && epaIndex < aEnd)
                    {
                        // Moves past href=" so epaIndex lands on the first character of the value
                        // and epaEnd on its closing quote.
                        epaIndex += HREF_START.Length;
                        epaEnd = shown.IndexOf("\"", epaIndex);
                        epaUrlId = " (" + shown.Substring(epaIndex, epaEnd - epaIndex) + ")";
                        shown = shown.Insert(aEnd, epaUrlId);
                    }
                    // The search resumes at the old closing-tag position, which is past this
                    // link's opening tag, so each link is handled once.
                    aIndex = aEnd;
                }
            }

            display.Append(shown).Append("<br /><br />");
        }


        return display.ToString();
    }

    /// <summary>
    /// The replacements run over the new row only, so marks in earlier text are left as they are.
    /// </summary>
    private void createTableRow(StringBuilder display, AeglLevel aeglLevel)
    {
        // Without this start limit, the call for the second row would match the asterisk inside
        // the first row's link to #notes and wrap it in a second anchor.
        int rowStart = display.Length;
        //===============================================
        // Each Row
        //===============================================
        display.Append("<tr><td><b>AEGL ").Append(aeglLevel.Level).Append(" </b></td>")
            .Append("<td> ").Append(aeglLevel.Limit10Min).Append(" </td>")
            .Append("<td> ").Append(aeglLevel.Limit30Min).Append(" </td>")
            .Append("<td> ").Append(aeglLevel.Limit60Min).Append(" </td>")
            .Append("<td> ").Append(aeglLevel.Limit4Hr).Append(" </td>")
            .Append("<td> ").Append(aeglLevel.Limit8Hr).Append(" </td></tr>");

        // Remove 'seebelow' strings
        display.Replace("seebelow", "", rowStart, display.Length - rowStart);

        // Footnote marks symbols
        display.Replace("*", "<a href=\"#notes\">*</a>", rowStart, display.Length - rowStart);
    }


    /// <summary>
    /// One immutable table row: a level number shown as AEGL n, plus five limit strings appended as
    /// they are, so a null limit gives an empty cell.
    /// </summary>
    public class AeglLevel
    {
        private int level;
        private String limit10Min;
        private String limit30Min;
        private String limit60Min;
        private String limit4Hr;
        private String limit8Hr;

        public AeglLevel(int level, String limit10Min, String limit30Min, String limit60Min,
                String limit4Hr, String limit8Hr)
        {
            this.level = level;
            this.limit10Min = limit10Min;
            this.limit30Min = limit30Min;
            this.limit60Min = limit60Min;
            this.limit4Hr = limit4Hr;
            this.limit8Hr = limit8Hr;
        }

        public int Level
        {
            get { return level; }
        }

        public String Limit10Min
        {
            get { return limit10Min; }
        }

        public String Limit30Min
        {
            get { return limit30Min; }
        }

        public String Limit60Min
        {
            get { return limit60Min; }
        }

        public String Limit4Hr
        {
            get { return limit4Hr; }
        }

        public String Limit8Hr
        {
            get { return limit8Hr; }
        }
    }
}
