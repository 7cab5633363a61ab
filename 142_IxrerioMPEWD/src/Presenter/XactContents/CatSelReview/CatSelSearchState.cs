/*
 * CatSel search states, explicitly starting at STOPPED = 0, so APPROVED is 4.
 */
namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
	public enum CatSelSearchState
	{
		STOPPED = 0,
		SEARCHING,
		SUGGESTED,
		COMPLETED_NO_RESULTS,
		APPROVED
	}
}
