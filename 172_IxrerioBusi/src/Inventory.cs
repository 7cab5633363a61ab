/*
 * Wraps the INVENTORY element, whose child is a lazily created Groups container of top-level
 * groups. XCTransferDoc.GetItemCount starts its recursive count from here. DestroySubElements
 * drops the cached Groups wrapper.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Busi
{
    public partial class Inventory : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("INVENTORY");

        private Groups _groups;

        public Inventory() : base(TAG_ID)
        {
        }

        public Inventory([NotNullAttribute]Inventory peer) : base(peer)
        {
        }

        public Inventory([NotNullAttribute]XactDoc parent) : base(parent, TAG_ID)
        {
        }

        [NotNullAttribute]
        public Groups Groups
        {
            get
            {
                if (this._groups == null)
                {
                    // The first read builds the container with this inventory as its parent.
                    this._groups = new Groups(this);
                }
                return this._groups;
            }
            set
            {
                this.Groups.Assign(value);
            }
        }

        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            this._groups = null;
        }
    }
}
