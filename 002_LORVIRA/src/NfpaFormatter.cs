/*
 * Turns a list of NFPA hazard records into one HTML string. Each record gets an optional heading,
 * a three-by-three image table filled from a format template, and a bold text block per hazard.
 * With more than one record, a top anchor and a link list of qualifying descriptions come first,
 * and each heading becomes a link target followed by a link back to the top. Outside the web app,
 * the image placeholder is replaced with a local path.
 */
using System;
using System.Collections;
using System.Text;

/// <summary>
/// Wiser Client Helper class
/// </summary>
public static class NfpaFormatter {
    private const string IMAGE_TAG = "<IMAGE_PATH>";
    private const string IMAGE_FOLDER = "/images/";
    /// <summary>
    /// Placeholders are {0} flammability, {1} health, {2} instability, {3} the special index that
    /// picks the image, and {4} the special alt text; the image tag is filled in later.
    /// </summary>
    private const string NFPA_TABLE_TEMPLATE = "<TABLE WIDTH=166 BORDER=0 CELLPADDING=0 CELLSPACING=0><TR><TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Static_1.gif\" WIDTH=55 HEIGHT=57 alt=\"\"></TD><TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Red_{0}.gif\" WIDTH=57 HEIGHT=57 alt=\"Flammability: {0}\"></TD><TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Static_2.gif\" WIDTH=54 HEIGHT=57 alt=\"\"></TD></TR><TR><TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Blue_{1}.gif\" WIDTH=55 HEIGHT=47 alt=\"Health: {1}\"></TD><TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Static_3.gif\" WIDTH=57 HEIGHT=47 alt=\"\"></TD><TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Yellow_{2}.gif\" WIDTH=54 HEIGHT=47 alt=\"Instability: {2}\"></TD></TR><TR><TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Static_4.gif\" WIDTH=55 HEIGHT=62 alt=\"\"></TD><TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Special_{3}.gif\" WIDTH=57 HEIGHT=62 alt=\"Special: {4}\"></TD><TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Static_5.gif\" WIDTH=54 HEIGHT=62 alt=\"\"></TD></TR></TABLE><BR>";
    /// <summary>
    /// Indexed by a positive special hazard value; 0 is shown as None rather than the empty first
    /// entry.
    /// </summary>
    private static string[] SPECIAL_HAZARD_ALTTEXT = { "", "OX", "W", "W/OX" };
    private const string QUALIFYING_DESC_TAG = "h3";

    /// <summary>Formats the passed in hazards into HTML. </summary>
    /// <param name="hazards">List of hazards to format</param>
    /// <returns>A string containing the hazards formatted as HTML and ready to display.</returns>
    internal static string BuildHazardHtml(ArrayList hazards) {
        bool bLinkQualifyingDescription = false;
        bool showqualifynavigation = true;
        StringBuilder buffer = new StringBuilder();
        // With a single record, no navigation is written and headings stay plain.
        if (showqualifynavigation && hazards.Count > 1) {
            buffer.Append("<a name=\"top\"></a>");
            foreach (NfpaInfo nfpa in hazards) {
                if (nfpa.QualifyingDescription == null)
                    continue;
                // Anchor names drop spaces, so Pure Form links to #PureForm; the same stripping at
                // the heading keeps both sides matching.
                buffer.Append("<a href=\"#").Append(nfpa.QualifyingDescription.Replace(" ", "")).Append("\">")
                    .Append(nfpa.QualifyingDescription).Append("</a><br/>");
            }
            buffer.Append("<br/>");
            bLinkQualifyingDescription = true;
        }

        foreach (NfpaInfo nfpa in hazards) {
            if (nfpa.QualifyingDescription != null) {
                StringBuilder qualifyingDescriptionBuilder = new StringBuilder("<").Append(QUALIFYING_DESC_TAG)
                                                                               .Append(">").Append(nfpa.QualifyingDescription)
                                                                               .Append("</").Append(QUALIFYING_DESC_TAG).Append(">");
                if (showqualifynavigation && bLinkQualifyingDescription == true) {
                    buffer.Append("<a name=\"").Append(nfpa.QualifyingDescription.Replace(" ", "")).Append("\">")
                        .Append(qualifyingDescriptionBuilder).Append("</a>"); // This exists for the link to work above
                }

                else {
                    buffer.Append(qualifyingDescriptionBuilder);
                }
            }
            int special = nfpa.SpecialHazard.Value;
            string specialAlt;
            if (special > 0)
                specialAlt = SPECIAL_HAZARD_ALTTEXT[special];
            else
                specialAlt = "None";
            object[] normalhazards = {
                nfpa.FlammabilityHazard.Value,
                nfpa.HealthHazard.Value,
                nfpa.InstabilityHazard.Value,
                special,
                specialAlt
            };
            // A null format provider means the integers are formatted with the current culture.
            buffer.AppendFormat(null, NFPA_TABLE_TEMPLATE, normalhazards);

            // Text blocks appear in the order health, flammability, instability, special, unlike
            // the table, which puts flammability on top.
            AppendHazard(buffer, nfpa.HealthHazard);
            AppendHazard(buffer, nfpa.FlammabilityHazard);
            AppendHazard(buffer, nfpa.InstabilityHazard);
            AppendHazard(buffer, nfpa.SpecialHazard);

            if (showqualifynavigation) {
                if (bLinkQualifyingDescription && nfpa.QualifyingDescription != null) {
                    // Only records with a heading get a back link, since only they appear in the
                    // link list.
                    buffer.Append("<a href=\"#top\">top</a><br/>");
                }
            }

            if (! AppState2.IsWebApp) {
                // Runs on every pass and replaces all tags written so far; tags already resolved
                // are not matched again.
                buffer = ResolveImagePaths(buffer); // Modifies passed in string.
            }
        }

        return buffer.ToString();
    }

    private static void AppendHazard(StringBuilder builder, HazardInfo normal) {
        // Hazards without a label are left out entirely.
        if (normal.Label != null) {
            builder.Append("<b>").Append(normal.Name).Append(": ");

            // Names containing "special", in any case, show only the label; the others show the
            // value and label, such as 3 (label).
            if (normal.Name.ToLower().IndexOf("special") < 0) {
                builder.Append(normal.Value).Append(" (").Append(normal.Label).Append(")");
            } else {
                builder.Append(normal.Label);
            }

            builder.Append("</b><br>").Append(normal.Description).Append("<br><br>");
        }
    }

    private static StringBuilder ResolveImagePaths(StringBuilder text) {
        if (Environment.OSVersion.Platform == PlatformID.WinCE) {
            return text.Replace(IMAGE_TAG, "file://" + AppPaths.ApplicationDirectory);
        } else {
            return text.Replace(IMAGE_TAG, AppPaths.ApplicationDirectory).Replace("file:\\", "file://");
        }
    }
}
