using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {
    /// <summary>
    /// Container element ITEMS holding the building worksheet lines.
    /// </summary>
    public class BuildingWksItemsDoc : XactDocContainer<BuildingWksItemDoc> {
        public BuildingWksItemsDoc() : base(TAG_NAME) {}

        public BuildingWksItemsDoc(BuildingWksItemsDoc peer) : base(peer) {}

        public BuildingWksItemsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        #region Data

        /// <summary>
        /// Element name stored in the document.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEMS");

        #endregion //Data
    }
}
