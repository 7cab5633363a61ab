/*
 * Upgrades an XV document from format 13 to 14. DoResConversion folds the retired foundation
 * shapes S, T and Z in the SH section into R or U. It then runs the 12-to-13 wall type step again,
 * which adds the EWT section only if it is still missing.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    class ConvertXVFrom13to14
    {
        readonly Document _doc;

        internal ConvertXVFrom13to14(Document doc)
        {
            _doc = doc;
        }

        internal void DoResConversion()
        {
            if (_doc != null)
            {
                ConvertFoundationShape(_doc);
                // Reuses the 12-to-13 step; its early return when an EWT section exists keeps this
                // call from adding a second one.
                ConvertXVFrom12to13.AppendExteriorWallType(_doc);
            }
        }

        #region ConvertFoundationShape

        private const string FND_SHAPE_TAG = "SH";
        private const string FND_SHAPE_TAG_RECTANGLE = "R";
        private const string FND_SHAPE_TAG_U = "U";
        private const string FND_SHAPE_TAG_SQUARE = "S";
        private const string FND_SHAPE_TAG_T = "T";
        private const string FND_SHAPE_TAG_Z = "Z";
        private const string PCT_100 = "100";

        private static void ConvertFoundationShape([NotNull] Document doc)
        {
            Element eStructSOLDEFEN = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (eStructSOLDEFEN != null)
            {
                Element eSection = ConversionXvUtils.GetFirstXpertVarByName(eStructSOLDEFEN, "SECTION");
                while (eSection != null && eSection.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != FND_SHAPE_TAG)
                    eSection = ConversionXvUtils.GetNextXpertVarByName(eSection, "SECTION");

                if (eSection != null)
                {
                    string[] foundationShapeTags = new[] { FND_SHAPE_TAG_SQUARE, FND_SHAPE_TAG_T, FND_SHAPE_TAG_Z };
                    foreach (string fst in foundationShapeTags)
                    {
                        if (fst.Length > 0)
                        {
                            // S maps to R, while T and Z both map to U.
                            string toTag = fst[0] == 'S' ? FND_SHAPE_TAG_RECTANGLE : FND_SHAPE_TAG_U;
                            UpdateFoundationAnswerIfNeeded(eSection, fst, toTag);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Carries a full answer from fromTag over to toTag and removes fromTag. A value is carried
        /// over only if it parses to exactly 100 and toTag exists. For example, T=100 sets U to
        /// 100, while T=40 is dropped and U keeps its value.
        /// </summary>
        private static void UpdateFoundationAnswerIfNeeded([NotNull] Element parent, [NotNull] string fromTag, [NotNull] string toTag)
        {
            Element eOldValue = ConversionXvUtils.GetFirstXpertVarByName(parent, fromTag);
            if (eOldValue != null)
            {
                string sAnswer = eOldValue.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
                int nAnswer;
                if (sAnswer != null && SysConvert.StringToInt(sAnswer, out nAnswer))
                {
                    Element eNewValue = ConversionXvUtils.GetFirstXpertVarByName(parent, toTag);
                    if (eNewValue != null && nAnswer == 100)
                        eNewValue.SetAttributeValue(ConversionXvUtils.ATTR_VALUE, PCT_100);
                }
                // The old var is removed whether or not its value parsed, so no old shape var
                // remains afterwards.
                parent.RemoveChild(eOldValue);
            }
        }

        #endregion
    }
}
