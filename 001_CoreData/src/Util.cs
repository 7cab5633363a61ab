/*
 * Static helpers that turn raw strings into bool, double and XWDateTime, returning a fallback
 * instead of throwing on empty or unparsable input. A pair of switches maps inspection setting
 * names to InspSettingsEnum members and back. Both switches use identical spellings, so a known
 * name round-trips unchanged.
 */
using System;

using Core.Sys;
using Jalterel.Core.SupportFunc.MiscLib;

namespace Core.Data
{
    public static class Util
    {
        /// <summary>
        /// A one-element array holding a comma. Because it is a public static array, any change to
        /// its contents is seen by every user.
        /// </summary>
        public static char[] COMMA = new[] {','};

        #region Data Reader Util

        /// <summary>
        /// Only the exact string "1" is true. Null, empty, "0", "true" and " 1" all give false.
        /// </summary>
        public static bool ToBool(string value)
        {
            if (String.IsNullOrEmpty(value))
                return false;

            return value == "1";
        }

        /// <summary>
        /// Null or empty input gives 0 without calling Convert.
        /// </summary>
        public static double ToDouble(string value)
        {
            if (String.IsNullOrEmpty(value))
                return 0;

            try
            {
                return Convert.ToDouble(value);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns null for null or empty input and for any string Convert.ToDateTime rejects, so
        /// callers must handle a null result.
        /// </summary>
        public static XWDateTime ToDateTime(string value)
        {
            if (String.IsNullOrEmpty(value))
                return null;

            try
            {
                // The parsed value is wrapped with ISO 8601 as its save format.
                return new XWDateTime(Convert.ToDateTime(value), SaveFormat.ISO8601);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region Insp Settings Enum Converters

        /// <summary>
        /// Exact, case-sensitive match on the member name. Any other string, including null or a
        /// different casing, maps to Unknown. Example: "RunAuto" gives RunAuto, while "runauto"
        /// gives Unknown.
        /// </summary>
        public static InspSettingsEnum SettingTypeFromString(string setting)
        {
            switch (setting)
            {
                case "RunOnMenuClick":
                    return InspSettingsEnum.RunOnMenuClick;

                case "RunOnFemaFinal":
                    return InspSettingsEnum.RunOnFemaFinal;

                case "RunOnFemaPreliminary":
                    return InspSettingsEnum.RunOnFemaPreliminary;

                case "RunOnFemaProofOfLoss":
                    return InspSettingsEnum.RunOnFemaProofOfLoss;

                case "RunOnFemaAdvancePayment":
                    return InspSettingsEnum.RunOnFemaAdvancePayment;

                case "RunOnComplete":
                    return InspSettingsEnum.RunOnComplete;

                case "RunOnPrint":
                    return InspSettingsEnum.RunOnPrint;

                case "RunRealTime":
                    return InspSettingsEnum.RunRealTime;

                case "RunSilent":
                    return InspSettingsEnum.RunSilent;

                case "Maximum":
                    return InspSettingsEnum.Maximum;

                case "RuleRelatedString":
                    return InspSettingsEnum.RuleRelatedString;

                case "RunAuto":
                    return InspSettingsEnum.RunAuto;

                case "ShowMsgOnRunAuto":
                    return InspSettingsEnum.ShowMsgOnRunAuto;

                case "HelpStringOverride":
                    return InspSettingsEnum.HelpStringOverride;

                case "DescStringOverride":
                    return InspSettingsEnum.DescStringOverride;

                case "HideBypassField":
                    return InspSettingsEnum.HideBypassField;

                case "DateTime":
                    return InspSettingsEnum.DateTime;

                case "TreatAsWarning":
                    return InspSettingsEnum.TreatAsWarning;

                case "DoNotSaveViolationInXml":
                    return InspSettingsEnum.DoNotSaveViolationInXml;

                case "RunOnAdvancePayment":
                    return InspSettingsEnum.RunOnAdvancePayment;

                // Both switches must stay in step; a member added to only one side stops
                // round-tripping.
                default:
                    return InspSettingsEnum.Unknown;
            }
        }
        #endregion

        #region Bug fix support
        /// <summary>
        /// Inverse of SettingTypeFromString with the same spellings. Unknown, and any value without
        /// a case such as a cast integer, gives "Unknown". SettingTypeFromString has no case for
        /// that string, so it maps back to Unknown.
        /// </summary>
        public static string StringFromSettingType(InspSettingsEnum settingType)
        {
            switch (settingType)
            {
                case InspSettingsEnum.RunOnMenuClick:
                    return "RunOnMenuClick";

                case InspSettingsEnum.RunOnFemaFinal:
                    return "RunOnFemaFinal";

                case InspSettingsEnum.RunOnFemaPreliminary:
                    return "RunOnFemaPreliminary";

                case InspSettingsEnum.RunOnFemaProofOfLoss:
                    return "RunOnFemaProofOfLoss";

                case InspSettingsEnum.RunOnFemaAdvancePayment:
                    return "RunOnFemaAdvancePayment";

                case InspSettingsEnum.RunOnComplete:
                    return "RunOnComplete";

                case InspSettingsEnum.RunOnPrint:
                    return "RunOnPrint";

                case InspSettingsEnum.RunRealTime:
                    return "RunRealTime";

                case InspSettingsEnum.RunSilent:
                    return "RunSilent";

                case InspSettingsEnum.Maximum:
                    return "Maximum";

                case InspSettingsEnum.RuleRelatedString:
                    return "RuleRelatedString";

                case InspSettingsEnum.RunAuto:
                    return "RunAuto";

                case InspSettingsEnum.ShowMsgOnRunAuto:
                    return "ShowMsgOnRunAuto";

                case InspSettingsEnum.HelpStringOverride:
                    return "HelpStringOverride";

                case InspSettingsEnum.DescStringOverride:
                    return "DescStringOverride";

                case InspSettingsEnum.HideBypassField:
                    return "HideBypassField";

                case InspSettingsEnum.DateTime:
                    return "DateTime";

                case InspSettingsEnum.TreatAsWarning:
                    return "TreatAsWarning";

                case InspSettingsEnum.DoNotSaveViolationInXml:
                    return "DoNotSaveViolationInXml";

                case InspSettingsEnum.RunOnAdvancePayment:
                    return "RunOnAdvancePayment";

                default:
                    return "Unknown";
            }
        }
        #endregion
    }
}
