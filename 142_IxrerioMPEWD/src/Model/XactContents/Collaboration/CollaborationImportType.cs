namespace Ixrerio.MP.EWD.Model.XactContents.Collaboration {
	/// <summary>
	/// Defines the types of the import.
	/// </summary>
	public enum CollaborationImportType {
		/// <summary>
		/// AdditionalInfo is the zero value. It pairs with IsAdditionalInformationRequest, while
		/// Receipts pairs with IsReceiptsRequest.
		/// </summary>
		AdditionalInfo,
		Receipts
	}
}
