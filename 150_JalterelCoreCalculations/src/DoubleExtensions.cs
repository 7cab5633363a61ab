/*
 * Rounds to nearest int; midpoints go to even (2.5→2).
 */
using System;

namespace Jalterel.Core.Calculations
{
	public static class DoubleExtensions
	{
		public static int RoundToInt( this double value )
		{
			return (int) Math.Round( value, 0 );
		}
	}
}
