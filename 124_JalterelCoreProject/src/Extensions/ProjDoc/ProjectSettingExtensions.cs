/*
 * Copies project settings and reads three optional display flags. CopyTo passes nine option and
 * list sub-objects to their own CopyTo, into the destination's existing objects, and assigns four
 * flags. The Get methods turn an unset flag into true.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ProjectSettingExtensions
    {
        public static void CopyTo(this IProjectSetting source, IProjectSetting dest)
        {
            source.PrintOpts.CopyTo(dest.PrintOpts);
            source.SktOpts.CopyTo(dest.SktOpts);
            source.ImageOpts.CopyTo(dest.ImageOpts);
            source.LinPrefixOpts.CopyTo(dest.LinPrefixOpts);
			source.CoverageTypes.CopyTo( dest.CoverageTypes );
			source.PrintCategories.CopyTo( dest.PrintCategories );
			source.PrintActivities.CopyTo( dest.PrintActivities );
			source.PrintFilters.CopyTo( dest.PrintFilters );

			source.MergeLists.CopyTo( dest.MergeLists );
			// These flags are nullable, since GetValueDefaultToTrue takes bool?, and they are
			// copied as is, so an unset source flag stays null rather than becoming true.
			dest.ShowAttachments = source.ShowAttachments;
			dest.ShowInspectionLink = source.ShowInspectionLink;
			dest.ShowRealTimeInspectionToolTip = source.ShowRealTimeInspectionToolTip;
            dest.AccumulateRemovalWithCategory = source.AccumulateRemovalWithCategory;
        }

        public static bool GetShowAttachments(this IProjectSetting doc)
        {
            return doc.ShowAttachments.GetValueDefaultToTrue();
        }

        public static bool GetShowInspectionLink(this IProjectSetting doc)
        {
            return doc.ShowInspectionLink.GetValueDefaultToTrue();
        }

        public static bool GetShowRealTimeInspectionToolTip(this IProjectSetting doc)
        {
            return doc.ShowRealTimeInspectionToolTip.GetValueDefaultToTrue();
        }

        /// <summary>
        /// Maps null to true and otherwise returns the stored value: null gives true, true gives
        /// true, false gives false.
        /// </summary>
        private static bool GetValueDefaultToTrue(this bool? value)
        {
            if (!value.HasValue)
            {
                return true;
            }
            return value.Value;
        }
    }
}
