/*
 * Specializes ACVProofOfLossDoc for an ACV_PROOF_OF_LOSS element. It sets the time-of-loss
 * attribute name and the child tags for the ACV, depreciation, deductible and repair amounts.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class GenACVProofOfLossDoc: ACVProofOfLossDoc
    {
        static GenACVProofOfLossDoc() {
            TAG_NAME = XMLTagStrings.GetTag("ACV_PROOF_OF_LOSS");

            ATTR_TIME = XMLTagStrings.GetTag("timeOfLoss");

            ATTR_ACV = XMLTagStrings.GetTag("ACV");
            ATTR_DEPRECIATION = XMLTagStrings.GetTag("DEPRECIATION");
            ATTR_DEDUCTIBLE = XMLTagStrings.GetTag("DEDUCTIBLE");
            ATTR_REPAIR = XMLTagStrings.GetTag("REPAIR");
        }

        public GenACVProofOfLossDoc(XactDoc parent): base(parent, TAG_NAME) { }

        /// <summary>
        /// Clears the four cached amount children so that later access rebuilds them.
        /// </summary>
        protected override void DestroySubElements() {
            _acvDoc = null;
            _depreciationDoc = null;
            _deductibleDoc = null;
            _repairDoc = null;
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
