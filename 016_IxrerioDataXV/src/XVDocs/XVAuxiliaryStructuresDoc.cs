/*
 * Wraps the XV_AUXILIARY_STRUCTURES element as a list of XVAuxiliaryStructureDoc children, plus
 * one XVAddFeaturesDoc created on first use. Add and Remove hand the given element to the base
 * child helpers. RemoveAll, Count and the Get methods use the tag-checking base calls, with the
 * tag taken from XVAuxiliaryStructureDoc. To walk the list, call GetFirst and then GetNext
 * repeatedly; each call returns a fresh wrapper that the base fills.
 */
#region Using Directives

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

#endregion Using Directives

namespace Ixrerio.Data.XV.XVDocs
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAuxiliaryStructuresDoc : XactDoc
    {
        #region Constructors

        public XVAuxiliaryStructuresDoc()
            : base(TAG_NAME)
        {
        }

        public XVAuxiliaryStructuresDoc(XVAuxiliaryStructuresDoc peer)
            : base(peer)
        {
        }

        public XVAuxiliaryStructuresDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructors

        #region Methods

        public void Assign(XVAuxiliaryStructuresDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Appends the given element as a child. This method checks neither its tag nor whether it
        /// is already present.
        /// </summary>
        public void Add(XVAuxiliaryStructureDoc xvAuxiliaryStructureDoc)
        {
            AppendChild(xvAuxiliaryStructureDoc);
        }

        public void Remove(XVAuxiliaryStructureDoc doc)
        {
            RemoveChild(doc);
        }

        /// <summary>
        /// Passes only the structure tag to the base. The cached AddFeatures wrapper is not touched
        /// here.
        /// </summary>
        public void RemoveAll()
        {
            RemoveChildrenCheckTag(XVAuxiliaryStructureDoc.TagName);
        }

        /// <summary>
        /// Builds an empty wrapper and asks the base to fill it with the n-th child carrying the
        /// structure tag. When that fails, doc is set to null and false is returned, so check the
        /// result before using doc.
        /// </summary>
        public bool Get(int n, out XVAuxiliaryStructureDoc doc)
        {
            XVAuxiliaryStructureDoc doc1 = new XVAuxiliaryStructureDoc();
            if (GetNthChildCheckTag(n, doc1))
            {
                doc = doc1;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetFirst(out XVAuxiliaryStructureDoc doc)
        {
            XVAuxiliaryStructureDoc doc1 = new XVAuxiliaryStructureDoc();
            if (GetFirstChildCheckTag(doc1))
            {
                doc = doc1;
                return true;
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Fills a new wrapper with the child that follows doc. At the end it gives null and
        /// returns false.
        /// </summary>
        public bool GetNext(XVAuxiliaryStructureDoc doc, out XVAuxiliaryStructureDoc nextDoc)
        {
            XVAuxiliaryStructureDoc doc1 = new XVAuxiliaryStructureDoc();
            if (GetNextChildCheckTag(doc, doc1))
            {
                nextDoc = doc1;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// The current value of doc is passed in before the out parameter overwrites it with the
        /// next element, or with null at the end. This suits a do/while walk that starts from
        /// GetFirst.
        /// </summary>
        public bool GetNext(ref XVAuxiliaryStructureDoc doc)
        {
            return GetNext(doc, out doc);
        }

        public bool GetPrev(XVAuxiliaryStructureDoc doc, out XVAuxiliaryStructureDoc prevDoc)
        {
            XVAuxiliaryStructureDoc doc1 = new XVAuxiliaryStructureDoc();
            if (GetPrevChildCheckTag(doc, doc1))
            {
                prevDoc = doc1;
                return true;
            }
            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Same pattern as the ref GetNext, but moving backwards; doc becomes null once there is no
        /// previous element.
        /// </summary>
        public bool GetPrev(ref XVAuxiliaryStructureDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Counts children through GetChildCountCheckTag with the structure tag.
        /// </summary>
        public int Count
        {
            get
            {
                return GetChildCountCheckTag(XVAuxiliaryStructureDoc.TagName);
            }
        }

        /// <summary>
        /// Created with this element as its parent on first access and cached in _addFeatures until
        /// DestroySubElements clears it.
        /// </summary>
        public XVAddFeaturesDoc AddFeatures
        {
            get
            {
                if (_addFeatures == null)
                {
                    _addFeatures = new XVAddFeaturesDoc(this);
                }

                return _addFeatures;
            }
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        /// <summary>
        /// Drops the cached wrapper, so the next AddFeatures access builds a new
        /// XVAddFeaturesDoc(this).
        /// </summary>
        protected override void DestroySubElements()
        {
            _addFeatures = null;
        }

        #endregion Properties

        #region Data Members

        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AUXILIARY_STRUCTURES");

        private XVAddFeaturesDoc _addFeatures;

        #endregion Data Members
    }
}
