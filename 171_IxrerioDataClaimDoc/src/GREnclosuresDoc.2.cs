/*
 * Resolves the names of the enclosure flag and description attributes for a GR_ENCLOSURES element.
 * These cover five numbered enclosures, the estimate, statement of loss, replacement cost report,
 * photos, diagrams, floor plan, contents estimate and inventory, receipts and a photo count. Of
 * these, only the statement of loss flag and the photo count have properties here, and both are
 * write-only.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class GREnclosuresDoc : XactDoc
    {
        static GREnclosuresDoc() {
            TAG_NAME = XMLTagStrings.GetTag("GR_ENCLOSURES");
            ATTR_ENCL_1                 = XMLTagStrings.GetTag("encl1");
            ATTR_ENCL_1_DESC            = XMLTagStrings.GetTag("enclDesc1");
            ATTR_ENCL_2                 = XMLTagStrings.GetTag("encl2");
            ATTR_ENCL_2_DESC            = XMLTagStrings.GetTag("enclDesc2");
            ATTR_ENCL_3                 = XMLTagStrings.GetTag("encl3");
            ATTR_ENCL_3_DESC            = XMLTagStrings.GetTag("enclDesc3");
            ATTR_ENCL_4                 = XMLTagStrings.GetTag("encl4");
            ATTR_ENCL_4_DESC            = XMLTagStrings.GetTag("enclDesc4");
            ATTR_ENCL_5                 = XMLTagStrings.GetTag("encl5");
            // The fifth description uses encl5Desc, not the enclDescN pattern of the first four,
            // so match this exact name when reading the XML.
            ATTR_ENCL_5_DESC            = XMLTagStrings.GetTag("encl5Desc");
            ATTR_ENCL_ESTIMATE          = XMLTagStrings.GetTag("enclEst");
            ATTR_ENCL_SOL               = XMLTagStrings.GetTag("enclSOL");
            ATTR_ENCL_REP_COST_REPORT   = XMLTagStrings.GetTag("enclRCR");
            ATTR_ENCL_BILL_SERVICES     = XMLTagStrings.GetTag("enclBillServ");
            ATTR_ENCL_PHOTOS            = XMLTagStrings.GetTag("enclPhotos");
            ATTR_ENCL_DIAGRAMS          = XMLTagStrings.GetTag("enclDiagrams");
            ATTR_ENCL_FLOOR_PLAN        = XMLTagStrings.GetTag("enclFloorPlan");
            ATTR_ENCL_CONT_EST          = XMLTagStrings.GetTag("enclContEst");
            ATTR_ENCL_CONT_INV          = XMLTagStrings.GetTag("enclContInv");
            // Enclosure for receipts
            ATTR_ENCL_RECEIPTS          = XMLTagStrings.GetTag("enclReceipts");
            // Enclosure for number of photos
            ATTR_ENCL_NUM_PHOTOS              = XMLTagStrings.GetTag("enclNumPhotos");
        }

        /// <summary>
        /// The element is bound under the parent's element with GR_ENCLOSURES as its name.
        /// </summary>
        public GREnclosuresDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Write-only: stores the flag in enclSOL.
        /// </summary>
        public bool StatementOfLoss 
        { 
            set { Write(ATTR_ENCL_SOL, value); }  
        }
        // Enclosure for number of photos
        public int NumPhotos
        {
            // Stores the count as an integer in enclNumPhotos.
            set { Write(ATTR_ENCL_NUM_PHOTOS, value); }
        }
    }
}
