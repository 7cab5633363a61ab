/*
 * Ensures that the SOLDEFEN XpertVar of a report document holds a SECTION XpertVar whose value is
 * ROS. If that section is missing, the code creates one with default roof framing percentages. The
 * single method finds its way through the document with the ConversionXvUtils navigation helpers
 * and changes the document in place. It does nothing when the path to SOLDEFEN is absent.
 */
#region using

using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;

#endregion

namespace Ixrerio.Data.XV {
    static class ConvertTo27_5 {
        #region CONST

        /// <summary>
        /// ROS is compared with the value attribute of each SECTION XpertVar, not with its name
        /// attribute.
        /// </summary>
        const string ROS_TAG = "ROS";
        const string ROS_WOOD_FRAMED_TAG = "WF";
        const string ROS_LIGHT_GAUGE_STEEL_FRAMING_TAG = "LGS";
        const string ROS_CONCRETE_TAG = "C";
        const string ROS_PRE_ENG_CONST_TAG = "MP";

        /// <summary>
        /// The percentages are kept as strings because they go straight into value attributes. The
        /// four children of a new section add up to 100 + 0 + 0 + 0 = 100.
        /// </summary>
        const string PCT_0 = "0";
        const string PCT_100 = "100";

        #endregion

        #region METHODS

        #region Exposed Methods

        /// <summary>
        /// Running this twice changes nothing the second time, because the search then finds the
        /// ROS section and no element is written. The loop stops at the first SECTION whose value
        /// is ROS.
        /// </summary>
        internal static void AppendRoofStructure([NotNull] Document doc) {
            Element structure = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (structure != null) {
                // The SOLDEFEN lookup is repeated here, so config and structure point at the same
                // element while the ROS section is searched.
                Element config = ConversionXvUtils.GoToStructSOLDEFEN(doc);
                if (config != null) {
                    config = ConversionXvUtils.GetFirstXpertVarByName(config, ConversionXvUtils.XPVAR_SECTION);
                    while (config != null) {
                        var val = config.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
                        if (val == ROS_TAG) break;
                        config = ConversionXvUtils.GetNextXpertVarByName(config, ConversionXvUtils.XPVAR_SECTION);
                    }
                }

                // The loop ends either on a match or after the last SECTION, so config is null
                // here only when no ROS section exists.
                if (config == null) {
                    config = ConversionXvUtils.CreateXpertVar(doc, ConversionXvUtils.XPVAR_SECTION, ConversionXvUtils.XPVAR_TYPE_STRING, ROS_TAG);
                    var childNames = new[] { ROS_WOOD_FRAMED_TAG, ROS_LIGHT_GAUGE_STEEL_FRAMING_TAG, ROS_CONCRETE_TAG, ROS_PRE_ENG_CONST_TAG };
                    foreach (var childName in childNames) {
                        if (!string.IsNullOrEmpty(childName)) {
                            // Wood framing gets the full share and every other kind gets none,
                            // giving WF=100, LGS=0, C=0 and MP=0.
                            var roofPctWorked = childName == ROS_WOOD_FRAMED_TAG ? PCT_100 : PCT_0;
                            Element roofWorkedPct = ConversionXvUtils.CreateXpertVar(doc, childName, ConversionXvUtils.XPVAR_TYPE_INTEGER, roofPctWorked);
                            if (roofWorkedPct != null) {
                                config.AppendChild(roofWorkedPct);
                            }
                        }
                    }

                    if (config != null) {
                        // The new section is appended as the last child of SOLDEFEN.
                        structure.AppendChild(config);
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
