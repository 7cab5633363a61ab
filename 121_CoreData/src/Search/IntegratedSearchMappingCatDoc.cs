using Core.Sys;

namespace Core.Data.Search
{
    /// <summary>
    /// IXE Integrated Search MAPPING Category document
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class IntegratedSearchMappingCatDoc : XactDocContained
    {
        /// <summary>
        /// XML element tag
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CAT");

        /// <summary>
        /// XML attribute tag
        /// </summary>
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        /// <summary>
        /// XML attribute tag
        /// </summary>
        private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public IntegratedSearchMappingCatDoc() : base(TAG_NAME) {}

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public IntegratedSearchMappingCatDoc(IntegratedSearchMappingCatDoc peer)
            : base(peer)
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
            return EleTag;
        }

        /// <summary>
        /// Assign a peer to this object.
        /// </summary>
        /// <param name="peer">Peer IntegratedSearchMappingCatDoc object</param>
        public void Assign(IntegratedSearchMappingCatDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Used by XactDocList to get the key - name.sel
        /// </summary>
        /// <returns>Key</returns>
        public override string GetKey()
        {
            // Key joins name and selector with a dot; a name containing a dot can collide with
            // another pair.
            return Name + "." + Selector;
        }

        /// <summary>
        /// Description filter name as seen by the end user
        /// </summary>
        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }


        /// <summary>
        /// Category Code
        /// </summary>
        public string Selector
        {
            // Selector is stored in the "sel" attribute.
            get { return ReadString(ATTR_SEL); }
            set { Write(ATTR_SEL, value); }
        }
    }
}
