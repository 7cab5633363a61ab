namespace Ixrerio.MP.Proj.Presenter.Dim
{
	/// <summary>
	/// Ceiling Height Item Meta Type enum.
	/// </summary>
	public enum CeilingTypeEnum
	{
		/// <summary>
		/// Flat.
		/// </summary>
		FLAT,
		/// <summary>
		/// Sloped.
		/// </summary>
		SLOPED,
		/// <summary>
		/// Stepped.
		/// </summary>
		STEPPED
	}
}
