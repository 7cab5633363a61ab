/*
 * Edits the commercial valuation preferences held in the working settings document that the base
 * class keeps, and records a change flag for each one. Each boolean setter writes the working
 * value and then sets its flag by comparing the new value with the original settings copy. The
 * flag therefore shows whether the value currently differs from the original, not whether it was
 * ever written. The three schedule properties convert between ValuationPricingSchedule lists and
 * the settings document's schedule entries, and their setters always mark the schedule as changed.
 * Static methods return new default schedules for architect fees, overhead and profit, and
 * permits.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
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
    public class CommercialValuationPrefModel : ValuationModelBase<CommercialValuationChangeFlags>
    {
        /// <summary>
        /// Typed handle on the constructor's changeFlags argument, which is also passed to the base
        /// constructor. It is kept so the setters can reach the commercial-specific flag
        /// properties.
        /// </summary>
        CommercialValuationChangeFlags _cmcChangeFlags;
        /// <summary>
        /// Passes ValuationType.Commercial to the base. The _xtSettings and _origXtSettings members
        /// that every property here reads come from the base class. The readonly and system
        /// arguments go straight to the base, and no setter in this class checks them.
        /// </summary>
        public CommercialValuationPrefModel(bool isReadonly, bool isSystem, Interface.ITables.IXm8State xm8State, XTSettingsDoc xtSettings, CommercialValuationChangeFlags changeFlags)
            : base(isReadonly, isSystem, xm8State, xtSettings, ValuationType.Commercial, changeFlags)
        {
            _cmcChangeFlags = changeFlags;
        }

        internal bool UseArchitectFees
        {
            get { return _xtSettings.CmcUseArchitectFees; }
            // The flag is recomputed on every write. With an original value of false, setting true
            // raises CmcUseArchitectFeesChanged, and setting false again clears it, so toggling
            // back removes the change record. Every boolean property in this class follows this
            // pattern.
            set
            {
                _xtSettings.CmcUseArchitectFees = value;
                _cmcChangeFlags.CmcUseArchitectFeesChanged = _origXtSettings.CmcUseArchitectFees != value;
            }
        }

        /// <summary>
        /// Backed by the CmcIncludeOP setting, but its flag is named CmcIncludeOandPChanged, so a
        /// rename on either side has to keep the two paired.
        /// </summary>
        internal bool IncludeOandP
        {
            get { return _xtSettings.CmcIncludeOP; }
            set
            {
                _xtSettings.CmcIncludeOP = value;
                _cmcChangeFlags.CmcIncludeOandPChanged = _origXtSettings.CmcIncludeOP != value;
            }
        }
        internal bool IncludePermits
        {
            get { return _xtSettings.CmcIncludePermits; }
            set
            {
                _xtSettings.CmcIncludePermits = value;
                _cmcChangeFlags.CmcIncludePermitsChanged = _origXtSettings.CmcIncludePermits != value;
            }
        }
        internal bool IncludeAdditionalFeatures
        {
            get { return _xtSettings.CmcIncludeAdditionalFeatures; }
            set
            {
                _xtSettings.CmcIncludeAdditionalFeatures = value;
                _cmcChangeFlags.CmcIncludeAdditionalFeaturesChanged = _origXtSettings.CmcIncludeAdditionalFeatures != value;
            }
        }
        /// <summary>
        /// Stored and flagged separately from IncludeOandP; nothing in this class links the two
        /// switches.
        /// </summary>
        internal bool UseOverheadAndProfit
        {
            get { return _xtSettings.CmcUseOverheadAndProfit; }
            set
            {
                _xtSettings.CmcUseOverheadAndProfit = value;
                _cmcChangeFlags.CmcUseOverheadAndProfitChanged = _origXtSettings.CmcUseOverheadAndProfit != value;
            }
        }
        /// <summary>
        /// Separate from IncludePermits, with its own setting and flag; setting one does not touch
        /// the other.
        /// </summary>
        internal bool UsePermits
        {
            get { return _xtSettings.CmcUsePermits; }
            set
            {
                _xtSettings.CmcUsePermits = value;
                _cmcChangeFlags.CmcUsePermitsChanged = _origXtSettings.CmcUsePermits != value;
            }
        }

        internal bool AllowNegativeUserDefinedFeatures
        {
            get { return _xtSettings.CmcAllowNegativeUserDefinedFeatures; }
            set
            {
                _xtSettings.CmcAllowNegativeUserDefinedFeatures = value;
                _cmcChangeFlags.CmcAllowNegativeUserDefinedFeaturesChanged = _origXtSettings.CmcAllowNegativeUserDefinedFeatures != value;
            }
        }
        /// <summary>
        /// Only stores the switch and its flag. It does not copy the Get...Defaults schedules into
        /// the settings.
        /// </summary>
        internal bool UseDefaults
        {
            get { return _xtSettings.CmcUseDefaults; }
            set 
            { 
                _xtSettings.CmcUseDefaults = value;
                _cmcChangeFlags.CmcUseDefaultsChanged = _origXtSettings.CmcUseDefaults != value;
            }
        }
        /// <summary>
        /// Exposes the architect fee schedule as ValuationPricingSchedule items. Both the getter
        /// and the setter build new lists and new items, so edits to a returned list or its items
        /// do not reach the settings until the list is assigned back.
        /// </summary>
        internal List<Ixrerio.Data.ValuationPricingSchedule> ArchitectFees
        {
            get
            {
                var settings = _xtSettings.CmcArchitectFeesSchedule;
                List<Ixrerio.Data.ValuationPricingSchedule> list = new List<Ixrerio.Data.ValuationPricingSchedule>();
                // The count is read once before the loop. The result has one item per stored
                // entry, in the same order.
                for (int i = 0, n = settings.Count; i < n; i++)
                {
                    // Every stored entry must be an XTArchitectFeeDoc; an entry of any other type
                    // makes this cast throw InvalidCastException and the getter fails.
                    XTArchitectFeeDoc doc = (XTArchitectFeeDoc)settings[i];
                    // ArchitectFee items go into a list typed as ValuationPricingSchedule. Only
                    // the beginning amount, ending amount and percentage rate are copied across.
                    Ixrerio.Data.ArchitectFee fees = new ArchitectFee();
                    fees.beginningAmount = doc.BeginningAmount;
                    fees.endingAmount = doc.EndAmount;
                    fees.percentageRate = doc.PercentageRate;
                    list.Add(fees);
                }
                return list;
            }
            set
            {
                // Builds a replacement list. A null value throws at value.Count before anything is
                // stored, and an empty list stores an empty schedule that is still flagged as
                // changed.
                var list = new List<Ixrerio.Data.ProjDoc.XTPricingScheduleDoc>();
                for (int i = 0, n = value.Count; i < n; i++)
                {
                    Ixrerio.Data.ValuationPricingSchedule doc = value[i];
                    Ixrerio.Data.ProjDoc.XTArchitectFeeDoc fees = new Ixrerio.Data.ProjDoc.XTArchitectFeeDoc();
                    fees.BeginningAmount = doc.beginningAmount;
                    fees.EndAmount = doc.endingAmount;
                    fees.PercentageRate = doc.percentageRate;
                    list.Add(fees);
                }
                // Assigns a new list instead of editing the existing one, so the previous schedule
                // is replaced as a whole.
                _xtSettings.CmcArchitectFeesSchedule = list;
                // Set to true on every assignment, even when the entries match the original
                // schedule. This differs from the boolean flags, which compare against
                // _origXtSettings. Nothing in this class ever sets this flag back to false.
                _cmcChangeFlags.CmcArchitectFeesScheduleChanged = true;
            }
        }
        internal List<Ixrerio.Data.ValuationPricingSchedule> OverheadAndProfits
        {
            get
            {
                // Same conversion as ArchitectFees, except that stored entries must be
                // XTOverheadAndProfitDoc and the returned items are OverheadAndProfit.
                var settings = _xtSettings.CmcOverheadAndProfitsSchedule;
                List<Ixrerio.Data.ValuationPricingSchedule> list = new List<Ixrerio.Data.ValuationPricingSchedule>();
                for (int i = 0, n = settings.Count; i < n; i++)
                {
                    XTOverheadAndProfitDoc doc = (XTOverheadAndProfitDoc)settings[i];
                    Ixrerio.Data.OverheadAndProfit fees = new OverheadAndProfit();
                    fees.beginningAmount = doc.BeginningAmount;
                    fees.endingAmount = doc.EndAmount;
                    fees.percentageRate = doc.PercentageRate;
                    list.Add(fees);
                }
                return list;
            }
            set
            {
                var list = new List<Ixrerio.Data.ProjDoc.XTPricingScheduleDoc>();
                for (int i = 0, n = value.Count; i < n; i++)
                {
                    Ixrerio.Data.ValuationPricingSchedule doc = value[i];
                    Ixrerio.Data.ProjDoc.XTOverheadAndProfitDoc fees = new Ixrerio.Data.ProjDoc.XTOverheadAndProfitDoc();
                    fees.BeginningAmount = doc.beginningAmount;
                    fees.EndAmount = doc.endingAmount;
                    fees.PercentageRate = doc.percentageRate;
                    list.Add(fees);
                }
                _xtSettings.CmcOverheadAndProfitsSchedule = list;
                // This flag is named CmcOverheadAndProfitsChanged, without the Schedule suffix
                // that the other two schedule flags carry.
                _cmcChangeFlags.CmcOverheadAndProfitsChanged = true;
            }
        }
        internal List<Ixrerio.Data.ValuationPricingSchedule> Permits
        {
            get
            {
                // Same conversion again, with stored entries required to be XTPermitDoc and
                // returned items of type Permit.
                var settings = _xtSettings.CmcPermitsSchedule;
                List<Ixrerio.Data.ValuationPricingSchedule> list = new List<Ixrerio.Data.ValuationPricingSchedule>();
                for (int i = 0, n = settings.Count; i < n; i++)
                {
                    XTPermitDoc doc = (XTPermitDoc)settings[i];
                    Ixrerio.Data.Permit fees = new Permit();
                    fees.beginningAmount = doc.BeginningAmount;
                    fees.endingAmount = doc.EndAmount;
                    fees.percentageRate = doc.PercentageRate;
                    list.Add(fees);
                }
                return list;
            }
            set
            {
                var list = new List<Ixrerio.Data.ProjDoc.XTPricingScheduleDoc>();
                for (int i = 0, n = value.Count; i < n; i++)
                {
                    Ixrerio.Data.ValuationPricingSchedule doc = value[i];
                    Ixrerio.Data.ProjDoc.XTPermitDoc fees = new Ixrerio.Data.ProjDoc.XTPermitDoc();
                    fees.BeginningAmount = doc.beginningAmount;
                    fees.EndAmount = doc.endingAmount;
                    fees.PercentageRate = doc.percentageRate;
                    list.Add(fees);
                }
                _xtSettings.CmcPermitsSchedule = list;
                // Like the other schedule setters, this flags a change unconditionally on every
                // assignment.
                _cmcChangeFlags.CmcPermitsScheduleChanged = true;
            }
        }

        /// <summary>
        /// Returns a new list on each call, so callers may edit it freely. The list has forty bands
        /// of 250,000 from 0 to 10,000,000, each starting 0.01 above the previous band's upper
        /// figure, followed by one wide final band. The rate stays at 3.00 up to 1,000,000, jumps
        /// to 3.880, then falls band by band. For example, 1,100,000 sits in the 1,000,000.01 to
        /// 1,250,000 band at 3.880.
        /// </summary>
        internal static List<Ixrerio.Data.ValuationPricingSchedule> GetCmcArchitectFeesDefaults()
        {
            var list = new List<Ixrerio.Data.ValuationPricingSchedule>();
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(0, 250000, 3.00));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(250000.01, 500000, 3.00));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(500000.01, 750000, 3.00));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(750000.01, 1000000, 3.00));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(1000000.01, 1250000, 3.880));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(1250000.01, 1500000, 3.860));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(1500000.01, 1750000, 3.850));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(1750000.01, 2000000, 3.830));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(2000000.01, 2250000, 3.790));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(2250000.01, 2500000, 3.770));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(2500000.01, 2750000, 3.750));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(2750000.01, 3000000, 3.730));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(3000000.01, 3250000, 3.710));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(3250000.01, 3500000, 3.700));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(3500000.01, 3750000, 3.680));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(3750000.01, 4000000, 3.650));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(4000000.01, 4250000, 3.640));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(4250000.01, 4500000, 3.630));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(4500000.01, 4750000, 3.620));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(4750000.01, 5000000, 3.600));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(5000000.01, 5250000, 3.570));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(5250000.01, 5500000, 3.560));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(5500000.01, 5750000, 3.550));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(5750000.01, 6000000, 3.530));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(6000000.01, 6250000, 3.520));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(6250000.01, 6500000, 3.500));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(6500000.01, 6750000, 3.490));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(6750000.01, 7000000, 3.470));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(7000000.01, 7250000, 3.460));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(7250000.01, 7500000, 3.440));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(7500000.01, 7750000, 3.430));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(7750000.01, 8000000, 3.410));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(8000000.01, 8250000, 3.400));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(8250000.01, 8500000, 3.380));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(8500000.01, 8750000, 3.370));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(8750000.01, 9000000, 3.360));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(9000000.01, 9250000, 3.340));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(9250000.01, 9500000, 3.330));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(9500000.01, 9750000, 3.310));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(9750000.01, 10000000, 3.300));
            // The final band runs from 10,000,000.01 to 100,000,000,000 and repeats the 3.300 rate
            // of the band before it.
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(10000000.01, 100000000000, 3.300));
            return list;
        }

        /// <summary>
        /// Four bands: up to 1,000,000 at 8.00, up to 2,000,000 at 7.00, up to 8,000,000 at 6.00,
        /// and up to 100,000,000,000 at 5.00. For example, 5,000,000 falls in the third band at
        /// 6.00. A new list is built on each call.
        /// </summary>
        internal static List<Ixrerio.Data.ValuationPricingSchedule> GetCmcOverheadAndProfitDefaults()
        {
            var list = new List<Ixrerio.Data.ValuationPricingSchedule>();
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(0, 1000000, 8.00));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(1000000.01, 2000000.00, 7.00));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(2000000.01, 8000000.00, 6.00));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(8000000.01, 100000000000, 5.00));
            return list;
        }

        /// <summary>
        /// Uses the same four band edges as the overhead and profit defaults, with rates 2.00,
        /// 1.40, 1.00 and 0.80. For example, 1,500,000 falls in the second band at 1.40.
        /// </summary>
        internal static List<Ixrerio.Data.ValuationPricingSchedule> GetCmcPermitsDefaults()
        {
            var list = new List<Ixrerio.Data.ValuationPricingSchedule>();
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(0, 1000000, 2.00));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(1000000.01, 2000000.00, 1.40));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(2000000.01, 8000000.00, 1.00));
            list.Add(new Ixrerio.Data.ValuationPricingSchedule(8000000.01, 100000000000, 0.80));
            return list;
        }
    }
}
