/*
 * Turns a list of NfpaInfo ratings into an HTML fragment: for each entry, one fire-diamond image
 * table plus a bold text block per hazard. When the list has more than one entry, a linked index
 * of qualifying descriptions comes first, and each entry gets a named anchor and a link back to
 * the top. Image sources keep an <IMAGE_PATH> placeholder; insertFullyQualAppPath replaces it with
 * the application path, so the output must pass through that method before the images can resolve.
 */
using System;
using System.Text;
using System.Collections;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Common.Util;

namespace LORVIRA.Wiser.Logic.Util {
    

    public static class NfpaDataFormatter {
       /// <summary>
       /// Alt text for the special-hazard image, indexed by special hazard value; only values 1 to
       /// 3 are looked up, because zero or less is shown as None.
       /// </summary>
       private static string[] SPECIAL_HAZARD_ALTTEXT = 
           new String[] 
               { 
                   "" , 
                   "OX" , 
                   "W" , 
                   "W/OX" };

            /// <summary>
            /// Composite format string for AppendFormat: {0} flammability, {1} health, {2}
            /// instability and {3} special pick the image files, and {4} is the special alt text.
            /// Any literal brace added here would have to be doubled.
            /// </summary>
            private const string NFPA_TABLE =
              "<TABLE WIDTH=166 BORDER=0 CELLPADDING=0 CELLSPACING=0>"
             + "<TR>"
             + "<TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Static_1.gif\" WIDTH=55 HEIGHT=57 alt=\"\"></TD>"
             + "<TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Red_{0}.gif\" WIDTH=57 HEIGHT=57 alt=\"Flammability: {0}\"></TD>"
             + "<TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Static_2.gif\" WIDTH=54 HEIGHT=57 alt=\"\"></TD>"
             + "</TR>"
             + "<TR>"
             + "<TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Blue_{1}.gif\" WIDTH=55 HEIGHT=47 alt=\"Health: {1}\"></TD>"
             + "<TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Static_3.gif\" WIDTH=57 HEIGHT=47 alt=\"\"></TD>"             
             + "<TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Yellow_{2}.gif\" WIDTH=54 HEIGHT=47 alt=\"Instability: {2}\"></TD>"
             + "</TR>"
             + "<TR>"
             + "<TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Static_4.gif\" WIDTH=55 HEIGHT=62 alt=\"\"></TD>"
             + "<TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Special_{3}.gif\" WIDTH=57 HEIGHT=62 alt=\"Special: {4}\"></TD>"             
             + "<TD><IMG SRC=\"<IMAGE_PATH>/images/NFPA_Static_5.gif\" WIDTH=54 HEIGHT=62 alt=\"\"></TD>"
             + "</TR>"
             + "</TABLE><BR>";

        private const string QUALIFYING_DESC_TAG = "h3";

        /// <summary>
        /// multiSubst is fixed at true, so the layout depends only on list size: one entry gives a
        /// bare table, two or more give the indexed layout. An empty list returns an empty string.
        /// </summary>
        internal static string formatNFPAInfo(ArrayList nfpaInfoList) {
            bool nfpaListedBySubst = false;
            bool multiSubst        = true;
            StringBuilder formattedNFPAData = new StringBuilder();
            // Entries without a QualifyingDescription are left out of the index, since Replace is
            // called on it.
            if(multiSubst && nfpaInfoList.Count > 1) {
                formattedNFPAData.Append("<a name=\"top\"></a>");
                foreach(NfpaInfo it in nfpaInfoList) {
                    if(it.QualifyingDescription == null) {
                        continue;
                    }
                    // The anchor name is the description with spaces removed; for example, "Pure
                    // Form" links to #PureForm, matching the name written for that entry below.
                    formattedNFPAData.Append("<a href=\"#").Append(
                            it.QualifyingDescription.Replace(" ", "")).Append(
                                    "\">").Append(it.QualifyingDescription).Append(
                                        "</a><br/>");
                }
                formattedNFPAData.Append("<br/>");
                nfpaListedBySubst = true;
            }
            foreach(NfpaInfo it in nfpaInfoList) {
                if(it.QualifyingDescription != null) {
                    StringBuilder qualDescStr =
                        new StringBuilder().Append("<").Append(QUALIFYING_DESC_TAG)
                            .Append(">").Append(it.QualifyingDescription)
                            .Append("</").Append(QUALIFYING_DESC_TAG).Append(">");
                    if(multiSubst && nfpaListedBySubst != false) {
                        formattedNFPAData
                            .Append("<a name=\"")
                            .Append(it.QualifyingDescription.Replace(" ", ""))
                            .Append("\">")
                            .Append(qualDescStr)
                            .Append("</a>");
                    }
                    else {
                        formattedNFPAData.Append(qualDescStr);
                    }
                }
                // Example: special value 2 gives alt text W, and 0 gives None; a value above 3
                // falls outside the array.
                int specialHazardValue = it.SpecialHazard.HazardValue;
                String specialHazardAltText;
                if(specialHazardValue>0){
                    specialHazardAltText = SPECIAL_HAZARD_ALTTEXT[specialHazardValue];
                }
                else {
                    specialHazardAltText = "None";
                }
                // The order must match the placeholders in NFPA_TABLE. For flammability 3, health
                // 2, instability 0 and special 1, the images are NFPA_Red_3, NFPA_Blue_2,
                // NFPA_Yellow_0 and NFPA_Special_1, with alt text Special: OX.
                object[] table_params = new Object[] {
                                                          it.FlammabilityHazard.HazardValue,
                                                          it.HealthHazard.HazardValue,
                                                          it.InstabilityHazard.HazardValue,
                                                          specialHazardValue,
                                                          specialHazardAltText
                };
                
                // A null format provider means the numbers are formatted with the current culture.
                formattedNFPAData.AppendFormat(
                            null, NFPA_TABLE,table_params);
                
                // Text blocks follow in health, flammability, instability, special order; hazards
                // without a label are skipped inside insertNfpaHazard.
                insertNfpaHazard(formattedNFPAData, it.HealthHazard);
                insertNfpaHazard(formattedNFPAData, it.FlammabilityHazard);
                insertNfpaHazard(formattedNFPAData, it.InstabilityHazard);
                insertNfpaHazard(formattedNFPAData, it.SpecialHazard);

                if(multiSubst ) {
                    // The back link appears only in the indexed layout, and only for entries that
                    // printed a heading and anchor.
                    if(nfpaListedBySubst && it.QualifyingDescription != null) {
                        formattedNFPAData.Append("<a href=\"#top\">top</a><br/>");
                    }
                }
            }
            return formattedNFPAData.ToString();
        }

        /// <summary>
        /// Writes one hazard as a bold name and rating, then its description, e.g. Health: 2
        /// (label). A hazard whose name contains "special" in any case shows only its label,
        /// without the number.
        /// </summary>
        private static void insertNfpaHazard(
                    StringBuilder formattedNFPAData,
                    NfpaHazard nfpaHazard) {
            if(nfpaHazard.HazardLabel != null) {
                formattedNFPAData.Append("<b>")
                    .Append(nfpaHazard.HazardName).Append(": ");
                if(nfpaHazard.HazardName.ToLower().IndexOf("special") < 0) {
                    formattedNFPAData.Append(nfpaHazard.HazardValue)
                        .Append(" (").Append(nfpaHazard.HazardLabel).Append(")");
                }
                else {
                    formattedNFPAData.Append(nfpaHazard.HazardLabel);
                }
                formattedNFPAData.Append("</b><br>")
                    .Append(nfpaHazard.HazardDescription)
                    .Append("<br><br>");
            }
        }

        
        public static string insertFullyQualAppPath(string imagePathReplaceText) {
            String fomattedString; 
            if(Environment.OSVersion.Platform== PlatformID.WinCE)
            {
                fomattedString = imagePathReplaceText.Replace(
                   "<IMAGE_PATH>",
                   "file://"+AppPaths.ApplicationDirectory
                );
            }
            else
            {
                fomattedString = imagePathReplaceText.Replace(
                   "<IMAGE_PATH>",
                   AppPaths.ApplicationDirectory).Replace(
                        "file:\\", "file://"
                    );
            }
            return fomattedString;
        }
    }
}
