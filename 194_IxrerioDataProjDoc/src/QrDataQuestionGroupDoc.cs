/*
 * Describes one question group by id, display order and rich-text notes, each stored on its own
 * element. QrDataQuestionGroupsDoc keeps these groups sorted by ID and looks up their notes
 * through GetNotesByID.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    public partial class QrDataQuestionGroupDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTION_GROUP");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("idNum");
        private static readonly XMLTag ATTR_ORDER = XMLTagStrings.GetTag("order");
        private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("NOTES");

        public QrDataQuestionGroupDoc() : base(TAG_NAME) { }

        public QrDataQuestionGroupDoc(QrDataQuestionGroupDoc peer) : base(peer) { }

        public QrDataQuestionGroupDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// ID is both the sort key and the uniqueness key in QrDataQuestionGroupsDoc.Add, which
        /// replaces any group with an equal ID.
        /// </summary>
        public int ID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        /// <summary>
        /// Order is stored but plays no part in how QrDataQuestionGroupsDoc positions groups; that
        /// container sorts by ID only.
        /// </summary>
        public int Order
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_ORDER); }
            set { Write(ATTR_ORDER, value); }
        }

        /// <summary>
        /// Kept as editor text in a child element, not as an attribute.
        /// </summary>
        public string Notes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return ReadEditorText(ATTR_NOTES); }
            set { WriteEditorText(ATTR_NOTES, value); }
        }

        public void Assign(QrDataQuestionGroupDoc peer) { base.Assign(peer); }
    }
}
