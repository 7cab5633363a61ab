/*
 * Copies an item document. The plain properties are assigned one by one. ActivityItems is then
 * cleared and refilled with entries from dest.CreateActivityItem, each filled by the activity
 * CopyTo, which gives dest new assembly reference objects.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ItemDocExtensions
    {
		public static void CopyTo(this IItemDoc source, IItemDoc dest)
		{
			dest.Category = source.Category;
			dest.DefaultActivity = source.DefaultActivity;
			dest.Description = source.Description;
			dest.Tags = source.Tags; // this doesn't clone
			dest.Taxable = source.Taxable;
			dest.OPable = source.OPable;
			dest.Coverage = source.Coverage;
			dest.DontApplyBSC = source.DontApplyBSC;
			dest.Unit = source.Unit;

			dest.LifeExpectancy = source.LifeExpectancy;
			dest.MaxDeprecPercent = source.MaxDeprecPercent;
			dest.Calculation = source.Calculation;

			dest.DefinitionNotes = source.DefinitionNotes;
			dest.DefinitionGraphic = source.DefinitionGraphic;
			dest.CustomDefinitionGraphic = source.CustomDefinitionGraphic;
			dest.SketchClass = source.SketchClass;

			dest.SketchGroup = source.SketchGroup;
			dest.SketchProperties = source.SketchProperties;
			dest.SearchFactor = source.SearchFactor;

			dest.LaborMinGroup = source.LaborMinGroup;

			// Clearing first makes dest's activity list match source's in count and order, with
			// nothing left from before.
			dest.ActivityItems.Clear();

			foreach (var itemActivity in source.ActivityItems)
			{
				var dstActivityItem = dest.CreateActivityItem();
				itemActivity.CopyTo(dstActivityItem);
				dest.ActivityItems.Add(dstActivityItem);
			}
		}
	}
}
