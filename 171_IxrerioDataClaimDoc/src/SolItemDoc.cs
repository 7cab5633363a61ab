/*
 * Wraps one statement-of-loss line as a contained element. Its detail, value, loss, claim and
 * description fields are stored as attribute text, along with a bold flag. Apart from ACVDetail,
 * the properties are set-only, so callers format numbers into strings before writing them.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class SOLItemDoc : XactDocContained
    {
        static SOLItemDoc()
        {
            ATTR_RC_DETAIL = XMLTagStrings.GetTag("rcDetail");
            ATTR_ACV_DETAIL = XMLTagStrings.GetTag("acvDetail");
            ATTR_VALUE = XMLTagStrings.GetTag("value");
            ATTR_LOSS = XMLTagStrings.GetTag("loss");
            ATTR_CLAIM = XMLTagStrings.GetTag("claim");
            ATTR_DESC = XMLTagStrings.GetTag("desc");
            ATTR_BOLD = XMLTagStrings.GetTag("bold");
            // The policyLimit tag is registered, but no property here reads or writes it.
            ATTR_POLICY_LIMIT = XMLTagStrings.GetTag("policyLimit");

            TAG_NAME = XMLTagStrings.GetTag("SOL_ITEM_DOC");
        }
        
        public string RCDetail
        {
            set { Write(ATTR_RC_DETAIL, value); }
        }

        /// <summary>
        /// The only property here with a getter, so the ACV detail can be read back after it is
        /// written.
        /// </summary>
        public string ACVDetail
        {
            get { return ReadString(ATTR_ACV_DETAIL); }
            set { Write(ATTR_ACV_DETAIL,value); }
        }


        public string Value
        {
            set { Write(ATTR_VALUE,value); }
        }

        public string Loss
        {
            set { Write(ATTR_LOSS,value); }
        }

        public string Claim
        {
            set { Write(ATTR_CLAIM,value); }
        }

        public string Description
        {
            set { Write(ATTR_DESC,value); }
        }

        public bool Bold
        {
            set { Write(ATTR_BOLD,value); }
        }

        /// <summary>
        /// Returns the per-instance _tag rather than the static TAG_NAME.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return _tag; }
        }
    }
}
