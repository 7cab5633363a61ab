/*
 * True for a price list Version of 6.0 or above, false below, such as 5.9.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;
	using System;

	public static class PLDocExtensions
	{
		public static bool IsTaxableDefaultVersion(this IPLDoc doc)
		{
			if (doc.Version >= 6.0)
				return true;

			return false;
		}
	}
}
