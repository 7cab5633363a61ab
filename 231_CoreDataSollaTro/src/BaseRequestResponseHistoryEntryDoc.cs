/*
 * History entry base that adds a request flag and a request guid attribute to the shared
 * history-entry fields. Both are plain read/write attributes with no checks. The class is concrete
 * and public, and subclasses such as the additional-info entry supply their own tag through the
 * constructor.
 */
using Core.Sys;

namespace Core.Data.SollaTro
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class BaseRequestResponseHistoryEntryDoc : BaseHistoryEntryDoc
    {
        private static readonly XMLTag ATTR_REQUEST = XMLTagStrings.GetTag("request");
        private static readonly XMLTag REQUEST_GUID = XMLTagStrings.GetTag("requestGuid");
        public BaseRequestResponseHistoryEntryDoc(XMLTag tag)
            : base(tag)
        {
        }

        public BaseRequestResponseHistoryEntryDoc(BaseRequestResponseHistoryEntryDoc peer)
            : base(peer)
        {
        }

        public bool Request
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_REQUEST);
            }
            set
            {
                Write(ATTR_REQUEST, value);
            }
        }

        public string RequestGuid
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(REQUEST_GUID);
            }
            set
            {
                // Stored as given; unlike the editor-text notes, a null value is passed straight
                // to Write.
                Write(REQUEST_GUID, value);
            }
        }
    }
}
