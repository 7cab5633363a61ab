/*
 * Root document tagged MandatoryXmlCustomForms with two child containers: Datasets and a top-level
 * RequiredForms list. Each is built on first access with this document as its parent and then
 * cached in a field. DestroySubElements clears both caches after the base runs, and the setters
 * copy content in with Assign rather than swapping objects.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class MandatoryXmlCustomFormsDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MandatoryXmlCustomForms");
        public MandatoryXmlCustomFormsDoc() : base(TAG_NAME)
        {
        }
        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="peer"></param>
        public MandatoryXmlCustomFormsDoc([NotNull] MandatoryXmlCustomFormsDoc peer)
            : base(peer)
        {
        }
        /// <summary>
        /// Destroys the base elements and drops the cached sub-elements
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            // Both caches must be reset here, or a stale container would outlive the sub-elements
            // the base just destroyed.
            _datasets = null;
            _requiredForms = null;
        }
        private MandatoryXmlCustomFormDatasetsDoc _datasets;

        public MandatoryXmlCustomFormDatasetsDoc Datasets
        {
            get { return _datasets ?? (_datasets = new MandatoryXmlCustomFormDatasetsDoc(this)); }
            set { Datasets.Assign(value); }
        }
        private MandatoryXmlCustomFormRequiredFormsDoc _requiredForms;

        public MandatoryXmlCustomFormRequiredFormsDoc RequiredForms
        {
            get { return _requiredForms ?? (_requiredForms = new MandatoryXmlCustomFormRequiredFormsDoc(this)); }
            set { RequiredForms.Assign(value); }
        }
    }
}
