/*
 * XML document with recycle bin settings stored as attributes of the RecycleBin element. It holds
 * the number of days to keep items, read and written as an integer, and a path string.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class RecycleBinDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("RecycleBin");
        private static readonly XMLTag ATTR_NUM_DAYS = XMLTagStrings.GetTag("numDaysToKeepInRecycleBin");
        private static readonly XMLTag ATTR_PATH = XMLTagStrings.GetTag("path");
        protected override XMLTag EleTag => TAG_ID;

        public RecycleBinDoc() : base(TAG_ID) { }

        public int NumDays
        {
            get => ReadInt(ATTR_NUM_DAYS);
            set => Write(ATTR_NUM_DAYS, value);
        }

        public string Path
        {
            get => ReadString(ATTR_PATH);
            set => Write(ATTR_PATH, value);
        }
    }
}
