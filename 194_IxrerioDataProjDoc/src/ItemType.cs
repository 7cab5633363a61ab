using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Members after Unknown count up implicitly, so SummaryRef = 1 through Sound = 5. Inserting a
	/// member shifts every later value.
	/// </summary>
	public enum ItemType : int
	{
		Unknown			= 0,
		SummaryRef,
		PLRef,
		Note,
		Image,
		Sound,
		// Named by 218 (extraction note line items, which it does not accumulate), which no version of the
		// enum held; added at the end, no number moved.
		NoteExtraction,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		ITEM_ICON_TEXT = 7,
		SubCategory = 8,
		Choice = 9,
		RefCosting1 = 10,
		RefCosting2 = 11,
		RefCosting3 = 12,
		Predefined = 13,
		Estimate = 14,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		Line = 15,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		Sketch = 16,
	}
}
