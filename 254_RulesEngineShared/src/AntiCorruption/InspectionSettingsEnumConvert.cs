using Core.Data;
using RulesEngine.Interfaces;
using System;

namespace RulesEngine.Shared.AntiCorruption
{
    /// <summary>
    /// Maps run-mode flags to settings flags one by one; several flags may combine in one result.
    /// </summary>
    public class InspectionSettingsEnumConvert
    {
        public static InspSettingsEnum Convert(InspectionRunMode runMode)
        {
            // Starts with no flags set, so a run mode with none of the mapped flags yields zero.
            InspSettingsEnum result = (InspSettingsEnum)0;
            if (runMode.HasFlag(InspectionRunMode.RunAndSaveViolations))
            {
                result = result | InspSettingsEnum.AsReadyOn;
            }
            if (runMode.HasFlag(InspectionRunMode.Export))
            {
                result = result | InspSettingsEnum.InspectOnExport;
            }
            if (runMode.HasFlag(InspectionRunMode.ValidateRuleShell))
            {
                result = result | InspSettingsEnum.SaveRouting;
            }
            if (runMode.HasFlag(InspectionRunMode.CheckForFailingRules))
            {
                result = result | InspSettingsEnum.FontCheck;
            }
            if (runMode.HasFlag(InspectionRunMode.SendToHover))
            {
                result = result | InspSettingsEnum.InspectOnSendToHover;
            }
            if (runMode.HasFlag(InspectionRunMode.InspectOnMobileUpload))
            {
                result = result | InspSettingsEnum.InspectOnMobileUpload;
            }
            if (runMode.HasFlag(InspectionRunMode.InspectOnRouting))
            {
                result = result | InspSettingsEnum.InspectOnRouting;
            }
            if (runMode.HasFlag(InspectionRunMode.InspectOnUploadPhotosToSeldatra))
            {
                result = result | InspSettingsEnum.InspectOnUploadPhotosToSeldatra;
            }
            // Checked last, so RunOnSave throws even when combined with other flags; callers must
            // filter it out beforehand, as InspectEstimateAsync does.
            if (runMode.HasFlag(InspectionRunMode.RunOnSave))
            {
                throw new ArgumentException("Unsupported runMode RunOnSave");
            }

            return result;
        }
    }
}
