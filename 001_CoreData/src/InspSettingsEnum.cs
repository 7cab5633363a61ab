/*
 * Gives each inspection rule setting its own bit, so settings combine with bitwise OR and are
 * tested by masking. None is zero, and each value doubles the one before, from 0x1 up to Unknown
 * at 0x100000.
 */
using System;
namespace Core.Data
{
    [Flags]
    public enum InspSettingsEnum
    {
        None    = 0x0000,
        RunOnMenuClick  = 0x0001,
        RunOnComplete   = 0x0002,
        RunOnFemaFinal  = 0x0004,
        RunOnFemaPreliminary = 0x0008,
        RunOnFemaProofOfLoss = 0x0010,
        RunOnFemaAdvancePayment = 0x0020,
        RunOnPrint = 0x0040,
        RunRealTime = 0x0080,
        RunSilent = 0x0100,
        Maximum = 0x0200,
        RuleRelatedString = 0x0400,
        RunAuto = 0x0800,
        ShowMsgOnRunAuto = 0x1000,
        HelpStringOverride = 0x2000,
        DescStringOverride = 0x4000,
        HideBypassField = 0x8000,
        DateTime = 0x10000,
        TreatAsWarning = 0x20000,
        DoNotSaveViolationInXml = 0x40000,
        RunOnAdvancePayment = 0x80000,
        Unknown = 0x100000
    }
}
