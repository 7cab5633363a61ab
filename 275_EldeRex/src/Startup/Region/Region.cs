/*
 * Pairs a display name with the application region it selects; several display names can map to
 * the same region.
 */
using Jalterel.Core.Project;
using ApplicationRegionEnum = Core.Data.ApplicationRegionEnum;

namespace EldeRex.Startup.Region
{
	public class Region
	{
		public string DisplayName { get; }
		public ApplicationRegionEnum ApplicationRegion { get; }

		public Region(string name, ApplicationRegionEnum applicationRegion)
		{
			DisplayName = name;
			ApplicationRegion = applicationRegion;
		}
	}
}
