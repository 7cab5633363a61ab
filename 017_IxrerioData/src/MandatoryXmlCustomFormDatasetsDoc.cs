/*
 * Container element tagged Datasets that holds MandatoryXmlCustomFormDatasetDoc children. The
 * parent constructor attaches it under a given node, and the peer constructor copies an existing
 * one.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class MandatoryXmlCustomFormDatasetsDoc : XactDocContainer<MandatoryXmlCustomFormDatasetDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Datasets");

        public MandatoryXmlCustomFormDatasetsDoc() : base(TAG_NAME)
        {
        }

        public MandatoryXmlCustomFormDatasetsDoc(MandatoryXmlCustomFormDatasetsDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// MandatoryXmlCustomFormsDoc.Datasets uses this constructor to create the container under
        /// that document.
        /// </summary>
        public MandatoryXmlCustomFormDatasetsDoc([NotNull]XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
