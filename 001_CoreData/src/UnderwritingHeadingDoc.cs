/*
 * A single HEADING element of the underwriting checklist, keyed by its id attribute. Its questions
 * live in a child QUESTIONS container that Questions creates on first access with this heading as
 * parent and then caches; DestroySubElements drops the cached child so it is rebuilt on the next
 * access.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ChecklistDoc;

namespace Core.Data
{
    // ================================================================================================================
    public class UnderwritingHeadingDoc : XactDocContained, IUnderwritingHeadingDoc
    {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HEADING");
        static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        static readonly XMLTag TAG_DESC = XMLTagStrings.GetTag("DESC");

        // --------------------------------------------------------------------------------------------------------------
        public UnderwritingHeadingDoc() : base(TAG_NAME)
        {
        }

        // --------------------------------------------------------------------------------------------------------------
        public string ID => ReadString(ATTR_ID);

        // --------------------------------------------------------------------------------------------------------------
        public IUnderwritingQuestionsDoc Questions
        {
            get
            {
                if (_questions == null)
                {
                    // Passing this makes the heading the parent of the QUESTIONS element.
                    _questions = new UnderwritingQuestionsDoc(this);
                }

                return _questions;
            }
        }

        private UnderwritingDescription _desc;
        private UnderwritingQuestionsDoc _questions;

        // --------------------------------------------------------------------------------------------------------------
        protected override void DestroySubElements()
        {
            // Both cached fields are dropped; Questions recreates its child on the next read.
            _desc = null;
            _questions = null;
        }

        // --------------------------------------------------------------------------------------------------------------
        public override string GetKey()
        {
            // The key is the id attribute as read at call time, so it follows any rewrite of that
            // attribute.
            return ID;
        }
    }
}
