/*
 * Upgrades a loaded XV document from format 12 to 13 by editing XpertVar elements under the
 * structure returned by ConversionXvUtils.GoToStructSOLDEFEN. DoResConversion first adds an EWT
 * section holding one integer answer per exterior wall type. It then merges the frame and block
 * stucco answers inside the EWF section into single synthetic and masonry stucco answers. Both
 * steps find a section by scanning the SECTION vars for a matching value attribute.
 * AppendExteriorWallType is internal and static because the 13-to-14 conversion calls it as well,
 * and it does nothing when the EWT section already exists.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    class ConvertXVFrom12to13
    {
        /// <summary>
        /// Document to convert; a null document is accepted and makes DoResConversion do nothing.
        /// </summary>
        readonly Document _doc;

        internal ConvertXVFrom12to13(Document doc)
        {
            _doc = doc;
        }

        internal void DoResConversion()
        {
            if (_doc != null)
            {
                // The wall type section is added before the finish merge; the two steps work on
                // different sections.
                AppendExteriorWallType(_doc);
                ConvertExteriorWallFinish(_doc);
            }
        }
        
        /// <summary>
        /// Section and answer tags, written to the document exactly as given here.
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
        private const string EWT_NONE_TAG = "N";
        private const string PCT_0 = "0";
        private const string PCT_100 = "100";

        /// <summary>
        /// Adds the EWT section with nine integer answers at most once per document: if a SECTION
        /// whose value is EWT is already present, the method returns without changes.
        /// </summary>
        internal static void AppendExteriorWallType([NotNull] Document doc)
        {
            Element eStructSOLDEFEN = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (eStructSOLDEFEN != null)
            {
                Element eSection = ConversionXvUtils.GoToStructSOLDEFEN(doc);
                if (eSection != null)
                {
                    eSection = ConversionXvUtils.GetFirstXpertVarByName(eSection, "SECTION");
                    // Walks the sibling SECTION vars until one carries the EWT value; the search
                    // ends with null when none matches.
                    while (eSection != null && eSection.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != EXT_WALL_TYPE_TAG)
                        eSection = ConversionXvUtils.GetNextXpertVarByName(eSection, "SECTION");
                }

                if (eSection != null)
                    return;

                // The section is built detached and filled with its answers before it is attached
                // to the structure.
                eSection = ConversionXvUtils.CreateXpertVar(doc, "SECTION", "String", EXT_WALL_TYPE_TAG);
                string[] exteriorWallTypeTags = new[] { EWT_WOOD_FRAMING_TAG, EWT_LIGHT_GAUGE_STEEL_FRAMING_TAG, EWT_TIMBER_FRAMING_TAG,
                                                        EWT_SOLID_BRICK_CONST_TAG, EWT_CONCRETE_BLOCK_TAG, EWT_STRUCT_INS_PANELS_TAG,
                                                        EWT_ADOBE_BLOCK_TAG, EWT_SOLID_CONCRETE_TAG, EWT_NONE_TAG };

                foreach (string ewt in exteriorWallTypeTags)
                {
                    if (ewt.Length > 0)
                    {
                        // Only the none tag N starts with 'N', so it defaults to 100 while the
                        // other eight start at 0. For example, FRW gets 0 and N gets 100, so the
                        // answers sum to 100.
                        string defaultValue = ewt[0] == 'N' ? PCT_100 : PCT_0;
                        Element eXpertVar = ConversionXvUtils.CreateXpertVar(doc, ewt, "Integer", defaultValue);
                        if (eXpertVar != null)
                            eSection.AppendChild(eXpertVar);
                    }
                }

                if (eSection != null)
                    eStructSOLDEFEN.AppendChild(eSection);
            }
        }
        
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
        /// Acts only when an EWF section exists. The synthetic pair is merged first; the list is
        /// then cleared and reused for the masonry pair.
        /// </summary>
        private static void ConvertExteriorWallFinish([NotNull] Document doc)
        {
            Element eStructSOLDEFEN = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (eStructSOLDEFEN != null)
            {
                Element eSection = ConversionXvUtils.GetFirstXpertVarByName(eStructSOLDEFEN, "SECTION");
                while (eSection != null && eSection.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != EXT_WALL_FINISH_TAG)
                    eSection = ConversionXvUtils.GetNextXpertVarByName(eSection, "SECTION");

                List<Element> stuccoElements = new List<Element>(2);
                if (eSection != null)
                {
                    // Either lookup may return null; ConvertStuccoXpertVars skips null entries.
                    Element eSynthFmStucco = ConversionXvUtils.GetFirstXpertVarByName(eSection, SYNTH_STUCCO_FRAME);
                    Element eSynthBlStucco = ConversionXvUtils.GetFirstXpertVarByName(eSection, SYNTH_STUCCO_BLOCK);
                    stuccoElements.Add(eSynthFmStucco);
                    stuccoElements.Add(eSynthBlStucco);
                    ConvertStuccoXpertVars(doc, eSection, stuccoElements, SYNTH_STUCCO, SYNTH_STUCCO_DESC);

                    Element eStuccoFmStucco = ConversionXvUtils.GetFirstXpertVarByName(eSection, MASONRY_STUCCO_FRAME);
                    Element eStuccoBlStucco = ConversionXvUtils.GetFirstXpertVarByName(eSection, MASONRY_STUCCO_BLOCK);
                    stuccoElements.Clear();
                    stuccoElements.Add(eStuccoFmStucco);
                    stuccoElements.Add(eStuccoBlStucco);
                    ConvertStuccoXpertVars(doc, eSection, stuccoElements, MASONRY_STUCCO, MASONRY_STUCCO_DESC);
                }
            }
        }

        /// <summary>
        /// Sums the integer answers of the given elements, removes each one whose value parsed, and
        /// appends one new answer under newStuccoTag holding the total capped at 100. Elements that
        /// are null or whose value doesn't parse stay in place and add nothing to the sum. Example:
        /// a frame answer of 60 and a block answer of 70 sum to 130, which is stored as 100. If
        /// neither element exists, the new answer is 0.
        /// </summary>
        private static void ConvertStuccoXpertVars([NotNull] Document doc,
                                                   [NotNull] Element ewf,
                                                   [NotNull] List<Element> stuccoElements,
                                                   [NotNull] string newStuccoTag,
                                                   [NotNull] string newStuccoDesc)
        {
            int totalStuccoAnswer = 0;
            foreach (Element elem in stuccoElements)
            {
                if (elem != null)
                {
                    string sAnswer = elem.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
                    int nAnswer;
                    if (sAnswer != null && SysConvert.StringToInt(sAnswer, out nAnswer))
                    {
                        // checked makes an int overflow throw OverflowException instead of
                        // wrapping around.
                        totalStuccoAnswer = checked(totalStuccoAnswer + nAnswer);
                        ewf.RemoveChild(elem);
                    }
                }
            }

            totalStuccoAnswer = Math.Min(totalStuccoAnswer, 100);
            Element eStuccoFinish = ConversionXvUtils.CreateXpertVar(doc, newStuccoTag, "Integer", totalStuccoAnswer.ToString());
            if (eStuccoFinish != null)
            {
                ewf.AppendChild(eStuccoFinish);
                // Passes EWF, the new tag and its description to
                // ConversionXvUtils.AppendIXV_VALUE, but only when the answer element was created.
                ConversionXvUtils.AppendIXV_VALUE(doc, EXT_WALL_FINISH_TAG, newStuccoTag, newStuccoDesc);
            }
        }
    }
}
