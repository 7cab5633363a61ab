using Core.Sys;

namespace Core.Data.Search
{
    /// <summary>
    /// IXE Integrated Search MAPPING Department document
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class IntegratedSearchMappingDepartmentDoc : XactDocContainer<IntegratedSearchMappingCatDoc>
    {
        /// <summary>
        /// XML element tag
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DEPT");

        /// <summary>
        /// XML department name attribute
        /// </summary>
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        /// <summary>
        /// XML department code attribute
        /// </summary>
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public IntegratedSearchMappingDepartmentDoc() : base(TAG_NAME) {}

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public IntegratedSearchMappingDepartmentDoc(IntegratedSearchMappingDepartmentDoc peer) : base(peer) {}


        /// <summary>
        /// Constructor that takes a parent document.
        /// </summary>
        /// <param name="parent">Parent XactDoc for this document</param>
        public IntegratedSearchMappingDepartmentDoc(XactDoc parent)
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
            return EleTag;
        }

        /// <summary>
        /// Assign a peer to this object.
        /// </summary>
        /// <param name="peer">Peer IntegratedSearchMappingDepartmentDoc object</param>
        public void Assign(IntegratedSearchMappingDepartmentDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Used by XactDocList to get the key - department name
        /// </summary>
        /// <returns>Key</returns>
        public override string GetKey()
        {
            // Departments are keyed by name, not code, so two departments under one site with the
            // same name collide even if their codes differ.
            return Name;
        }

        /// <summary>
        /// Indicates, whether sub-categories exist
        /// </summary>
        public bool CategoryExists { get { return HasChildren(); } }

        /// <summary>
        /// Department name
        /// </summary>
        public string Name
        {
            // Name is the key used by GetKey; changing it changes how the container finds this
            // department.
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        /// <summary>
        /// Department code
        /// </summary>
        public string Code
        {
            // Code is sent to the site instead of Name only when the parent site's UseCode is
            // true.
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
    }
}
