using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// This class represents form document container in XMLDoc.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class FormsContainerDoc : XactDoc, IFormsContainerDoc
    {
        private FormsDoc _forms;

        /// <summary>
        /// Initializes a new instance of the FormsContainerDoc class.
        /// </summary>
        public FormsContainerDoc() :
          base(TAG_NAME)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="peer">peer</param>
        public FormsContainerDoc(FormsContainerDoc peer) :
          base(peer)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="parent">Parent document</param>
        public FormsContainerDoc(XactDoc parent) :
          base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Gets the Tag name.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Gets or sets the form xml text.
        /// </summary>
        public string XmlText
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
               TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
               RequiresReview = true)]
            get { return ReadString(ATTR_XML_TEXT); }
            set { Write(ATTR_XML_TEXT, value); }
        }

        /// <summary>
        /// This explicit interface member exposes the same lazily created FormsDoc as the public
        /// property.
        /// </summary>
        IFormsDoc IFormsContainerDoc.Forms
        {
            get { return Forms; }
        }

        /// <summary>
        /// Gets or sets form container.
        /// </summary>
        public FormsDoc Forms
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // The child is created on first read and parented to this container. Later reads
                // return that same instance.
                if (_forms == null)
                {
                    _forms = new FormsDoc(this);
                }

                return _forms;
            }

            // Setting copies the given document's contents into the existing child through Assign
            // instead of replacing the reference. The child therefore stays parented to this
            // container.
            set { Forms.Assign(value); }
        }
        
        protected override void DestroySubElements()
        {
            // Clearing the cached child lets Forms build a fresh one from the current content.
            _forms = null;
        }

        internal static readonly XMLTag TAG_NAME
          = XMLTagStrings.GetTag("CUSTOM_FORMS_INFO");

        internal static readonly XMLTag ATTR_XML_TEXT
          = XMLTagStrings.GetTag("xmlText");

        /// <summary>
        /// No property in this class reads or writes this attribute tag.
        /// </summary>
        internal static readonly XMLTag ATTR_JSON_Forms
          = XMLTagStrings.GetTag("jsonForms");
    }
}
