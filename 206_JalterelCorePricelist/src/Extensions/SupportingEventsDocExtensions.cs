/*
 * Copies the labor, material and equipment supporting event collections, each through its own
 * CopyTo.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	public static class SupportingEventsDocExtensions
	{
		public static void CopyTo(this ISupportingEventsDoc source, ISupportingEventsDoc dest)
		{
			source.LaborSupportingEvents.CopyTo(dest.LaborSupportingEvents);
			source.MaterialSupportingEvents.CopyTo(dest.MaterialSupportingEvents);
			source.EquipmentSupportingEvents.CopyTo(dest.EquipmentSupportingEvents);
		}
	}
}
