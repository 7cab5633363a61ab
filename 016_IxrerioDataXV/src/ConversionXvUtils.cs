#region using

using System;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Ixrerio.Data.ProjDoc;
#endregion

namespace Ixrerio.Data.XV {
    /// <summary>
    /// Utility class containing methods for correcting errors in XV24 report files
    /// </summary>
    static public class ConversionXvUtils {
        #region Constants

        /// <summary>
        /// This tag represents an XPERT_VAR element in the report XML.
        /// </summary>
        internal static readonly XMLTag TAG_XPERT_VAR = XMLTagStrings.GetTag("XPERT_VAR");

        /// <summary>
        /// This tag represents a GROUP element in the report XML.
        /// </summary>
        internal static readonly XMLTag TAG_GROUP = XMLTagStrings.GetTag("GROUP");

        /// <summary>
        /// This tag represents an ITEMS element in the report XML.
        /// </summary>
        internal static readonly XMLTag TAG_ITEMS = XMLTagStrings.GetTag("ITEMS");

        /// <summary>
        /// This tag represents an ITEM element in the report XML.
        /// </summary>
        internal static readonly XMLTag TAG_ITEM = XMLTagStrings.GetTag("ITEM");

        /// <summary>
        /// This string represents a SUMMARY_REF element in the report XML.
        /// </summary>
        internal static readonly XMLTag TAG_SUMMARY_REF = XMLTagStrings.GetTag("SUMMARY_REF");

        /// <summary>
        /// This tag represents an ITERATED_XPERT_VAR element in the report XML.
        /// </summary>
        internal static readonly XMLTag TAG_ITERATED_XPERT_VAR = XMLTagStrings.GetTag("ITERATED_XPERT_VAR");

        /// <summary>
        /// This tag represents an IXV_VALUE element in the report XML.
        /// </summary>
        internal static readonly XMLTag TAG_IXV_VALUE = XMLTagStrings.GetTag("IXV_VALUE");

        /// <summary>
        /// This tag represents an XV_WINDOWS element in the report XML.
        /// </summary>
        internal static readonly XMLTag TAG_XV_WINDOWS = XMLTagStrings.GetTag("XV_WINDOWS");

        /// <summary>
        /// This tag represents an XV_WINDOW element in the report XML.
        /// </summary>
        internal static readonly XMLTag TAG_XV_WINDOW = XMLTagStrings.GetTag("XV_WINDOW");

        /// <summary>
        /// DIM and its children are the tags used by CreateDim, CreateDimVarsSum, CreateSubRoom and
        /// CreateDimVarsBeforeMW to build a room dimension record.
        /// </summary>
        internal static readonly XMLTag TAG_DIM = XMLTagStrings.GetTag("DIM");
        internal static readonly XMLTag TAG_DIM_VARS_SUM = XMLTagStrings.GetTag("DIM_VARS_SUM");
        internal static readonly XMLTag TAG_DIM_VARS_BEFORE_MW = XMLTagStrings.GetTag("DIM_VARS_BEFORE_MW");
        internal static readonly XMLTag TAG_SUBROOM = XMLTagStrings.GetTag("SUBROOM");

        /// <summary>
        /// This string represents the "name" attribute in the report XML.
        /// </summary>
        internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        /// <summary>
        /// This string represents the "type" attribute in the report XML.
        /// </summary>
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");

        /// <summary>
        /// This string represents the "value" attribute in the report XML.
        /// </summary>
        public static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");

        /// <summary>
        /// This string represents the "count" attribute in the report XML.
        /// </summary>
        internal static readonly XMLTag ATTR_COUNT = XMLTagStrings.GetTag("count");

        /// <summary>
        /// This string represents the "version" attribute in the report XML.
        /// </summary>
        internal static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");

        /// <summary>
        /// This string represents the "PROJECT_INFO" attribute in the report XML.
        /// </summary>
        internal static readonly XMLTag ATTR_PROJECT_INFO = XMLTagStrings.GetTag("PROJECT_INFO");

        /// <summary>
        /// This string represents the "XPERT_VARS" attribute in the report XML.
        /// </summary>
        internal static readonly XMLTag ATTR_XPERT_VARS = XMLTagStrings.GetTag("XPERT_VARS");
        /// <summary>
        /// This string represents the "code" attribute in the report XML.
        /// </summary>
        internal static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

        /// <summary>
        /// This string represents the "sumRef" attribute in the report XML.
        /// </summary>
        internal static readonly XMLTag ATTR_SUM_REF = XMLTagStrings.GetTag("sumRef");

        /// <summary>
        /// This string represents the "qty" attribute in the report XML.
        /// </summary>
        internal static readonly XMLTag ATTR_QTY = XMLTagStrings.GetTag("qty");

        /// <summary>
        /// This string represents the "id" attribute in the report XML.
        /// </summary>
        internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

        /// <summary>
        /// Attribute set on DIM_VARS_BEFORE_MW from the AWH value of the IO section, when one is
        /// found.
        /// </summary>
        internal static readonly XMLTag ATTR_HH = XMLTagStrings.GetTag("HH");

        /// <summary>
        /// Name shared by every section XpertVar; the section itself is told apart by its value
        /// attribute, so lookups match name first and then value.
        /// </summary>
        public const string XPVAR_SECTION = "SECTION";
        internal const string XPVAR_TYPE_STRING = "String";
        internal const string XPVAR_TYPE_INTEGER = "Integer";
        internal const string XPVAR_TYPE_NUMERIC = "Numeric";

        /// <summary>
        /// Names of the child XpertVars that CreateIXV_VALUE puts under each new IXV_VALUE.
        /// </summary>
        internal const string ATTR_VAL_DESC = "DESC";
        internal const string ATTR_VAL_IPU = "IPU";
        internal const string ATTR_VAL_IBU = "IBU";
        internal const string ATTR_VAL_IAU = "IAU";

        /// <summary>
        /// Although IPU, IBU and IAU are typed Integer, they are given this text value.
        /// </summary>
        internal const string ATTR_VAL_TRUE = "True";
        internal const string ATTR_VAL_TAG = "TAG";
        internal const string ATTR_VAL_SOLDEFEN = "SOLDEFEN";
        internal const string ATTR_VAL_QUESTIONS = "QUESTIONS";
        internal const string ATTR_VAL_XV_ITEMS = "XV_ITEMS";
        internal const string ATTR_VAL_100 = "100";
        internal const string ATTR_VAL_1 = "1";
        internal const string ATTR_VAL_XACTDOC = "XACTDOC";
        internal const string ATTR_VAL_XV_ROOM = "XV Room";

        #endregion

        #region Common element creation methods
        /// <summary>
        /// Builds an XPERT_VAR with name, type and value always set, even when val is empty, unlike
        /// SetXpertVarAttributes. The element is not attached; the caller must append it.
        /// </summary>
        internal static Element CreateXpertVar([NotNull] Document doc, [NotNull] string name, [NotNull] string type, [NotNull] string val) {
            Element returnXmlElement = doc.CreateElement(TAG_XPERT_VAR);
            returnXmlElement.SetAttributeValue(ATTR_NAME, name);
            returnXmlElement.SetAttributeValue(ATTR_TYPE, type);
            returnXmlElement.SetAttributeValue(ATTR_VALUE, val);

            return returnXmlElement;
        }

        /// <summary>
        /// This method creates an ITERATED_XPERT_VAR element in the report XML with name="TAG".
        /// </summary>
        /// <returns></returns>
        [NotNull]
        internal static Element CreateIXV([NotNull] Document doc) {
            Element returnXmlElement = doc.CreateElement(TAG_ITERATED_XPERT_VAR);
            returnXmlElement.SetAttributeValue(ATTR_NAME, ATTR_VAL_TAG);

            return returnXmlElement;
        }

        /// <summary>
        /// Returns the first XPERT_VAR child whose name matches, or null. Only XPERT_VAR children
        /// of parent are searched, not deeper levels. Names are compared with ordinal,
        /// case-sensitive string equality.
        /// </summary>
        public static Element GetFirstXpertVarByName([NotNull] Element parent, [NotNull] string name) {
            var foundElement = parent.GetFirstChildByTag(TAG_XPERT_VAR);
            if (foundElement == null) return foundElement;

            var nameAttrVal = foundElement.GetAttributeValue(ATTR_NAME);
            return nameAttrVal == name ? foundElement : GetNextXpertVarByName(foundElement, name);
        }

        /// <summary>
        /// Searches forward from e's next XPERT_VAR sibling, so e itself is never returned.
        /// Repeated calls walk all same-named siblings in order. A null e gives null.
        /// </summary>
        public static Element GetNextXpertVarByName(Element e, [NotNull] string name) {
            if (e != null) {
                e = e.GetNextSibByTag(TAG_XPERT_VAR);
                while (e != null) {
                    var nameAttrVal = e.GetAttributeValue(ATTR_NAME);
                    if (nameAttrVal == name) break;
                    e = e.GetNextSibByTag(TAG_XPERT_VAR);
                }
            }
            return e;
        }

        /// <summary>
        /// Path: head element, then PROJECT_INFO, then XPERT_VARS, then the XPERT_VAR named
        /// SOLDEFEN. Null if any step is missing. Most lookups in this class start here.
        /// </summary>
        public static Element GoToStructSOLDEFEN([NotNull] Document doc) {
            var e = doc.HeadElement;
            e = e.GetFirstChildByTag(ATTR_PROJECT_INFO);
            if (e != null) {
                e = e.GetFirstChildByTag(ATTR_XPERT_VARS);
                if (e != null) {
                    e = GetFirstXpertVarByName(e, ATTR_VAL_SOLDEFEN);
                }
            }

            return e;
        }

        /// <summary>
        /// The QUESTIONS XpertVar directly under SOLDEFEN, or null.
        /// </summary>
        internal static Element GoToQUESTIONS([NotNull] Document doc) {
            var returnXmlElement = GoToStructSOLDEFEN(doc);
            if (returnXmlElement != null) {
                returnXmlElement = GetFirstXpertVarByName(returnXmlElement, ATTR_VAL_QUESTIONS);
            }

            return returnXmlElement;
        }

        /// <summary>
        /// Walks the SECTION XpertVars under QUESTIONS for the first whose value equals sectionTag,
        /// then returns that section's first ITERATED_XPERT_VAR child. Null if the section or the
        /// child is missing. A later section with the same value is never reached.
        /// </summary>
        internal static Element GoToIteratedXpertVar([NotNull] Document doc, string sectionTag) {
            var returnXmlElement = GoToQUESTIONS(doc);
            if (returnXmlElement != null) {
                returnXmlElement = GetFirstXpertVarByName(returnXmlElement, XPVAR_SECTION);
                while (returnXmlElement != null) {
                    string val = returnXmlElement.GetAttributeValue(ATTR_VALUE);
                    if (val == sectionTag) {
                        break;
                    }
                    returnXmlElement = GetNextXpertVarByName(returnXmlElement, XPVAR_SECTION);
                }

                if (returnXmlElement != null) {
                    returnXmlElement = returnXmlElement.GetFirstChildByTag(ConversionXvUtils.TAG_ITERATED_XPERT_VAR);
                }

            }

            return returnXmlElement;
        }

        /// <summary>
        /// This method creates an IXV_VALUE element in the report XML with proper attributes
        /// and inserts it into the correct section of an already existing ITERATED_XPERT_VAR element.
        /// This method was originally written to correct a problem in ACV XML where elements in that file
        /// have the same attribute values (value="STILL") for different sections.  ACV Wood Floors and Vinyl
        /// Floors sections share the same value.  This blank IXV_VALUE is added with its corresponding question
        /// so that when the ROO window is loaded, the proper IXV_VALUE element can be added to the section/subsection.
        /// </summary>
        /// <param name="doc">XML document</param>
        /// <param name="sectionTag">tag of section in Xpert_Vars that the new element is to be a child of</param>
        /// <param name="questionTag">tag of question in ITERATED_XPERT_VAR element</param>
        /// <param name="questionDesc">description of question in ITERATED_XPERT_VAR element</param>
        internal static void AppendIXV_VALUE([NotNull] Document doc, [NotNull] string sectionTag, [NotNull] string questionTag, [NotNull] string questionDesc) {
            // Nothing is created when the section or its ITERATED_XPERT_VAR is missing; the method
            // then silently does nothing.
            Element ixv = GoToIteratedXpertVar(doc, sectionTag);
            if (ixv != null) {
                Element item = ixv.GetFirstChildByTag(TAG_IXV_VALUE);
                if (item != null) {
                    // Stops at the first IXV_VALUE whose value equals questionTag, so an existing
                    // entry is never duplicated.
                    while (item != null && item.GetAttributeValue(ATTR_VALUE) != questionTag) {
                        item = item.GetNextSibByTag(TAG_IXV_VALUE);
                    }
                }
                // item is null only when no entry matched, including when there were no IXV_VALUE
                // children at all.
                if (item == null) {
                    Element newIXV_VALUE = CreateIXV_VALUE(doc, questionTag, questionDesc);
                    if (newIXV_VALUE != null) {
                        ixv.AppendChild(newIXV_VALUE);
                    }
                }
            }
        }

        /// <summary>
        /// Create an element of type IXV_VALUE with the given tag and description
        /// </summary>
        /// <param name="doc">the xml doc from which to create the element</param>
        /// <param name="valueTag">the tag value of the new element</param>
        /// <param name="valueDesc">the description value of the new element</param>
        /// <returns>the new element</returns>
        internal static Element CreateIXV_VALUE([NotNull] Document doc, [NotNull] string valueTag, [NotNull] string valueDesc) {
            // The new element carries type String and value valueTag, with four XpertVar children
            // in this order: DESC holding the description, then IPU, IBU and IAU. It is not
            // attached; the caller appends it.
            Element returnXmlElement = doc.CreateElement(TAG_IXV_VALUE);

            returnXmlElement.SetAttributeValue(ATTR_TYPE, XPVAR_TYPE_STRING);
            returnXmlElement.SetAttributeValue(ATTR_VALUE, valueTag);

            Element attrDesc = CreateXpertVar(doc, ATTR_VAL_DESC, XPVAR_TYPE_STRING, valueDesc);
            if (attrDesc != null) {
                returnXmlElement.AppendChild(attrDesc);
            }

            Element attrIPU = CreateXpertVar(doc, ATTR_VAL_IPU, XPVAR_TYPE_INTEGER, ATTR_VAL_TRUE);
            if (attrIPU != null) {
                returnXmlElement.AppendChild(attrIPU);
            }

            Element attrIBU = CreateXpertVar(doc, ATTR_VAL_IBU, XPVAR_TYPE_INTEGER, ATTR_VAL_TRUE);
            if (attrIBU != null) {
                returnXmlElement.AppendChild(attrIBU);
            }

            Element attrIAU = CreateXpertVar(doc, ATTR_VAL_IAU, XPVAR_TYPE_INTEGER, ATTR_VAL_TRUE);
            if (attrIAU != null) {
                returnXmlElement.AppendChild(attrIAU);
            }

            return returnXmlElement;
        }

        /// <summary>
        /// Same section lookup as GoToIteratedXpertVar, then the first IXV_VALUE whose value equals
        /// questionTag, or null.
        /// </summary>
        internal static Element GoToIXV_VALUE([NotNull] Document doc, [NotNull] string sectionTag, [NotNull] string questionTag) {
            Element returnXmlElement = GoToIteratedXpertVar(doc, sectionTag);
            if (returnXmlElement != null) {
                returnXmlElement = returnXmlElement.GetFirstChildByTag(TAG_IXV_VALUE);
                while (returnXmlElement != null) {
                    var val = returnXmlElement.GetAttributeValue(ATTR_VALUE);
                    if (val == questionTag) {
                        break;
                    }

                    returnXmlElement = returnXmlElement.GetNextSibByTag(TAG_IXV_VALUE);
                }
            }

            return returnXmlElement;
        }

        /// <summary>
        /// Takes the first GROUP under the head element, then among that group's GROUP children the
        /// first with code XV_ITEMS. Null if either level is missing. A GROUP with the same code
        /// elsewhere is not found.
        /// </summary>
        internal static Element GoToXVItemsGroup([NotNull] Document doc) {
            var returnXmlElement = doc.HeadElement;
            returnXmlElement = returnXmlElement.GetFirstChildByTag(TAG_GROUP);
            if (returnXmlElement != null) {
                returnXmlElement = returnXmlElement.GetFirstChildByTag(TAG_GROUP);
                while (returnXmlElement != null) {
                    var val = returnXmlElement.GetAttributeValue(ATTR_CODE);
                    if (val == ATTR_VAL_XV_ITEMS) {
                        break;
                    }

                    returnXmlElement = returnXmlElement.GetNextSibByTag(TAG_GROUP);
                }
            }

            return returnXmlElement;
        }

        /// <summary>
        /// This method returns the ITEMS element containing XpertClaim items inside a group where group's code attribute matches the
        /// XpertVar with tag "LOSS_TYPE" or "GROUP$LOSS_TYPE" where the LOSS_TYPE has not been set if there is more than one group within XV_ITEMS
        /// This is the element where ITEM (bogus XpertClaim items) are appended
        /// </summary>
        /// <param name="doc">XML document</param>
        /// <param name="xvDoc">Jalterel project document</param>
        /// <param name="groupCode">code attribute of the group to find</param>
        /// <returns>XML element containing bogus items or null if it does not exist</returns>
        internal static Element GoToGroupItemsElement([NotNull] Document doc, [NotNull] ProjectDoc xvDoc, [NotNull] string groupCode) {
            // Only groupCode is matched against the code attribute; xvDoc is not read here.
            // Returns the ITEMS child of the first matching group, or null if the group or its
            // ITEMS is missing.
            Element returnXmlElement = GoToXVItemsGroup(doc);
            if (returnXmlElement != null) {
                returnXmlElement = returnXmlElement.GetFirstChildByTag(TAG_GROUP);
                while (returnXmlElement != null) {
                    var val = returnXmlElement.GetAttributeValue(ATTR_CODE);
                    if (val == groupCode) {
                        break;
                    }

                    returnXmlElement = returnXmlElement.GetNextSibByTag(TAG_GROUP);
                }

                if (returnXmlElement != null) {
                    returnXmlElement = returnXmlElement.GetFirstChildByTag(TAG_ITEMS);
                }
            }

            return returnXmlElement;
        }

        /// <summary>
        /// This methods creates a new GROUP element with a TYPE of either XvPredmRoom or XvPredmStructure for the room or structure
        /// with an ID attribute of the next available group ID.
        /// This group will not necessarily contain its KEYCODE (XpertVar $LOSS_TYPE) or a valid code
        /// </summary>
        /// <param name="doc">XML document containing claim items and variables</param>
        /// <param name="xvDoc">Jalterel project document containing the room or structure</param>
        /// <param name="type">XvPredmRoom or XvPredmStructure to set for the group type attribute</param>
        /// <returns>the new group element</returns>
        internal static Element CreateRoomGroupElement([NotNull] Document doc, [NotNull] ProjectDoc xvDoc, [NotNull] string type) {
            // Takes the ID from the project document, so the ID rule lies there. For example, an
            // ID of 7 gives id "GRP7" and code "Room GRP7". The element is not attached.
            int newGroupID = xvDoc.GetNextAvailGrpID();

            string idVal = "GRP" + newGroupID;
            string codeVal = "Room " + idVal;
            Element newGroupElement = doc.CreateElement(TAG_GROUP);
            newGroupElement.SetAttributeValue(ATTR_ID, idVal);
            newGroupElement.SetAttributeValue(ATTR_TYPE, type);
            newGroupElement.SetAttributeValue(ATTR_CODE, codeVal);

            return newGroupElement;
        }

        /// <summary>
        /// The XPERT_VARS tag is stored in an ATTR_ field but is used here as an element tag.
        /// </summary>
        internal static Element CreateXpertVarsElement([NotNull] Document doc) {
            return doc.CreateElement(ATTR_XPERT_VARS);
        }

        /// <summary>
        /// This method creates a section XpertVar for either WAL&amp;CLG or FLR&amp;PLN.
        /// A sectionName corresponds to the 'value' attribute in SECTION XpertVar, and the childNames correspond to
        /// the 'value' attribute in its child XpertVars.  For "WAL&amp;CLG" section, for instance, child names would be WallHts, ExShape and WallsNum
        /// and lookupSectionName would be RM for "WAL".
        /// </summary>
        /// <param name="doc">XML document</param>
        /// <param name="sectionName">name of section</param>
        /// <param name="lookupSectionName">name of the section in which the child values are looked up</param>
        /// <param name="childNames">names of XpertVars that are children of the new XpertVar</param>
        /// <returns>the new XpertVar element</returns>
        internal static Element CreateRoomSectionXpertVar([NotNull] Document doc, [NotNull] string sectionName, [NotNull] string lookupSectionName, [NotNull] string[] childNames) {
            // The section gets name SECTION, type String and value sectionName, and is not
            // attached.
            Element returnXmlElement = doc.CreateElement(TAG_XPERT_VAR);
            ConversionXvUtils.SetXpertVarAttributes(returnXmlElement, XPVAR_SECTION, XPVAR_TYPE_STRING, sectionName);
            int length = childNames.Length;
            // One child is appended for every entry in childNames, including empty ones, so the
            // child count always equals childNames.Length. A child whose name is empty, or whose
            // looked-up value is empty, stays a bare XPERT_VAR with no attributes.
            for (int i = 0; i < length; i++) {
                // Include child configuration parameter.
                Element configChild = doc.CreateElement(TAG_XPERT_VAR);
                string childName = childNames[i];
                if (!string.IsNullOrEmpty(childName)) {
                    // get value of xpertvar at Structure->Project Info->Xpert Vars->SOLDEFEN->lookupSectionName->childName
                    string childValue = GetSectionValue(doc, lookupSectionName, childName);
                    if (!string.IsNullOrEmpty(childValue)) {
                        // section child xpert var values should always be integers
                        ConversionXvUtils.SetXpertVarAttributes(configChild, childName, XPVAR_TYPE_INTEGER, childValue);
                    }
                }
                returnXmlElement.AppendChild(configChild);
            }

            return returnXmlElement;
        }

        internal static Element CreateDim([NotNull] Document doc) {
            // Child order is DIM_VARS_SUM first, then SUBROOM.
            Element returnXmlElement = doc.CreateElement(TAG_DIM);
            returnXmlElement.AppendChild(CreateDimVarsSum(doc));
            returnXmlElement.AppendChild(CreateSubRoom(doc));
            return returnXmlElement;
        }

        [NotNull]
        internal static Element CreateDimVarsSum([NotNull] Document doc) {
            return doc.CreateElement(TAG_DIM_VARS_SUM);
        }
        
        [NotNull]
        internal static Element CreateSubRoom([NotNull] Document doc) {
            // The SUBROOM gets the fixed name "XV Room" and one DIM_VARS_BEFORE_MW child.
            Element returnXmlElement = doc.CreateElement(TAG_SUBROOM);
            returnXmlElement.SetAttributeValue(ATTR_NAME, ATTR_VAL_XV_ROOM);
            returnXmlElement.AppendChild(CreateDimVarsBeforeMW(doc));
            return returnXmlElement;
        }

        /// <summary>
        /// Creates a DIM_VARS_BEFORE_MW element
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        [NotNull]
        internal static Element CreateDimVarsBeforeMW([NotNull] Document doc) {
            // GetSectionValue returns "" rather than null when nothing is found, so HH is then
            // written as an empty string.
            string awhVal = ConversionXvUtils.GetSectionValue(doc, "IO", "AWH");
            Element returnXmlElement = doc.CreateElement(TAG_DIM_VARS_BEFORE_MW);
            if (awhVal != null) {
                returnXmlElement.SetAttributeValue(ATTR_HH, awhVal);
            }
            return returnXmlElement;
        }

        /// <summary>
        /// This method creates a ITEMS element and returns it.  This ITEMS element
        /// will contain ITEM elements in the report XML which are not created in
        /// Jalterel by XV.24 rules.
        /// </summary>
        /// <returns>ITEMS element </returns>
        internal static Element CreateRoomItems([NotNull] Document doc) {
            Element returnXmlElement = doc.CreateElement(TAG_ITEMS);
            return returnXmlElement;
        }

        #endregion

        /// <summary>
        /// Returns the value of SOLDEFEN, then section sectionName, then XpertVar childName. It
        /// returns "" when the path breaks; if the XpertVar exists but has no value attribute, the
        /// result is whatever GetAttributeValue returns.
        /// </summary>
        internal static string GetSectionValue([NotNull] Document doc, [NotNull] string sectionName, [NotNull] string childName) {
            var structureSOLDEFEN = GoToStructSOLDEFEN(doc);
            if (structureSOLDEFEN == null) return "";

            Element section = GetFirstXpertVarByName(structureSOLDEFEN, XPVAR_SECTION);
            while (section != null) {
                var val = section.GetAttributeValue(ATTR_VALUE);
                if (val == sectionName) break;
                section = GetNextXpertVarByName(section, XPVAR_SECTION);
            }
            if (section == null) return "";
            var configVar = GetFirstXpertVarByName(section, childName);
            if (configVar == null) return "";
            return configVar.GetAttributeValue(ATTR_VALUE);
        }

        /// <summary>
        /// This method gets the first value of the value attribute of an XpertVar element in the report XML
        /// with a matching name attribute value.
        /// </summary>
        /// <param name="doc">xml document</param>
        /// <param name="tag">name of element</param>
        /// <returns></returns>
        internal static string GetXpertVarValue([NotNull] Document doc, [NotNull] string tag) {
            // Only direct XpertVar children of SOLDEFEN are searched, so a name inside a section
            // is not found. Returns "" when nothing matches.
            var structureSOLDEFEN = GoToStructSOLDEFEN(doc);
            if (structureSOLDEFEN == null) return "";

            var xpertVar = GetFirstXpertVarByName(structureSOLDEFEN, tag);
            if (xpertVar != null) {
                return xpertVar.GetAttributeValue(ATTR_VALUE);
            }

            return "";
        }

        /// <summary>
        /// Sets the name, type, and value attribute of the element
        /// </summary>
        /// <param name="xpertVar">the XpertVar element to customize</param>
        /// <param name="name">the desired value for the name attribute of the element</param>
        /// <param name="type">the desired value for the type attribute of the element</param>
        /// <param name="value">the desired value for the value attribute of the element</param>
        internal static void SetXpertVarAttributes([NotNull] Element xpertVar, [NotNull] string name, [NotNull] string type, [NotNull] string value) {
            // Name and type are always written. An empty or null value leaves any existing value
            // attribute as it was rather than clearing it.
            xpertVar.SetAttributeValue(ATTR_NAME, name);
            xpertVar.SetAttributeValue(ATTR_TYPE, type);
            if (!string.IsNullOrEmpty(value)) {
                xpertVar.SetAttributeValue(ATTR_VALUE, value);
            }
        }
    }
}
