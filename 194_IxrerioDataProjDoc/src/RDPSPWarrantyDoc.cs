using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// This class allows the user to manage the Warranty as displayed in the
    /// SFPSP Supplement.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class RDPSPWarrantyDoc : XactDoc
    {
        /// <summary>
        /// The element tag and the title attribute are plain XML names. WARRANTY is written as a
        /// child element holding editor text, not as an attribute.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SFPSP_WARRANTY");
        internal static readonly XMLTag ATTR_TITLE = XMLTagStrings.GetTag("title");
        internal static readonly XMLTag ATTR_WARRANTY = XMLTagStrings.GetTag("WARRANTY");

        /// <summary>
        /// The class constructor.
        /// </summary>
        public RDPSPWarrantyDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// The Class Copy Constructor.
        /// </summary>
        /// <param name="peer">The RDPSPWarrantyDoc to copy from.</param>
        public RDPSPWarrantyDoc(RDPSPWarrantyDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Initializes a new instance when the parent is known.
        /// </summary>
        /// <param name="parent">The parent Doc element.</param>
        public RDPSPWarrantyDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// The title displayed on the SFPSP Warranty page.
        /// </summary>
        public string Title
        {
            // The title is limited to 85 characters by the schema.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
            MaxLength = 85, Use = SchemaUsage.required, Documentation = "The title displayed on the SFPSP Warranty page.", RequiresReview = true)]
            get
            {
                return base.ReadString(ATTR_TITLE);
            }
            set
            {
                base.Write(ATTR_TITLE, value);
            }
        }

        /// <summary>
        /// If DoesElementExist returns false, then on a read it will
        /// return null.  On a write to an attribute or updating of a
        /// child, this element will be created.  You can call the Delete()
        /// method on this class to delete this element and all its attributes
        /// and child elements.  (Note:  JScript requires a get and a set.)
        /// </summary>
        public string Warranty
        {
            // The warranty body is stored as a child element with editor text of up to 5000
            // characters, and the element is optional.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, MaxLength = 5000,
            TypeOfData = TypeOfData.type_string, RequiresReview = true)]
            get
            {
                // ReadEditorText and WriteEditorText handle the editor text format, so this value
                // should not be written with plain Write.
                return base.ReadEditorText(ATTR_WARRANTY);
            }
            set
            {
                base.WriteEditorText(ATTR_WARRANTY, value);
            }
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
        /// Copy elements from another object.
        /// </summary>
        /// <param name="peer">An RDPSPWarrantyDoc to copy from.</param>
        public void Assign(RDPSPWarrantyDoc peer)
        {
            base.Assign(peer);
        }
    }
}
