/*
 * Wraps a PROGRESS_ITEM element; its desc, amount and checked attribute tags are resolved once,
 * and every instance uses the fixed TAG_ID.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class ProgressItemDoc : XactDoc
    {
        static ProgressItemDoc()
        {
            TAG_ID = XMLTagStrings.GetTag("PROGRESS_ITEM");

            ATTR_DESCRIPTION = XMLTagStrings.GetTag("desc");
            ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
            ATTR_CHECKED = XMLTagStrings.GetTag("checked");
        }

        public ProgressItemDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }
    }
}
