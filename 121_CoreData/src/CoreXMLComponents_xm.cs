/*
 * Models XML elements as typed records. Each class looks up its element and attribute tags once in
 * a static constructor and hands the element tag to its base constructor. Its properties read and
 * write attributes through the inherited ReadString, ReadDecimal, ReadBool and Write calls, so
 * values live in the element rather than in fields. ItemAttr holds one desc/val pair and can turn
 * itself into, and be rebuilt from, one string split by a fixed delimiter character. Three
 * container classes hold manufacturer, hierarchy and depreciation records, and each GetList walks
 * its children with GetFirst and GetNext into a new list.
 */
using System;

using Core.Sys;
using Jalterel.Core.Project;

namespace Core.Data
{
    /// <summary>  
    /// **********************************************************  
    /// Description - This class is for fidelity items.  
    /// **********************************************************  
    ///  
    /// Example XML:
    /// <ITEM_ATTR desc="ReplCostPerUnit" val="NO"/>  
    /// The purpose of the ItemAttr class is to contain fidelity
    /// attributes and their values in pairs.
    /// </summary>  
    public class ItemAttr : XactDocContained, IItemAttr
    {
        /// <summary>
        /// ToString places this separator between Desc and Val, and FromString splits on it. If it
        /// changes, strings written with the old character split into one part and read back as an
        /// empty pair.
        /// </summary>
        private static readonly char DELIM = Convert.ToChar(251);
        private static readonly XMLTag TAG_ID;
        private static readonly XMLTag ATTR_DESC;
        private static readonly XMLTag ATTR_VAL;

        /// <summary>
        /// The language runs this before any instance constructor, so TAG_ID is always set before a
        /// constructor passes it to the base. Every instance shares these tag objects.
        /// </summary>
        static ItemAttr()
        {
            TAG_ID = XMLTagStrings.GetTag("ITEM_ATTR");
            ATTR_DESC = XMLTagStrings.GetTag("desc");
            ATTR_VAL = XMLTagStrings.GetTag("val");
        }

        /// <summary>  
        /// Default Constructor.  
        /// </summary>  
        public ItemAttr() : base(TAG_ID)
        {
        }

        /// <summary>  
        /// Copy Constructor.  
        /// </summary>  
        /// <param name="peer"> Copyed from. </param>  
        public ItemAttr(ItemAttr peer) : base(peer)
        {
        }

        /// <summary>  
        /// Only constructor that allows naming of Attribute and setting
        /// Value.  
        /// </summary>  
        /// <param name="desc"> name of fidelity code (string). </param>  
        /// <param name="val"> value of fidelity code (string). </param>  
        public ItemAttr(string desc, string val) : base(TAG_ID)
        {
            // Desc is written before Val, and both go straight into the element's attributes; a
            // null argument is handed to Write unchanged.
            Desc = desc;
            Val = val;
        }

        /// <summary>  
        /// Constructor to read in string as XML formated ItemAttr:
        /// "Desc` Val".  
        /// </summary>  
        /// <param name="full"> string to read. </param>  
        public ItemAttr([NotNull]string full) : base(TAG_ID)
        {
            // Just parse the string
            FromString(full);
        }

        #region Class Properties

        /// <summary>  
        /// Gets tag of element.  
        /// </summary>  
        /// <value> tag of element. </value>  
        protected override XMLTag EleTag { get { return TAG_ID; } }

        /// <summary>  
        /// Fidelity code user description.  
        /// </summary>  
        public string Desc
        {
            // Stored as the desc attribute. The schema attribute on the getter marks it optional,
            // so a record may lack it, and the getter then returns whatever ReadString gives for a
            // missing attribute.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview=true)] get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        /// <summary>  
        /// Fidelity code value (NO for fidelity codes that don't
        /// apply).  
        /// </summary>  
        public string Val
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)] get { return ReadString(ATTR_VAL); }
            set { Write(ATTR_VAL, value); }
        }

        /// <summary>  
        /// Just need to know if the value does not equal "NO" OR "N/A",
        /// as this is a special designation in the system.  
        /// <example>
        /// <ITEM_ATTR desc="AutoMailAllowed" val="NO"/>
        /// </example> 
        /// </summary>  
        public bool HasVal
        {
            // Left out of the schema because it is computed from Val rather than stored.
            [SchemaMethod(ExcludeFromSchema=true)]
            get
            {
                // Only the exact, case-sensitive strings "NO" and "N/A" give false. "no", "YES" or
                // an empty string all give true, and Val is read once for each comparison.
                return (Val != "NO") && (Val != "N/A");
            }
        }

        #endregion

        /// <summary>
        /// Produces Desc, then the delimiter, then Val, with no trailing delimiter; this is the
        /// form FromString reads back. For example, desc "ReplCostPerUnit" and val "NO" become
        /// those two strings joined by DELIM. The pair reads back unchanged only while Desc
        /// contains no DELIM.
        /// </summary>
        public override string ToString()
        {
            return this.Desc + DELIM + this.Val;
        }

        /// <summary>
        /// Fills Desc and Val from a delimited string; the string-parsing constructor calls it.
        /// </summary>
        private void FromString([NotNull] string full)
        {
            // Splits on every delimiter, so three values joined by DELIM give three parts. Only
            // the first two are used and the rest is dropped.
            string[] split = full.Split(DELIM);

            // With no delimiter at all, including an empty input, there is a single part, and both
            // attributes are reset to empty strings instead of keeping a partial value.
            if (split.Length < 2)
            {
                Desc = string.Empty;
                Val = string.Empty;
                return;
            }
            // With two or more parts, the first becomes Desc and the second becomes Val, and
            // either may be empty. For example, DELIM followed by "NO" gives Desc "" and Val "NO".
            Desc = split[0];
            Val = split[1];
        }

        /// <summary>
        /// Desc is the record's key, so two attributes with the same description produce the same
        /// key.
        /// </summary>
        public override string GetKey()
        {
            return Desc;
        }
    }

    /// <summary>
    /// Container of MILManufacturerRec children under its own tag; GetList is its only member
    /// beyond the constructors.
    /// </summary>
    public class MILManufacturerRecs : XactDocContainer<MILManufacturerRec>
    {
        private static readonly XMLTag TAG_ID;

        static MILManufacturerRecs()
        {
            TAG_ID = XMLTagStrings.GetTag("MIL_MANUFACTURER_RECS");
        }

        public MILManufacturerRecs()
            : base(TAG_ID)
        {
        }

        public MILManufacturerRecs(MILManufacturerRecs peer)
            : base(peer)
        {
        }

        public MILManufacturerRecs(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        /// <summary>
        /// Returns a new list with one MILManufacturerRec per child, in the order GetFirst and
        /// GetNext visit them. An empty container gives an empty list, never null. The hierarchy
        /// and depreciation containers repeat this pattern.
        /// </summary>
        public System.Collections.Generic.List<MILManufacturerRec> GetList()
        {
            var list = new System.Collections.Generic.List<MILManufacturerRec>();

            MILManufacturerRec currentRec;

            // GetFirst reports whether a first child exists and hands it out through currentRec;
            // when it returns false, the loop is skipped entirely.
            var gotFirst = this.GetFirst(out currentRec);

            if (gotFirst)
            {
                /* execute this code at least one time. */
                do
                {
                    // Adds a new record built by the peer constructor, not currentRec itself.
                    // GetNext then moves currentRec on through the ref argument, and the loop ends
                    // when GetNext returns false.
                    list.Add(new MILManufacturerRec(currentRec));
                }
                while (this.GetNext(ref currentRec));
            }

            return list;
        }
    }

    /// <summary>
    /// One manufacturer entry, with a decimal ID and a name, both kept as attributes of the
    /// element.
    /// </summary>
    public class MILManufacturerRec : XactDocContained
    {
        private static readonly XMLTag TAG_ID;
        private static readonly XMLTag ATTR_ID;
        private static readonly XMLTag ATTR_NAME;

        static MILManufacturerRec()
        {
            TAG_ID = XMLTagStrings.GetTag("MIL_MANUFACTURER_REC");
            ATTR_ID = XMLTagStrings.GetTag("ID");
            ATTR_NAME = XMLTagStrings.GetTag("name");
        }

        public MILManufacturerRec() : base(TAG_ID)
        {
        }

        public MILManufacturerRec(MILManufacturerRec peer) : base(peer)
        {
        }

        #region properties

        public decimal ID
        {
            get { return ReadDecimal(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }
        #endregion
    }

    /// <summary>
    /// Container of MILHierarchyRec children, built the same way as the manufacturer container.
    /// </summary>
    public class MILHierarchyRecs : XactDocContainer<MILHierarchyRec>
    {
        private static readonly XMLTag TAG_ID;

        static MILHierarchyRecs()
        {
            TAG_ID = XMLTagStrings.GetTag("MIL_HIERARCHY_RECS");
        }

        public MILHierarchyRecs()
            : base(TAG_ID)
        {
        }

        public MILHierarchyRecs(MILHierarchyRecs peer)
            : base(peer)
        {
        }

        public MILHierarchyRecs(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        /// <summary>
        /// Same walk as the manufacturer GetList: nothing is added when GetFirst finds no child,
        /// otherwise one new MILHierarchyRec is added per visited child.
        /// </summary>
        public System.Collections.Generic.List<MILHierarchyRec> GetList()
        {
            var list = new System.Collections.Generic.List<MILHierarchyRec>();

            MILHierarchyRec currentRec;

            var gotFirst = this.GetFirst(out currentRec);

            if (gotFirst)
            {
                /* execute this code at least one time. */
                do
                {
                    list.Add(new MILHierarchyRec(currentRec));
                } while (this.GetNext(ref currentRec));
            }

            return list;
        }
    }

    /// <summary>
    /// One hierarchy entry. HierarchyID and ParentID are decimal attributes; Name, Type and Cat are
    /// string attributes.
    /// </summary>
    public class MILHierarchyRec : XactDocContained
    {
        private static readonly XMLTag TAG_ID;
        private static readonly XMLTag ATTR_HIERARCHY_ID;
        private static readonly XMLTag ATTR_PARENT_ID;
        private static readonly XMLTag ATTR_NAME;
        private static readonly XMLTag ATTR_TYPE;
        private static readonly XMLTag ATTR_CAT;

        static MILHierarchyRec()
        {
            TAG_ID = XMLTagStrings.GetTag("MIL_HIERARCHY_REC");
            ATTR_HIERARCHY_ID = XMLTagStrings.GetTag("hiearchyID");
            ATTR_PARENT_ID = XMLTagStrings.GetTag("parentID");
            ATTR_NAME = XMLTagStrings.GetTag("name");
            ATTR_TYPE = XMLTagStrings.GetTag("type");
            ATTR_CAT = XMLTagStrings.GetTag("cat");
        }

        public MILHierarchyRec() : base(TAG_ID)
        {
        }

        public MILHierarchyRec(MILHierarchyRec peer) : base(peer)
        {
        }

        #region properties

        public decimal HierarchyID
        {
            get { return ReadDecimal(ATTR_HIERARCHY_ID); }
            set { Write(ATTR_HIERARCHY_ID, value); }
        }

        public decimal ParentID
        {
            get { return ReadDecimal(ATTR_PARENT_ID); }
            set { Write(ATTR_PARENT_ID, value); }
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public string Type
        {
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        public string Cat
        {
            get { return ReadString(ATTR_CAT); }
            set { Write(ATTR_CAT, value); }
        }

        #endregion

    }

    /// <summary>
    /// Container of MILDepreciationRec children, built the same way as the other two containers.
    /// </summary>
    public class MILDepreciationRecs : XactDocContainer<MILDepreciationRec>
    {
        private static readonly XMLTag TAG_ID;

        static MILDepreciationRecs()
        {
            TAG_ID = XMLTagStrings.GetTag("MIL_DEPR_RECS");
        }

        public MILDepreciationRecs()
            : base(TAG_ID)
        {
        }

        public MILDepreciationRecs(MILDepreciationRecs peer)
            : base(peer)
        {
        }

        public MILDepreciationRecs(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        /// <summary>
        /// The loop body runs only when GetFirst returned true, then once per child until GetNext
        /// returns false. Each child is wrapped in a new MILDepreciationRec through the peer
        /// constructor.
        /// </summary>
        public System.Collections.Generic.List<MILDepreciationRec> GetList()
        {
            var list = new System.Collections.Generic.List<MILDepreciationRec>();

            MILDepreciationRec currentRec;

            var gotFirst = this.GetFirst(out currentRec);

            if (gotFirst)
            {
                /* execute this code at least one time. */
                do
                {
                    list.Add(new MILDepreciationRec(currentRec));
                } while (GetNext(ref currentRec));
            }

            return list;
        }
    }

    /// <summary>
    /// Marked serializable and declares ISerializable. Its eight attribute values can be rendered
    /// as one delimited string.
    /// </summary>
    [Serializable]
    public class MILDepreciationRec : XactDocContained, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Separator between fields in ToString. It is a different character from ItemAttr's DELIM,
        /// so the two string forms cannot be read with each other's separator.
        /// </summary>
        private static readonly char DELIM = Convert.ToChar(250);

        private static readonly XMLTag TAG_ID;
        private static readonly XMLTag ATTR_GROUP_ID;
        private static readonly XMLTag ATTR_DEPR_ID;
        private static readonly XMLTag ATTR_DEPR_FACTOR;
        private static readonly XMLTag ATTR_DEPR_CAP;
        private static readonly XMLTag ATTR_DESC;
        private static readonly XMLTag ATTR_CAT_CODE;
        private static readonly XMLTag ATTR_IS_ALL_OTHER;
        private static readonly XMLTag ATTR_LIFE_EXPECTANCY;

        static MILDepreciationRec()
        {
            TAG_ID = XMLTagStrings.GetTag("MIL_DEPR_REC");

            ATTR_GROUP_ID = XMLTagStrings.GetTag("groupID");
            ATTR_DEPR_ID = XMLTagStrings.GetTag("deprID");
            ATTR_DEPR_FACTOR = XMLTagStrings.GetTag("deprFactor");
            ATTR_DEPR_CAP = XMLTagStrings.GetTag("deprCap");
            ATTR_DESC = XMLTagStrings.GetTag("desc");
            ATTR_CAT_CODE = XMLTagStrings.GetTag("catCode");
            ATTR_IS_ALL_OTHER = XMLTagStrings.GetTag("isAllOther");
            ATTR_LIFE_EXPECTANCY = XMLTagStrings.GetTag("lifeExpectancy");
        }

        public MILDepreciationRec() : base(TAG_ID)
        {
        }

        public MILDepreciationRec(MILDepreciationRec peer) : base(peer)
        {
        }

        #region properties

        public decimal GroupID
        {
            get { return ReadDecimal(ATTR_GROUP_ID); }
            set { Write(ATTR_GROUP_ID, value); }
        }

        public decimal DeprID
        {
            get { return ReadDecimal(ATTR_DEPR_ID); }
            set { Write(ATTR_DEPR_ID, value); }
        }

        public decimal DeprFactor
        {
            get { return ReadDecimal(ATTR_DEPR_FACTOR); }
            set { Write(ATTR_DEPR_FACTOR, value); }
        }

        public decimal DeprCap
        {
            get { return ReadDecimal(ATTR_DEPR_CAP); }
            set { Write(ATTR_DEPR_CAP, value); }
        }

        public string Description
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        public string CatCode
        {
            get { return ReadString(ATTR_CAT_CODE); }
            set { Write(ATTR_CAT_CODE, value); }
        }

        public bool IsAllOther
        {
            // Stored as a boolean attribute through ReadBool and Write. In ToString it prints
            // through default bool formatting as "True" or "False".
            get { return ReadBool(ATTR_IS_ALL_OTHER); }
            set { Write(ATTR_IS_ALL_OTHER, value); }
        }

        public decimal LifeExpectancy
        {
            get { return ReadDecimal(ATTR_LIFE_EXPECTANCY); }
            set { Write(ATTR_LIFE_EXPECTANCY, value); }
        }
        #endregion

        /// <summary>
        /// Appends GroupID, DeprID, DeprFactor, DeprCap, Description, CatCode, IsAllOther and
        /// LifeExpectancy in that fixed order. Each value is followed by DELIM except the last, so
        /// eight values give seven separators. Splitting the result on DELIM gives back eight parts
        /// only while Description and CatCode contain no DELIM.
        /// </summary>
        public override string ToString()
        {
            var t = new System.Text.StringBuilder();
            // AppendFormat without a format provider uses the current culture, so a decimal such
            // as 0.5 prints as "0,5" under a culture whose decimal separator is a comma.
            t.AppendFormat("{0}{1}", GroupID, DELIM);
            t.AppendFormat("{0}{1}", DeprID, DELIM);
            t.AppendFormat("{0}{1}", DeprFactor, DELIM);
            t.AppendFormat("{0}{1}", DeprCap, DELIM);
            t.AppendFormat("{0}{1}", Description, DELIM);
            t.AppendFormat("{0}{1}", CatCode, DELIM);
            t.AppendFormat("{0}{1}", IsAllOther, DELIM);
            // The last field is appended without a trailing delimiter.
            t.AppendFormat("{0}", LifeExpectancy);

            return t.ToString();
        }
    }
}
