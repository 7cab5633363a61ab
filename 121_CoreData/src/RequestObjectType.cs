namespace Core.Data
{
    /// <summary>
    /// Used to uniquely identify each RequestObject.
    /// This value is directly persisted via serialization in each request object so DO NOT change the order of the existing enums.
    /// Only append new enums at the end of this type.
    /// </summary>
    public enum RequestObjectType
    {
        /// <summary>
        /// The value is stored through serialization, so only add new members at the end.
        /// </summary>
        CompletedEstimateRequest,
        CollaborateAsgnRequest,
        CompletedValuationRequest,
        PrevLoss,
        LANNERA,
        RoofMeasurements,
        CompletedQREstimateRequest,
        MFNEstimateRequest,
        PropertyMeasurements,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        AddLowPitchedRoof = 9,
        CurrentEstimateRequest = 10,
        CurrentValuationRequest = 11,
        FlexAnalysis = 12,
        LanneraItemsUpdate = 13,
        PrivateEstimateRequest = 14,
        ReplaceLowPitchedRoof = 15,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Estimate = 16,
    }
}
