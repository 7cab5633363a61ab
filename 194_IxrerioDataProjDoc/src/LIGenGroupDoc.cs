using System;
using Ixrerio.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// For Generic.
    /// </summary>
    [SchemaElement(RecursiveDefinition = true)]
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LIGenGroupDoc : LIGroupDoc
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the class. This is the parameterless constructor
        /// for the class.
        /// </summary>
        public LIGenGroupDoc()
        {
        }

        /// <summary>
        /// Creates copy of an existing instance of the class. This is the copy constructor
        /// for the class.
        /// </summary>
        /// <param name="peer">Instance to copy.</param>
        public LIGenGroupDoc(LIGenGroupDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Builds the group under an existing document node rather than as a standalone element.
        /// </summary>
        public LIGenGroupDoc(XactDoc parent) : base(parent)
        {
        }

        /// <summary>
        /// Reset all private variables.
        /// </summary>
        override protected void DestroySubElements()
        {
            // Both cached children are dropped so the next getter or Append call recreates them;
            // base cleanup runs last.
            _genRoomInfo = null;
            _groupsDoc = null;
            base.DestroySubElements();
        }

        #endregion Constructors.

        #region Process

        #region Properties

        #region Added sub-elements

        /// <summary>
        /// Lazily created on first read, so RoomInfo is never null to callers.
        /// </summary>
        public LIGenRoomInfoDoc RoomInfo
        {
            [SchemaMethod(SchemaType = (SchemaType)1, Recurrance = (Recurrance)1, RequiresReview = true)]
            get
            {
                if (_genRoomInfo == null)
                {
                    _genRoomInfo = new LIGenRoomInfoDoc(this);
                }
                return _genRoomInfo;
            }
            set { RoomInfo.Assign(value); }
        }

        /// <summary>
        /// Groups nest recursively, as the RecursiveDefinition attribute declares: each group may
        /// hold a GROUPS container of further groups. The property has no setter; children are
        /// added through Append.
        /// </summary>
        public LIGenGroupsDoc LiGenGroupsDoc
        {
            [SchemaMethod(SchemaType = (SchemaType)1, Recurrance = (Recurrance)1, RequiresReview = true)]
            get
            {
                if (_groupsDoc == null)
                {
                    _groupsDoc = new LIGenGroupsDoc(this);
                }
                return _groupsDoc;
            }
        }

        #endregion Added sub-elements.

        #region Added Attribute property

        /// <summary>
        /// Total tax for this group, including tax on addons.
        /// </summary>
        public Double Tax
        {
            // Tax, Addons, DeprTotal, AcvTotal and RcvTotal are stored totals written by callers;
            // this class performs no monetary calculation, as its ClassCertified attribute states.
            [SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = (TypeOfData)8, Documentation = "ADDED:9-5-12 rev#109211, Added line and group information to Generic Rough Draft XML.  Total tax for this group, including tax on addons.", Use = (SchemaUsage)2)]
            get { return ReadDouble(ATTR_TAX); }
            set { Write(ATTR_TAX, value); }
        }

        /// <summary>
        /// Total addons for this group, including addons on tax.
        /// </summary>
        public Double Addons
        {
            [SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = (TypeOfData)8, Documentation = "ADDED:9-5-12 rev#109211, Added line and group information to Generic Rough Draft XML.  Total addons for this group, including addons on tax.", Use = (SchemaUsage)2)]
            get { return ReadDouble(ATTR_ADDONS); }
            set { Write(ATTR_ADDONS, value); }
        }

        /// <summary>
        /// Total depreciation with tax and addons for this group.
        /// </summary>
        public Double DeprTotal
        {
            [SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = (TypeOfData)8, Documentation = "ADDED:9-5-12 rev#109211, Added line and group information to Generic Rough Draft XML.  Total depreciation with tax and addons for this group.", Use = (SchemaUsage)2)]
            get { return ReadDouble(ATTR_DEPR_TOTAL); }
            set { Write(ATTR_DEPR_TOTAL, value); }
        }

        /// <summary>
        /// Total actual cash value with tax and addons for this group.
        /// </summary>
        public Double AcvTotal
        {
            [SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = (TypeOfData)8, Documentation = "ADDED:9-5-12 rev#109211, Added line and group information to Generic Rough Draft XML.  Total acv with tax and addons for this group.", Use = (SchemaUsage)2)]
            get { return ReadDouble(ATTR_ACV_TOTAL); }
            set { Write(ATTR_ACV_TOTAL, value); }
        }

        /// <summary>
        /// Total replacement cost value with tax and addons for this group.
        /// </summary>
        public Double RcvTotal
        {
            [SchemaMethod(SchemaType = (SchemaType)2, TypeOfData = (TypeOfData)8, Documentation = "ADDED:9-5-12 rev#109211, Added line and group information to Generic Rough Draft XML.  Total rcv with tax and addons for this group.", Use = (SchemaUsage)2)]
            get { return ReadDouble(ATTR_RCV_TOTAL); }
            set { Write(ATTR_RCV_TOTAL, value); }
        }

        #endregion Added Attribute property
        #endregion Properties
        #endregion Process

        #region Statics, update as required.

        /// <summary>
        /// Hides the base static Append and always throws, so code that adds a plain LIGroupDoc to
        /// a generic group fails at run time instead of mixing group types.
        /// </summary>
        public static new void Append(LIGroupDoc doc)
        {
            throw new Exception("Don't use this function for Generic Rough Draft");
        }

        /// <summary>
        /// Instance overload that accepts only generic groups; it creates the child container on
        /// demand, like the LiGenGroupsDoc getter, before appending.
        /// </summary>
        public void Append(LIGenGroupDoc groupDoc)
        {
            if (_groupsDoc == null)
            {
                _groupsDoc = new LIGenGroupsDoc(this);
            }
            _groupsDoc.Append(groupDoc);
        }
        #endregion Statics, update as required.

        #region Data Members
        
        #region Current

        /// <summary>
        /// Both fields start null and are filled lazily; DestroySubElements resets them.
        /// </summary>
        private LIGenRoomInfoDoc _genRoomInfo;
        private LIGenGroupsDoc _groupsDoc;

        #endregion Current

        #region Constants

        #region Added Attributes
        // ADDED:9-5-12 rev#109211, Added line and group information to Generic Rough Draft XML.

        #region element names.

        /// <summary>
        /// Total tax for this group, including tax on addons.
        /// </summary>
        internal static readonly XMLTag ATTR_TAX = XMLTagStrings.GetTag("tax");

        /// <summary>
        /// Total addons for this group, including addons on tax.
        /// </summary>
        internal static readonly XMLTag ATTR_ADDONS = XMLTagStrings.GetTag("addons");

        /// <summary>
        /// Total depreciation with tax and addons for this group.
        /// </summary>
        internal static readonly XMLTag ATTR_DEPR_TOTAL = XMLTagStrings.GetTag("deprTotal");

        /// <summary>
        /// Total actual cash value with tax and addons for this group.
        /// </summary>
        internal static readonly XMLTag ATTR_ACV_TOTAL = XMLTagStrings.GetTag("acvTotal");

        /// <summary>
        /// Total replacement cost value with tax and addons for this group.
        /// </summary>
        internal static readonly XMLTag ATTR_RCV_TOTAL = XMLTagStrings.GetTag("rcvTotal");
        #endregion element names.

        #endregion Added Attributes

        #endregion constants

        #endregion Data Members
    }
}
