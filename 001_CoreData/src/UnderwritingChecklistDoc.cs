/*
 * Root of an underwriting checklist document, an XML element that contains outer headings. Items
 * wraps this container in a lazily built XactDocList typed to the interface, CreateItem makes a
 * new outer heading element, and DestroySubElements drops the cached list so the next Items call
 * builds it again. LastModified reads its attribute on each access rather than caching it.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ChecklistDoc;

namespace Core.Data
{
    // ================================================================================================================
    public class UnderwritingChecklistDoc : XactDocContainer<UnderwritingOuterHeadingDoc>, IUnderwritingChecklistDoc, ICollectionDoc<IUnderwritingOuterHeadingDoc>
    {
        // --------------------------------------------------------------------------------------------------------------
        public UnderwritingChecklistDoc() : base(TAG_NAME)
        {
        }

        // --------------------------------------------------------------------------------------------------------------
        public XWDateTime LastModified => ReadDateTime(ATTR_LAST_MODIFIED);
        
        // --------------------------------------------------------------------------------------------------------------
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UNDERWRITING_CHECKLIST");
        static readonly XMLTag ATTR_COMMENTS_TITLE = XMLTagStrings.GetTag("commentsTitle");
        static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");

        // --------------------------------------------------------------------------------------------------------------
        public System.Collections.Generic.IList<IUnderwritingOuterHeadingDoc> Items
        {
            // The list is built on first use and cached in _underwritingChecklistDoc until
            // DestroySubElements clears it.
            get
            {
                if (_underwritingChecklistDoc == null)
                {
                    _underwritingChecklistDoc = new XactDocList<IUnderwritingOuterHeadingDoc, UnderwritingOuterHeadingDoc>(this);
                }

                return _underwritingChecklistDoc;
            }
        }

        // --------------------------------------------------------------------------------------------------------------
        public IUnderwritingOuterHeadingDoc CreateItem()
        {
            // The new element is not added to Items here.
            return new UnderwritingOuterHeadingDoc();
        }

        /// <summary>
        /// Cached list view; null means it has not been built yet.
        /// </summary>
        private XactDocList<IUnderwritingOuterHeadingDoc, UnderwritingOuterHeadingDoc> _underwritingChecklistDoc;

        // --------------------------------------------------------------------------------------------------------------
        protected override void DestroySubElements()
        {
            _underwritingChecklistDoc = null;
        }
    }
}
