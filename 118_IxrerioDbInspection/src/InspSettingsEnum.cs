namespace Ixrerio.Db.Inspection
{
    /// <summary>
    /// The mode an inspection is launched in; InspectionRulesDatabaseManager.ShouldRun maps each one
    /// to the stored flag that decides whether a rule runs. Only the modes it names are held here.
    /// </summary>
    public enum InspSettingsEnum
    {
        None,
        StandAlone,
        Settlement,
        FemaDocFlood,
        FemaPreliminary,
        FemaProofOfLoss,
        FemaAdvancePayment,
        Print,
        Calculation,
        Silent,
        Auto,
        AdvancePayment,
        Manual,
        SupplementScreen,
        Quickcat,
        PhotoExport,
        RelatedAppraisal,
        PublishInventoryItemsToAddenda,
        InspectHomeownerReportToAddenda,
        AuditableDocumentAttached,
        AuditableDocumentRemoved,
        RenderTempPaySheet
    }
}
