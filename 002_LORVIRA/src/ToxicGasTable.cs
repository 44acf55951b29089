/*
 * Produces an HTML fragment: a style block, then a single-row table with a bold header cell
 * followed by one linked cell per gas, and finally a horizontal rule.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Builds the HTML table of toxic gases produced when a material is spilled in water.
/// </summary>
public static class ToxicGasTable
{
    /// <summary>
    /// An empty list yields the header cell alone.
    /// </summary>
    public static string BuildToxicGasTable(List<HazardMaterial> toxicGases)
    {
        StringBuilder html = new StringBuilder();

        html.Append("<Style media=\"screen\">.tgTable TD{font-family:sans-serif;font-size:8.25pt;color:black;}A { border-bottom: thick }</Style>");
        html.Append("<TABLE CLASS=\"tgTable\" BORDER=\"0\" CELLPADDING=\"4\" CELLSPACING=\"0\">");
        html.Append("<TR><TD><B>Toxic Gas(es) Produced When Spilled In Water:</B></TD>");

        foreach (HazardMaterial gas in toxicGases)
        {
            html.Append(BuildCell(gas));
        }

        html.Append("</TR></TABLE><HR/>");

        return html.ToString();
    }

    private static string BuildCell(HazardMaterial gas)
    {
        return "<TD><A HREF=\"wiser://ViewMaterial?materialId=" + gas.GetMaterialId() + "\">" + gas.GetFormula() + "</A></TD>";
    }
}
