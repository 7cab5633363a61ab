/*
 * Represents a LOSS element. Unlike the other documents here, it derives from XactDocContained and
 * is built without a parent, taking only its tag. The amount, date, insured and repaired attribute
 * tags are resolved once in the static constructor.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
	public class LossDoc : XactDocContained
	{        
        /// <summary>
        /// Passes only the static tag to the base. TAG_NAME is already assigned, because the static
        /// constructor runs before the first instance.
        /// </summary>
        public LossDoc()
			: base(TAG_NAME)
		{
		}

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        private static XMLTag TAG_NAME;
        private static XMLTag ATTR_AMOUNT;
        private static XMLTag ATTR_DATE;        
        private static XMLTag ATTR_INSURED;
        private static XMLTag ATTR_REPAIRED;

        static LossDoc()
        {
            TAG_NAME = XMLTagStrings.GetTag("LOSS");
            ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
            ATTR_DATE = XMLTagStrings.GetTag("date");
            ATTR_INSURED = XMLTagStrings.GetTag("insured");
            ATTR_REPAIRED = XMLTagStrings.GetTag("repaired");
        }
	}
}
