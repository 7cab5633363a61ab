namespace Jalterel.Core.Pricelist.Extensions
{
	using System;

	public static class PLKeyExtensions
	{
		/// <summary>
		/// Returns true for a null key as well as for a null or empty Name.
		/// </summary>
		public static bool IsNullOrEmpty(this PLKey a)
		{
			return String.IsNullOrEmpty(a?.Name);
		}
	}
}
