/*
 * Describes one ROOM inside a loss: an int ID, a name and a template ID. It also holds an ITEMS
 * list of ItemDoc and an image list that uses the IMAGES tag shared with LossDoc. Both lists are
 * wrapped lazily and stay cached until DestroySubElements clears them.
 */
using Core.Sys;

namespace Core.Data.ContentsMobile
{
    [ClassCertified (NoMonetaryCalculations=true)]
    public class RoomDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOM");
        private static readonly XMLTag TAG_ITEMS = XMLTagStrings.GetTag("ITEMS");

        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("ID");
        private static readonly XMLTag ATTR_TEMPLATE_ID = XMLTagStrings.GetTag("templateID");

        private XDCDynamicTag<ItemDoc> _items;
        private XDCDynamicTag<ImageDoc> _images;

        public RoomDoc()
            : base(TAG_NAME)
        {
        }

        public RoomDoc([NotNull] RoomDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public int ID { get { return ReadInt(ATTR_ID); } set { Write(ATTR_ID, value); } }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public int TemplateID
        {
            get { return ReadInt(ATTR_TEMPLATE_ID); }
            set { Write(ATTR_TEMPLATE_ID, value); }
        }

        [NotNull]
        public XDCDynamicTag<ItemDoc> Items
        {
            get
            {
                if (_items == null)
                    _items = new XDCDynamicTag<ItemDoc>(this, TAG_ITEMS);

                return _items;
            }
            // Assigning a list keeps the cached wrapper and passes the value to its Assign; the
            // getter creates the wrapper first if it has not yet been read.
            set { Items.Assign(value); }
        }

        [NotNull]
        public XDCDynamicTag<ImageDoc> Images
        {
            get
            {
                // Uses LossDoc's tag, so room images sit under an IMAGES child of this ROOM
                // element, apart from the loss-level images.
                if (_images == null)
                    _images = new XDCDynamicTag<ImageDoc>(this, LossDoc.TAG_IMAGES);

                return _images;
            }
            set { Images.Assign(value); }
        }

        public void Assign([NotNull] RoomDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// The base cleanup runs before the caches are dropped; afterwards Items and Images build
        /// new wrappers on their next read.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();

            _items = null;
            _images = null;
        }
    }
}
