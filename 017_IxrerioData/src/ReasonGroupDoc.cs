using System;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    /// <summary>
    /// A document which contains a group of related lookup reasons
    /// </summary>
    /// <seealso cref="Core.Sys.XactDocs.XactDocContained" />
    public class ReasonGroupDoc : XactDocContained
    {
        #region Field Definitions

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REASON_GROUP");

        /// <summary>
        /// The id is read and written through the groupId attribute, not id.
        /// </summary>
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("groupId");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_CARRIER_IDS = XMLTagStrings.GetTag("carrierIds");
        private static readonly XMLTag ATTR_INACTIVE = XMLTagStrings.GetTag("inactive");

        #endregion
        #region Field References

        private ReasonsDoc _reasons;

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReasonGroupDoc" /> class.
        /// </summary>
        public ReasonGroupDoc() : base(TAG_NAME) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReasonGroupDoc" /> class.
        /// </summary>
        /// <param name="peer">The peer</param>
        public ReasonGroupDoc([NotNull] ReasonGroupDoc peer) : base(peer) { }

        #endregion

        #region XactDocContained Overrides

        protected override XMLTag EleTag => TAG_NAME;

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the group ID
        /// </summary>
        public Int32 ID
        {
            get { return ReadInt(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        /// <summary>
        /// Gets or sets the group name
        /// </summary>
        public String Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the group carrier ids this group is associated with (in XML "0 24")
        /// </summary>
        public IDRefList CarrierIDs
        {
            // Stored in XML as space-separated ids, for example "0 24" for two carriers.
            get { return ReadIDRefList(ATTR_CARRIER_IDS); }
            set { Write(ATTR_CARRIER_IDS, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this group is inactive.
        /// </summary>
        /// <value>
        /// <c>true</c> if inactive; otherwise, <c>false</c>.
        /// </value>
        public Boolean Inactive
        {
            get { return ReadBool(ATTR_INACTIVE); }
            set { Write(ATTR_INACTIVE, value); }
        }

        /// <summary>
        /// Gets or sets the reasons in this group
        /// </summary>
        [NotNull]
        public ReasonsDoc Reasons
        {
            // The reasons document is created on first read. Setting it copies the value's
            // contents into the existing child through Assign.
            get { return _reasons ?? (_reasons = new ReasonsDoc(this)); }
            set { Reasons.Assign(value); }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Assigns the contents of another document of the same type to this document.
        /// </summary>
        /// <param name="peer">The peer</param>
        public void Assign([NotNull] ReasonGroupDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Gets this instance's ID as a string.
        /// </summary>
        /// <returns>
        /// The key identifier in the document.
        /// </returns>
        public override String GetKey()
        {
            // Key is the group id rendered as a string.
            return ID.ToString();
        }

        /// <summary>
        /// Destroys all subelements ahead of a re-initialization
        /// </summary>
        protected override void DestroySubElements()
        {
            _reasons = null;
        }

        /// <summary>
        /// Removes the translation lookup of values, replacing them with one default value
        /// </summary>
        public void Condense()
        {
            Reasons.Condense();
        }

        #endregion
    }
}
