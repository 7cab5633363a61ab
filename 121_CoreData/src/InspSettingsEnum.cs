using System;

namespace Core.Data
{
    /// <summary>
    /// Flags used to indicate when an inspection profile should be run
    /// </summary>
    [Flags]
    public enum InspSettingsEnum
    {
        /// <summary>
        /// Each flag is one bit, so they combine; None is zero, meaning no trigger is set.
        /// </summary>
        None                    = 0,
        RunOnMenuClick          = 1 << 0,
        RunOnComplete           = 1 << 1,
        RunOnFemaFinal          = 1 << 2,
        RunOnFemaPreliminary    = 1 << 3,
        RunOnFemaProofOfLoss    = 1 << 4,
        RunOnFemaAdvancePayment = 1 << 5,
        RunOnPrint              = 1 << 6,
        RunRealTime             = 1 << 7,
        RunSilent               = 1 << 8,
        /// <summary>
        /// Maximum sits at bit 9, but bits 10 through 20 are defined above it, so it is not an
        /// upper bound.
        /// </summary>
        Maximum                 = 1 << 9,
        /// <summary>
        /// This bit and those after it lie above Maximum, so code that masks with Maximum would
        /// drop them.
        /// </summary>
        RuleRelatedString       = 1 << 10,  // This bit indicates that the rule contains either the Desc or Help String fields that will make this profile unreadable to older version client libraries.
        RunAuto                 = 1 << 11, // Indicates that this rule will evaluate every 5 seconds, looking for changes to the estimate/valuation, and report the violations in real time.
        ShowMsgOnRunAuto        = 1 << 12, // Indicates whether a notification message is desired when auto inspection has encountered an issue with the profile
        HelpStringOverride      = 1 << 13, // indicates that the help string override value in the table contains data
        DescStringOverride      = 1 << 14, //indicated that the Desc string overrrid value in the table contains data
        HideBypassField         = 1 << 15, // Hide the field in the bypass form
        DateTime                = 1 << 16, // Indicates that the field values should be handled as date time instead of real numbers
        TreatAsWarning          = 1 << 17, // Desktop providers should treat the violation has a warning. This is ignored by Core.
        DoNotSaveViolationInXml = 1 << 18, // Desktop providers should not save the violation in the estimate XML file
        RunOnAdvancePayment     = 1 << 19, // Indicates that this inspection rule should run on Advance Payment request
        /// <summary>
        /// Unknown is bit 20, not zero, so it combines like any other flag.
        /// </summary>
        Unknown                 = 1 << 20,
        // Named by 172 (Ixrerio.Busi's ProjMasterInspectDataNew), which no version of the enum held; added at the end,
        // no number moved. PreEstimate is a launch mode; the others are rule settings that InspectionRuleCache holds no
        // value for, so GetBoolValue reads them as false.
        PreEstimate                 = 1 << 21,
        SuppressUiIfDisabled        = 1 << 22,
        DontCheckForDuplication     = 1 << 23,
        BypassAndResolveOnApplyCrew = 1 << 24,
        overrideWasteLimit          = 1 << 25,
        AutoAllocateWasteEnterprise = 1 << 26,
        SetTo_IgnoreUnresolved      = 1 << 27,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        MasterInspectEngine = 1 << 28,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        Required = 1 << 29,
        eFormsReport = 1 << 30,
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved. The enum
        // has only the sign bit left, so, as LabelFilters and SLFlags do, it is a named-only flag equal to None: the
        // pre-save date check that launches with it selects no rule (GetShouldRun reads no bit of it).
        RunOnSave = None,
    }
}
