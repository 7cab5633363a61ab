namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;
	using System;
	using System.Collections.Generic;

	public static class PLFeesDocExtensions
	{
		/// <summary>
		/// Replaces the destination's fee list with new items from dest.CreateItem, each filled by
		/// the single-fee CopyTo, in source order.
		/// </summary>
		public static void CopyTo(this IPLFeesDoc source, IPLFeesDoc dest)
		{
			dest.Items.Clear();
			foreach (var f in source.Items)
			{
				var n = dest.CreateItem();
				f.CopyTo(n);
				dest.Items.Add(n);
			}
		}
	}
}
