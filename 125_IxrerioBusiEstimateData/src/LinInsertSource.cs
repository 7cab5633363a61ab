using Core.Data;
using Core.Sys;
using Core.Trail;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Tells line-item insertion why an item is being added.
    /// </summary>
    public enum LinInsertSource { Standard, Reprice, Modify, Copy, Replace,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		First,
		FromPaste,
		Macro,
		Other,
		PriceList,
		QuickEntry,
		Searching,
		TransferItem,
		XactCopy,
}
}
