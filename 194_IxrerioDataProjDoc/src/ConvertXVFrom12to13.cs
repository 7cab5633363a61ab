/*
 * Upgrades a project document's SOLDEFEN structure data in two steps run by DoResConversion. First
 * it adds an EWT exterior wall type section if none exists. Then it merges the frame and block
 * stucco entries of the EWF wall finish section into single entries. AppendExteriorWallType is
 * internal static, and the 13-to-14 conversion also calls it. ConvertExteriorWallFinish finds the
 * EWF section and hands each pair of old entries to ConvertStuccoXpertVars, which sums them,
 * removes them and appends one new entry plus a matching IXV_VALUE registration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Holds the document to convert. Callers construct it with a Document and then call
    /// DoResConversion.
    /// </summary>
    internal class ConvertXVFrom12to13
    {
        /// <summary>
        /// EWT is the value of the exterior wall type section, and the tags below are the child
        /// entries created in it, in array order.
        /// </summary>
        private const string EXT_WALL_TYPE_TAG = "EWT";
        private const string EWT_WOOD_FRAMING_TAG = "FRW";
        private const string EWT_LIGHT_GAUGE_STEEL_FRAMING_TAG = "FRS";
        private const string EWT_TIMBER_FRAMING_TAG = "TMB";
        private const string EWT_SOLID_BRICK_CONST_TAG = "SBR";
        private const string EWT_CONCRETE_BLOCK_TAG = "BL";
        private const string EWT_STRUCT_INS_PANELS_TAG = "SIP";
        private const string EWT_ADOBE_BLOCK_TAG = "SADB";
        private const string EWT_SOLID_CONCRETE_TAG = "CONC";
        /// <summary>
        /// N is the only tag created with 100, and the selection below compares first characters
        /// only.
        /// </summary>
        private const string EWT_NONE_TAG = "N";

        private const string PCT_0 = "0";
        private const string PCT_100 = "100";

        /// <summary>
        /// EWF is the wall finish section. The four _FRM and _BL tags are the old entries folded
        /// into SSTU and STU, and the descriptions are passed to AppendIXV_VALUE.
        /// </summary>
        private const string EXT_WALL_FINISH_TAG = "EWF";
        private const string SYNTH_STUCCO = "SSTU";
        private const string MASONRY_STUCCO = "STU";
        private const string SYNTH_STUCCO_DESC = "Synthetic Stucco";
        private const string MASONRY_STUCCO_DESC = "Masonry Stucco";
        private const string SYNTH_STUCCO_FRAME = "SSTU_FRM";
        private const string SYNTH_STUCCO_BLOCK = "SSTU_BL";
        private const string MASONRY_STUCCO_FRAME = "STU_FRM";
        private const string MASONRY_STUCCO_BLOCK = "STU_BL";

        /// <summary>
        /// A null document is accepted here, and DoResConversion then does nothing.
        /// </summary>
        private readonly Document _doc;

        internal ConvertXVFrom12to13(Document doc)
        {
            _doc = doc;
        }

        internal void DoResConversion()
        {
            if (_doc != null)
            {
                AppendExteriorWallType(_doc);
                ConvertExteriorWallFinish(_doc);
            }
        }

        /// <summary>
        /// Adding exterior wall type XPERT_VARs to the document.
        /// </summary>
        /// <param name="doc">the input doc</param>
        internal static void AppendExteriorWallType([NotNull] Document doc)
        {
            Debug.Assert(doc != null);
            // The second lookup below fetches the same element again; soldeFenEle stays the
            // parent that a new section gets appended to.
            Element soldeFenEle = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (soldeFenEle != null)
            {
                Element sectionEle = ConversionXvUtils.GoToStructSOLDEFEN(doc);
                if (sectionEle != null)
                {
                    //
                    // We want to skip adding it if it is already there.
                    //
                    sectionEle = ConversionXvUtils.GetFirstXpertVarByName(sectionEle, "SECTION");

                    // Stops at the first SECTION whose VALUE is EWT. If none matches, or the
                    // second lookup returned null, sectionEle ends as null and a new section is
                    // built.
                    while (sectionEle != null && sectionEle.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != EXT_WALL_TYPE_TAG)
                    {
                        sectionEle = ConversionXvUtils.GetNextXpertVarByName(sectionEle, "SECTION");
                    }
                }
                //
                // Get out if it is already there.
                //
                if (sectionEle != null)
                {
                    return;
                }
                //
                // We have to create a new one.
                //
                sectionEle = ConversionXvUtils.CreateXpertVar(doc, "SECTION",
                   "String", EXT_WALL_TYPE_TAG);
                string[] extWallTypeTags = new string[] {EWT_WOOD_FRAMING_TAG,
                    EWT_LIGHT_GAUGE_STEEL_FRAMING_TAG,
                    EWT_TIMBER_FRAMING_TAG,
                    EWT_SOLID_BRICK_CONST_TAG,
                    EWT_CONCRETE_BLOCK_TAG,
                    EWT_STRUCT_INS_PANELS_TAG,
                    EWT_ADOBE_BLOCK_TAG,
                    EWT_SOLID_CONCRETE_TAG,
                    EWT_NONE_TAG
                };
                string pct;
                Element ewtEle;
                foreach (string t in extWallTypeTags)
                {
                    // The length check guards the t[0] access below.
                    if (t.Length > 0)
                    {
                        // The first characters of the tags are F, F, T, S, B, S, S, C and N, so
                        // only the None entry gets 100 and the other eight get 0.
                        if (t[0] == EWT_NONE_TAG[0])
                        {
                            pct = PCT_100;
                        }
                        else
                        {
                            pct = PCT_0;
                        }
                        // An entry that fails to be created is skipped, so the section then lacks
                        // that tag.
                        ewtEle = ConversionXvUtils.CreateXpertVar(doc, t, "Integer", pct);
                        if (ewtEle != null)
                        {
                            sectionEle.AppendChild(ewtEle);
                        }
                    }
                }
                if (sectionEle != null)
                {
                    soldeFenEle.AppendChild(sectionEle);
                }
            }
        }


        /// <summary>
        /// Coverting all exterior wall finish XPERT_VARs that was in previous scheme into a single
        /// variable.
        /// </summary>
        /// <param name="doc">the input doc</param>
        private static void ConvertExteriorWallFinish([NotNull] Document doc)
        {
            Debug.Assert(doc != null);
            Element soldeFenEle = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (soldeFenEle != null)
            {
                // soldeFenEle is reused as the cursor and ends up as the wall finish section, or
                // null if there is none.
                soldeFenEle = ConversionXvUtils.GetFirstXpertVarByName(soldeFenEle, "SECTION");

                while (soldeFenEle != null && soldeFenEle.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != EXT_WALL_FINISH_TAG)
                {
                    soldeFenEle = ConversionXvUtils.GetNextXpertVarByName(soldeFenEle, "SECTION");
                }

                // A capacity of 2 fits one frame and block pair. The list is cleared and reused
                // for the masonry pair.
                var stuccoElements = new List<Element>(2);

                if (soldeFenEle != null)
                {
                    // Either lookup may return null, and ConvertStuccoXpertVars skips null
                    // entries.
                    Element synthFrameEle = ConversionXvUtils.GetFirstXpertVarByName(soldeFenEle, SYNTH_STUCCO_FRAME);
                    Element synthBlockEle = ConversionXvUtils.GetFirstXpertVarByName(soldeFenEle, SYNTH_STUCCO_BLOCK);
                    stuccoElements.Add(synthFrameEle);
                    stuccoElements.Add(synthBlockEle);
                    // Synthetic stucco is merged first. Each call appends its own new entry and
                    // IXV value, so two entries are added in total.
                    ConvertStuccoXpertVars(doc, soldeFenEle, stuccoElements, SYNTH_STUCCO, SYNTH_STUCCO_DESC);

                    Element masonryFrameEl = ConversionXvUtils.GetFirstXpertVarByName(soldeFenEle, MASONRY_STUCCO_FRAME);
                    Element masonryBlockEl = ConversionXvUtils.GetFirstXpertVarByName(soldeFenEle, MASONRY_STUCCO_BLOCK);
                    stuccoElements.Clear();
                    stuccoElements.Add(masonryFrameEl);
                    stuccoElements.Add(masonryBlockEl);
                    ConvertStuccoXpertVars(doc, soldeFenEle, stuccoElements, MASONRY_STUCCO, MASONRY_STUCCO_DESC);
                }
            }
        }


        /// <summary>
        /// Sums the integer VALUE of each non-null old entry and removes every entry that parsed.
        /// An entry whose value is missing or not an integer stays in place and adds nothing. The
        /// new Integer entry is appended even when nothing was found, with value 0. Example:
        /// SSTU_FRM 60 and SSTU_BL 70 give 130, which is capped to 100.
        /// </summary>
        private static void ConvertStuccoXpertVars([NotNull] Document doc, [NotNull] Element ewf, [NotNull] List<Element> stuccoElements,
           [NotNull] string newStuccoTag, [NotNull] string newStuccoDesc)
        {
            int newVal = 0;
            foreach (Element stuccoElement in stuccoElements)
            {
                if (stuccoElement != null)
                {
                    string val = stuccoElement.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
                    int ri;
                    if (val != null && SysConvert.StringToInt(val, out ri))
                    {
                        newVal += ri;
                        ewf.RemoveChild(stuccoElement);
                    }
                }
            }
            // cap it at 100%
            newVal = Math.Min(newVal, 100);
            Element ewfEle = ConversionXvUtils.CreateXpertVar(doc, newStuccoTag,
               "Integer", newVal.ToString());
            if (ewfEle != null)
            {
                ewf.AppendChild(ewfEle);
                // The IXV_VALUE registration happens only when the new entry was actually created.
                ConversionXvUtils.AppendIXV_VALUE(doc, EXT_WALL_FINISH_TAG, newStuccoTag, newStuccoDesc);
            }
        }



    }
}
