/*
 * The QUESTIONS container under a heading, holding QUESTION elements. It is built with its parent
 * heading, exposes children through an XactDocList that Items creates once and caches, and
 * DestroySubElements clears that cache so the list is wrapped afresh on the next access.
 * CreateItem returns a new question that is not yet attached.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ChecklistDoc;

namespace Core.Data
{
    // ================================================================================================================
    public class UnderwritingQuestionsDoc : XactDocContainer<UnderwritingQuestionDoc>, IUnderwritingQuestionsDoc, ICollectionDoc<IUnderwritingQuestionDoc>
    {
        // --------------------------------------------------------------------------------------------------------------
        public UnderwritingQuestionsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        // --------------------------------------------------------------------------------------------------------------
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTIONS");

        // --------------------------------------------------------------------------------------------------------------
        public System.Collections.Generic.IList<IUnderwritingQuestionDoc> Items
        {
            get
            {
                if (_underwritingQuestionsDoc == null)
                {
                    // Typed so callers see IUnderwritingQuestionDoc while the list holds this
                    // container's UnderwritingQuestionDoc elements.
                    _underwritingQuestionsDoc = new XactDocList<IUnderwritingQuestionDoc, UnderwritingQuestionDoc>(this);
                }

                return _underwritingQuestionsDoc;
            }
        }

        // --------------------------------------------------------------------------------------------------------------
        public IUnderwritingQuestionDoc CreateItem()
        {
            // The caller gets a detached element; nothing here inserts it into Items.
            return new UnderwritingQuestionDoc();
        }

        private XactDocList<IUnderwritingQuestionDoc, UnderwritingQuestionDoc> _underwritingQuestionsDoc;

        // --------------------------------------------------------------------------------------------------------------
        protected override void DestroySubElements()
        {
            // After this, Items builds a new list over the current children.
            _underwritingQuestionsDoc = null;
        }
    }
}
