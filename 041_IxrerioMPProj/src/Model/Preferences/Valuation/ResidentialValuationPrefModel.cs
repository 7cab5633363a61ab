/*
 * Edits residential valuation preferences held in the base class's working settings document.
 * These are boolean switches for fees, inclusions, defaults and alerts, plus a flat dollar amount
 * and a percentage rate. Every setter writes the working value and then recomputes its own flag on
 * the change-flags object by comparing the value with the original settings copy, so restoring the
 * original value clears that flag. The base constructor receives ValuationType.Residential and the
 * same flags argument.
 */
using GalaSoft.MvvmLight;
using Core.Data.Enums;
using static Core.Data.PreferenceChanges;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Core.MP.XactNet;
using Core.Data;
using Core.Data.Res;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.Preferences.Valuation
{
    public class ResidentialValuationPrefModel : ValuationModelBase<ResidentialValuationChangeFlags>
    {
        /// <summary>
        /// Typed handle on the constructor's changeFlags argument, which is also passed to the
        /// base, so the setters can reach the residential flag properties.
        /// </summary>
        ResidentialValuationChangeFlags _resChanges;

        /// <summary>
        /// Passes ValuationType.Residential to the base, which supplies the _xtSettings and
        /// _origXtSettings members that every property reads.
        /// </summary>
        public ResidentialValuationPrefModel(bool isReadonly, bool isSystem, Interface.ITables.IXm8State xm8State, XTSettingsDoc xtSettings, ResidentialValuationChangeFlags changeFlags)
            : base(isReadonly, isSystem, xm8State, xtSettings, ValuationType.Residential, changeFlags)
        {
            _resChanges = changeFlags;
        }

        internal bool UseArchitectFees
        {
            get { return _xtSettings.ResUseArchitectFees; }
            set
            {
                _xtSettings.ResUseArchitectFees = value;
                // Recomputed on each write. With an original of false, writing true raises the
                // flag and writing false clears it again.
                _resChanges.ResUseArchitectFeesChanged = _origXtSettings.ResUseArchitectFees != value;
            }
        }
        /// <summary>
        /// UseFlatDollarAmount and UsePercentageRate are stored and flagged independently; nothing
        /// in this class clears one when the other is set.
        /// </summary>
        internal bool UseFlatDollarAmount
        {
            get { return _xtSettings.ResUseFlatDollarAmount; }
            set
            {
                _xtSettings.ResUseFlatDollarAmount = value;
                _resChanges.ResUseFlatDollarAmountChanged = _origXtSettings.ResUseFlatDollarAmount != value;
            }
        }
        /// <summary>
        /// The double is compared exactly with !=, so any difference raises the flag. For example,
        /// with an original of 100.0, writing 100.01 flags a change and writing 100.0 again clears
        /// it. No range check is applied, so zero and negative amounts are stored as given.
        /// </summary>
        internal double FlatDollarAmount
        {
            get { return _xtSettings.ResFlatDollarAmount; }
            set { _xtSettings.ResFlatDollarAmount = value; _resChanges.ResFlatDollarAmountChanged = _origXtSettings.ResFlatDollarAmount != value; }
        }
        internal bool UsePercentageRate
        {
            get { return _xtSettings.ResUsePercentageRate; }
            // Writes its result into its own use-percentage-rate flag, separate from the flag
            // that HideMultiplexAlert sets.
            set { _xtSettings.ResUsePercentageRate = value; _resChanges.ResUsePercentageRateChanged = _origXtSettings.ResUsePercentageRate != value; }
        }
        /// <summary>
        /// Same exact comparison as FlatDollarAmount. With an original of 5.0, writing 5.0 leaves
        /// the flag false and any other value sets it.
        /// </summary>
        internal double PercentageRate
        {
            get { return _xtSettings.ResPercentageRate; }
            set { _xtSettings.ResPercentageRate = value; _resChanges.ResPercentageRateChanged = _origXtSettings.ResPercentageRate != value; }
        }
        /// <summary>
        /// Stored in ResIncludeOP but flagged as ResIncludeOandPChanged, so the setting and flag
        /// names differ.
        /// </summary>
        internal bool IncludeOandP
        {
            get { return _xtSettings.ResIncludeOP; }
            set 
            {
                _xtSettings.ResIncludeOP = value;
                _resChanges.ResIncludeOandPChanged = _origXtSettings.ResIncludeOP != value;
            }
        }
        internal bool IncludePermits
        {
            get { return _xtSettings.ResIncludePermits; }
            set 
            {
                _xtSettings.ResIncludePermits = value;
                _resChanges.ResIncludePermitsChanged = _origXtSettings.ResIncludePermits != value;
            }
        }
        internal bool IncludeAdditionalFeatures
        {
            get { return _xtSettings.ResIncludeAdditionalFeatures; }
            set 
            {
                _xtSettings.ResIncludeAdditionalFeatures = value;
                _resChanges.ResIncludeAdditionalFeaturesChanged = _origXtSettings.ResIncludeAdditionalFeatures != value;
            }
        }
        internal bool UseOldHomeAssumptions
        {
            get { return _xtSettings.ResUseOldHomeAssumptions; }
            set
            {
                _xtSettings.ResUseOldHomeAssumptions = value;
                _resChanges.ResUseOldHomeAssumptionsChanged = _origXtSettings.ResUseOldHomeAssumptions != value;
            }
        }
        internal bool AllowNegativeUserDefinedFeatures
        {
            get { return _xtSettings.ResAllowNegativeUserDefinedFeatures; }
            set
            {
                _xtSettings.ResAllowNegativeUserDefinedFeatures = value;
                _resChanges.ResAllowNegativeUserDefinedFeaturesChanged = _origXtSettings.ResAllowNegativeUserDefinedFeatures != value;
            }
        }
        internal bool AllowUserDefinedOverallQuality
        {
            get { return _xtSettings.ResAllowUserDefinedOverallQuality; }
            set
            {
                _xtSettings.ResAllowUserDefinedOverallQuality = value;
                _resChanges.ResAllowUserDefinedOverallQualityChanged = _origXtSettings.ResAllowUserDefinedOverallQuality != value;
            }
        }
        internal bool IncludeFoundationValue
        {
            get { return _xtSettings.ResIncludeFoundationValue; }
            set
            {
                _xtSettings.ResIncludeFoundationValue = value;
                _resChanges.ResIncludeFoundationValueChanged = _origXtSettings.ResIncludeFoundationValue != value;
            }
        }
        /// <summary>
        /// Backed by ResIncludeUndergroundFootingsValue; its flag is
        /// ResIncludeFootingsValueChanged.
        /// </summary>
        internal bool IncludeFootingsValue
        {
            get { return _xtSettings.ResIncludeUndergroundFootingsValue; }
            set
            {
                _xtSettings.ResIncludeUndergroundFootingsValue = value;
                _resChanges.ResIncludeFootingsValueChanged = _origXtSettings.ResIncludeUndergroundFootingsValue != value;
            }
        }
        /// <summary>
        /// Backed by ResIncludeDebrisRemoval; the flag name adds a Value suffix the setting does
        /// not have.
        /// </summary>
        internal bool IncludeDebrisRemovalValue
        {
            get { return _xtSettings.ResIncludeDebrisRemoval; }
            set
            {
                _xtSettings.ResIncludeDebrisRemoval = value;
                _resChanges.ResIncludeDebrisRemovalValueChanged = _origXtSettings.ResIncludeDebrisRemoval != value;
            }
        }
        /// <summary>
        /// Only records the switch and its flag; no default values are loaded into the settings
        /// here.
        /// </summary>
        internal bool UseDefaults
        {
            get { return _xtSettings.ResUseDefaults; }
            set
            {
                _xtSettings.ResUseDefaults = value;
                _resChanges.ResUseDefaultsChanged = _origXtSettings.ResUseDefaults != value;
            }
        }
        /// <summary>
        /// Has its own change flag, separate from the flag that UsePercentageRate sets.
        /// </summary>
        internal bool HideMultiplexAlert
        {
            get { return _xtSettings.ResHideMultiplexAlert; }
            // Uses the same compare-to-original rule as the other switches, so writing back the
            // original value clears ResHideMultiplexAlertChanged.
            set
            {
                _xtSettings.ResHideMultiplexAlert = value;
                _resChanges.ResHideMultiplexAlertChanged = _origXtSettings.ResHideMultiplexAlert != value;
            }
        }
    }
}
