using System.Collections.ObjectModel;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker
{
	/// <summary>
	/// Recalculates the payment amounts.
	/// </summary>
	/// <param name="covs">All of the estimate's coverages.</param>
	/// <param name="acv">Total ACV.</param>
	/// <param name="rcd">Total RCD.</param>
	/// <param name="over">Over/Under Payment amount.</param>
	/// <param name="total">Total Paid amount.</param>
	public delegate void RecalcPaymentAmounts(ObservableCollection<PTUICovGroup> covs,
		out double acv,
		out double rcd,
		out double over,
		out double total);

	/// <summary>
	/// Callback for when a RC payment has been made.
	/// </summary>
	/// <param name="amt">The amount.</param>
	/// <param name="notes">The notes.</param>
	/// <param name="reason">The reason.</param>
	/// <param name="otherReason">The other reason.</param>
	public delegate void RCPaymentCallback(double amt, string notes, string reason, string otherReason);
	/// <summary>
	/// Callback for when a RC payment has been made.
	/// </summary>
	/// <param name="id">The <see cref="ItemActIDList"/>.</param>
	/// <param name="amt">The amount.</param>
	/// <param name="notes">The notes.</param>
	/// <param name="reason">The reason.</param>
	/// <param name="otherReason">The other reason.</param>
	public delegate void RCPaymentCallbackID(ItemActIDList id, double amt, string notes, string reason, string otherReason);
	/// <summary>
	/// Callback for when a RC payment has been made.
	/// </summary>
	/// <param name="row">The row.</param>
	/// <param name="amt">The amount.</param>
	/// <param name="notes">The notes.</param>
	/// <param name="reason">The reason.</param>
	/// <param name="otherReason">The other reason.</param>
	public delegate void RCPaymentCallbackRow(PTRow row, double amt, string notes, string reason, string otherReason);

	/// <summary>
	/// Gets the receipt notes.
	/// </summary>
	/// <param name="covs">The coverages.</param>
	/// <returns>A note built based on the coverages.</returns>
	public delegate string GetReceiptNotes( ObservableCollection<PTUICovGroup> covs );
}
