/*
 * Copies the activity selection mode and the selected activities from one print settings object to
 * another.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class PrintActivitySettingsExtensions
	{
		public static void CopyTo( this IPrintActivitySettings source,
			IPrintActivitySettings dest )
		{
			dest.Select = source.Select;
			dest.SelectedActivities = source.SelectedActivities;
		}
	}
}
