using System.Diagnostics;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Upgrades from layout 13 to 14 by moving the foundation shape answers and adding the wall
    /// type section if it is missing.
    /// </summary>
    internal class ConvertXVFrom13to14
    {
        private const string FND_SHAPE_TAG = "SH";
        private const string FND_SHAPE_TAG_RECTANGLE = "R";
        private const string FND_SHAPE_TAG_U = "U";
        private const string FND_SHAPE_TAG_SQUARE = "S";
        private const string FND_SHAPE_TAG_T = "T";
        private const string FND_SHAPE_TAG_Z = "Z";

        private const string PCT_100 = "100";


        private readonly Document _doc;

        internal ConvertXVFrom13to14(Document doc)
        {
            _doc = doc;
        }

        internal void DoResConversion()
        {
            if (_doc != null)
            {
                ConvertFoundationShape(_doc);
                // Calling this again is harmless because AppendExteriorWallType returns early when
                // the section already exists.
                ConvertXVFrom12to13.AppendExteriorWallType(_doc);
            }
        }



        /// <summary>
        /// Converting Foundation Shape.
        /// The condition for Foundation Shape - RECTANGULAR is changing from only
        /// square to rectangular and square.
        /// "S" was associated with rectangular, and went to "T" (U) only when answered by user
        /// or backend calculation, it would be updated to "R"
        /// </summary>
        /// <param name="doc">the input doc</param>
        private static void ConvertFoundationShape([NotNull] Document doc)
        {
            Debug.Assert(doc != null);
            Element soldeFenEle = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (soldeFenEle != null)
            {
                soldeFenEle = ConversionXvUtils.GetFirstXpertVarByName(soldeFenEle, "SECTION");

                while (soldeFenEle != null && soldeFenEle.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != FND_SHAPE_TAG)
                {
                    soldeFenEle = ConversionXvUtils.GetNextXpertVarByName(soldeFenEle, "SECTION");
                }

                if (soldeFenEle != null)
                {
                    // "S" maps to "R", while "T" and "Z" both map to "U". Only the first character
                    // is compared when picking the target.
                    string[] fndTypeTags = new string[] { FND_SHAPE_TAG_SQUARE,
                        FND_SHAPE_TAG_T,
                        FND_SHAPE_TAG_Z
                    };
                    foreach (string t in fndTypeTags)
                    {
                        if (t.Length > 0)
                        {
                            //
                            // If the tag is "S", it is replaced with "R".
                            // if it is something else, it is replaced with "U".
                            //
                            string newTag = ((t[0] == FND_SHAPE_TAG_SQUARE[0]) ? FND_SHAPE_TAG_RECTANGLE : FND_SHAPE_TAG_U);
                            //
                            // The old answer with '100%' will be associate with Shape Rectangle
                            //
                            UpdateFoundationAnswerIfNeeded(soldeFenEle, t, newTag);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Setting the answer for fromTag to toTag if the valut of fromTag is set to
        /// '100%'.
        /// fromTag will always be removed from the XML.
        /// </summary>
        /// <param name="parent">the parent element in the xml</param>
        /// <param name="fromTag">the original tag that the answer was associated with</param>
        /// <param name="toTag">the new tag that the values are change to</param>
        private static void UpdateFoundationAnswerIfNeeded([NotNull] Element parent, [NotNull] string fromTag, [NotNull] string toTag)
        {
            // Only the first matching answer is handled. The old answer is removed even when its
            // value is missing or not numeric.
            Element fndEle = ConversionXvUtils.GetFirstXpertVarByName(parent, fromTag);
            if (fndEle != null)
            {
                string val = fndEle.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
                int ri;
                if (val != null && SysConvert.StringToInt(val, out ri))
                {
                    // if the value is not set to 100%, we don't do anything.
                    Element targetEle = ConversionXvUtils.GetFirstXpertVarByName(parent, toTag);
                    // Only an answer of exactly 100 is carried over, and it sets the target to
                    // 100. Any other value is dropped, and a missing target also drops the answer.
                    if (targetEle != null && ri == 100)
                    {
                        targetEle.SetAttributeValue(ConversionXvUtils.ATTR_VALUE, PCT_100);
                    }
                }
                parent.RemoveChild(fndEle);
            }
        }

    }
}
