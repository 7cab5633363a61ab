/*
 * Adds a roof structure section to a project document when it lacks one. It locates the SOLDEFEN
 * structure element and scans its SECTION entries for one whose VALUE is "ROS". Only when none
 * matches does it build a new SECTION holding four Integer entries and append it there, with WF
 * set to 100 and LGS, C and MP set to 0.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Conversions that need to be done in 27.5
    /// </summary>
    static internal class ConvertTo27_5
    {
        // <SECTION ID="ROS" TYPE="SecA" VALUE="ROS">
        // <XPERT_VAR ID="WF" VALUE="100.0" TYPE="Integer" />
        // <XPERT_VAR ID="LGS" VALUE="0.0" TYPE="Integer" />
        // <XPERT_VAR ID="C" VALUE="0.0" TYPE="Integer" />
        // <XPERT_VAR ID="MP" VALUE="0.0" TYPE="Integer" />
        // </SECTION> 

        private const string ROS_TAG = "ROS";
        /// <summary>
        /// Child tags of the ROS section, created in this order.
        /// </summary>
        private const string ROS_WOOD_FRAMED_TAG = "WF";
        private const string ROS_LIGHT_GAUGE_STEEL_FRAMING_TAG = "LGS";
        private const string ROS_CONCRETE_TAG = "C";
        private const string ROS_PRE_ENG_CONST_TAG = "MP";

        /// <summary>
        /// Percent values are written as attribute text, not as numbers.
        /// </summary>
        private const string PCT_0 = "0";
        private const string PCT_100 = "100";

        /// <summary>
        /// Add new RoofStructure if missing
        /// </summary>
        /// <param name="doc"></param>
        internal static void AppendRoofStructure([NotNull] Document doc)
        {
            // If the document has no SOLDEFEN element, the method returns without changing
            // anything.
            Element soldeFenEle = ConversionXvUtils.GoToStructSOLDEFEN(doc);

            if (soldeFenEle != null)
            {
                Element sectionEle = ConversionXvUtils.GoToStructSOLDEFEN(doc);
                if (sectionEle != null)
                {
                    // We want to skip adding it if it is already there.
                    sectionEle = ConversionXvUtils.
                          GetFirstXpertVarByName(sectionEle, "SECTION");

                    // Walks sibling SECTION entries until one has VALUE "ROS". The loop ends with
                    // sectionEle null when none matches, and that null is what triggers creation
                    // below.
                    while (sectionEle != null &&
                        sectionEle.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != ROS_TAG)
                    {
                        sectionEle = ConversionXvUtils.
                          GetNextXpertVarByName(sectionEle, "SECTION");
                    }
                }
                
                // We have to create a new one.
                if (sectionEle == null)
                {
                    // The new section's value is ROS_TAG, the same value the search loop above
                    // matches on.
                    sectionEle = ConversionXvUtils.CreateXpertVar(doc, "SECTION",
                       "String", ROS_TAG);

                    string[] roofTags =
                    {
                        ROS_WOOD_FRAMED_TAG,
                        ROS_LIGHT_GAUGE_STEEL_FRAMING_TAG,
                        ROS_CONCRETE_TAG,
                        ROS_PRE_ENG_CONST_TAG
                    };

                    foreach (string reqTag in roofTags)
                    {
                        if (!string.IsNullOrEmpty(reqTag))
                        {
                            string pct;
                            // Only WF gets 100 and every other tag falls to the default of 0, so
                            // the four values add up to 100.
                            switch (reqTag)
                            {
                                case ROS_WOOD_FRAMED_TAG:
                                    pct = PCT_100;
                                    break;
                                default:
                                    pct = PCT_0;
                                    break;
                            }
                            Element ewtEle = ConversionXvUtils.CreateXpertVar(doc, reqTag,
                               "Integer", pct);
                            if (ewtEle != null)
                            {
                                sectionEle.AppendChild(ewtEle);
                            }
                        }
                    }
                    if (sectionEle != null)
                    {
                        // The section is attached to SOLDEFEN only after all its children have
                        // been filled in.
                        soldeFenEle.AppendChild(sectionEle);
                    }
                }
            }
        }
    }
}
