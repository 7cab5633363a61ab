namespace Ixrerio.Busi.Transfer
	{
	/// <summary>
	/// Which rows of taxable amounts are worked out; Total covers every row above it.
	/// </summary>
	public enum TaxType
		{
		/// <summary>
		/// Calculates taxable materials for both structure and contents.
		/// </summary>
		Mat,
		/// <summary>
		/// Calculates taxable materials for structure only.
		/// </summary>
		MatCS,
		/// <summary>
		/// Calculates taxable materials for contents only.
		/// </summary>
		MatNCS,
		/// <summary>
		/// Calculates taxable labor for both structure and contents.
		/// </summary>
		Lab,
		/// <summary>
		/// Calculates taxable equipment for both structure and contents.
		/// </summary>
		Equ,
		/// <summary>
		/// Calculates the combination of all of the above.
		/// </summary>
		Total
		}
	}
