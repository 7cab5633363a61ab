/*
 * Represents one ITEM_NOTE entry inside an item's notes container, holding an identifier attribute
 * and the note text.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarItemNoteDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEM_NOTE");
        internal static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("NOTE");
        internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

        /// <summary>
        /// Matches the ID schema pattern NOT[0-9]*. Within 10 characters that leaves up to seven
        /// digits, as in NOT0000001.
        /// </summary>
        public const string ID_PREFIX = "NOT";

        #region constructors

        public VarItemNoteDoc()
            : base(TAG_ID) { }

        public VarItemNoteDoc([NotNull] VarItemNoteDoc peer)
            : base(peer) { }

        #endregion

        [NotNull]
        public string NoteText 
        {
            // Despite the ATTR_ prefix, the note is declared as an optional child element of up to
            // 10000 characters. It goes through the editor-text read and write pair instead of the
            // plain attribute methods.
            [SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne,
                MaxLength=10000, RequiresReview = true)]
            get { return ReadEditorText(ATTR_NOTE); }
            set { WriteEditorText(ATTR_NOTE, value); }
        }

        public string ID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required, MaxLength = 10, Pattern = "NOT[0-9]*", RequiresReview = true)]
            get { return ReadString(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        public void Assign([NotNull] VarItemNoteDoc peer)
        {
            base.Assign(peer);
        }
    }
}
