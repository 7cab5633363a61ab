/*
 * Names the eight CatSel review columns, ItemNumber = 0 through IsSuggesting = 7.
 */
namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
	public enum CatSelColumnName
	{
		ItemNumber,
		Room,
		Description,
		CatSelDescription,
		SearchState,
		DisplayCategory,
		DisplaySelector,
		IsSuggesting
	}
}
