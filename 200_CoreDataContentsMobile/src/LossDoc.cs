/*
 * Root of the contents document, tagged LOSS. It carries name and mfn attributes and three lazily
 * built children: a ROOMS list of RoomDoc, an IMAGES list of ImageDoc and a single AdminInfoDoc.
 * Each child wrapper is created on first read and cached. DestroySubElements drops the cached
 * wrappers, so the next read builds them again.
 */
using Core.Sys;

namespace Core.Data.ContentsMobile
{
    [ClassCertified (NoMonetaryCalculations=true)]
    public class LossDoc : XactDoc
    {
        public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LOSS");
        private static readonly XMLTag TAG_ROOMS = XMLTagStrings.GetTag("ROOMS");
        /// <summary>
        /// Internal so that RoomDoc and ItemDoc build their image lists with the same IMAGES tag
        /// used here.
        /// </summary>
        internal static readonly XMLTag TAG_IMAGES = XMLTagStrings.GetTag("IMAGES");

        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_MFN = XMLTagStrings.GetTag("mfn");

        private XDCDynamicTag<RoomDoc> _rooms;
        private XDCDynamicTag<ImageDoc> _images;
        private AdminInfoDoc _adminInfo;

        public LossDoc()
            : base(TAG_NAME)
        {
        }

        public LossDoc([NotNull] LossDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public string MFN
        {
            get { return ReadString(ATTR_MFN); }
            set { Write(ATTR_MFN, value); }
        }

        [NotNull]
        public XDCDynamicTag<RoomDoc> Rooms
        {
            get
            {
                if (_rooms == null)
                    _rooms = new XDCDynamicTag<RoomDoc>(this, TAG_ROOMS);

                return _rooms;
            }
            set { Rooms.Assign(value); }
        }

        [NotNull]
        public XDCDynamicTag<ImageDoc> Images
        {
            get
            {
                if (_images == null)
                    _images = new XDCDynamicTag<ImageDoc>(this, TAG_IMAGES);

                return _images;
            }
            set { Images.Assign(value); }
        }

        [NotNull]
        public AdminInfoDoc AdminInfo
        {
            get
            {
                // Built with this document as its parent, so the admin info is created inside the
                // LOSS element rather than as a detached document.
                if (_adminInfo == null)
                    _adminInfo = new AdminInfoDoc(this);

                return _adminInfo;
            }
            // Goes through the getter, so an AdminInfoDoc is created first if none exists; it then
            // receives the incoming one through Assign.
            set { AdminInfo.Assign(value); }
        }

        public void Assign([NotNull] LossDoc peer)
        {
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            base.DestroySubElements();

            _rooms = null;
            _images = null;
            _adminInfo = null;
        }
    }
}
