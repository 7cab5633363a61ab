/*
 * Copies a whole price list document section by section, delegating to each section's own CopyTo,
 * and tells whether the document's version is at or above the threshold for taxable defaults.
 */
using System;
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class PLDocExtensions
	{
		/// <summary>
		/// The minimum document version for which IsTaxableDefaultVersion returns true.
		/// </summary>
		public const double TAXABLE_DEFAULTS_VERSION = 6.0;

		public static void CopyTo(this IPLDoc source, IPLDoc dest)
		{
			dest.Version = source.Version;
			source.PLInfo.CopyTo(dest.PLInfo);
			source.BurdenTaxes.CopyTo(dest.BurdenTaxes);
			source.Jurisdictions.CopyTo(dest.Jurisdictions);
			source.SupportingEvents.CopyTo(dest.SupportingEvents);
			source.Components.CopyTo(dest.Components);
			source.Categories.CopyTo(dest.Categories);
			source.ItemTree.CopyTo(dest.ItemTree);
			source.Minimums.CopyTo(dest.Minimums);
			source.PLFees.CopyTo(dest.PLFees);
		}

		public static bool IsTaxableDefaultVersion(this IPLDoc doc)
		{
			// For example, version 6.0 or 7.5 gives true, and 5.9 gives false.
			if (doc.Version >= TAXABLE_DEFAULTS_VERSION)
				return true;
			return false;
		}
	}
}
