/*
 * Root document of a variation report, tagged VARIATION_REPORT, with three single children:
 * header, coversheet and variation body. Only the constructor that takes a profile code writes the
 * xmlns attribute, choosing one of two schema namespaces. Children follow the same lazy pattern as
 * the rest of the report. Each is created on first read with this root as parent, cached, and
 * rebuilt after DestroySubElements clears the cache. Setting a child copies the given document
 * into the cached one with Assign, so the root keeps owning the same child objects.
 */
namespace Ixrerio.Data
{
    /// <summary>
    ///		A class to abstract the XML persistant data object. This class holds all
    ///		the attributes for a Variation report node.
    /// </summary>
    [Core.Sys.ClassCertified(NoMonetaryCalculations = true)]
    [Core.Sys.SchemaElement(SchemaNameOverride = "VARIATION_REPORT")]
    public class VariationReportDoc : Core.Sys.XactDoc
    {
        private static readonly Core.Sys.XMLTag TAG_ID = Core.Sys.XMLTagStrings.GetTag("VARIATION_REPORT");
        protected override Core.Sys.XMLTag EleTag { get { return TAG_ID; } }

        /// <summary>
        /// Attribute tag for the namespace declaration written by the profile-code constructor.
        /// </summary>
        private static readonly Core.Sys.XMLTag ATTR_XMLNS = Core.Sys.XMLTagStrings.GetTag("xmlns");

        private const string VALUE_XMLNS = "http://fendanex.com/variation.xsd";
        private const string VALUE_XMLNS_GENERIC = "http://fendanex.com/generic_variation.xsd";

        private VarHeaderDoc _headerDoc;
        private VarCoversheetDoc _coversheetDoc;
        private VarVariationDoc _variationDoc;

        // ================================================================================

        public VariationReportDoc(string profileCode)
            : base(TAG_ID)
        {
			// Only the exact string "2T" selects VALUE_XMLNS. Any other code, including null or a
			// different casing, gets VALUE_XMLNS_GENERIC.
			string xmlns = (profileCode == "2T") ? VALUE_XMLNS : VALUE_XMLNS_GENERIC;
			Write(ATTR_XMLNS, xmlns);
        }

        /// <summary>
        /// Unlike the profile-code constructor, this one writes no xmlns attribute itself.
        /// </summary>
        public VariationReportDoc([Core.Sys.NotNull] VariationReportDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Attaches a new VARIATION_REPORT node under the parent without writing an xmlns
        /// attribute.
        /// </summary>
        public VariationReportDoc([Core.Sys.NotNull] Core.Sys.XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        [Core.Sys.NotNull]
        public VarHeaderDoc Header
        {
            [Core.Sys.SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, Recurrance = Core.Sys.Recurrance.One,
                    RequiresReview = true)]
            get
            {
                // Built on first read with this report as parent and reused afterwards until
                // DestroySubElements runs.
                if (_headerDoc == null)
                {
                    _headerDoc = new VarHeaderDoc(this);
                }
                return _headerDoc;
            }
            set
            {
                // Copies value into the existing header child through Assign; the given object is
                // not stored.
                this.Header.Assign(value);
            }
        }

        [Core.Sys.NotNull]
        public VarCoversheetDoc Coversheet
        {
            [Core.Sys.SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, Recurrance = Core.Sys.Recurrance.One,
                    RequiresReview = true)]
            get
            {
                if (_coversheetDoc == null)
                {
                    _coversheetDoc = new VarCoversheetDoc(this);
                }
                return _coversheetDoc;
            }
            set
            {
                // Copies value into the existing coversheet child, which keeps its place under
                // this report.
                this.Coversheet.Assign(value);
            }
        }

        [Core.Sys.NotNull]
        public VarVariationDoc Variation
        {
            [Core.Sys.SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, Recurrance = Core.Sys.Recurrance.One,
                    RequiresReview = true)]
            get
            {
                if (_variationDoc == null)
                {
                    _variationDoc = new VarVariationDoc(this);
                }
                return _variationDoc;
            }
            set
            {
                // Copies value into the existing variation child, creating it first through the
                // getter if needed.
                this.Variation.Assign(value);
            }
        }

        /// <summary>
        /// Makes this document a duplicate of the given peer document.
        /// If this doc is attached to anything, that attachment will not change.
        /// </summary>
        /// <param name="peer"></param>
        public void Assign([Core.Sys.NotNull] VariationReportDoc peer)
        {
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            // Clearing all three caches makes the next read of Header, Coversheet or Variation
            // build a new child under this report.
            _headerDoc = null;
            _coversheetDoc = null;
            _variationDoc = null;
        }
    }
}
