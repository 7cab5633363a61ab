/*
 * Roof waste applies only to a non-null item whose definition allows roof waste calculation, whose
 * activity is not a removal, and whose Waste option is "999".
 */
using Sketch.CoreInterface;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
	public static class RoofWaste
	{
		public static bool Apply(ISketchTransferItemDoc item)
		{
			return item is object &&
				item.ItemDef.HasRoofWasteCalc &&
				item.Act != SktActivity.REMOVE &&
				item.Act != SktActivity.REMOVE_REPLACE &&
				item.SketchOptionsList.TryGetValue("Waste", out string wasteValue) &&
				wasteValue == "999";
		}
	}
}
