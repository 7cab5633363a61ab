/*
 * Converts an inspection run-mode flag set into a settings flag set by testing each supported
 * run-mode flag in turn and OR-ing in its counterpart, so several matches combine into one result.
 */
using Core.Data;
using RulesEngine.Interfaces;
using System;

namespace RulesEngine.Shared.AntiCorruption
{
    /// <summary>
    /// Maps run-mode flags to settings flags one by one (each to the settings flag of the same name);
    /// several flags may combine in one result.
    /// </summary>
    public class InspectionSettingsEnumConvert
    {
        /// <summary>
        /// Run-mode flags not tested here, such as RunAndSaveViolations, are silently left out of
        /// the result. If none of the tested flags is set, the result is zero.
        /// </summary>
        public static InspSettingsEnum Convert(InspectionRunMode runMode)
        {
            // Start from an empty flag set so that each matched flag can be added with a bitwise
            // OR.
            InspSettingsEnum result = (InspSettingsEnum)0;
            if (runMode.HasFlag(InspectionRunMode.RunOnPrint))
            {
                result = result | InspSettingsEnum.RunOnPrint;
            }
            if (runMode.HasFlag(InspectionRunMode.RunOnComplete))
            {
                result = result | InspSettingsEnum.RunOnComplete;
            }
            if (runMode.HasFlag(InspectionRunMode.RunOnAdvancePayment))
            {
                result = result | InspSettingsEnum.RunOnAdvancePayment;
            }
            if (runMode.HasFlag(InspectionRunMode.RunRealTime))
            {
                result = result | InspSettingsEnum.RunRealTime;
            }
            if (runMode.HasFlag(InspectionRunMode.RunOnFemaFinal))
            {
                result = result | InspSettingsEnum.RunOnFemaFinal;
            }
            if (runMode.HasFlag(InspectionRunMode.RunOnFemaPreliminary))
            {
                result = result | InspSettingsEnum.RunOnFemaPreliminary;
            }
            if (runMode.HasFlag(InspectionRunMode.RunOnFemaProofOfLoss))
            {
                result = result | InspSettingsEnum.RunOnFemaProofOfLoss;
            }
            if (runMode.HasFlag(InspectionRunMode.RunOnFemaAdvancePayment))
            {
                result = result | InspSettingsEnum.RunOnFemaAdvancePayment;
            }
            // This check comes last, so RunOnSave throws even when it is combined with supported
            // flags, and the flags gathered so far are discarded.
            if (runMode.HasFlag(InspectionRunMode.RunOnSave))
            {
                throw new ArgumentException("Unsupported runMode RunOnSave");
            }

            return result;
        }
    }
}
