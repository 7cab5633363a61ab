namespace Ixrerio.MP.Proj.Presenter.PaymentTracker
{
	/// <summary>
	/// Payment tracking editability enum.
	/// </summary>
	public enum Editability
	{
		/// <summary>
		/// Open edit editability option.
		/// </summary>
		OpenEdit,
		/// <summary>
		/// Limited edit editability option.
		/// </summary>
		LimitedEdit,
		/// <summary>
		/// Read only editability option.
		/// </summary>
		ReadOnly
	}
}
