// Written from its callers (ExceptionItemsListDoc, ExceptionsListDoc), which no part of the tree held:
// the longest code that SysString.IncrementCode makes of a tax exception or exception item list name.
// 032's PriceList renames names in the same two lists within 40 characters.
namespace Ixrerio.Data.PLDoc
{
    public static class KeyTypeCodes
    {
        public const int EXTENSION_MISC_ID = 40;
    }
}
