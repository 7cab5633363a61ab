/*
 * An OUTER_HEADING element, the level directly under the checklist root, keyed by its id
 * attribute. Headings creates the child HEADINGS container on first access with this element as
 * its parent and caches it; DestroySubElements clears that cache so the child is recreated on the
 * next access.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ChecklistDoc;

namespace Core.Data
{
    // ================================================================================================================
    public class UnderwritingOuterHeadingDoc : XactDocContained, IUnderwritingOuterHeadingDoc
    {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("OUTER_HEADING");
        static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        static readonly XMLTag TAG_DESC = XMLTagStrings.GetTag("DESC");

        // --------------------------------------------------------------------------------------------------------------
        public UnderwritingOuterHeadingDoc() : base(TAG_NAME)
        {
        }

        // --------------------------------------------------------------------------------------------------------------
        public string ID => ReadString(ATTR_ID);

        // --------------------------------------------------------------------------------------------------------------
        public IUnderwritingHeadingsDoc Headings
        {
            get
            {
                if (_headings == null)
                {
                    // This element becomes the parent of the new HEADINGS container.
                    _headings = new UnderwritingHeadingsDoc(this);
                }
                return _headings;
            }
        }

        private UnderwritingDescription _desc;
        private UnderwritingHeadingsDoc _headings;

        // --------------------------------------------------------------------------------------------------------------
        protected override void DestroySubElements()
        {
            // Clearing the fields resets the lazy children; Headings rebuilds its child on the
            // next read.
            _desc = null;
            _headings = null;
        }

        // --------------------------------------------------------------------------------------------------------------
        public override string GetKey()
        {
            // Returns the id attribute read at call time, the same value ID exposes.
            return ID;
        }
    }
}
