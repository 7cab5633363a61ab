namespace Ixrerio.Data.ProjDoc
{
    using Core.Data;
    using Core.Sys;

    /// <summary>
    /// Holds the import state of a jewelry item.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class JewelryImportItemStateDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("JewelryImportItemState");

        /// <summary>
        /// Creates an instance of the class without a parent XML element.
        /// </summary>
        public JewelryImportItemStateDoc() : base(TAG_NAME) {}

        /// <summary>
        /// Peer constructor.
        /// </summary>
        /// <param name="peer">The peer document.</param>
        public JewelryImportItemStateDoc(JewelryImportItemStateDoc peer) : base(peer) {}

        /// <summary>
        /// Constructor for documents that hold a reference to a parent document.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public JewelryImportItemStateDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Gets or sets the element that describes a slot value for the jewelry import state.
        /// </summary>
        public SmartListDoc SLDoc
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _smartListDoc ?? (_smartListDoc = new SmartListDoc(this)); }
            // The setter copies the contents into the existing child instead of replacing the
            // reference.
            set { SLDoc.Assign(value); }
        }

        protected override void DestroySubElements()
        {
            // Drops the cached wrapper so the next read binds again to the current element.
            _smartListDoc = null;
        }

        private SmartListDoc _smartListDoc;
    }
}
