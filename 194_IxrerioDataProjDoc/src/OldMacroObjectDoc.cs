/*
 * Defines typed wrappers over XML elements, where each property reads or writes one attribute
 * through the XactDoc Read and Write helpers. OldMacroObjectDoc maps an OBJECT element's
 * attributes to typed properties. SketchItemConvertion turns an object type and attachment point
 * into a short code, and a set of activity IDs into a one-character symbol. MBPhaseDoc and
 * MBCatDoc describe phase and category elements. MBMastPhasesDoc keeps phase and category children
 * sorted, replaces duplicates, and relies on that order for early-exit lookups. MBPhaseListDoc
 * keeps phase IDs and categories in insertion order with no duplicates and searches them linearly.
 */
using System;
using Core.Sys;
using Core.Data;
using Ixrerio.Data.ProjPLShared;
using System.Collections.Generic;
using Ixrerio.Data.PLDoc;
using Core.Interface.ITables;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class OldMacroObjectDoc : XactDoc
    {
        /// <summary>
        /// These are the stored spellings of the type attribute; MacroType converts between them
        /// and the MacroObjectType values.
        /// </summary>
        internal const string TYPE_ITEM = "Item";
        internal const string TYPE_NOTE = "Note";
        internal const string TYPE_SKETCH_ITEM = "SketchItem";

        /// <summary>
        /// Each tag is resolved once through XMLTagStrings and shared by every instance; a property
        /// reads and writes only its own tag.
        /// </summary>
        internal static readonly XMLTag ATTR_ACTIVITY = XMLTagStrings.GetTag("activity");
        internal static readonly XMLTag ATTR_BOLD = XMLTagStrings.GetTag("bold");
        internal static readonly XMLTag ATTR_CALCULATION = XMLTagStrings.GetTag("calculation");
        internal static readonly XMLTag ATTR_CATEGORY = XMLTagStrings.GetTag("category");
        internal static readonly XMLTag ATTR_EXCLUDED = XMLTagStrings.GetTag("excluded");
        internal static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("note");
        internal static readonly XMLTag ATTR_PWI = XMLTagStrings.GetTag("pwi");
        internal static readonly XMLTag ATTR_SELECTOR = XMLTagStrings.GetTag("selector");
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        internal static readonly XMLTag ATTR_UNDERLINE = XMLTagStrings.GetTag("underline");
        internal static readonly XMLTag ATTR_SKETCH_OBJ_TYPE = XMLTagStrings.GetTag("objtype");
        internal static readonly XMLTag ATTR_ATT_POINT = XMLTagStrings.GetTag("attpoint");
        internal static readonly XMLTag ATTR_ACT_ATTRIBUTES = XMLTagStrings.GetTag("actAttributes");
        internal static readonly XMLTag ATTR_SKETCH_CLASS = XMLTagStrings.GetTag("sketchClass");
        internal static readonly XMLTag ATTR_SKETCH_GROUP = XMLTagStrings.GetTag("sketchGroup");

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("OBJECT");

        /// <summary>
        /// ATTR_ATTACHED and ATTR_INTERNAL_NOTE are private, so only this class's Attached and
        /// InternalNote properties use them.
        /// </summary>
        private static readonly XMLTag ATTR_ATTACHED = XMLTagStrings.GetTag("attached");
        private static readonly XMLTag ATTR_INTERNAL_NOTE = XMLTagStrings.GetTag("internalNote");
        internal static readonly XMLTag ATTR_IS_MIL_ITEM = XMLTagStrings.GetTag("isMILItem");
        internal static readonly XMLTag ATTR_MIL_GROUP_ID = XMLTagStrings.GetTag("milGroupID");
        internal static readonly XMLTag ATTR_MIL_DEPT_ID = XMLTagStrings.GetTag("milDeptID");
        internal static readonly XMLTag ATTR_MIL_ITEM_ID = XMLTagStrings.GetTag("milItemID");
        internal static readonly XMLTag ATTR_TAG_COLLECTION = XMLTagStrings.GetTag("tagCol");
        internal static readonly XMLTag ATTR_TAGS_EDITED = XMLTagStrings.GetTag("tagsEdited");

        /// <summary>
        /// A parentless element tagged OBJECT; the overload below attaches the new element to the
        /// given parent.
        /// </summary>
        public OldMacroObjectDoc() : base(TAG_NAME)
        {
        }

        public OldMacroObjectDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Reports OBJECT as the element tag that the base class works with for this document.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string Act
        {
            get
            {
                return (ReadString(ATTR_ACTIVITY));
            }
            set
            {
                Write(ATTR_ACTIVITY, value);
            }
        }

        public bool Bold
        {
            get
            {
                return (ReadBool(ATTR_BOLD));
            }
            set
            {
                Write(ATTR_BOLD, value);
            }
        }

        public string Calc
        {
            get
            {
                return (ReadString(ATTR_CALCULATION));
            }
            set
            {
                Write(ATTR_CALCULATION, value);
            }
        }

        public string Cat
        {
            get
            {
                return (ReadString(ATTR_CATEGORY));
            }
            set
            {
                Write(ATTR_CATEGORY, value);
            }
        }

        public bool Excluded
        {
            get
            {
                return (ReadBool(ATTR_EXCLUDED));
            }
            set
            {
                Write(ATTR_EXCLUDED, value);
            }
        }

        /// <summary>
        /// The getter defaults to Note: an empty, missing or unrecognised type string all read back
        /// as Note, and only the exact Item or SketchItem strings map to those values.
        /// </summary>
        public MacroObjectType MacroType
        {
            get
            {
                string s = ReadString(ATTR_TYPE);

                switch (s)
                {
                    case TYPE_ITEM:
                        return (MacroObjectType.Item);

                    case TYPE_SKETCH_ITEM:
                        return (MacroObjectType.SketchItem);

                    default:
                        return (MacroObjectType.Note);
                }
            }
            set
            {
                // Only the three handled enum values write the attribute; any other value leaves
                // the stored type unchanged.
                switch (value)
                {
                    case MacroObjectType.Item:
                        Write(ATTR_TYPE, TYPE_ITEM);
                        break;

                    case MacroObjectType.Note:
                        Write(ATTR_TYPE, TYPE_NOTE);
                        break;

                    case MacroObjectType.SketchItem:
                        Write(ATTR_TYPE, TYPE_SKETCH_ITEM);
                        break;
                }
            }
        }

        public string Note
        {
            get
            {
                // Unlike the other string attributes, the note goes through the editor-text
                // helpers instead of plain ReadString and Write.
                return (ReadEditorText(ATTR_NOTE));
            }
            set
            {
                WriteEditorText(ATTR_NOTE, value);
            }
        }

        public bool PWI
        {
            get
            {
                return (ReadBool(ATTR_PWI));
            }
            set
            {
                Write(ATTR_PWI, value);
            }
        }

        public string Sel
        {
            get
            {
                return (ReadString(ATTR_SELECTOR));
            }
            set
            {
                Write(ATTR_SELECTOR, value);
            }
        }

        public bool Underline
        {
            get
            {
                return (ReadBool(ATTR_UNDERLINE));
            }
            set
            {
                Write(ATTR_UNDERLINE, value);
            }
        }

        public bool IsMILItem
        {
            get
            {
                return (ReadBool(ATTR_IS_MIL_ITEM));
            }
            set
            {
                Write(ATTR_IS_MIL_ITEM, value);
            }
        }

        /// <summary>
        /// The MIL identifiers are held as decimals through ReadDecimal and Write, while the sketch
        /// class and group further down use ints.
        /// </summary>
        public decimal MILGroupID
        {
            get
            {
                return (ReadDecimal(ATTR_MIL_GROUP_ID));
            }
            set
            {
                Write(ATTR_MIL_GROUP_ID, value);
            }
        }

        public decimal MILDeptID
        {
            get
            {
                return (ReadDecimal(ATTR_MIL_DEPT_ID));
            }
            set
            {
                Write(ATTR_MIL_DEPT_ID, value);
            }
        }

        public decimal MILItemID
        {
            get
            {
                return (ReadDecimal(ATTR_MIL_ITEM_ID));
            }
            set
            {
                Write(ATTR_MIL_ITEM_ID, value);
            }
        }

        public bool Attached
        {
            get { return (ReadBool(ATTR_ATTACHED)); }
            set { Write(ATTR_ATTACHED, value); }
        }

        public bool InternalNote
        {
            get { return (ReadBool(ATTR_INTERNAL_NOTE)); }
            set { Write(ATTR_INTERNAL_NOTE, value); }
        }

        public string ObjType
        {
            get { return (ReadString(ATTR_SKETCH_OBJ_TYPE)); }
            set { Write(ATTR_SKETCH_OBJ_TYPE, value); }
        }
        public string AttPoint
        {
            get { return (ReadString(ATTR_ATT_POINT)); }
            set { Write(ATTR_ATT_POINT, value); }
        }
        public string ActAttributes
        {
            get { return (ReadString(ATTR_ACT_ATTRIBUTES)); }
            set { Write(ATTR_ACT_ATTRIBUTES, value); }
        }

        public int SketchClass
        {
            get { return (ReadInt(ATTR_SKETCH_CLASS)); }
            set { Write(ATTR_SKETCH_CLASS, value); }
        }

        public int SketchGroup
        {
            get { return (ReadInt(ATTR_SKETCH_GROUP)); }
            set { Write(ATTR_SKETCH_GROUP, value); }
        }

        /// <summary>
        /// Each read builds a new TagCollection from the stored string. Changing the returned
        /// collection does not change the element until it is assigned back through the setter.
        /// </summary>
        public TagCollection Tags
        {
            get
            {
                string tagList = ReadString(ATTR_TAG_COLLECTION);
                TagCollection tags = new TagCollection(tagList);
                return tags;
            }
            // The setter stores the collection's ToString() form, which the getter later parses
            // back through the TagCollection string constructor.
            set { Write(ATTR_TAG_COLLECTION, value.ToString()); }
        }

        public bool TagsEdited
        {
            get { return (ReadBool(ATTR_TAGS_EDITED)); }
            set { Write(ATTR_TAGS_EDITED, value); }
        }

        /// <summary>
        /// Returns OBJECT here; a subclass may override it to report another tag.
        /// </summary>
        protected virtual XMLTag GetTypeName() { return TAG_NAME; }
    }
/// <summary>
/// A static, read-only helper. The dictionary is built once when the type is first used, and the
/// two methods only read it or their arguments.
/// </summary>
internal static class SketchItemConvertion
{
    /// <summary>
    /// Keys are an object type name with the attachment point appended, such as "Room" plus
    /// "floor"; several keys share the same code.
    /// </summary>
    static readonly Dictionary<string, string> _lookup = InitLookup();
    /// <summary>
    /// This works as a way to encode objecttypes IN(OUT) code.
    /// The keys represent the strings(hackishly) and the values represent the codes.
    /// This shouldnt be changed in any way w/out finding what methods and files are dependent on them.
    /// Previously these were represented as monetary codes, so as to facilitate third party items.
    /// They are now unused, but left in place for future reference. Note that they start with OBJECTTYPE = 1
    /// </summary>
    private static Dictionary<string, string> InitLookup()
    {
        var data = new Dictionary<string, string>();

        // Some keys are a bare type name such as "Wall", "Stairs" or "Deck", which GetCalc matches
        // when the attachment point is empty.
        data["Levellevel"] = "F";

        //InterviewSketch: Room
        data["Roomfloor"] = "F"; // OBJECTTYPE = 2
        data["Roomceiling"] = "C"; // OBJECTTYPE = 3
        data["RoomwallsCeiling"] = "WC"; // OBJECTTYPE = 4
        data["RoomfloorWallsCeiling"] = "F+WC"; // OBJECTTYPE = 5
        data["Roomwalls"] = "W"; // OBJECTTYPE = 6
        data["RoomfloorPerimeter"] = "PF"; // OBJECTTYPE = 7
        data["RoomceilingPerimeter"] = "PC"; // OBJECTTYPE = 8
        data["RoomfloorInsulation"] = "F"; // OBJECTTYPE = 9
        data["RoomceilingInsulation"] = "C"; // OBJECTTYPE = 10
        //InterviewSketch: Wall
        data["Wall"] = "W"; // OBJECTTYPE = 11
        data["Wallinsulation"] = "V"; // OBJECTTYPE = 12      
        data["WallSurface"] = "SF"; // OBJECTTYPE = 13
        data["WallSurfaceperimFloor"] = "PF"; // OBJECTTYPE = 14
        data["WallSurfaceperimCeiling"] = "PC"; // OBJECTTYPE = 15
        data["WallOpening"] = "EA"; // OBJECTTYPE = 16
        data["WallOpeningperim"] = "P"; // OBJECTTYPE = 17
        data["WallOpeningbase"] = "LF"; // OBJECTTYPE = 18
        data["WallOpeninghandle"] = "EA"; // OBJECTTYPE = 19
        //InterviewSketch: Stairs
        data["Stairs"] = "F"; // OBJECTTYPE = 20
        data["StairsstairSurface"] = "F"; // OBJECTTYPE = 21
        data["Stairstreads"] = "TC"; // OBJECTTYPE = 22
        data["Stairsrisers"] = "RC"; // OBJECTTYPE = 23
        data["Stairsceiling"] = "C"; // OBJECTTYPE = 24
        data["StairswallsCeiling"] = "WC"; // OBJECTTYPE = 25
        data["Stairswalls"] = "W"; // OBJECTTYPE = 26     
        data["StairsfloorPerimeter"] = "PF"; // OBJECTTYPE = 27
        data["StairsceilingPerimeter"] = "PC"; // OBJECTTYPE = 28
        //InterviewSketch: Roof
        data["Roof"] = "SF"; // OBJECTTYPE = 29
        data["Roofsquares"] = "SQ"; // OBJECTTYPE = 30
        //InterviewSketch: ConceptSketch
        data["Point"] = "EA"; // OBJECTTYPE = 32
        data["Area"] = "SF"; // OBJECTTYPE = 33
        data["Areasquares"] = "SQ"; // OBJECTTYPE = 34
        data["RefLine"] = "LF"; // OBJECTTYPE = 35
        data["RoofWall"] = "SF"; // OBJECTTYPE = 43
        // Deck
        data["Deck"] = "F"; // OBJECTTYPE = 47

        return data;
    }
    /// <summary>
    /// GetCalc for the given ObjectType and AttPt
    /// </summary>
    static internal string GetCalc(string objectType, string attPt)
    {
        string code;

        // The key is a plain concatenation. For example, ("Wall", "Opening") forms "WallOpening"
        // and yields "EA", and ("Room", "floor") yields "F". An unknown pair returns an empty
        // string instead of throwing. A null attPt concatenates as empty, so ("Wall", null) looks
        // up "Wall".
        if (!_lookup.TryGetValue(objectType + attPt, out code))
        {
            code = string.Empty;
        }
        return code;
    }
    /// <summary>
    /// GetAct.  If Both actIDs are true return "&", if only one is true return that, else return empty string.
    /// </summary>
    static internal string GetAct(string actIDs)
    {
        // Only whether the characters '1' and '2' appear anywhere in actIDs matters; order,
        // separators and counts are ignored.
        string act = string.Empty;
        bool op1 = actIDs.Contains("1");
        bool op2 = actIDs.Contains("2");

        // Traces: "1,2" gives "&", "1" gives "-", "2" gives "+", and "" or "3" gives an empty
        // string.
        if (op1 && op2)
            act = "&";
        else if (op1 || op2)
            act = op1 ? "-" : "+";

        return act;
    }
}

    /// <summary>
    /// A phase element with an integer ID, a description and a cost code ID and description, all
    /// stored as attributes.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class MBPhaseDoc : XactDoc
    {
        internal static readonly XMLTag ATTR_COSTCODE_DESC = XMLTagStrings.GetTag("mbCostCodeDesc");
        internal static readonly XMLTag ATTR_DESCRIP = XMLTagStrings.GetTag("mbPhaseDesc");
        internal static readonly XMLTag ATTR_COSTCODE_ID = XMLTagStrings.GetTag("mbCostCodeId");
        internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("mbPhaseId");
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("mbPhase");

        public MBPhaseDoc() : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Lets a subclass such as MBCatDoc reuse these properties under its own element tag.
        /// </summary>
        public MBPhaseDoc(XMLTag tag) : base(tag)
        {
        }

        public MBPhaseDoc(MBPhaseDoc peer) : base(peer)
        {
        }

        public MBPhaseDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        public MBPhaseDoc(XactDoc parent, XMLTag tag) : base(parent, tag)
        {
        }

        /// <summary>
        /// Writes the ID attribute directly; the two-argument overload below does the same through
        /// the ID property and also sets the cost code.
        /// </summary>
        public MBPhaseDoc(int id) : base(TAG_NAME)
        {
            Write(ATTR_ID, id);
        }


        public MBPhaseDoc(int id, string mbCostCodeID) : base(TAG_NAME)
        {
            ID = id;
            MBCostCodeID = mbCostCodeID;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string Description
        {
            get
            {
                return (ReadString(ATTR_DESCRIP));
            }
            set
            {
                Write(ATTR_DESCRIP, value);
            }
        }

        public int ID
        {
            get
            {
                return (ReadInt(ATTR_ID));
            }
            set
            {
                Write(ATTR_ID, value);
            }
        }

        public string MBCostCodeID
        {
            get
            {
                return (ReadString(ATTR_COSTCODE_ID));
            }
            set
            {
                Write(ATTR_COSTCODE_ID, value);
            }
        }

        public string MBCostCodeDesc
        {
            get
            {
                return (ReadString(ATTR_COSTCODE_DESC));
            }
            set
            {
                Write(ATTR_COSTCODE_DESC, value);
            }
        }

        /// <summary>
        /// Returns the raw ID attribute text, without the int conversion that the ID property does.
        /// </summary>
        public string GetIDAsString()
        {
            return (ReadString(ATTR_ID));
        }
    }

    /// <summary>
    /// A category element that inherits all phase attributes but uses the mbCat tag and adds a
    /// string category key, so it is kept apart from phase elements.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class MBCatDoc : MBPhaseDoc
    {
        internal static readonly XMLTag ATTR_CAT_ID = XMLTagStrings.GetTag("mbCatId");
        internal static readonly XMLTag TAG_NAME_CAT = XMLTagStrings.GetTag("mbCat");

        /// <summary>
        /// Every constructor passes TAG_NAME_CAT, and EleTag is overridden to match, so a category
        /// never carries the mbPhase tag.
        /// </summary>
        public MBCatDoc() : base(TAG_NAME_CAT)
        {
        }

        public MBCatDoc(MBCatDoc peer) : base(peer)
        {
        }

        public MBCatDoc(XactDoc parent) : base(parent, TAG_NAME_CAT)
        {
        }

        public MBCatDoc(string cat) : base(TAG_NAME_CAT)
        {
            Cat = cat;
        }


        public MBCatDoc(string cat, string mbCostCodeID) : base(TAG_NAME_CAT)
        {
            Cat = cat;
            MBCostCodeID = mbCostCodeID;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME_CAT; }
        }

        public string Cat
        {
            get
            {
                return (ReadString(ATTR_CAT_ID));
            }
            set
            {
                Write(ATTR_CAT_ID, value);
            }
        }

        /// <summary>
        /// Joins the category and description with " - ", so Cat "ABC" and Description "Demo" give
        /// "ABC - Demo". An empty Description leaves a trailing " - ".
        /// </summary>
        public string CatAndDescription
        {
            get
            {
                return (Cat + " - " + Description);
            }
        }
    }

    /// <summary>
    /// Holds the basic and fees cost codes as attributes, plus phase children kept in ascending ID
    /// order and category children kept in ascending Cat order.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class MBMastPhasesDoc : XactDoc
    {
        internal static readonly XMLTag ATTR_BSC_COSTCODE_ID = XMLTagStrings.GetTag("mbBscCostCodeID");
        internal static readonly XMLTag ATTR_FEES_COSTCODE_ID = XMLTagStrings.GetTag("mbFeesCostCodeID");
        internal static readonly XMLTag ATTR_BSC_COSTCODE_DESC = XMLTagStrings.GetTag("mbBscCostCodeDesc");
        internal static readonly XMLTag ATTR_FEES_COSTCODE_DESC = XMLTagStrings.GetTag("mbFeesCostCodeDesc");
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("mbMastPhases");

        public MBMastPhasesDoc() : base(TAG_NAME)
        {
        }

        public MBMastPhasesDoc(MBMastPhasesDoc peer) : base(peer)
        {
        }

        public MBMastPhasesDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string BscMBCostCode
        {
            get
            {
                return (ReadString(ATTR_BSC_COSTCODE_ID));
            }
            set
            {
                Write(ATTR_BSC_COSTCODE_ID, value);
            }
        }

        public string BscMBCostCodeDesc
        {
            get
            {
                return (ReadString(ATTR_BSC_COSTCODE_DESC));
            }
            set
            {
                Write(ATTR_BSC_COSTCODE_DESC, value);
            }
        }

        public string FeesMBCostCode
        {
            get
            {
                return (ReadString(ATTR_FEES_COSTCODE_ID));
            }
            set
            {
                Write(ATTR_FEES_COSTCODE_ID, value);
            }
        }

        public string FeesMBCostCodeDesc
        {
            get
            {
                return (ReadString(ATTR_FEES_COSTCODE_DESC));
            }
            set
            {
                Write(ATTR_FEES_COSTCODE_DESC, value);
            }
        }

        // Phases
        public void Add(MBPhaseDoc mbPhaseDoc)
        {
            // A scratch MBPhaseDoc is used as the cursor for walking the existing phase children.
            MBPhaseDoc doc = new MBPhaseDoc();
            int newPhaseId = mbPhaseDoc.ID;

            // If the phase already exists, replace it.  Otherwise, add according
            // to sort order.
            if (GetFirstChildCheckTag(doc))
            {
                // With existing IDs 1, 3 and 5, adding 4 stops at 5 and inserts before it. Adding
                // 3 stops at the existing 3 and replaces it. Adding 7 runs past the end and
                // appends.
                do
                {
                    int currDocId = doc.ID;

                    if (currDocId == newPhaseId)
                    {
                        // The new phase is inserted before the old one is removed, so it takes the
                        // old one's position and the sort order holds.
                        AddChildBefore(doc, mbPhaseDoc);
                        RemoveChild(doc);
                        return;
                    }
                    else if (currDocId > newPhaseId)
                    {
                        AddChildBefore(doc, mbPhaseDoc);
                        return;
                    }
                } while (GetNextChildCheckTag(doc, doc));
            }
            // Reached when there are no phase children or every existing ID is smaller, so
            // appending keeps ascending order.
            AppendChild(mbPhaseDoc);
        }

        /// <summary>
        /// Leaves doc on the matching child and returns true. The search stops early at the first
        /// larger ID, which depends on the ascending order kept by Add. On a miss, doc is reset
        /// before false is returned.
        /// </summary>
        public bool Get(int phaseId, MBPhaseDoc doc)
        {
            if (GetFirst(doc))
            {
                do
                {
                    int docId = doc.ID;

                    if (docId == phaseId)
                        return true;
                    else if (docId > phaseId)
                    {
                        // Resetting clears the cursor so the caller cannot mistake the last
                        // visited child for a match.
                        doc.ResetDoc();
                        return false;
                    }
                } while (GetNext(doc, doc));

                doc.ResetDoc();
            }
            return false;
        }

        /// <summary>
        /// Counts only mbPhase children, so categories under the same element are not included.
        /// </summary>
        public int GetPhaseCount()
        {
            return (GetChildCountCheckTag(MBPhaseDoc.TAG_NAME));
        }

        public bool GetFirst(MBPhaseDoc doc)
        {
            return (GetFirstChildCheckTag(doc));
        }

        public bool GetNext(MBPhaseDoc doc, MBPhaseDoc nextDoc)
        {
            return (GetNextChildCheckTag(doc, nextDoc));
        }

        public bool GetPrev(MBPhaseDoc doc, MBPhaseDoc prevDoc)
        {
            return (GetPrevChildCheckTag(doc, prevDoc));
        }

        public void Remove(MBPhaseDoc doc)
        {
            RemoveChild(doc);
        }
        // Cats
        public void Add(MBCatDoc mbCatDoc)
        {
            // Works like the phase Add but orders by string CompareTo on Cat; an equal Cat
            // replaces the existing child in place.
            MBCatDoc doc = new MBCatDoc();
            string newCat = mbCatDoc.Cat;

            // If the category already exists, replace it.  Otherwise,
            // add in sort order.
            if (GetFirstChildCheckTag(doc))
            {
                do
                {
                    string currDocCat = doc.Cat;

                    if (currDocCat == newCat)
                    {
                        AddChildBefore(doc, mbCatDoc);
                        RemoveChild(doc);
                        return;
                    }
                    else if (currDocCat.CompareTo(newCat) > 0)
                    {
                        // The first child whose Cat sorts after the new one gets the new category
                        // inserted before it. For example, adding "B" to "A" and "C" places it
                        // between them.
                        AddChildBefore(doc, mbCatDoc);
                        return;
                    }
                } while (GetNextChildCheckTag(doc, doc));
            }
            AppendChild(mbCatDoc);
        }

        /// <summary>
        /// Has the same early exit and reset as the phase Get, compared by Cat with string
        /// ordering, and likewise depends on the order kept by Add.
        /// </summary>
        public bool Get(string cat, MBCatDoc doc)
        {
            if (GetFirst(doc))
            {
                do
                {
                    string docCat = doc.Cat;

                    if (docCat == cat)
                    {
                        return true;
                    }
                    else if (docCat.CompareTo(cat) > 0)
                    {
                        doc.ResetDoc();
                        return false;
                    }
                } while (GetNext(doc, doc));

                doc.ResetDoc();
            }
            return false;
        }

        public int GetCatCount()
        {
            return (GetChildCountCheckTag(MBCatDoc.TAG_NAME_CAT));
        }

        public bool GetFirst(MBCatDoc doc)
        {
            return (GetFirstChildCheckTag(doc));
        }

        public bool GetNext(MBCatDoc doc, MBCatDoc nextDoc)
        {
            return (GetNextChildCheckTag(doc, nextDoc));
        }

        /// <summary>
        /// Returns true and positions doc on the nth category child; n is passed unchanged to
        /// GetNthChildCheckTag.
        /// </summary>
        public bool GetNthChild(int n, MBCatDoc doc)
        {
            return (GetNthChildCheckTag(n, doc));
        }

        public bool GetPrev(MBCatDoc doc, MBCatDoc prevDoc)
        {
            return (GetPrevChildCheckTag(doc, prevDoc));
        }

        public void Remove(MBCatDoc doc)
        {
            RemoveChild(doc);
        }
    }

    /// <summary>
    /// A phase list with a description, an object ID, and unsorted, duplicate-free phase ID and
    /// category children.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class MBPhaseListDoc : XactDoc
    {
        /// <summary>
        /// Uses the same "mbPhaseDesc" attribute name as MBPhaseDoc.ATTR_DESCRIP, but on the list
        /// element.
        /// </summary>
        internal static readonly XMLTag ATTR_PHASELIST_MBDESC = XMLTagStrings.GetTag("mbPhaseDesc");
        internal static readonly XMLTag ATTR_PHASELIST_OBJECTID = XMLTagStrings.GetTag("mbObjectID");
        internal const string PHASE_OBJECTID_UNKNOWN = ("unknownObjectId");
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("mbPhaseList");

        public MBPhaseListDoc() : base(TAG_NAME)
        {
        }

        public MBPhaseListDoc(MBPhaseListDoc peer) : base(peer)
        {
        }

        public MBPhaseListDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        public string MBDesc
        {
            get
            {
                return (ReadString(ATTR_PHASELIST_MBDESC));
            }
            set
            {
                Write(ATTR_PHASELIST_MBDESC, value);
            }
        }

        /// <summary>
        /// An empty stored or assigned object ID becomes PHASE_OBJECTID_UNKNOWN, so the getter
        /// never returns an empty string. Assigning an empty string and reading it back gives that
        /// constant.
        /// </summary>
        public string MBObjectID
        {
            get
            {
                string objId = ReadString(ATTR_PHASELIST_OBJECTID);

                if (objId.Length == 0)
                {
                    objId = PHASE_OBJECTID_UNKNOWN;
                }
                return (objId);
            }
            set
            {
                if (value.Length == 0)
                {
                    value = PHASE_OBJECTID_UNKNOWN;
                }
                Write(ATTR_PHASELIST_OBJECTID, value);
            }
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        // Phase Item IDs
        public void AddPhaseID(int id)
        {
            // The child is built before the duplicate check. If the ID is already present nothing
            // is added, and new IDs are appended in call order, not sorted.
            MBPhaseDoc phaseDoc = new MBPhaseDoc(id);

            if (!ContainsID(id))
            {
                AppendChild(phaseDoc);
            }
        }

        /// <summary>
        /// A full linear scan with no early exit, because this list keeps no sort order.
        /// </summary>
        public bool ContainsID(int id)
        {
            MBPhaseDoc phaseDoc = new MBPhaseDoc();
            bool found = GetFirstChildCheckTag(phaseDoc);

            while (found)
            {
                if (phaseDoc.ID == id)
                {
                    return (true);
                }
                found = GetNextChildCheckTag(phaseDoc, phaseDoc);
            }

            return (false);
        }

        public bool GetFirst(MBPhaseDoc phaseDoc)
        {
            return (GetFirstChildCheckTag(phaseDoc));
        }

        public bool GetNext(MBPhaseDoc prevDoc, MBPhaseDoc nextDoc)
        {
            return (GetNextChildCheckTag(prevDoc, nextDoc));
        }

        /// <summary>
        /// On success phaseDoc is left on the first child with the given ID, which is what lets
        /// RemovePhaseID remove it. On failure the cursor is left wherever the walk ended.
        /// </summary>
        public bool FindPhaseIDDoc(MBPhaseDoc phaseDoc, int id)
        {
            for (bool found = GetFirstChildCheckTag(phaseDoc); found; found = GetNextChildCheckTag(phaseDoc, phaseDoc))
            {
                if (phaseDoc.ID == id)
                {
                    return (true);
                }
            }

            return (false);
        }

        /// <summary>
        /// Removes only the first matching child, though AddPhaseID never adds a second one.
        /// </summary>
        public void RemovePhaseID(int id)
        {
            MBPhaseDoc phaseDoc = new MBPhaseDoc();

            if (FindPhaseIDDoc(phaseDoc, id))
            {
                RemoveChild(phaseDoc);
            }
        }

        public void RemoveAllPhaseIDs()
        {
            // Clears phase ID children only; category children and the list's attributes remain.
            RemoveChildrenCheckTag(MBPhaseDoc.TAG_NAME);
        }

        // Cats
        public void AddCat(string cat)
        {
            // Same pattern as AddPhaseID: a category is appended only if no child with an equal
            // Cat already exists.
            MBCatDoc catDoc = new MBCatDoc(cat);

            if (!ContainsCat(cat))
            {
                AppendChild(catDoc);
            }
        }

        public bool ContainsCat(string cat)
        {
            MBCatDoc catDoc = new MBCatDoc();
            bool found = GetFirstChildCheckTag(catDoc);

            while (found)
            {
                if (catDoc.Cat == cat)
                {
                    return (true);
                }
                found = GetNextChildCheckTag(catDoc, catDoc);
            }

            return (false);
        }

        public bool GetFirst(MBCatDoc catDoc)
        {
            return (GetFirstChildCheckTag(catDoc));
        }

        public bool GetNext(MBCatDoc prevDoc, MBCatDoc nextDoc)
        {
            return (GetNextChildCheckTag(prevDoc, nextDoc));
        }

        /// <summary>
        /// Compares Cat with ==, which is ordinal string equality, so "abc" and "ABC" are different
        /// categories.
        /// </summary>
        public bool FindCatDoc(MBCatDoc catDoc, string cat)
        {
            for (bool found = GetFirstChildCheckTag(catDoc); found; found = GetNextChildCheckTag(catDoc, catDoc))
            {
                if (catDoc.Cat == cat)
                {
                    return (true);
                }
            }

            return (false);
        }

        /// <summary>
        /// Positions catDoc through FindCatDoc, then removes that one child; nothing happens when
        /// no child matches.
        /// </summary>
        public void RemoveCat(string cat)
        {
            MBCatDoc catDoc = new MBCatDoc();

            if (FindCatDoc(catDoc, cat))
            {
                RemoveChild(catDoc);
            }
        }

        public void RemoveAllCats()
        {
            // Clears category children only; phase ID children remain.
            RemoveChildrenCheckTag(MBCatDoc.TAG_NAME_CAT);
        }
    }
}
