/*
 * Copies a header document either fully or without its child collections. CopyTo copies Items
 * through that collection's own CopyTo. It then rebuilds ActivityItems from entries made by
 * dest.CreateActivityItem and filled by the activity CopyTo. Last, it copies the plain properties
 * through CopyToExcludeChildren.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
    public static class HeaderDocExtensions
    {
		public static void CopyTo(this IHeaderDoc source, IHeaderDoc dest)
		{
			source.Items.CopyTo(dest.Items);

			dest.ActivityItems.Clear();

			foreach (var activityItem in source.ActivityItems)
			{
				var activityItem2 = dest.CreateActivityItem();
				activityItem.CopyTo(activityItem2);
				dest.ActivityItems.Add(activityItem2);
			}

			source.CopyToExcludeChildren(dest);
		}

		/// <summary>
		/// Leaves Items and ActivityItems alone, so the header's own properties can be updated
		/// without rebuilding its children. Each value is assigned directly.
		/// </summary>
		public static void CopyToExcludeChildren(this IHeaderDoc source, IHeaderDoc dest)
		{
			dest.Name = source.Name;
			dest.Category = source.Category;
			dest.DefaultActivity = source.DefaultActivity;

			dest.Description = source.Description;
			dest.Tags = source.Tags;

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
		}
	}
}
