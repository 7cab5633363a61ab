namespace Jalterel.Core.Calculations
{
	/// <summary>
	/// Single-character work codes for line-item activities. Default is Replace ("+").
	/// </summary>
	public static class Activity
	{
		public const string Remove = "-";
		public const string Replace = "+";
		public const string Reset = "R";
		public const string RemoveAndReplace = "&";
		public const string Repair = "F";
		public const string MaterialOnly = "M";
		public const string InstallOnly = "I";
		public const string Default = Replace;

		/// <summary>
		/// Returns a value indicating whether the specified string is a standard activity.
		/// </summary>
		/// <param name="act">the string to check</param>
		/// <returns>True if the string is a standard activity; false otherwise.</returns>
		public static bool IsStandard(string act)
		{
			// Only these seven exact codes count as standard. Null and any other string give
			// false.
			return (act == Remove || act == Replace || act == Reset || act == RemoveAndReplace || act == Repair
				|| act == MaterialOnly || act == InstallOnly);
		}

		/// <summary>
		/// Determines if this activity is a part of the specified one.
		/// </summary>
		public static bool IsPartOf(string compareToAct, string act)
		{
			// Every activity counts as part of itself, including non-standard codes.
			if (compareToAct == act)
				return true;

			switch (compareToAct)
			{
				// Replace is made up of material-only and install-only work.
				case Replace:
					return (act == MaterialOnly || act == InstallOnly);
				// Remove-and-replace covers removal, replacement, and both halves of a
				// replacement.
				case RemoveAndReplace:
					return (act == MaterialOnly || act == InstallOnly || act == Remove || act == Replace);
			}

			// case Remove, Reset, Repair, MaterialOnly, InstallOnly
			return false;
		}

		/// <summary>
		/// Returns a value indicating whether the specified activity can be used as an order activity.
		/// </summary>
		/// <param name="act">the activity to test</param>
		/// <returns>true if the activity can be used as an order activity, false otherwise</returns>
		public static bool IsLegal(string act)
		{
			return IsStandard(act);
		}

		/// <summary>
		/// Returns a value indicating whether the specified activity can be an used in depreciation.
		/// </summary>
		/// <param name="act">the activity to test</param>
		/// <returns>true if the activity can be used in depreciation, false otherwise</returns>
		public static bool CanDepreciate(string act)
		{
			// Every code except Reset can take depreciation, including null and unknown codes.
			return act != Reset;
		}

		/// <summary>
		/// True for any activity that includes replacement work.
		/// </summary>
		public static bool HasReplace(string act)
		{
			return act == Replace || act == RemoveAndReplace;
		}

		#region Taxable Overrides
		/// <summary>
		/// Some activities have different taxable activities if the product is only taxed up to
		/// the Dwelling limit.
		/// </summary>
		public static string TaxableActivityWhenExcessTaxed(string act)
		{
			// Both replacing activities are taxed as plain Replace.
			if (act == RemoveAndReplace || act == Replace)
				return Replace;
			if (act == MaterialOnly)
				return MaterialOnly;

			// A null result means the activity has no taxable override.
			return null;
		}
		#endregion
	}
}
