/*
 * Holds plain data pairs: MappingItemInfo keeps two strings, _cat and _sel, and MappingItem links
 * a cleaning item's info to a replacement item's info, storing both references as given.
 */
namespace Jalterel.Core.Project.Busi
{
    public class MappingItemInfo
    {
        public string _cat;
        public string _sel;

        public MappingItemInfo(string cat, string sel)
        {
            _cat = cat;
            _sel = sel;
        }
    }

    public class MappingItem
    {
        public MappingItemInfo _clnItm;
        public MappingItemInfo _replItm;

        public MappingItem(MappingItemInfo cleaningItem, MappingItemInfo replacementItem)
        {
            _clnItm = cleaningItem;
            _replItm = replacementItem;
        }
    }
}
