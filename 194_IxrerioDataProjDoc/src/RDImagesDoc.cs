using System.Linq;
using Core.Sys;
using Core.Data.Estimation;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// This class manages a document that contains all the images as separate elements.  It is use to maintain
    /// similar functions to the collab version but provides for asyncronous updating in a web browser client.
    /// <para>element name: IMAGES</para>
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class RDImagesDoc : XactDoc
    {
        /// <summary>
        /// Tags for the images root and its three image container children.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMAGES");
        internal static readonly XMLTag TAG_THUMBNAILS = XMLTagStrings.GetTag("SKETCH_ROOM_THUMBNAILS");
        internal static readonly XMLTag TAG_LI_IMAGES = XMLTagStrings.GetTag("LINE_ITEM_IMAGES");
        internal static readonly XMLTag TAG_EST_IMAGES = XMLTagStrings.GetTag("EST_IMAGES");

        /// <summary>
        /// Cached container wrappers are created on first access and cleared by DestroySubElements.
        /// A null field means the getter has not been used since the last reset.
        /// </summary>
        private RDImageContainer _skThumbnails;
        private RDImageContainer _lineItemImage;
        private RDImageContainer _estImages;

        /// <summary>
        /// The Class Initialization Constructor
        /// </summary>
        public RDImagesDoc() : base(TAG_NAME)
        {
        }

        /// <summary>
        /// The Class Copy Constructor.
        /// </summary>
        /// <param name="peer">
        /// The RDImagesDoc to copy from.
        /// </param>
        public RDImagesDoc(RDImagesDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Initializes a new instance when the parent is known.
        /// </summary>
        /// <param name="parent">The parent for the new element.</param>
        public RDImagesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Used to intialize the element.
        /// </summary>
        protected override void DestroySubElements()
        {
            // All three caches must be cleared together, or a getter would return a wrapper over a
            // stale child.
            _skThumbnails = null;
            _lineItemImage = null;
            _estImages = null;
        }

        /// <summary>
        /// Used for error reporting.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        /// <summary>
        /// If DoesElementExist returns false, then on a read it will return null.  On a write to an attribute or updating of a
        /// child, this element will be created.  You can call the Delete() method on this class to delete this element and
        /// all its attributes and child elements.  (Note:  JScript requires a get and a set.)
        /// </summary>
        public RDImageContainer SketchRoomThumbNails
        {
            // The getter always returns a container and creates it on first read. A container does
            // not need to exist already for this getter to return one.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_skThumbnails == null)
                    _skThumbnails = new RDImageContainer(this, TAG_THUMBNAILS);
                return _skThumbnails;
            }
            // Assigning copies the value into the cached container instead of replacing it, so the
            // container instance stays the same.
            set { SketchRoomThumbNails.Assign(value); }
        }

        /// <summary>
        /// If DoesElementExist returns false, then on a read it will return null.  On a write to an attribute or updating of a
        /// child, this element will be created.  You can call the Delete() method on this class to delete this element and
        /// all its attributes and child elements.  (Note:  JScript requires a get and a set.)
        /// </summary>
        public RDImageContainer LineItemImages
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_lineItemImage == null)
                    _lineItemImage = new RDImageContainer(this, TAG_LI_IMAGES);
                return _lineItemImage;
            }
            set { LineItemImages.Assign(value); }
        }

        /// <summary>
        /// If DoesElementExist returns false, then on a read it will return null.  On a write to an attribute or updating of a
        /// child, this element will be created.  You can call the Delete() method on this class to delete this element and
        /// all its attributes and child elements.  (Note:  JScript requires a get and a set.)
        /// </summary>
        public RDImageContainer EstimateImages
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_estImages == null)
                    _estImages = new RDImageContainer(this, TAG_EST_IMAGES);
                return _estImages;
            }
            set { EstimateImages.Assign(value); }
        }

        /// <summary>
        /// Copy elements form a peer class.
        /// </summary>
        /// <param name="peer">
        /// A RDImagesDoc to copy from.  RDImages is used to handle the images and
        /// thumbnails for a single Xact project.
        /// </param>
        public void Assign(RDImagesDoc peer)
        {
            // Only the base copy runs. The cached container fields are left as they are.
            base.Assign(peer);
        }

        /// <summary>
        /// Puts the child elements in XML element sequence order.
        /// </summary>
        public void OrderElements()
        {
            // Only containers already created through their getters are moved, so this never
            // creates an empty container. Each MoveToFront puts that child first, so the last call
            // ends up first. Calling them as est, line item, thumbnails gives the final order
            // thumbnails, line item images, estimate images. Reversing the calls would reverse
            // that order.
            if (_estImages != null)
                _estImages.MoveToFront();
            if (_lineItemImage != null)
                _lineItemImage.MoveToFront();
            if (_skThumbnails != null)
                _skThumbnails.MoveToFront();

        }
    }
}
