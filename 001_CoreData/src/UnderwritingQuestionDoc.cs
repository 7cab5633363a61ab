/*
 * A QUESTION element, the innermost level of the underwriting checklist, keyed by its attrib
 * attribute. Attribute reads that attribute on every access, and GetKey returns the same value.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ChecklistDoc;

namespace Core.Data
{
    // ================================================================================================================
    public class UnderwritingQuestionDoc : XactDocContained, IUnderwritingQuestionDoc
    {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTION");
        static readonly XMLTag TAG_DESC = XMLTagStrings.GetTag("DESC");
        static readonly XMLTag ATTR_ATTRIB = XMLTagStrings.GetTag("attrib");
        static readonly XMLTag ATTR_LIN_NUM = XMLTagStrings.GetTag("lineNum");
        static readonly XMLTag ATTR_IS_TEXT_ANSWER = XMLTagStrings.GetTag("isTextAnswer");
        static readonly XMLTag ATTR_DEFAULT_ANSWER = XMLTagStrings.GetTag("default");

        // --------------------------------------------------------------------------------------------------------------
        public UnderwritingQuestionDoc() : base(TAG_NAME)
        {
        }

        // --------------------------------------------------------------------------------------------------------------
        public string Attribute => ReadString(ATTR_ATTRIB);

        private UnderwritingDescription _desc;

        // --------------------------------------------------------------------------------------------------------------
        protected override void DestroySubElements()
        {
            // Resets the cached description field when the element's sub-elements are destroyed.
            _desc = null;
        }

        // --------------------------------------------------------------------------------------------------------------
        public override string GetKey()
        {
            // Questions are told apart by attrib, so two questions in one QUESTIONS container with
            // the same attrib share a key.
            return Attribute;
        }
    }
}
