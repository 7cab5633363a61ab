/*
 * Builds and walks a project XML document through a tag-based element API. The shared tag handles
 * and string constants are used by every method. The navigation methods descend from the head
 * element to the SOLDEFEN struct, then to its QUESTIONS var, its SECTION vars and their
 * ITERATED_XPERT_VAR and IXV_VALUE entries, and return null as soon as a step is missing. The
 * factory methods build new elements, some of which copy values read back through GetSectionValue.
 * AppendIXV_VALUE is the only method here that inserts into the existing tree.
 */
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;
using System;

namespace Ixrerio.Data.ProjDoc
{
    public static class ConversionXvUtils
    {
        /// <summary>
        /// Tag handles are resolved once, when the type is initialized, and are then reused for
        /// every lookup and attribute write.
        /// </summary>
        internal static readonly XMLTag TAG_XPERT_VAR = XMLTagStrings.GetTag("XPERT_VAR");
        internal static readonly XMLTag TAG_GROUP = XMLTagStrings.GetTag("GROUP");
        internal static readonly XMLTag TAG_ITEMS = XMLTagStrings.GetTag("ITEMS");
        internal static readonly XMLTag TAG_ITEM = XMLTagStrings.GetTag("ITEM");
        internal static readonly XMLTag TAG_SUMMARY_REF = XMLTagStrings.GetTag("SUMMARY_REF");
        internal static readonly XMLTag TAG_ITERATED_XPERT_VAR = XMLTagStrings.GetTag("ITERATED_XPERT_VAR");
        internal static readonly XMLTag TAG_IXV_VALUE = XMLTagStrings.GetTag("IXV_VALUE");
        internal static readonly XMLTag TAG_XV_WINDOWS = XMLTagStrings.GetTag("XV_WINDOWS");
        internal static readonly XMLTag TAG_XV_WINDOW = XMLTagStrings.GetTag("XV_WINDOW");
        internal static readonly XMLTag TAG_DIM = XMLTagStrings.GetTag("DIM");
        internal static readonly XMLTag TAG_DIM_VARS_SUM = XMLTagStrings.GetTag("DIM_VARS_SUM");
        internal static readonly XMLTag TAG_DIM_VARS_BEFORE_MW = XMLTagStrings.GetTag("DIM_VARS_BEFORE_MW");
        internal static readonly XMLTag TAG_SUBROOM = XMLTagStrings.GetTag("SUBROOM");
        /// <summary>
        /// Attribute handles come from the same lookup as element tags. ATTR_PROJECT_INFO and
        /// ATTR_XPERT_VARS are used as element tags, by GoToStructSOLDEFEN and
        /// CreateXpertVarsElement.
        /// </summary>
        internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        internal static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
        internal static readonly XMLTag ATTR_COUNT = XMLTagStrings.GetTag("count");
        internal static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
        internal static readonly XMLTag ATTR_PROJECT_INFO = XMLTagStrings.GetTag("PROJECT_INFO");
        internal static readonly XMLTag ATTR_XPERT_VARS = XMLTagStrings.GetTag("XPERT_VARS");
        internal static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        internal static readonly XMLTag ATTR_SUM_REF = XMLTagStrings.GetTag("sumRef");
        internal static readonly XMLTag ATTR_QTY = XMLTagStrings.GetTag("qty");
        internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        internal static readonly XMLTag ATTR_HH = XMLTagStrings.GetTag("HH");
        /// <summary>
        /// These are plain strings that are compared against, or written as, attribute values,
        /// rather than tag handles.
        /// </summary>
        internal const string XPVAR_SECTION = "SECTION";
        internal const string XPVAR_TYPE_STRING = "String";
        internal const string XPVAR_TYPE_INTEGER = "Integer";
        internal const string XPVAR_TYPE_NUMERIC = "Numeric";
        internal const string ATTR_VAL_DESC = "DESC";
        internal const string ATTR_VAL_IPU = "IPU";
        internal const string ATTR_VAL_IBU = "IBU";
        internal const string ATTR_VAL_IAU = "IAU";
        internal const string ATTR_VAL_TRUE = "True";
        internal const string ATTR_VAL_TAG = "TAG";
        internal const string ATTR_VAL_SOLDEFEN = "SOLDEFEN";
        internal const string ATTR_VAL_QUESTIONS = "QUESTIONS";
        internal const string ATTR_VAL_XV_ITEMS = "XV_ITEMS";
        internal const string ATTR_VAL_100 = "100";
        internal const string ATTR_VAL_1 = "1";
        internal const string ATTR_VAL_XACTDOC = "XACTDOC";
        internal const string ATTR_VAL_XV_ROOM = "XV Room";
        /// <summary>
        /// Returns a detached XPERT_VAR. It writes name, type and value even when the value is
        /// empty, unlike SetXpertVarAttributes, which skips an empty value.
        /// </summary>
        internal static Element CreateXpertVar([NotNull] Document doc, [NotNull] string name, [NotNull] string type, [NotNull] string val)
        {
            Element e = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
            e.SetAttributeValue(ConversionXvUtils.ATTR_NAME, name);
            e.SetAttributeValue(ConversionXvUtils.ATTR_TYPE, type);
            e.SetAttributeValue(ConversionXvUtils.ATTR_VALUE, val);
            return e;
        }

        /// <summary>
        /// Returns a detached ITERATED_XPERT_VAR named TAG. GoToIteratedXpertVar later finds it by
        /// tag alone, not by this name.
        /// </summary>
        [NotNull]
        internal static Element CreateIXV([NotNull] Document doc)
        {
            Element e = doc.CreateElement(ConversionXvUtils.TAG_ITERATED_XPERT_VAR);
            e.SetAttributeValue(ConversionXvUtils.ATTR_NAME, ConversionXvUtils.ATTR_VAL_TAG);
            return e;
        }

        /// <summary>
        /// Builds one IXV_VALUE whose value attribute is valueTag, which is the key that
        /// GoToIXV_VALUE and AppendIXV_VALUE match on. Its children come in a fixed order: DESC
        /// holding valueDesc, then IPU, IBU and IAU, each typed Integer with value True.
        /// </summary>
        internal static Element CreateIXV_VALUE([NotNull] Document doc, [NotNull] string valueTag, [NotNull] string valueDesc)
        {
            Element ivxValue = doc.CreateElement(ConversionXvUtils.TAG_IXV_VALUE);

            ivxValue.SetAttributeValue(ConversionXvUtils.ATTR_TYPE, ConversionXvUtils.XPVAR_TYPE_STRING);
            ivxValue.SetAttributeValue(ConversionXvUtils.ATTR_VALUE, valueTag);

            Element ivxValueDesc = ConversionXvUtils.CreateXpertVar(doc, ConversionXvUtils.ATTR_VAL_DESC, ConversionXvUtils.XPVAR_TYPE_STRING, valueDesc);
            if (ivxValueDesc != null)
            {
                ivxValue.AppendChild(ivxValueDesc);
            }
            Element ivxValuePU = ConversionXvUtils.CreateXpertVar(doc, ConversionXvUtils.ATTR_VAL_IPU, ConversionXvUtils.XPVAR_TYPE_INTEGER, ConversionXvUtils.ATTR_VAL_TRUE);
            if (ivxValuePU != null)
            {
                ivxValue.AppendChild(ivxValuePU);
            }
            Element ivxValueBU = ConversionXvUtils.CreateXpertVar(doc, ConversionXvUtils.ATTR_VAL_IBU, ConversionXvUtils.XPVAR_TYPE_INTEGER, ConversionXvUtils.ATTR_VAL_TRUE);
            if (ivxValueBU != null)
            {
                ivxValue.AppendChild(ivxValueBU);
            }
            Element ivxValueAU = ConversionXvUtils.CreateXpertVar(doc, ConversionXvUtils.ATTR_VAL_IAU, ConversionXvUtils.XPVAR_TYPE_INTEGER, ConversionXvUtils.ATTR_VAL_TRUE);
            if (ivxValueAU != null)
            {
                ivxValue.AppendChild(ivxValueAU);
            }
            return ivxValue;
        }

        /// <summary>
        /// Appends an IXV_VALUE for questionTag only if none with that value exists yet, so repeat
        /// calls with the same tag add nothing, and questionDesc is then ignored. Example: with
        /// values A and B present, questionTag B stops the scan at B and nothing is added. With
        /// questionTag C, p ends null and a new element goes after B. A missing section does
        /// nothing.
        /// </summary>
        internal static void AppendIXV_VALUE([NotNull] Document doc, [NotNull] string sectionTag, [NotNull] string questionTag, [NotNull] string questionDesc)
        {
            Element ixp = ConversionXvUtils.GoToIteratedXpertVar(doc, sectionTag);
            if (ixp != null)
            {
                // Repeats the scan from GoToIXV_VALUE inline, because the ITERATED_XPERT_VAR
                // parent is needed for the append.
                Element p = ixp.GetFirstChildByTag(ConversionXvUtils.TAG_IXV_VALUE);
                if (p != null)
                {
                    while (p != null && p.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != questionTag)
                    {
                        p = p.GetNextSibByTag(ConversionXvUtils.TAG_IXV_VALUE);
                    }
                }
                // p is null both when the var has no IXV_VALUE at all and when the scan passed the
                // last one without a match.
                if (p == null)
                {
                    Element newIXV_VALUE = ConversionXvUtils.CreateIXV_VALUE(doc, questionTag, questionDesc);
                    if (newIXV_VALUE != null)
                    {
                        ixp.AppendChild(newIXV_VALUE);
                    }
                }
            }
        }

        /// <summary>
        /// Tests the first XPERT_VAR child itself, then hands off to GetNextXpertVarByName, which
        /// starts at the following sibling, so no element is tested twice. Only direct children are
        /// searched. The name comparison is ordinal and case-sensitive.
        /// </summary>
        public static Element GetFirstXpertVarByName([NotNull] Element parent, [NotNull] string name)
        {
            Element e = parent.GetFirstChildByTag(ConversionXvUtils.TAG_XPERT_VAR);
            if (e == null)
            {
                return e;
            }
            string nm = e.GetAttributeValue(ConversionXvUtils.ATTR_NAME);
            if (nm != null && nm == name)
            {
                return e;
            }
            return ConversionXvUtils.GetNextXpertVarByName(e, name);
        }

        /// <summary>
        /// Resumes a search after e, skipping e itself. Callers use this to step through several
        /// vars that share a name, such as SECTION. Returns null for a null e or when no later
        /// sibling matches.
        /// </summary>
        internal static Element GetNextXpertVarByName(Element e, [NotNull] string name)
        {
            if (e != null)
            {
                e = e.GetNextSibByTag(ConversionXvUtils.TAG_XPERT_VAR);
                while (e != null)
                {
                    string nm = e.GetAttributeValue(ConversionXvUtils.ATTR_NAME);
                    if (nm != null && nm == name)
                    {
                        break;
                    }
                    e = e.GetNextSibByTag(ConversionXvUtils.TAG_XPERT_VAR);
                }
            }
            return e;
        }

        /// <summary>
        /// The path is head element, then PROJECT_INFO, then XPERT_VARS, then the XPERT_VAR named
        /// SOLDEFEN. A null at any step is returned as is, although HeadElement itself is
        /// dereferenced without a check.
        /// </summary>
        public static Element GoToStructSOLDEFEN([NotNull] Document doc)
        {
            Element e = doc.HeadElement;
            e = e.GetFirstChildByTag(ATTR_PROJECT_INFO);
            if (e != null)
            {
                e = e.GetFirstChildByTag(ConversionXvUtils.ATTR_XPERT_VARS);
                if (e != null)
                {
                    e = ConversionXvUtils.GetFirstXpertVarByName(e, ConversionXvUtils.ATTR_VAL_SOLDEFEN);
                }
            }
            return e;
        }

        /// <summary>
        /// QUESTIONS is searched only among SOLDEFEN's direct XPERT_VAR children. A missing
        /// SOLDEFEN or QUESTIONS gives null.
        /// </summary>
        internal static Element GoToQUESTIONS([NotNull] Document doc)
        {
            Element e = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (e != null)
            {
                e = ConversionXvUtils.GetFirstXpertVarByName(e, ConversionXvUtils.ATTR_VAL_QUESTIONS);
            }
            return e;
        }

        /// <summary>
        /// The path is SOLDEFEN, then QUESTIONS, then the SECTION var whose value equals
        /// sectionTag, then that section's first ITERATED_XPERT_VAR.
        /// </summary>
        internal static Element GoToIteratedXpertVar([NotNull] Document doc, string sectionTag)
        {
            Element e = ConversionXvUtils.GoToQUESTIONS(doc);
            if (e != null)
            {
                // All sections share the name SECTION, so they are told apart by their value
                // attribute. If two sections have the same value, the first one wins.
                e = ConversionXvUtils.GetFirstXpertVarByName(e, ConversionXvUtils.XPVAR_SECTION);
                while (e != null && e.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != sectionTag)
                {
                    e = ConversionXvUtils.GetNextXpertVarByName(e, ConversionXvUtils.XPVAR_SECTION);
                }
                if (e != null)
                {
                    // Only the section's first ITERATED_XPERT_VAR is returned, and any later ones
                    // are not reached.
                    e = e.GetFirstChildByTag(ConversionXvUtils.TAG_ITERATED_XPERT_VAR);
                }
            }
            return e;
        }

        /// <summary>
        /// Returns null when the section, its iterated var or a matching value is missing.
        /// </summary>
        internal static Element GoToIXV_VALUE([NotNull] Document doc, [NotNull] string sectionTag, [NotNull] string questionTag)
        {
            Element e = ConversionXvUtils.GoToIteratedXpertVar(doc, sectionTag);
            if (e != null)
            {
                e = e.GetFirstChildByTag(ConversionXvUtils.TAG_IXV_VALUE);
                while (e != null && e.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != questionTag)
                {
                    e = e.GetNextSibByTag(ConversionXvUtils.TAG_IXV_VALUE);
                }
            }
            return e;
        }

        /// <summary>
        /// Searches only under the head element's first GROUP for a child GROUP whose code is
        /// XV_ITEMS. Any later top-level GROUP is never examined.
        /// </summary>
        internal static Element GoToXVItemsGroup([NotNull] Document doc)
        {
            Element e = doc.HeadElement;
            e = e.GetFirstChildByTag(ConversionXvUtils.TAG_GROUP);
            if (e != null)
            {
                e = e.GetFirstChildByTag(ConversionXvUtils.TAG_GROUP);
                while (e != null && e.GetAttributeValue(ConversionXvUtils.ATTR_CODE) != ConversionXvUtils.ATTR_VAL_XV_ITEMS)
                {
                    e = e.GetNextSibByTag(ConversionXvUtils.TAG_GROUP);
                }
            }
            return e;
        }

        /// <summary>
        /// Matches GROUP codes at two levels, first XV_ITEMS and then groupCode, and ends at that
        /// group's ITEMS child. Example: groupCode "Room GRP3" finds a group made by
        /// CreateRoomGroupElement when NextAvailGrpID read 3. A missing group or ITEMS gives null.
        /// </summary>
        internal static Element GoToGroupItemsElement([NotNull] Document doc, [NotNull] ProjectDoc xvDoc, [NotNull] string groupCode)
        {
            Element e = ConversionXvUtils.GoToXVItemsGroup(doc);
            if (e != null)
            {
                e = e.GetFirstChildByTag(ConversionXvUtils.TAG_GROUP);
                while (e != null && e.GetAttributeValue(ConversionXvUtils.ATTR_CODE) != groupCode)
                {
                    e = e.GetNextSibByTag(ConversionXvUtils.TAG_GROUP);
                }
                if (e != null)
                {
                    e = e.GetFirstChildByTag(ConversionXvUtils.TAG_ITEMS);
                }
            }
            return e;
        }

        /// <summary>
        /// The id and the code come from one read of NextAvailGrpID. Example: 7 gives id "GRP7" and
        /// code "Room GRP7". The group is returned detached and without children.
        /// </summary>
        internal static Element CreateRoomGroupElement([NotNull] Document doc, [NotNull] ProjectDoc xvDoc, [NotNull] string type)
        {
            int id = xvDoc.NextAvailGrpID;
            string grpID = "GRP" + id;
            string groupCode = "Room " + grpID;
            Element newGroup = doc.CreateElement(ConversionXvUtils.TAG_GROUP);
            newGroup.SetAttributeValue(ConversionXvUtils.ATTR_ID, grpID);
            newGroup.SetAttributeValue(ConversionXvUtils.ATTR_TYPE, type);
            newGroup.SetAttributeValue(ConversionXvUtils.ATTR_CODE, groupCode);
            return newGroup;
        }

        internal static Element CreateXpertVarsElement([NotNull] Document doc)
        {
            return doc.CreateElement(ConversionXvUtils.ATTR_XPERT_VARS);
        }

        /// <summary>
        /// Builds a SECTION var named by sectionName with one child XPERT_VAR for each childNames
        /// entry, in the same order. An entry that is null or empty, or whose looked-up value is
        /// empty, still adds a child, but one with no attributes. The child count therefore always
        /// equals childNames.Length.
        /// </summary>
        internal static Element CreateRoomSectionXpertVar([NotNull] Document doc, [NotNull] string sectionName, [NotNull] string lookupSectionName, [NotNull] string[] childNames)
        {
            Element xvSection = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
            ConversionXvUtils.SetXpertVarAttributes(xvSection, ConversionXvUtils.XPVAR_SECTION, ConversionXvUtils.XPVAR_TYPE_STRING, sectionName);
            int l = childNames.Length;
            for (int i = 0; i < l; i++)
            {
                Element iVar = doc.CreateElement(ConversionXvUtils.TAG_XPERT_VAR);
                string childName = childNames[i];
                if (!string.IsNullOrEmpty(childName))
                {
                    // Values are read from the lookupSectionName section under SOLDEFEN, not from
                    // sectionName. Their type is always set to Integer.
                    string childValue = ConversionXvUtils.GetSectionValue(doc, lookupSectionName, childName);
                    if (!string.IsNullOrEmpty(childValue))
                    {
                        ConversionXvUtils.SetXpertVarAttributes(iVar, childName, ConversionXvUtils.XPVAR_TYPE_INTEGER, childValue);
                    }
                }
                xvSection.AppendChild(iVar);
            }
            return xvSection;
        }

        /// <summary>
        /// The resulting tree is DIM holding DIM_VARS_SUM and then SUBROOM, and SUBROOM in turn
        /// holds DIM_VARS_BEFORE_MW.
        /// </summary>
        internal static Element CreateDim([NotNull] Document doc)
        {
            Element dim = doc.CreateElement(ConversionXvUtils.TAG_DIM);
            dim.AppendChild(ConversionXvUtils.CreateDimVarsSum(doc));
            dim.AppendChild(ConversionXvUtils.CreateSubRoom(doc));
            return dim;
        }

        [NotNull]
        internal static Element CreateDimVarsSum([NotNull] Document doc)
        {
            return doc.CreateElement(ConversionXvUtils.TAG_DIM_VARS_SUM);
        }

        [NotNull]
        internal static Element CreateSubRoom([NotNull] Document doc)
        {
            Element sub = doc.CreateElement(ConversionXvUtils.TAG_SUBROOM);
            sub.SetAttributeValue(ConversionXvUtils.ATTR_NAME, ConversionXvUtils.ATTR_VAL_XV_ROOM);
            sub.AppendChild(ConversionXvUtils.CreateDimVarsBeforeMW(doc));
            return sub;
        }

        [NotNull]
        internal static Element CreateDimVarsBeforeMW([NotNull] Document doc)
        {
            // GetSectionValue gives "" for a missing struct, section or var, and HH is then
            // written as an empty string. HH is left out only when a found var's value comes back
            // as null.
            string value = ConversionXvUtils.GetSectionValue(doc, "IO", "AWH");
            Element dimVarsIXVIVAN = doc.CreateElement(ConversionXvUtils.TAG_DIM_VARS_BEFORE_MW);
            if (value != null)
            {
                dimVarsIXVIVAN.SetAttributeValue(ConversionXvUtils.ATTR_HH, value);
            }
            return dimVarsIXVIVAN;
        }

        internal static Element CreateRoomItems([NotNull] Document doc)
        {
            return doc.CreateElement(ConversionXvUtils.TAG_ITEMS);
        }

        /// <summary>
        /// Reads the value attribute of var childName inside the SECTION var with value sectionName
        /// under SOLDEFEN. A missing struct, section or var gives "" rather than null.
        /// </summary>
        internal static string GetSectionValue([NotNull] Document doc, [NotNull] string sectionName, [NotNull] string childName)
        {
            Element xval = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (xval == null)
            {
                return "";
            }
            // Steps over vars named SECTION and stops at the first one whose value equals
            // sectionName.
            xval = ConversionXvUtils.GetFirstXpertVarByName(xval, ConversionXvUtils.XPVAR_SECTION);
            while (xval != null && xval.GetAttributeValue(ConversionXvUtils.ATTR_VALUE) != sectionName)
            {
                xval = ConversionXvUtils.GetNextXpertVarByName(xval, ConversionXvUtils.XPVAR_SECTION);
            }
            if (xval == null)
            {
                return "";
            }
            // Only direct children of the matching section are searched for childName.
            Element e = ConversionXvUtils.GetFirstXpertVarByName(xval, childName);
            if (e == null)
            {
                return "";
            }
            // A found var's value is returned exactly as GetAttributeValue gives it, without the
            // "" substitution used for the missing cases.
            string value = e.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
            return value;
        }

        /// <summary>
        /// Looks only at direct children of SOLDEFEN. A missing var gives "", but a found var
        /// without a value attribute returns whatever GetAttributeValue yields.
        /// </summary>
        internal static string GetXpertVarValue([NotNull] Document doc, [NotNull] string tag)
        {
            Element e = ConversionXvUtils.GoToStructSOLDEFEN(doc);
            if (e == null)
            {
                return "";
            }
            Element cv = ConversionXvUtils.GetFirstXpertVarByName(e, tag);
            if (cv != null)
            {
                return cv.GetAttributeValue(ConversionXvUtils.ATTR_VALUE);
            }
            return "";
        }

        /// <summary>
        /// Name and type are always written. The value is written only when it is non-empty, so a
        /// null or empty value leaves any existing value attribute untouched rather than clearing
        /// it.
        /// </summary>
        internal static void SetXpertVarAttributes([NotNull] Element xpertVar, [NotNull] string name, [NotNull] string type, [NotNull] string value)
        {
            xpertVar.SetAttributeValue(ConversionXvUtils.ATTR_NAME, name);
            xpertVar.SetAttributeValue(ConversionXvUtils.ATTR_TYPE, type);
            if (!string.IsNullOrEmpty(value))
            {
                xpertVar.SetAttributeValue(ConversionXvUtils.ATTR_VALUE, value);
            }
        }
    }
}
