namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Values 9 to 13 are skipped because CheckedOut is set to 14, and later members follow from
	/// there. Count ends up as 22 and is not a status.
	/// </summary>
	public enum ProjectStatus
	{
		New = 0,
		InProgress,
		Pended,
		Completed,
		Assigned,
		Reassigned,
		Downloaded,
		Uploaded,
		NoStatus,
		CheckedOut=14,
		ADMDL,
		ReassignedInProgress,
		XScopeInProgress,
		Closed,
		Review,
		LockBroken,
		LockBrokenAndNotFound,
		Count,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		XDelete,
		Silence,
		IAAccepted,
		IAPending,
		IADeclined,
		IADraft,
		ReOpen,
		Reconcile,
		SelfUpload,
		LegacyComplete,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		AbAuthorized = 33,
		AbCompleted = 34,
		AbUploaded = 35,
		AgreementRec = 36,
		AgreementSent = 37,
		Collaboration = 38,
		FINAL = 39,
		Finalized = 40,
		MergeSourceInReview = 41,
		MergeTarget = 42,
		ReopenCol = 43,
		XactTouchPaymentApproved = 44,
		XactTouchPaymentDenied = 45,
		waitingAssignment = 46,
		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		Archived = 47,
		ClosedWork = 48,
		Historical = 49,
		JobCompletedPendingRecon = 50,
		LabelsPrinted = 51,
		NeedInventorySheet = 52,
		Open = 53,
		Received = 54,
		Worksheet = 55,
		XACTNET_READY = 56,
		d_AssignmentCenter_Transmitted = 57
    }
}
