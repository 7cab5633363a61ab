/*
 * Edits condo valuation preferences held in the base class's working settings document. There is
 * one boolean per included cost category, plus the use-defaults and negative user-defined features
 * switches. Each setter writes the working value and then sets its own flag on the change-flags
 * object by comparing the value with the original settings copy, so writing the original value
 * back clears that flag. The base constructor receives ValuationType.CondoBareWallsIn together
 * with the same flags argument.
 */
using GalaSoft.MvvmLight;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi;
using Core.MP.XactNet;
using Core.Data.Enums;
using Ixrerio.Busi.Transfer;
using Core.Data.Res;
using Ixrerio.Data.Res;
using static Core.Data.PreferenceChanges;
using Core.Data;

namespace Ixrerio.MP.Proj.Model.Preferences.Valuation
{
    public class CondoValuationPrefModel : ValuationModelBase<CondoValuationChangeFlags>
    {
        /// <summary>
        /// Typed handle on the constructor's changeFlags argument, which is also passed to the
        /// base. It gives the setters access to the condo-specific flag properties.
        /// </summary>
        CondoValuationChangeFlags _cndChanges;

        /// <summary>
        /// Passes ValuationType.CondoBareWallsIn to the base. The _xtSettings and _origXtSettings
        /// members read by every property come from there.
        /// </summary>
        public CondoValuationPrefModel(bool isReadonly, bool isSystem, IXm8State xm8State, XTSettingsDoc xtSettings, CondoValuationChangeFlags changeFlags)
            : base(isReadonly, isSystem, xm8State, xtSettings, ValuationType.CondoBareWallsIn, changeFlags)
        {
            _cndChanges = changeFlags;
        }

        internal bool UseDefaults
        {
            get { return _xtSettings.CndUseDefaults; }
            // The flag tracks the current difference from the original value. With an original of
            // true, writing false raises CndUseDefaultsChanged, and writing true again clears it.
            // Every setter below follows this pattern.
            set
            {
                _xtSettings.CndUseDefaults = value;
                _cndChanges.CndUseDefaultsChanged = _origXtSettings.CndUseDefaults != value;
            }
        }
        internal bool IncludeExteriorDoors
        {
            get { return _xtSettings.CndIncludeExteriorDoors; }
            set 
            {
                _xtSettings.CndIncludeExteriorDoors = value;
                _cndChanges.CndIncludeExteriorDoorsChanged = _origXtSettings.CndIncludeExteriorDoors != value;
            }
        }
        internal bool IncludeWindows
        {
            get { return _xtSettings.CndIncludeWindows; }
            set
            {
                _xtSettings.CndIncludeWindows = value;
                _cndChanges.CndIncludeWindowsChanged = _origXtSettings.CndIncludeWindows != value;
            }
        }
        /// <summary>
        /// Stored as CndIncludeIWM in the settings but flagged as
        /// CndIncludeIntWallMaterialsChanged, so the setting and flag names do not match.
        /// </summary>
        internal bool IncludeIntWallMaterials
        {
            get { return _xtSettings.CndIncludeIWM; }
            set
            {
                _xtSettings.CndIncludeIWM = value;
                _cndChanges.CndIncludeIntWallMaterialsChanged = _origXtSettings.CndIncludeIWM != value;
            }
        }
        internal bool IncludeLightFixtures
        {
            get { return _xtSettings.CndIncludeLightFixtures; }
            set
            {
                _xtSettings.CndIncludeLightFixtures = value;
                _cndChanges.CndIncludeLightFixturesChanged = _origXtSettings.CndIncludeLightFixtures != value;
            }
        }
        internal bool IncludeDoorsAndMolding
        {
            get { return _xtSettings.CndIncludeDoorsAndMolding; }
            set
            {
                _xtSettings.CndIncludeDoorsAndMolding = value;
                _cndChanges.CndIncludeDoorsAndMoldingChanged = _origXtSettings.CndIncludeDoorsAndMolding != value;
            }
        }
        internal bool IncludeAppliances
        {
            get { return _xtSettings.CndIncludeAppliances; }
            set
            {
                _xtSettings.CndIncludeAppliances = value;
                _cndChanges.CndIncludeAppliancesChanged = _origXtSettings.CndIncludeAppliances != value;
            }
        }
        internal bool IncludeCabinetsAndCountertops
        {
            get { return _xtSettings.CndIncludeCabinetsAndCountertops; }
            set
            {
                _xtSettings.CndIncludeCabinetsAndCountertops = value;
                _cndChanges.CndIncludeCabinetsAndCountertopsChanged = _origXtSettings.CndIncludeCabinetsAndCountertops != value;
            }
        }
        internal bool IncludePlumbingFixtures
        {
            get { return _xtSettings.CndIncludePlumbingFixtures; }
            set
            {
                _xtSettings.CndIncludePlumbingFixtures = value;
                _cndChanges.CndIncludePlumbingFixturesChanged = _origXtSettings.CndIncludePlumbingFixtures != value;
            }
        }
        /// <summary>
        /// Reads and writes CndIncludeIFForGarages; the flag name spells out InteriorFinishGarages
        /// instead.
        /// </summary>
        internal bool IncludeInteriorFinishGarages
        {
            get { return _xtSettings.CndIncludeIFForGarages; }
            set
            {
                _xtSettings.CndIncludeIFForGarages = value;
                _cndChanges.CndIncludeInteriorFinishGaragesChanged = _origXtSettings.CndIncludeIFForGarages != value;
            }
        }
        /// <summary>
        /// Backed by CndIncludeIFForPatiosAndDecks, while its flag is
        /// CndIncludeInteriorFinishPatioDeckChanged.
        /// </summary>
        internal bool IncludeInteriorFinishPatioDeck
        {
            get { return _xtSettings.CndIncludeIFForPatiosAndDecks; }
            set
            {
                _xtSettings.CndIncludeIFForPatiosAndDecks = value;
                _cndChanges.CndIncludeInteriorFinishPatioDeckChanged = _origXtSettings.CndIncludeIFForPatiosAndDecks != value;
            }
        }
        internal bool IncludeElectricalRough
        {
            get { return _xtSettings.CndIncludeElectricalRough; }
            set
            {
                _xtSettings.CndIncludeElectricalRough = value;
                _cndChanges.CndIncludeElectricalRoughChanged = _origXtSettings.CndIncludeElectricalRough != value;
            }
        }
        internal bool IncludePlumbingRough
        {
            get { return _xtSettings.CndIncludePlumbingRough; }
            set
            {
                _xtSettings.CndIncludePlumbingRough = value;
                _cndChanges.CndIncludePlumbingRoughChanged = _origXtSettings.CndIncludePlumbingRough != value;
            }
        }
        /// <summary>
        /// Backed by CndIncludeHeatingAndCoolingRough, while its flag is
        /// CndIncludeHVACRoughChanged.
        /// </summary>
        internal bool IncludeHVACRough
        {
            get { return _xtSettings.CndIncludeHeatingAndCoolingRough; }
            set
            {
                _xtSettings.CndIncludeHeatingAndCoolingRough = value;
                _cndChanges.CndIncludeHVACRoughChanged = _origXtSettings.CndIncludeHeatingAndCoolingRough != value;
            }
        }
        /// <summary>
        /// Like the other switches here, it compares only against the original value. No other
        /// condo setting is read or changed when it is set.
        /// </summary>
        internal bool AllowNegativeUserDefinedFeatures
        {
            get { return _xtSettings.CndAllowNegativeUserDefinedFeatures; }
            set 
            { 
                _xtSettings.CndAllowNegativeUserDefinedFeatures = value;
                _cndChanges.CndAllowNegativeUserDefinedFeaturesChanged = _origXtSettings.CndAllowNegativeUserDefinedFeatures != value;
            }
        }
    }
}
