/*
 * Models an underwriting checklist as a nested tree of XML-backed nodes: the checklist root holds
 * outer headings, each outer heading holds a headings container, each heading holds a questions
 * container, and each question carries attributes plus a description element. Each level reaches
 * its child wrappers through properties that build them on first access and cache them in a field.
 * DestroySubElements drops those cached wrappers so the next access builds them again. The
 * counting and scanning methods at the end walk children with GetFirst and GetNext rather than
 * through the Items lists.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Project.ChecklistDoc;

namespace Core.Data
{
    #region UnderwritingDescription class

    /// <summary>
    /// Exposes the text value of a description child element; the caller supplies the tag, and the
    /// question and heading classes below pass their own DESC tag.
    /// </summary>
    public class UnderwritingDescription : XactDoc
    {
        public UnderwritingDescription(XMLTag tag) : base(tag) { }
        public UnderwritingDescription([NotNull] UnderwritingDescription peer) : base(peer) { }
        public UnderwritingDescription([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag) { }
        /// <summary>
        /// Gets the text of the question.
        /// </summary>
        public string Text { get { return EleValue; } set { EleValue = value; } }
    }
    #endregion

    #region UnderwritingQuestionDoc class

    /// <summary>
    /// A single QUESTION element: its attrib, lineNum, isTextAnswer and default values are
    /// attributes read and written directly on the element, while the question text lives in a DESC
    /// child element.
    /// </summary>
    public class UnderwritingQuestionDoc : XactDocContained, IUnderwritingQuestionDoc
    {
        private static readonly XMLTag TAG_NAME         = XMLTagStrings.GetTag("QUESTION");
        /// <summary>
        /// Names the child element holding the question text; the heading and outer heading classes
        /// use the same DESC tag for their own descriptions.
        /// </summary>
        private static readonly XMLTag TAG_DESC         = XMLTagStrings.GetTag("DESC");
        private static readonly XMLTag ATTR_ATTRIB      = XMLTagStrings.GetTag("attrib");
        private static readonly XMLTag ATTR_LIN_NUM     = XMLTagStrings.GetTag("lineNum");
        private static readonly XMLTag ATTR_IS_TEXT_ANSWER = XMLTagStrings.GetTag("isTextAnswer");
        private static readonly XMLTag ATTR_DEFAULT_ANSWER = XMLTagStrings.GetTag("default");
        /// <summary>
        /// Cached wrapper for the DESC child; null until Description is first read or written, and
        /// reset by DestroySubElements.
        /// </summary>
        private UnderwritingDescription _desc;

        public UnderwritingQuestionDoc() : base(TAG_NAME) { }
        public UnderwritingQuestionDoc([NotNull] UnderwritingQuestionDoc peer) : base(peer) { }
        /// <summary>
        /// The unique key to the complete outer heading / heading / question combination for this instance
        /// </summary>
        public string Attribute    { get { return ReadString(ATTR_ATTRIB); } set { Write(ATTR_ATTRIB, value); } }
        /// <summary>
        /// The line number used on the report
        /// </summary>
        public int LineNumber      { get { return ReadInt(ATTR_LIN_NUM); } set { Write(ATTR_LIN_NUM, value); } }
        /// <summary>
        /// The default answer either will be 'Yes' or 'NA' only
        /// </summary>
        public string DefaultAnswer    { get { return ReadString(ATTR_DEFAULT_ANSWER); } set { Write(ATTR_DEFAULT_ANSWER, value); } }
        
        /// <summary>
        /// Creates the description wrapper with this node as parent on first use and reuses it
        /// afterwards, so every Description access goes through one object until the cache is
        /// cleared.
        /// </summary>
        private UnderwritingDescription QuestionDescription { get { if (_desc == null) { _desc = new UnderwritingDescription(this, TAG_DESC); } return _desc; } }
        /// <summary> 
        /// The text of the question
        /// </summary>
        public string Description { get { return QuestionDescription.Text ?? string.Empty; } set { QuestionDescription.Text = value; } }
        /// <summary>
        /// This refers to this questions answe being Text (dates, nûmbers etc) that are not Yes and NA. 
        /// In the home view treeview Yes and NA get a special image and everything else gets no image.
        /// </summary>
        public bool IsTextAnswer       { get { return ReadBool(ATTR_IS_TEXT_ANSWER); } set { Write(ATTR_IS_TEXT_ANSWER, value); } }
        protected override void DestroySubElements() { _desc = null; }
        /// <summary>
        /// Uses the attrib attribute as the item key rather than the line number or the
        /// description.
        /// </summary>
        public override string GetKey() { return this.Attribute; }
    }
    #endregion

    #region UnderwritingQuestionsDoc class

    /// <summary>
    /// Container for QUESTION elements under a heading; Items gives list access typed by the
    /// question interface, while the base container holds the concrete question nodes.
    /// </summary>
    public class UnderwritingQuestionsDoc : XactDocContainer<UnderwritingQuestionDoc>, IUnderwritingQuestionsDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTIONS");
        private XactDocList<IUnderwritingQuestionDoc, UnderwritingQuestionDoc> _underwritingQuestionsDoc;

        public UnderwritingQuestionsDoc() : base(TAG_NAME) { }
        public UnderwritingQuestionsDoc([NotNull] UnderwritingQuestionsDoc peer) : base(peer) { }
        /// <summary>
        /// Attaches the questions container to a parent node; UnderwritingHeadingDoc.Questions
        /// calls this with itself as parent.
        /// </summary>
        public UnderwritingQuestionsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
        /// <summary>
        /// The list is built lazily and dropped in DestroySubElements.
        /// </summary>
        public IList<IUnderwritingQuestionDoc> Items { get { return _underwritingQuestionsDoc ?? (_underwritingQuestionsDoc = new XactDocList<IUnderwritingQuestionDoc, UnderwritingQuestionDoc>(this)); } }
        /// <summary>
        /// Returns a new detached question; the caller attaches it through Items.
        /// </summary>
        public IUnderwritingQuestionDoc CreateItem() { return new UnderwritingQuestionDoc(); }
        protected override void DestroySubElements() { _underwritingQuestionsDoc = null; }
    }
    #endregion

    #region UnderwritingHeadingDoc class

    /// <summary>
    /// Wraps the HEADING element
    /// </summary>
    public class UnderwritingHeadingDoc : XactDocContained, IUnderwritingHeadingDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HEADING");
        private static readonly XMLTag ATTR_ID  = XMLTagStrings.GetTag("id");
        private static readonly XMLTag TAG_DESC = XMLTagStrings.GetTag("DESC");
        private UnderwritingQuestionsDoc _questions;
        private UnderwritingDescription _desc;

        public UnderwritingHeadingDoc() : base(TAG_NAME) { }
        public UnderwritingHeadingDoc([NotNull] UnderwritingHeadingDoc peer) : base(peer) { }

        /// <summary>
        /// The heading's id can only be read through this class; there is no setter for it here.
        /// </summary>
        public string ID { get { return ReadString(ATTR_ID); } }

        private UnderwritingDescription HeadingDescription { get { if (_desc == null) { _desc = new UnderwritingDescription(this, TAG_DESC); } return _desc; } }
        /// <summary>
        /// Returns an empty string rather than null when the DESC element has no text, so callers
        /// may read Length directly.
        /// </summary>
        public string Description { get { return HeadingDescription.Text ?? string.Empty; } }
        /// <summary>
        /// Builds the questions container with this heading as parent on first access;
        /// GetQuestionCount reads it for every heading, which also creates and caches the wrapper
        /// as a side effect.
        /// </summary>
        public UnderwritingQuestionsDoc Questions { get { if (_questions == null) { _questions = new UnderwritingQuestionsDoc(this); } return _questions; } }
        IUnderwritingQuestionsDoc IUnderwritingHeadingDoc.Questions { get { return Questions; } }
        protected override void DestroySubElements() { _desc = null; _questions = null; }
        public override string GetKey() { return ID; }
    }
    #endregion

    #region UnderwritingHeadingsDoc class

    /// <summary>
    /// Container of HEADING elements under one outer heading, with a question tally across all its
    /// headings.
    /// </summary>
    public class UnderwritingHeadingsDoc : XactDocContainer<UnderwritingHeadingDoc>, IUnderwritingHeadingsDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HEADINGS");
        private XactDocList<IUnderwritingHeadingDoc, UnderwritingHeadingDoc> _underwritingHeadingsDoc;

        public UnderwritingHeadingsDoc() : base(TAG_NAME) { }
        public UnderwritingHeadingsDoc([NotNull] UnderwritingHeadingsDoc peer) : base(peer) { }
        public UnderwritingHeadingsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
        /// <summary>
        /// The list is built lazily and dropped in DestroySubElements.
        /// </summary>
        public IList<IUnderwritingHeadingDoc> Items { get { return _underwritingHeadingsDoc ?? (_underwritingHeadingsDoc = new XactDocList<IUnderwritingHeadingDoc, UnderwritingHeadingDoc>(this)); } }
        public IUnderwritingHeadingDoc CreateItem() { return new UnderwritingHeadingDoc(); }
        protected override void DestroySubElements() { _underwritingHeadingsDoc = null; }

		/// <summary>
		/// Finds the sum of the questions for all the child headings.
		/// </summary>
		/// <returns>Underwriting question count.</returns>
        public int GetQuestionCount()
        {
            // Walks the headings with GetFirst and GetNext and adds each heading's question count;
            // for two headings holding 3 and 4 questions the result is 7, and with no headings
            // GetFirst fails, the loop never runs and 0 is returned.
            int questionCount = 0;
            UnderwritingHeadingDoc headingDoc;
            if (GetFirst(out headingDoc))
            {
                do
                {
                    questionCount += headingDoc.Questions.Count;
                }
                while (GetNext(ref headingDoc));
            }
            return questionCount;
        }
    }
    #endregion

    #region UnderwritingOuterHeadingDoc class

    /// <summary>
    /// Wraps the OUTER_HEADING element
    /// </summary>
    public class UnderwritingOuterHeadingDoc : XactDocContained, IUnderwritingOuterHeadingDoc
    {
        private static readonly XMLTag TAG_NAME  = XMLTagStrings.GetTag("OUTER_HEADING");
        private static readonly XMLTag ATTR_ID   = XMLTagStrings.GetTag("id");
        private static readonly XMLTag TAG_DESC  = XMLTagStrings.GetTag("DESC");

        /// <summary>
        /// Cached wrappers for the HEADINGS container and the DESC child, each built on first
        /// access and both cleared by DestroySubElements.
        /// </summary>
        private UnderwritingHeadingsDoc _headings;
        private UnderwritingDescription _desc;

        public UnderwritingOuterHeadingDoc() : base(TAG_NAME) { }
        public UnderwritingOuterHeadingDoc([NotNull] UnderwritingOuterHeadingDoc peer) : base(peer) { }

        /// <summary>
        /// The public id is read-only; writes go only through the explicit interface member below,
        /// which stores the id attribute.
        /// </summary>
        public string ID { get { return ReadString(ATTR_ID); } }
        string IUnderwritingOuterHeadingDoc.ID { get { return ID; } set { Write(ATTR_ID, value); } }
        private UnderwritingDescription OuterHeadingDescription { get { if (_desc == null) { _desc = new UnderwritingDescription(this, TAG_DESC); } return _desc; } }
        public string Description { get { return OuterHeadingDescription.Text ?? string.Empty; } }
        /// <summary>
        /// Same split for the description: public code can only read it, while the interface setter
        /// writes the text into the DESC child.
        /// </summary>
        string IUnderwritingOuterHeadingDoc.Description { get { return Description; } set { OuterHeadingDescription.Text = value; } }

        /// <summary>
        /// Creates the headings container with this outer heading as parent on first access and
        /// returns the cached one afterwards.
        /// </summary>
        public UnderwritingHeadingsDoc Headings { get { if (_headings == null) { _headings = new UnderwritingHeadingsDoc(this); } return _headings; } }
        IUnderwritingHeadingsDoc IUnderwritingOuterHeadingDoc.Headings { get { return Headings; } }
        protected override void DestroySubElements() { _desc = null; _headings = null; }
        public override string GetKey() { return ID; }
    }
    #endregion

    #region UnderwritingChecklistDoc class

    /// <summary>
    /// Root UNDERWRITING_CHECKLIST element: it carries the commentsTitle and lastModified
    /// attributes and contains the outer headings.
    /// </summary>
    public class UnderwritingChecklistDoc : XactDocContainer<UnderwritingOuterHeadingDoc>, IUnderwritingChecklistDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UNDERWRITING_CHECKLIST");
        private static readonly XMLTag ATTR_COMMENTS_TITLE  = XMLTagStrings.GetTag("commentsTitle");
        private static readonly XMLTag ATTR_LAST_MODIFIED   = XMLTagStrings.GetTag("lastModified");

		/// <summary>Builds an Underwriting checklist from scratch.</summary>
		public UnderwritingChecklistDoc() : base(TAG_NAME) { }
        public UnderwritingChecklistDoc([NotNull] UnderwritingChecklistDoc peer) : base(peer) { }
        public UnderwritingChecklistDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
        public XWDateTime LastModified { get { return ReadDateTime(ATTR_LAST_MODIFIED); } set { Write(ATTR_LAST_MODIFIED,value); } }
        /// <summary>
        /// The interface exposes a plain DateTime: reading unwraps the stored XWDateTime, and
        /// writing first reads the current value to keep its SaveFormat, then wraps the new
        /// DateTime in that format before storing it.
        /// </summary>
        DateTime IUnderwritingChecklistDoc.LastModified { get { return LastModified.DateTime; } set { LastModified = new XWDateTime(value, LastModified.SaveFormat); } }
        public string CommentsTitle { get { return ReadString(ATTR_COMMENTS_TITLE); } set { Write(ATTR_COMMENTS_TITLE,value); } }
        private XactDocList<IUnderwritingOuterHeadingDoc, UnderwritingOuterHeadingDoc> _underwritingChecklistDoc;
        /// <summary>
        /// The list is built lazily and dropped in DestroySubElements.
        /// </summary>
        public IList<IUnderwritingOuterHeadingDoc> Items { get { return _underwritingChecklistDoc ?? (_underwritingChecklistDoc = new XactDocList<IUnderwritingOuterHeadingDoc, UnderwritingOuterHeadingDoc>(this)); } }
        public IUnderwritingOuterHeadingDoc CreateItem() { return new UnderwritingOuterHeadingDoc(); }
        protected override void DestroySubElements() { _underwritingChecklistDoc = null; }
        
        /// <summary>
        /// Reports whether any outer heading has description text, stopping at the first one found;
        /// an empty checklist returns false, and text made only of spaces still counts because only
        /// Length is checked.
        /// </summary>
        public bool ContainsNonEmptyOuterHeadingTitle()
        {
            UnderwritingOuterHeadingDoc doc;
            if (GetFirst(out doc))
            {
                do
                {
                    // Description falls back to an empty string instead of null, so reading Length
                    // here cannot hit a null.
                    if (doc.Description.Length > 0)
                    {
                        return true;
                    }
                }
                while (GetNext(ref doc));
            }
            return false;
        }
    }
    #endregion
}
