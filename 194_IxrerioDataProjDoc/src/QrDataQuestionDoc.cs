/*
 * Represents one questionnaire question: its id, group, display order, up to five option texts,
 * the chosen answer with a copy of its text, rich-text notes, and a comma list naming which
 * options require comments. Properties map one-to-one onto attributes with two exceptions. The
 * Answer setter also fills AnswerText from the matching option, and Description builds its key
 * from a locale string on each call. The option count and the comment check both read option data
 * back from the element, so they reflect whatever was last written.
 */
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
    public partial class QrDataQuestionDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTION");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("idNum");
        private static readonly XMLTag ATTR_GRP = XMLTagStrings.GetTag("grp");
        private static readonly XMLTag ATTR_ORDER = XMLTagStrings.GetTag("order");
        private static readonly XMLTag ATTR_OPT1 = XMLTagStrings.GetTag("opt1");
        private static readonly XMLTag ATTR_OPT2 = XMLTagStrings.GetTag("opt2");
        private static readonly XMLTag ATTR_OPT3 = XMLTagStrings.GetTag("opt3");
        private static readonly XMLTag ATTR_OPT4 = XMLTagStrings.GetTag("opt4");
        private static readonly XMLTag ATTR_OPT5 = XMLTagStrings.GetTag("opt5");
        private static readonly XMLTag ATTR_ANSWER = XMLTagStrings.GetTag("ans");
        private static readonly XMLTag ATTR_ANSWER_TEXT = XMLTagStrings.GetTag("ansText");
        private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("NOTES");
        private static readonly XMLTag ATTR_COMMENTS_REQ = XMLTagStrings.GetTag("commentsReq");

        public QrDataQuestionDoc() : base(TAG_NAME) { }

        public QrDataQuestionDoc(QrDataQuestionDoc peer) : base(peer) { }

        public QrDataQuestionDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public int ID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        public string Description
        {
            // Excluded from the schema. The key is built on each access by lowercasing the locale
            // string and looking up its tag, so the getter and setter hit the same attribute.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ReadString(XMLTagStrings.GetTag("en-US".ToLower())); }
            set { Write(XMLTagStrings.GetTag("en-US".ToLower()), value); }
        }

        /// <summary>
        /// QrDataQuestionsDoc.GetCount(groupID) counts questions by comparing against this value.
        /// </summary>
        public int Group
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_GRP); }
            set { Write(ATTR_GRP, value); }
        }

        /// <summary>
        /// Order, not ID, decides where QrDataQuestionsDoc.Add inserts a new question.
        /// </summary>
        public int Order
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_ORDER); }
            set { Write(ATTR_ORDER, value); }
        }

        public string Opt1
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_OPT1); }
            set { Write(ATTR_OPT1, value); }
        }

        public string Opt2
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_OPT2); }
            set { Write(ATTR_OPT2, value); }
        }

        public string Opt3
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_OPT3); }
            set { Write(ATTR_OPT3, value); }
        }

        public string Opt4
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_OPT4); }
            set { Write(ATTR_OPT4, value); }
        }

        public string Opt5
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_OPT5); }
            set { Write(ATTR_OPT5, value); }
        }

        public string AnswerText
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_ANSWER_TEXT); }
            set { Write(ATTR_ANSWER_TEXT, value); }
        }

        /// <summary>
        /// Raw comma-separated list of option names such as "opt1,opt3"; IsOptCommentsRequired
        /// parses it.
        /// </summary>
        public string CommentsRequired
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_COMMENTS_REQ); }
            set { Write(ATTR_COMMENTS_REQ, value); }
        }

        /// <summary>
        /// Splits the stored list on commas and compares each piece exactly, including case and
        /// spacing, with the name of the requested option. Example: "opt2,opt4" with Opt4 finds
        /// "opt4" in the second piece and returns true, while " opt4" with a leading space would
        /// not match. An empty list returns false at once, and a selection other than Opt1 to Opt5
        /// never matches.
        /// </summary>
        public bool IsOptCommentsRequired(QRQuestionSelection opt)
        {
            string commentsReq = ReadString(ATTR_COMMENTS_REQ);
            // Split on an empty string would yield one empty piece that matches nothing anyway.
            // Returning early gives the same result and skips the loop.
            if (0 == commentsReq.Length)
                return false;
            string[] parts = commentsReq.Split(',');
            foreach (string part in parts)
            {
                switch (opt)
                {
                    case QRQuestionSelection.Opt1:
                        if (part == "opt1")
                            return true;
                        break;
                    case QRQuestionSelection.Opt2:
                        if (part == "opt2")
                            return true;
                        break;
                    case QRQuestionSelection.Opt3:
                        if (part == "opt3")
                            return true;
                        break;
                    case QRQuestionSelection.Opt4:
                        if (part == "opt4")
                            return true;
                        break;
                    case QRQuestionSelection.Opt5:
                        if (part == "opt5")
                            return true;
                        break;

                }
            }
            return false;
        }

        public QRQuestionSelection Answer
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (QRQuestionSelection)ReadInt(ATTR_ANSWER); }
            // Stores the selection as an integer, then copies the chosen option's current text
            // into AnswerText. Later edits to Opt1 to Opt5 do not update that text. For a
            // selection other than Opt1 to Opt5, AnswerText keeps its previous value.
            set
            {
                Write(ATTR_ANSWER, (int)value);
                switch (value)
                {
                    case QRQuestionSelection.Opt1: Write(ATTR_ANSWER_TEXT, Opt1); break;
                    case QRQuestionSelection.Opt2: Write(ATTR_ANSWER_TEXT, Opt2); break;
                    case QRQuestionSelection.Opt3: Write(ATTR_ANSWER_TEXT, Opt3); break;
                    case QRQuestionSelection.Opt4: Write(ATTR_ANSWER_TEXT, Opt4); break;
                    case QRQuestionSelection.Opt5: Write(ATTR_ANSWER_TEXT, Opt5); break;
                }
            }
        }

        public string Notes
        {
            // Notes is stored as an element holding editor text rather than as an attribute, read
            // and written through the editor-text helpers.
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return ReadEditorText(ATTR_NOTES); }
            set { WriteEditorText(ATTR_NOTES, value); }
        }

        public void Assign(QrDataQuestionDoc peer) { base.Assign(peer); }

        /// <summary>
        /// Checks from Opt5 down and returns the position of the highest non-empty option, not the
        /// number of filled ones. Example: Opt1 and Opt3 set with Opt2 empty gives 3; all empty
        /// gives 0.
        /// </summary>
        public int GetNumberOfAnswerOptions()
        {
            if (Opt5.Length > 0)
                return 5;
            if (Opt4.Length > 0)
                return 4;
            if (Opt3.Length > 0)
                return 3;
            if (Opt2.Length > 0)
                return 2;
            if (Opt1.Length > 0)
                return 1;
            return 0;
        }
    }
}
