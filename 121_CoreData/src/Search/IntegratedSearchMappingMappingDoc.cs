using Core.Sys;

namespace Core.Data.Search
{
    /// <summary>
    /// IXE Integrated Search MAPPING list root document
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class IntegratedSearchMappingMappingDoc : XactDocContainer<IntegratedSearchMappingSiteDoc>
    {
        /// <summary>
        /// XML element tag
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MAPPINGS");

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public IntegratedSearchMappingMappingDoc() : base(TAG_NAME) {}

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public IntegratedSearchMappingMappingDoc(IntegratedSearchMappingMappingDoc peer) : base(peer) {}

        /// <summary>
        /// Constructor that takes a parent document.
        /// </summary>
        /// <param name="parent">Parent XactDoc for this document</param>
        public IntegratedSearchMappingMappingDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Element Tag - Required
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Get Element tag
        /// </summary>
        /// <returns>Element tag</returns>
        public XMLTag GetEleTag()
        {
            // Exposes the protected tag so callers outside the hierarchy can match this root
            // element.
            return EleTag;
        }

        /// <summary>
        /// Assign a peer to this object.
        /// </summary>
        /// <param name="peer">Peer IntegratedSearchMappingMappingDoc object</param>
        public void Assign(IntegratedSearchMappingMappingDoc peer)
        {
            // Copies the peer's content, including its child sites, through the base container.
            base.Assign(peer);
        }

        /// <summary>
        /// Indicates, whether sub-categories exist
        /// </summary>
        public bool CategoryExists { get { return HasChildren(); } }
    }
}
