/*
 * The HEADINGS container inside an outer heading, holding HEADING elements. It needs a parent
 * document at construction, exposes its children through an XactDocList created on first Items
 * access and cached, and forgets that list in DestroySubElements so it is rebuilt later.
 * CreateItem returns a fresh heading element that is not yet part of the list.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ChecklistDoc;

namespace Core.Data
{
    // ================================================================================================================
    public class UnderwritingHeadingsDoc : XactDocContainer<UnderwritingHeadingDoc>, IUnderwritingHeadingsDoc, ICollectionDoc<IUnderwritingHeadingDoc>
    {
        // --------------------------------------------------------------------------------------------------------------
        public UnderwritingHeadingsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        // --------------------------------------------------------------------------------------------------------------
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HEADINGS");

        // --------------------------------------------------------------------------------------------------------------
        public System.Collections.Generic.IList<IUnderwritingHeadingDoc> Items
        {
            get
            {
                if (_underwritingHeadingsDoc == null)
                {
                    // The list wraps this container and presents its UnderwritingHeadingDoc
                    // children as IUnderwritingHeadingDoc.
                    _underwritingHeadingsDoc = new XactDocList<IUnderwritingHeadingDoc, UnderwritingHeadingDoc>(this);
                }

                return _underwritingHeadingsDoc;
            }
        }

        // --------------------------------------------------------------------------------------------------------------
        public IUnderwritingHeadingDoc CreateItem()
        {
            return new UnderwritingHeadingDoc();
        }

        private XactDocList<IUnderwritingHeadingDoc, UnderwritingHeadingDoc> _underwritingHeadingsDoc;

        // --------------------------------------------------------------------------------------------------------------
        protected override void DestroySubElements()
        {
            // Only the cached list is dropped; the next Items call wraps the container again.
            _underwritingHeadingsDoc = null;
        }
    }
}
