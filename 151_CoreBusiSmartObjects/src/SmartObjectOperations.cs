namespace Core.Busi.SmartObjects
{
	#region enum TargetOperation
	/// <summary>
	/// Specifies the SmartObject operations.
	/// </summary>
	public enum SmartObjectOperations
	{
		/// <summary>
		/// REQUEST SO
		/// </summary>
		REQ = 0x0,
		/// <summary>
		/// CANCEL SO
		/// </summary>
		CANCEL = 0x1,
		/// <summary>
		/// REJECT.
		/// </summary>
		REJ = 0x2,
		/// <summary>
		/// COMPLETE SO
		/// </summary>
		CMP = 0x3,
		/// <summary>
		/// CORRECT SO
		/// </summary>
		COR = 0x4,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		CorrectedAuditData = 5,
		RequestRoof = 6,
		RoofMeasurement = 7,
		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		Assignment = 8,
		NotApplicable = 9,
		RESPONSE = 10,
		UPDATE = 11
	}
	#endregion
}
