/*
 * Wraps the RECOMMEND element of a general loss report. On construction it writes an amount type
 * default of "RCV" when no amountType attribute exists. The recommended amount can only be set,
 * while the amount type can be both read and written.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class GLRecommendDoc: XactDoc
    {
        static GLRecommendDoc() {
            TAG_NAME = XMLTagStrings.GetTag("RECOMMEND");

            ATTR_OTHER      = XMLTagStrings.GetTag("other");
            ATTR_RECOM      = XMLTagStrings.GetTag("recommend");
            ATTR_TO         = XMLTagStrings.GetTag("paymentTo");
            ATTR_TYPE       = XMLTagStrings.GetTag("amountType");
            ATTR_REC_TYPE   = XMLTagStrings.GetTag("recType");
            ATTR_REC_AMOUNT = XMLTagStrings.GetTag("recAmount");
            ATTR_DAYS       = XMLTagStrings.GetTag("days");
            ATTR_RESERVE    = XMLTagStrings.GetTag("reserve");
        }

        /// <summary>
        /// SetDefaults runs after the base constructor, so the element is already bound when
        /// AttributeExists is checked.
        /// </summary>
        public GLRecommendDoc(XactDoc parent): base(parent, TAG_NAME) { SetDefaults(); }

        /// <summary>
        /// This property is write-only: it stores the value in the recAmount attribute and has no
        /// getter here.
        /// </summary>
        public double RecommendAmount { set { Write(ATTR_REC_AMOUNT, value); } }
        public string AmountType {
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Writes only when the attribute is missing, so a stored value such as "ACV" is kept when
        /// the document is reopened.
        /// </summary>
        private void SetDefaults() {
            if (!AttributeExists(ATTR_TYPE)) AmountType = "RCV";
        }
    }
}
