using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Data;

namespace Core.Data
{
    /// <summary>
    /// This class is a doc wrapper for the Custom PLFilter Item
    /// </summary>
    public class PLFilterItemDoc : XactDoc
    {
        #region Variables/Constants
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(CxML.PITEM);
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag(CxML.id);
        private static readonly XMLTag ITEM_ID = XMLTagStrings.GetTag(CxML.itemId);
        private static readonly XMLTag ATTR_CATCODE = XMLTagStrings.GetTag(CxML.catcode);
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag(CxML.desc);
        #endregion
        public PLFilterItemDoc()
            : base(TAG_ID) { }
        /// <summary>
        /// Copy constructor for another Custom PLFilter Item
        /// </summary>
        public PLFilterItemDoc(PLFilterItemDoc peer) : base(peer) { }

        /// <summary>
        /// Reimplementation of XactDoc.EleTag
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return PLFilterItemDoc.TAG_ID; }
        }

        /// <summary>
        /// This function gets the value of the ID Attribute
        /// </summary>
        [NotNull]
        public string ID
        {
            // Used as the key when CombineFilterDocs looks for duplicate items.
            get { return ReadString(ATTR_ID); }
        }
    }
}
