/*
 * Treats a null key, or one whose name is null or empty, as empty.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	public static class PLKeyExtensions
	{
		public static bool IsNullOrEmpty(this PLKey a)
		{
			return string.IsNullOrEmpty(a?.Name);
		}
	}
}
