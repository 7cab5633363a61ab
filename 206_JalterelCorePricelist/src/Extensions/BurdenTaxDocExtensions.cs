/*
 * Copies a burden tax entry's type and rate from one document to another.
 */
using System;


namespace Jalterel.Core.Pricelist.Extensions
{
	public static class BurdenTaxDocExtensions
	{
		public static void CopyTo( this IBurdenTaxDoc source, IBurdenTaxDoc dest )
		{
			dest.Type = source.Type;
			dest.Rate = source.Rate;
		}
	}
}
