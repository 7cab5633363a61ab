/*
 * Represents one additional-information history entry. It inherits the request flag, request guid,
 * timestamps, rooms and item-field map from the request/response entry base, and adds a single
 * free-text general note stored as editor text.
 */
using Core.Sys;

namespace Core.Data.SollaTro
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class AdditionalInfoHistoryEntryDoc : BaseRequestResponseHistoryEntryDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADDITIONAL_INFO_ENTRY");
        private static readonly XMLTag ATTR_GENERAL_NOTE = XMLTagStrings.GetTag("GEN_NOTE");

        public AdditionalInfoHistoryEntryDoc()
            : base(TAG_NAME)
        {
        }

        public AdditionalInfoHistoryEntryDoc(AdditionalInfoHistoryEntryDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        public string GeneralNote
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_GENERAL_NOTE);
            }
            set
            {
                // Null is turned into an empty string, so clearing the note stores an empty value
                // rather than passing null to the writer.
                WriteEditorText(ATTR_GENERAL_NOTE, value ?? string.Empty);
            }
        }

        public void Assign([NotNull] AdditionalInfoHistoryEntryDoc peer)
        {
            base.Assign(peer);
        }
    }
}
