/*
 * Container element ITEMS that holds BuildingWksItemDoc entries and exposes them to interface
 * callers as a list of item interfaces.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {
    public class BuildingWksItemsDoc : XactDocContainer<BuildingWksItemDoc>, Jalterel.Core.Project.ClaimDoc.IBuildingWksItemsDoc {
        /// <summary>
        /// Each access wraps this container in a new XactDocList typed to the interface.
        /// </summary>
        System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.IBuildingWksItemDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IBuildingWksItemDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.IBuildingWksItemDoc, BuildingWksItemDoc>(this); } }
        /// <summary>
        /// Creates a standalone item with the default ITEM tag; this call does not link it to this
        /// container.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IBuildingWksItemDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IBuildingWksItemDoc>.CreateItem() { return new BuildingWksItemDoc(); }

        public BuildingWksItemsDoc() : base(TAG_NAME) {}

        public BuildingWksItemsDoc(BuildingWksItemsDoc peer) : base(peer) {}

        public BuildingWksItemsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        #region Data

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEMS");

        #endregion //Data
    }
}
