/*
 * Wraps a proof-of-loss element whose tag is chosen by the caller, so one class can serve under
 * different element names. On construction it makes sure the attachedSpecifications attribute
 * exists, defaulting it to true. It exposes the partial-proof amount and flag as typed reads.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class ProofOfLossDoc : XactDoc
    {
        static ProofOfLossDoc()
        {
            ATTR_AGAINST = XMLTagStrings.GetTag("insuredAgainst");
            ATTR_CAUSE = XMLTagStrings.GetTag("causeOfLoss");
            ATTR_DISCLAIMER = XMLTagStrings.GetTag("disclaimer");
            ATTR_INTRSTS = XMLTagStrings.GetTag("interests");
            ATTR_NOTES = XMLTagStrings.GetTag("notes");
            ATTR_OCCPNCY = XMLTagStrings.GetTag("occupancy");
            ATTR_PART_AMT = XMLTagStrings.GetTag("partialAmt");
            ATTR_PART_PROOF = XMLTagStrings.GetTag("partialProof");
            ATTR_ADDITIONAL_INTEREST = XMLTagStrings.GetTag("hasAdditionalInterest");
            ATTR_ATTACHED_SPECIFICATIONS = XMLTagStrings.GetTag("attachedSpecifications");
            ATTR_FILING = XMLTagStrings.GetTag("filing");
            ATTR_TO = XMLTagStrings.GetTag("toWhom");
        }

        public ProofOfLossDoc(XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
            // Stored before Init runs; EleTag returns this field rather than a static tag.
            _tagID = tag;
            Init();
        }

        private void Init()
        {
            // Writes only when the attribute is absent, so a stored false is kept while a new
            // element gets true.
            if (!AttributeExists(ATTR_ATTACHED_SPECIFICATIONS))
                AttachedSpecifications = true;
        }

        /// <summary>
        /// Write-only; this part of the class provides no getter.
        /// </summary>
        public bool AttachedSpecifications
        {
            set { Write(ATTR_ATTACHED_SPECIFICATIONS, value); }
        }

        public double PartialAmount
        {
            get { return ReadDouble(ATTR_PART_AMT); }
        }

        public bool PartialProof
        {
            get { return ReadBool(ATTR_PART_PROOF); }
        }

        protected override XMLTag EleTag
        {
            get { return _tagID; }
        }
    }
}
