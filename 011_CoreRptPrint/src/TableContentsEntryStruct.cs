/*
 * Pairs one table-of-contents record string with a page number; both fields are internal to this
 * assembly.
 */
namespace Core.Rpt.Print
{
    public struct TableContentsEntryStruct
    {
        internal string _record;
        internal int _pageNumber;
        
        internal TableContentsEntryStruct(string rec, int pageNum)
        {
            _record = rec;
            _pageNumber = pageNum;
        }

    }
}
