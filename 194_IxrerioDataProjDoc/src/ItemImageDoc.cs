using System;
using Core.Sys;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// A photo attached to an item, with its coverage and a sort order.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ItemImageDoc : ImageDoc
    {
        #region Constructor Functions
        public ItemImageDoc() : base(TAG_NAME) { }
        public ItemImageDoc(ItemImageDoc peer) : base(peer){}
        public ItemImageDoc(XactDoc parent) : base(parent, TAG_NAME) { }
        #endregion

        #region Document Creation
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMAGE");
        protected override XMLTag EleTag { get { return TAG_NAME; } }
        #endregion

        #region Elements - READ ONLY Definitions
        static readonly XMLTag ATTR_COVERAGE = XMLTagStrings.GetTag("coverage");
        #endregion

        #region Interface Functions
        public void Assign(ItemImageDoc peer) { base.Assign(peer); }
        #region Business
        public int CoverageID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_integer,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_COVERAGE); }
            set { Write(ATTR_COVERAGE, value); }
        }

        /// <summary>
        /// Compares ItemImage Doc's against another.  This method does not compare the image files.
        /// Comparison is made in 'type, description, takenby' order.
        /// </summary>
        /// <param name="peer">The ItemImageDoc to be compared</param>
        /// <returns>
		/// 1 if this ItemImageDoc is greater than the specified peer
		/// 0 if they are the same
        /// -1 if this ItemImageDoc is less than the specified peer
        /// </returns>
        public int Compare([NotNull] ItemImageDoc peer)
        {
            // Compares type, then description, then who took it, ignoring case under the current
            // culture. String.Compare returns any sign-carrying integer, not only -1, 0 or 1, so
            // callers should test the sign.
            int compareRet = String.Compare(Type, peer.Type, StringComparison.CurrentCultureIgnoreCase); 

            if (compareRet == 0)
                compareRet = String.Compare(Desc, peer.Desc, StringComparison.CurrentCultureIgnoreCase);
            if (compareRet == 0)
                compareRet = String.Compare(TakenBy, peer.TakenBy, StringComparison.CurrentCultureIgnoreCase);

            return compareRet;
        }

        #region Easy Access to important information
        /// <summary>
        /// Serves as a bridge to get to the Item - we need to use these because of the new ItemNote is a subdocument of the new ProjectDoc item.
        /// </summary>
        public bool GetItem(out ItemDoc item)
        {
            // Same parent check as the note: false unless the parent element is an item.
            item = new ItemDoc(0);

            return this.GetParent(item) && item.DocTag == ItemDoc.TAG_NAME;
        }
        #endregion

        #endregion
        #endregion
    }
}
