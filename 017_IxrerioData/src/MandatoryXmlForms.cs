/*
 * Models a MandatoryXmlCustomForms XML tree. The root has a Datasets container and a RequiredForms
 * container. Each Dataset entry carries an id, a comma-separated notRequiredIds list and its own
 * RequiredForms child, and each Form entry exposes an id and a title. The child wrappers are
 * created on first property access, cached in fields, and cleared in DestroySubElements so they
 * are rebuilt afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys.ScaledXML;
using Core.Sys;
using Core.Sys.NoRes;

namespace Ixrerio.Data
{
    /// <summary>
    /// MandatoryXmlFormsDoc
    /// </summary>
    public class MandatoryXmlFormsDoc : XactDoc
    {
        #region Private data

        private static readonly XMLTag TAG_NAME = (XMLTagStrings.GetTag("MandatoryXmlCustomForms"));

        /// <summary>
        /// Cached child wrappers; each stays null until its property is first read and is reset on
        /// teardown.
        /// </summary>
        private MandatoryXmlFormDatasetsDoc _datasets;
        private MandatoryXmlFormRequiredFormsDoc _requiredForms;

        #endregion Private data

        public MandatoryXmlFormsDoc()
            : base(TAG_NAME)
        {
        }

        protected override void DestroySubElements()
        {
            // Base teardown runs first, then the cached wrappers are dropped so old children are
            // not reused.
            base.DestroySubElements();
            _datasets = null;
            _requiredForms = null;
        }

        public MandatoryXmlFormDatasetsDoc Datasets => _datasets ?? (_datasets = new MandatoryXmlFormDatasetsDoc(this));

        /// <summary>
        /// Root-level required forms; the same container type is also created for each dataset
        /// through MandatoryXmlFormDatasetDoc.RequiredForms.
        /// </summary>
        public MandatoryXmlFormRequiredFormsDoc RequiredForms => _requiredForms ?? (_requiredForms = new MandatoryXmlFormRequiredFormsDoc(this));
    }
    /// <summary>
    /// MandatoryXmlFormDatasetsDoc
    /// </summary>
    public class MandatoryXmlFormDatasetsDoc : XactDocContainer<MandatoryXmlFormDatasetDoc>
    {
        #region Private data

        private static readonly XMLTag TAG_NAME = (XMLTagStrings.GetTag("Datasets"));

        #endregion Private data

        public MandatoryXmlFormDatasetsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
        
        protected override XMLTag EleTag => TAG_NAME;
    }
    /// <summary>
    /// MandatoryXmlFormDatasetDoc
    /// </summary>
    public class MandatoryXmlFormDatasetDoc : XactDocContained
    {
        #region Private data

        private static readonly XMLTag TAG_NAME = (XMLTagStrings.GetTag("Dataset"));
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_NOT_REQUIRED_IDS = XMLTagStrings.GetTag("notRequiredIds");

        #endregion

        public MandatoryXmlFormDatasetDoc()
            : base(TAG_NAME)
        {
        }

        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            // Each dataset caches its own required-forms wrapper, so the cache is cleared here as
            // it is at the root.
            _requiredForms = null;
        }
                
        protected override XMLTag EleTag => TAG_NAME;

        public string Id => ReadString(ATTR_ID);

        public string NotRequiredIdsRaw => ReadString(ATTR_NOT_REQUIRED_IDS);

        /// <summary>
        /// Trailing commas are stripped before splitting, so "a,b," gives a and b. Pieces are not
        /// trimmed, so "a, b" gives "a" and " b", and an empty raw string gives a list holding one
        /// empty string.
        /// </summary>
        public List<string> NotRequiredIds
            =>
                NotRequiredIdsRaw.TrimEnd(',')
                    .Split(new[] {','})
                    .ToList();

        #region RequiredForms
        private MandatoryXmlFormRequiredFormsDoc _requiredForms;
        /// <summary>
        /// Parented to this dataset, so each dataset reads its own RequiredForms child.
        /// </summary>
        public MandatoryXmlFormRequiredFormsDoc RequiredForms => _requiredForms ?? (_requiredForms = new MandatoryXmlFormRequiredFormsDoc(this));

        #endregion
    }
    /// <summary>
    /// MandatoryXmlFormRequiredFormsDoc
    /// </summary>
    public class MandatoryXmlFormRequiredFormsDoc : XactDocContainer<MandatoryXmlFormRequiredFormDoc>
    {
        #region Private data

        private static readonly XMLTag TAG_NAME = (XMLTagStrings.GetTag("RequiredForms"));

        #endregion

        public MandatoryXmlFormRequiredFormsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;        
    }
    /// <summary>
    /// MandatoryXmlFormRequiredFormDoc
    /// </summary>
    public class MandatoryXmlFormRequiredFormDoc : XactDocContained
    {
        #region Private data

        private static readonly XMLTag TAG_NAME = (XMLTagStrings.GetTag("Form"));
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_TITLE = XMLTagStrings.GetTag("title");

        #endregion Private data

        public MandatoryXmlFormRequiredFormDoc()
            : base(TAG_NAME)
        {
        }
        protected override XMLTag EleTag => TAG_NAME;
                
        /// <summary>
        /// Id and title are read straight from the element on every access.
        /// </summary>
        public string Id => ReadString(ATTR_ID);
        public string Title => ReadString(ATTR_TITLE);
    }
}
