/*
 * Upgrades a project document's expert variables from the 25 layout to the 26 layout by editing
 * its elements in place. ConvertUseSF runs six conversion steps in a fixed order and stops at the
 * first one that returns false, leaving earlier edits in the document. Most steps reach the
 * structure's variable section through ConversionXvUtils.GoToStructSOLDEFEN, look up variables by
 * name, and then append new variables or rewrite attributes. The secondary occupancies section is
 * reached from the document's head element instead. The only state shared between steps is the
 * document passed to the constructor; with a null document the conversion returns false.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;


namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Convert Xpert Vars for the 25 to 26 version transition.
    /// </summary>
    internal class ConvertXvCmc25to26
    {
        /// <summary>
        /// Attribute for values that are settable in the data dictionary
        /// </summary>
        internal static readonly XMLTag ATTR_NAME =
            XMLTagStrings.GetTag("name");

        /// <summary>
        /// Attribute for the project info sections of the XpertVars
        /// </summary>
        internal static readonly XMLTag ATTR_PROJECT_INFO =
            XMLTagStrings.GetTag("PROJECT_INFO");
        /// <summary>
        /// Set to "1" on each secondary occupancy by
        /// ConvertSecondaryStructuralOptionsDataNeedsReset.
        /// </summary>
        private static readonly XMLTag ATTR_STRUCT_OPTIONS_NEED_RESET =
            XMLTagStrings.GetTag("structOptionsNeedReset");
        /// <summary>
        /// Set to "1" alongside ATTR_STRUCT_OPTIONS_NEED_RESET on each secondary occupancy.
        /// </summary>
        private static readonly XMLTag ATTR_STRUCTURE_NEED_RESET =
            XMLTagStrings.GetTag("structureNeedReset");

        /// <summary>
        /// Attribute for the type of value
        /// </summary>
        internal static readonly XMLTag ATTR_TYPE =
            XMLTagStrings.GetTag("type");

        /// <summary>
        /// Attribute for individual values
        /// </summary>
        internal static readonly XMLTag ATTR_VALUE =
            XMLTagStrings.GetTag("value");

        /// <summary>
        /// Attribute of the Xpertvar section of the Ixrerio database and short tags
        /// </summary>
        internal static readonly XMLTag ATTR_XPERT_VARS =
            XMLTagStrings.GetTag("XPERT_VARS");
        /// <summary>
        /// Section name passed to GetQuestionSectionIteratedXpertVar when looking up the answer
        /// that matches the purpose-or-use value.
        /// </summary>
        internal const string PURPOSE_TAG = "PU";

        /// <summary>
        /// XML tags
        /// </summary>
        internal static readonly XMLTag TAG_ITERATED_XPERT_VAR =
            XMLTagStrings.GetTag("ITERATED_XPERT_VAR");
        /// <summary>
        /// Tag of the answer elements under an iterated variable; their value attribute is compared
        /// with the question tag.
        /// </summary>
        internal static readonly XMLTag TAG_IXV_VALUE =
            XMLTagStrings.GetTag("IXV_VALUE");
        /// <summary>
        /// Name of the question section whose variables ConvertTypeOfConstructionToSupportingWalls
        /// renames.
        /// </summary>
        internal const string TC_QUESTION_SECTION = "TC";
        /// <summary>
        /// Name of the variable read inside a matched answer element to obtain its description
        /// text.
        /// </summary>
        internal const string XPVAR_DESC = "DESC";

        /// <summary>
        /// Names or contents of strings that are in the XpertVars sections of
        /// the Ixrerio database
        /// </summary>
        internal const string XPVAR_SECTION = "SECTION";
        /// <summary>
        /// Type strings passed to ConversionXvUtils.CreateXpertVar for the variables this
        /// conversion appends.
        /// </summary>
        internal const string XPVAR_TYPE_INTEGER = "Integer";
        internal const string XPVAR_TYPE_STRING = "String";

        /// <summary>
        /// XML Tagsfor particular Ixrerio database sections that model data for 
        /// structures.
        /// </summary>
        internal static readonly XMLTag XV_SECONDARY_OCCUPANCIES =
            XMLTagStrings.GetTag("XV_SECONDARY_OCCUPANCIES");
        /// <summary>
        /// Each child of this tag under XV_SECONDARY_OCCUPANCIES is visited by the loops below.
        /// </summary>
        internal static readonly XMLTag XV_SECONDARY_OCCUPANCY =
            XMLTagStrings.GetTag("XV_SECONDARY_OCCUPANCY");
        /// <summary>
        /// Counted as attached only when the value is exactly "1"; a missing value counts as not
        /// attached.
        /// </summary>
        internal static readonly XMLTag XV_SECONDARY_OCCUPANCY_ATTACHED =
            XMLTagStrings.GetTag("attached");
        /// <summary>
        /// Floor size of one secondary occupancy, read as text and parsed only in
        /// GetPrimaryBuiltInSF.
        /// </summary>
        internal static readonly XMLTag XV_SECONDARY_OCCUPANCY_SF =
            XMLTagStrings.GetTag("sf");
        /// <summary>
        /// Written only for attached occupancies, by SetSecondaryOccupancyContainerSF.
        /// </summary>
        internal static readonly XMLTag XV_SECONDARY_OCCUPANCY_CONTAINER_SF =
            XMLTagStrings.GetTag("containerSF");

        /// <summary>
        /// Document read and changed by every step; steps that check it return false when it is
        /// null, and GetPrimaryBuiltInSF returns 0.
        /// </summary>
        private Document _doc;

        internal ConvertXvCmc25to26(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Convert from total size to primary occupancy size.
        /// </summary>
        internal bool ConvertUseSF()
        {
            // The steps change different variables, so a false here means the rest are skipped
            // rather than undone.
            if (!CopyTotalSFToPrimaryOccupancySF())
            {
                return false;
            }

            if (!SetSecondaryOccupancyContainerSF())
            {
                return false;
            }

            if (!ConvertEditedSections())
            {
                return false;
            }

            if (!ConvertSecondaryStructuralOptionsDataNeedsReset())
            {
                return false;
            }

            if (!ConvertTypeOfConstructionToSupportingWalls())
            {
                return false;
            }

            if (!ConvertPurposeOrUseDescription())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends PRIMARY_OCCUPANCY_SF with the raw TOTAL_SF text. It also appends
        /// PRIMARY_OCCUPANCY_CONTAINER_SF, set to the parsed total plus the sizes of non-attached
        /// secondary occupancies. For example, a TOTAL_SF of "1200" with non-attached occupancies
        /// of "100" and "50" gives "1350". Returns false if the section or TOTAL_SF is missing or a
        /// variable cannot be created.
        /// </summary>
        private bool CopyTotalSFToPrimaryOccupancySF()
        {
            if (_doc != null)
            {
                Element e;
                e = ConversionXvUtils.GoToStructSOLDEFEN(_doc);
                if (e == null)
                {
                    return false;
                }

                e = ConversionXvUtils.GetFirstXpertVarByName(e, "TOTAL_SF");
                if (e == null)
                {
                    return false;
                }
                // A missing value attribute becomes empty text, so the copied variable is created
                // with an empty value and the parse below is skipped.
                string value = e.GetAttributeValue(ATTR_VALUE) ?? string.Empty;

                // The section is looked up again because e now holds the TOTAL_SF variable, and
                // the new variables belong to the section itself.
                e = ConversionXvUtils.GoToStructSOLDEFEN(_doc);
                if (e == null)
                {
                    return false;
                }

                Element p = ConversionXvUtils.CreateXpertVar(_doc,
                     "PRIMARY_OCCUPANCY_SF", XPVAR_TYPE_INTEGER, value);
                if (p == null)
                {
                    return false;
                }
                // Appended before the container variable is created, so a failure on the second
                // creation leaves this one in place.
                e.AppendChild(p);

                // primary container SF is the primary occupancy SF plus the built-in container SF
                int primaryBuiltInSF = GetPrimaryBuiltInSF();

                int parsedValue = 0;
                int result;
                // Empty or unparsable text counts as 0, so the container size then equals the
                // built-in sum alone.
                if ( value.Length > 0 && SysConvert.StringToInt( value, out result ) )
                {
                    parsedValue = result;
                }
                int primaryContainerSF = parsedValue + primaryBuiltInSF;

                p = ConversionXvUtils.CreateXpertVar(_doc,
                    "PRIMARY_OCCUPANCY_CONTAINER_SF", XPVAR_TYPE_INTEGER, primaryContainerSF.ToString());
                if (p == null)
                {
                    return false;
                }
                e.AppendChild(p);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies sf into containerSF for each attached occupancy that has a non-empty sf;
        /// non-attached occupancies are left unchanged. Returns true even when the document has no
        /// secondary occupancies section.
        /// </summary>
        private bool SetSecondaryOccupancyContainerSF()
        {
            if (_doc != null)
            {
                Element secondaryOccupancyXpertVarsSection = GoToXV_SECONDARY_OCCUPANCIES(_doc);
                if (secondaryOccupancyXpertVarsSection != null)
                {
                    Element child = secondaryOccupancyXpertVarsSection.GetFirstChildByTag(XV_SECONDARY_OCCUPANCY);
                    while (child != null)
                    {
                        string attachedStr = child.GetAttributeValue(XV_SECONDARY_OCCUPANCY_ATTACHED);
                        // An exact text match, so values such as "true" or " 1" are treated as not
                        // attached.
                        if (attachedStr == "1")
                        {
                            string sfStr = child.GetAttributeValue(XV_SECONDARY_OCCUPANCY_SF);
                            if (!string.IsNullOrEmpty(sfStr))
                            {
                                child.SetAttributeValue(XV_SECONDARY_OCCUPANCY_CONTAINER_SF, sfStr);
                            }
                        }

                        child = child.GetNextSibByTag(XV_SECONDARY_OCCUPANCY);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds "FS" and "IWS" to the comma-separated EDITED_SECTIONS list, so "A,B" becomes
        /// "A,B,FS,IWS" and an empty value becomes "FS,IWS". Running it twice adds the pair again.
        /// Returns false if the section or the variable is missing.
        /// </summary>
        private bool ConvertEditedSections()
        {
            if (_doc != null)
            {
                Element e;
                e = ConversionXvUtils.GoToStructSOLDEFEN(_doc);
                if (e == null)
                {
                    return false;
                }

                e = ConversionXvUtils.GetFirstXpertVarByName(e, "EDITED_SECTIONS");
                if (e == null)
                {
                    return false;
                }
                
                // A null value is concatenated as empty text, so it ends up as "FS,IWS" with no
                // leading comma.
                string value = e.GetAttributeValue(ATTR_VALUE);
                if ( !string.IsNullOrEmpty( value ) )
                {
                    value += ",";
                }

                value += "FS,IWS";
                e.SetAttributeValue(ATTR_VALUE, value);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Flags every secondary occupancy so that its structural options and structure are reset.
        /// </summary>
        private bool ConvertSecondaryStructuralOptionsDataNeedsReset()
        {
            if (_doc != null)
            {
                Element secondaryOccupancyXpertVarsSection = GoToXV_SECONDARY_OCCUPANCIES(_doc);
                // A missing section is not an error; the method still returns true.
                if (secondaryOccupancyXpertVarsSection != null)
                {
                    Element child = secondaryOccupancyXpertVarsSection.GetFirstChildByTag(XV_SECONDARY_OCCUPANCY);
                    while (child != null)
                    {
                        child.SetAttributeValue(ATTR_STRUCT_OPTIONS_NEED_RESET, "1");
                        child.SetAttributeValue(ATTR_STRUCTURE_NEED_RESET, "1");
                        child = child.GetNextSibByTag(XV_SECONDARY_OCCUPANCY);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the renames by purpose tag. "PCR" renames only PB to PBM, and "GP" renames only SS
        /// to SSB. Any other value, including the empty or null result when no purpose is recorded,
        /// runs both renames, PB first.
        /// </summary>
        internal bool ConvertTypeOfConstructionToSupportingWalls()
        {
            string tag = GetPurposeTag();
            if (string.Compare(tag, "PCR") == 0)
            {
                if (!ConvertPBToPBM())
                {
                    return false;
                }
            }
            else if (string.Compare(tag, "GP") == 0)
            {
                if (!ConvertSSToSSB())
                {
                    return false;
                }
            }
            else
            {
                if (!ConvertPBToPBM())
                {
                    return false;
                }
                if (!ConvertSSToSSB())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Looks up the answer element whose value equals PURPOSE_OR_USE under the PU question
        /// section, reads its DESC variable, and appends that text as PURPOSE_OR_USE_DESC. An empty
        /// purpose or an empty description returns true without adding anything. A missing
        /// PURPOSE_OR_USE, answer element or DESC variable returns false and ends the conversion.
        /// </summary>
        private bool ConvertPurposeOrUseDescription()
        {
            if (_doc != null)
            {
                Element e = ConversionXvUtils.GoToStructSOLDEFEN(_doc);
                if (e == null)
                {
                    return false;
                }

                Element xpvValueContainerOrUse = ConversionXvUtils.GetFirstXpertVarByName(e, "PURPOSE_OR_USE");
                if (xpvValueContainerOrUse == null)
                {
                    return false;
                }

                string attrValue = xpvValueContainerOrUse.GetAttributeValue(ATTR_VALUE);
                if (!string.IsNullOrEmpty(attrValue))
                {
                    // Note for POU and SecPOU, the IXV values are q0-q6n for 
                    // both.  The qs are all 4 digits and 0 padded.  The have 
                    // separate sections as that is how they are "stored" （Not 
                    // all answers are stored in XV's and are stored 
                    // differently). 
                    Element iterXPVValueContainerOrUse = this.GetQuestionSectionIteratedXpertVar(
                        PURPOSE_TAG, attrValue);
                    if (iterXPVValueContainerOrUse == null)
                    {
                        return false;
                    }

                    Element xpvDescContainerOrUse = ConversionXvUtils.GetFirstXpertVarByName(iterXPVValueContainerOrUse, XPVAR_DESC);
                    if (xpvDescContainerOrUse == null)
                    {
                        return false;
                    }

                    string descValue = xpvDescContainerOrUse.GetAttributeValue(ATTR_VALUE);
                    if (!string.IsNullOrEmpty(descValue))
                    {
                        Element newXPV = ConversionXvUtils.CreateXpertVar(_doc, "PURPOSE_OR_USE_DESC",
                             XPVAR_TYPE_STRING, descValue);
                        if (newXPV == null)
                        {
                            return false;
                        }
                        e.AppendChild(newXPV);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets summed size of the builtins of all primary structures.
        /// </summary>
        private int GetPrimaryBuiltInSF()
        {
            // Sums sf over the secondary occupancies whose attached value is not "1", skipping
            // empty or unparsable sizes. Returns 0 when the document or the section is missing.
            int totalSize = 0;
            if (_doc != null)
            {
                Element secondaryOccupancyXpertVarsSection = GoToXV_SECONDARY_OCCUPANCIES(_doc);
                if (secondaryOccupancyXpertVarsSection != null)
                {
                    Element child = secondaryOccupancyXpertVarsSection.GetFirstChildByTag(XV_SECONDARY_OCCUPANCY);
                    while (child != null)
                    {
                        string attachedStr = child.GetAttributeValue(XV_SECONDARY_OCCUPANCY_ATTACHED);
                        if (attachedStr != "1")
                        {
                            string sfStr = child.GetAttributeValue(XV_SECONDARY_OCCUPANCY_SF);
                            int result;
                            if ( !string.IsNullOrEmpty( sfStr ) && SysConvert.StringToInt( sfStr, out result ) )
                            {
                                totalSize += result;
                            }
                        }

                        child = child.GetNextSibByTag(XV_SECONDARY_OCCUPANCY);
                    }
                }
            }
            return totalSize;
        }

        /// <summary>
        /// Looks only at direct children of the head element, so the section must sit at the top
        /// level. Callers check _doc for null before calling.
        /// </summary>
        private static Element GoToXV_SECONDARY_OCCUPANCIES([NotNull] Document doc)
        {
            Element element = doc.HeadElement;
            element = element.GetFirstChildByTag(XV_SECONDARY_OCCUPANCIES);
            return element;
        }

        /// <summary>
        /// Returns the value attribute of PURPOSE_OR_USE, or "" when the document, the section or
        /// the variable is missing; the attribute value itself may be null.
        /// </summary>
        private string GetPurposeTag()
        {
            if (_doc != null)
            {
                Element e;
                e = ConversionXvUtils.GoToStructSOLDEFEN(_doc);
                if (e == null)
                {
                    return "";
                }

                e = ConversionXvUtils.GetFirstXpertVarByName(e, "PURPOSE_OR_USE");
                if (e == null)
                {
                    return "";
                }

                string purposeTag = e.GetAttributeValue(ATTR_VALUE);
                return purposeTag;
            }
            return "";
        }

        /// <summary>
        /// Wrappers that fix the old and new names for the two renames chosen in
        /// ConvertTypeOfConstructionToSupportingWalls.
        /// </summary>
        private bool ConvertPBToPBM()
        {
            return this.ConvertTypeOfConstructionToSupportingWalls("PB",
                "PBM");
        }

        private bool ConvertSSToSSB()
        {
            return this.ConvertTypeOfConstructionToSupportingWalls("SS",
                "SSB");
        }

        /// <summary>
        /// Walks from the structure section to the QUESTIONS variable, then to the SECTION variable
        /// whose value equals sectionTag. From there it takes the first ITERATED_XPERT_VAR child
        /// and returns its first IXV_VALUE child whose value equals questionTag exactly. Any
        /// missing step returns null, and only the first iterated variable is searched.
        /// </summary>
        internal Element GetQuestionSectionIteratedXpertVar(
            [NotNull] string sectionTag, [NotNull] string questionTag)
        {
            if (_doc != null)
            {
                Element questionsXpertVarRootElm = ConversionXvUtils.GoToStructSOLDEFEN(_doc);
                if (questionsXpertVarRootElm == null)
                {
                    return null;
                }

                questionsXpertVarRootElm = ConversionXvUtils.GetFirstXpertVarByName(questionsXpertVarRootElm,
                    "QUESTIONS");
                if (questionsXpertVarRootElm == null)
                {
                    return null;
                }

                questionsXpertVarRootElm = GetSectionXpertVar(questionsXpertVarRootElm, sectionTag);
                if (questionsXpertVarRootElm == null)
                {
                    return null;
                }

                questionsXpertVarRootElm = questionsXpertVarRootElm.GetFirstChildByTag(TAG_ITERATED_XPERT_VAR);
                if (questionsXpertVarRootElm == null)
                {
                    return null;
                }

                Element child = questionsXpertVarRootElm.GetFirstChildByTag(TAG_IXV_VALUE);
                while (child != null)
                {
                    string val = child.GetAttributeValue(ATTR_VALUE);
                    if (val == questionTag)
                    {
                        return child;
                    }
                    child = child.GetNextSibByTag(TAG_IXV_VALUE);
                }
            }
            return null;
        }

        /// <summary>
        /// Renames the first variable called oldTag in the TC section by changing its name
        /// attribute, keeping its value. A missing TC section or a missing variable means there is
        /// nothing to convert and returns true. Only a missing structure section or document
        /// returns false.
        /// </summary>
        internal bool ConvertTypeOfConstructionToSupportingWalls(
            [NotNull] string oldTag, [NotNull] string newTag)
        {
            if (_doc != null)
            {
                Element e;
                e = ConversionXvUtils.GoToStructSOLDEFEN(_doc);
                if (e == null)
                {
                    return false;
                }

                e = GetSectionXpertVar(e, TC_QUESTION_SECTION);
                if (e == null)
                {
                    return true;
                }

                Element docVal = ConversionXvUtils.GetFirstXpertVarByName(e, oldTag);
                if (docVal != null)
                {
                    docVal.SetAttributeValue(ATTR_NAME, newTag);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Follows the SECTION variables under xpvRoot in order and returns the first whose value
        /// equals name, or null if none match.
        /// </summary>
        internal Element GetSectionXpertVar([NotNull] Element xpvRoot,
            [NotNull] string name)
        {
            Element curChild = ConversionXvUtils.GetFirstXpertVarByName(xpvRoot,
                XPVAR_SECTION);
            while ((curChild != null)
                    && (curChild.GetAttributeValue(ATTR_VALUE) != name))
            {
                curChild = ConversionXvUtils.GetNextXpertVarByName(curChild,
                    XPVAR_SECTION);
            }

            return curChild;
        }
    }
}
