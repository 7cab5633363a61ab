namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
	/// <summary>
	/// Enumeration of the various child view models of a Contents presenter.
	/// </summary>
	public enum ContentsItemView
	{
		Inventory,
		Pricing,
		Interview,
		CatSelReview,
		JewelryReferral
	}

	/// <summary>
	/// How a compared item is linked back: added, replaced, or not linked.
	/// </summary>
	public enum ItemComparisonAddReplaceLinkMode
	{
		Add,
		Replace,
		None
	}


	/// <summary>
	/// Asks an OK/Cancel question and reports the answer through the closed event.
	/// </summary>
	public delegate void AskOkCancelQuestionDelegate( string text,
		Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed closedEvent );
}
