/*
 * Container element tagged RequiredForms that holds MandatoryXmlCustomFormRequiredFormDoc
 * children.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class MandatoryXmlCustomFormRequiredFormsDoc : XactDocContainer<MandatoryXmlCustomFormRequiredFormDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RequiredForms");

        public MandatoryXmlCustomFormRequiredFormsDoc() : base(TAG_NAME)
        {
        }

        public MandatoryXmlCustomFormRequiredFormsDoc(MandatoryXmlCustomFormRequiredFormsDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Both a single dataset and the top-level forms document pass themselves here as parent,
        /// so this element type appears at two levels of the tree.
        /// </summary>
        public MandatoryXmlCustomFormRequiredFormsDoc([NotNull]XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
