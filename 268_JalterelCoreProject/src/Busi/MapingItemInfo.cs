/*
 * Holds two string values, cat and sel, per item, and pairs the values of a cleaning item with
 * those of a replacement item in public fields.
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
