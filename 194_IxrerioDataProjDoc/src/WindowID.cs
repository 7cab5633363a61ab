/*
 * Int window IDs numbered implicitly from Adm = 0.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum WindowID : int
	{
		Adm,
		Prm,
		Itm,
		Skt,
		Grd,
		Fns,
		Stat,
		Clm,
		CovLoss,
		Activity,
		LossRecap,
		PrevLoss,
		AppraisalForm,
		Con,
		AssnReferral,
		PrevLossISO,
		Inventory,
		Pricing,
		Interview,
		CatSelReview,
		XCActivityDiary,
		/// <summary>
		/// Stays last so its value, 21, counts the IDs before it.
		/// </summary>
		Count
	}
}
