/*
 * Describes one Dataset element. It holds an id, a comma-separated list of ids that are not
 * required, and a nested RequiredForms container. The container is created on first access and
 * cached, and DestroySubElements drops that cache so the next access builds a fresh one bound to
 * this node.
 */
using Core.Sys.ScaledXML;
using Core.Sys;
using System.Collections.Generic;
using System.Linq;

namespace Ixrerio.Data
{
    public class MandatoryXmlCustomFormDatasetDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Dataset");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_NOT_REQUIRED_IDS = XMLTagStrings.GetTag("notRequiredIds");

        public MandatoryXmlCustomFormDatasetDoc() : base(TAG_NAME)
        {
        }
        /// <summary>
        /// Destroys the base elements and drops the cached sub-elements
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            // If this were not cleared, RequiredForms would keep returning a container built for
            // sub-elements that were just destroyed.
            _requiredForms = null;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string Id
        {
            get { return ReadString(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        public string NotRequiredIdsRaw
        {
            get { return ReadString(ATTR_NOT_REQUIRED_IDS); }
            set { Write(ATTR_NOT_REQUIRED_IDS, value); }
        }

        public List<string> NotRequiredIds
        {
            get
            {
                // Trailing commas are trimmed before splitting, so "a,b," gives [a, b]. An empty
                // raw value gives a list with one empty string, and spaces after commas stay part
                // of the ids.
                return NotRequiredIdsRaw.TrimEnd(',').Split(',').ToList();
            }
        }

        private MandatoryXmlCustomFormRequiredFormsDoc _requiredForms;

        public MandatoryXmlCustomFormRequiredFormsDoc RequiredForms
        {
            get { return _requiredForms ?? (_requiredForms = new MandatoryXmlCustomFormRequiredFormsDoc(this)); }
            // Copies the given forms into the existing container through Assign instead of
            // replacing the reference.
            set { RequiredForms.Assign(value); }
        }
    }
}
