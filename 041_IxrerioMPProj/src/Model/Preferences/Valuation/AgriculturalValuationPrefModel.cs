/*
 * Keeps the agricultural valuation preferences in an XTSettingsDoc and records which of them
 * differ from their starting values. Each boolean property reads and writes one agricultural
 * setting on _xtSettings. Its setter then recomputes one flag on _agChangeFlags by comparing the
 * new value with the matching field on _origXtSettings. The three schedule properties convert
 * between the stored document entries and ValuationPricingSchedule objects in both directions, and
 * their setters mark the schedule as changed every time. Static methods build the default bracket
 * tables that a caller can assign back through those setters.
 */
using System.Collections.Generic;
using static Core.Data.PreferenceChanges;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences.Valuation
{
    /// <summary>
    /// Agricultural variant of the valuation preferences model, parameterised by
    /// AgriculturalValuationChangeFlags so the base works with the agricultural flag set.
    /// </summary>
    public class AgriculturalValuationPrefModel : ValuationModelBase<AgriculturalValuationChangeFlags>
    {
        /// <summary>
        /// The constructor passes this same flags instance to the base constructor and also keeps
        /// it here, so the setters below can write the agricultural-specific flag fields directly.
        /// </summary>
        private AgriculturalValuationChangeFlags _agChangeFlags;

        /// <summary>
        /// Passes ValuationType.Agricultural to the base, so callers cannot pick a different
        /// valuation type for this model.
        /// </summary>
        public AgriculturalValuationPrefModel(bool isReadonly, bool isSystem, IXm8State xm8State, XTSettingsDoc xtSettings, AgriculturalValuationChangeFlags changeFlags) : base(isReadonly, isSystem, xm8State, xtSettings, ValuationType.Agricultural, changeFlags)
        {
            _agChangeFlags = changeFlags;
        }

        #region Public properties

        internal bool UseArchitectFees
        {
            get { return _xtSettings.AgrUseArchitectFees; }
            // The changed flag is recomputed on every assignment rather than only being set to
            // true. For example, if the original value is true, setting false makes the flag true,
            // and setting true again clears it.
            set
            {
                _xtSettings.AgrUseArchitectFees = value;
                _agChangeFlags.AgrUseArchitectFeesChanged = _origXtSettings.AgrUseArchitectFees != value;
            }
        }

        /// <summary>
        /// Reads and writes the AgrIncludeOP setting; its flag field is named
        /// AgrIncludeOandPChanged. This is a separate setting from UseOverheadAndProfit below, with
        /// its own flag.
        /// </summary>
        internal bool IncludeOandP
        {
            get { return _xtSettings.AgrIncludeOP; }
            set
            {
                _xtSettings.AgrIncludeOP = value;
                _agChangeFlags.AgrIncludeOandPChanged = _origXtSettings.AgrIncludeOP != value;
            }
        }

        internal bool IncludePermits
        {
            get { return _xtSettings.AgrIncludePermits; }
            set
            {
                _xtSettings.AgrIncludePermits = value;
                _agChangeFlags.AgrIncludePermitsChanged = _origXtSettings.AgrIncludePermits != value;
            }
        }

        internal bool IncludeAdditionalFeatures
        {
            get { return _xtSettings.AgrIncludeAdditionalFeatures; }
            set
            {
                _xtSettings.AgrIncludeAdditionalFeatures = value;
                _agChangeFlags.AgrIncludeAdditionalFeaturesChanged = _origXtSettings.AgrIncludeAdditionalFeatures != value;
            }
        }

        /// <summary>
        /// Stored in AgrUseOverheadAndProfit, independent of IncludeOandP; changing one never
        /// touches the other's flag.
        /// </summary>
        internal bool UseOverheadAndProfit
        {
            get { return _xtSettings.AgrUseOverheadAndProfit; }
            set
            {
                _xtSettings.AgrUseOverheadAndProfit = value;
                _agChangeFlags.AgrUseOverheadAndProfitChanged = _origXtSettings.AgrUseOverheadAndProfit != value;
            }
        }

        internal bool UsePermits
        {
            get { return _xtSettings.AgrUsePermits; }
            set
            {
                _xtSettings.AgrUsePermits = value;
                _agChangeFlags.AgrUsePermitsChanged = _origXtSettings.AgrUsePermits != value;
            }
        }

        internal bool AllowNegativeUserDefinedFeatures
        {
            get { return _xtSettings.AgrAllowNegativeUserDefinedFeatures; }
            set
            {
                _xtSettings.AgrAllowNegativeUserDefinedFeatures = value;
                _agChangeFlags.AgrAllowNegativeUserDefinedFeaturesChanged = _origXtSettings.AgrAllowNegativeUserDefinedFeatures != value;
            }
        }

        /// <summary>
        /// Like the other toggles, only the working settings and the flag change; nothing here
        /// copies the default schedules in when this is set.
        /// </summary>
        internal bool UseDefaults
        {
            get { return _xtSettings.AgrUseDefaults; }
            set
            {
                _xtSettings.AgrUseDefaults = value;
                _agChangeFlags.AgrUseDefaultsChanged = _origXtSettings.AgrUseDefaults != value;
            }
        }

        /// <summary>
        /// Returns a newly built list on each read, so adding, removing or editing entries in the
        /// returned list has no effect on the settings until the list is assigned back through the
        /// setter.
        /// </summary>
        internal List<ValuationPricingSchedule> ArchitectFees
        {
            get
            {
                var xtArchitectFees = _xtSettings.AgrArchitectFeesSchedule;
                // Elements are read through this array, while the loop bound comes from the source
                // collection's Count.
                var architectFees = xtArchitectFees.ToArray();
                var schedules = new List<ValuationPricingSchedule>();
                
                for (var i = 0; i < xtArchitectFees.Count; ++i)
                {
                    // Every stored entry must be an XTArchitectFeeDoc; an entry of another type
                    // makes this cast throw InvalidCastException.
                    var fee = (XTArchitectFeeDoc)architectFees[i];
                    var schedule = new ArchitectFee
                             {
                                 beginningAmount = fee.BeginningAmount,
                                 endingAmount = fee.EndAmount,
                                 percentageRate = fee.PercentageRate
                             };
                    schedules.Add(schedule);
                }

                return schedules;
            }

            // Builds a fresh list of XTArchitectFeeDoc entries from the given schedules and
            // replaces the stored schedule as a whole. A null value throws NullReferenceException
            // at Count before anything is written.
            set
            {
                var pricingScheduleDocs = new List<XTPricingScheduleDoc>();
                var valuationPricingSchedules = value;
                
                for (var i = 0; i < valuationPricingSchedules.Count; ++i)
                {
                    var pricingSchedule = valuationPricingSchedules[i];
                    var pricingScheduleDoc = new XTArchitectFeeDoc
                                         {
                                             BeginningAmount = pricingSchedule.beginningAmount,
                                             EndAmount = pricingSchedule.endingAmount,
                                             PercentageRate = pricingSchedule.percentageRate
                                         };
                    pricingScheduleDocs.Add(pricingScheduleDoc);
                }

                _xtSettings.AgrArchitectFeesSchedule = pricingScheduleDocs;
                // Set to true unconditionally, even when the new entries equal the original ones,
                // unlike the boolean toggles, which compare against _origXtSettings.
                _agChangeFlags.AgrArchitectFeesScheduleChanged = true;
            }
        }

        /// <summary>
        /// Same conversion as ArchitectFees, but over AgrOverheadAndProfitsSchedule; the locals
        /// keep the architect-fee names while holding overhead-and-profit entries.
        /// </summary>
        internal List<ValuationPricingSchedule> OverheadAndProfits
        {
            get
            {
                var xtArchitectFees = _xtSettings.AgrOverheadAndProfitsSchedule;
                var architectFees = xtArchitectFees.ToArray();
                var schedules = new List<ValuationPricingSchedule>();

                for (var i = 0; i < xtArchitectFees.Count; ++i)
                {
                    // Every stored entry must be an XTOverheadAndProfitDoc, or this cast throws
                    // InvalidCastException.
                    var fee = (XTOverheadAndProfitDoc)architectFees[i];
                    var schedule = new OverheadAndProfit
                    {
                        beginningAmount = fee.BeginningAmount,
                        endingAmount = fee.EndAmount,
                        percentageRate = fee.PercentageRate
                    };
                    schedules.Add(schedule);
                }

                return schedules;
            }

            set
            {
                var pricingScheduleDocs = new List<XTPricingScheduleDoc>();
                var valuationPricingSchedules = value;

                for (var i = 0; i < valuationPricingSchedules.Count; ++i)
                {
                    var pricingSchedule = valuationPricingSchedules[i];
                    var pricingScheduleDoc = new XTOverheadAndProfitDoc
                                         {
                                             BeginningAmount = pricingSchedule.beginningAmount,
                                             EndAmount = pricingSchedule.endingAmount,
                                             PercentageRate = pricingSchedule.percentageRate
                                         };

                    pricingScheduleDocs.Add(pricingScheduleDoc);
                }

                _xtSettings.AgrOverheadAndProfitsSchedule = pricingScheduleDocs;
                // Marks the schedule as changed on every assignment, whatever the content; the
                // flag field is named AgrOverheadAndProfitsChanged.
                _agChangeFlags.AgrOverheadAndProfitsChanged = true;
            }
        }

        /// <summary>
        /// Same conversion as the other schedules, except the getter indexes the stored collection
        /// directly instead of copying it to an array first.
        /// </summary>
        internal List<ValuationPricingSchedule> Permits
        {
            get
            {
                var xtPermits = _xtSettings.AgrPermitsSchedule;
                var schedules = new List<ValuationPricingSchedule>();

                for (var i = 0; i < xtPermits.Count; ++i)
                {
                    var xtPermitDoc = xtPermits[i];
                    // Every stored entry must be an XTPermitDoc, or this cast throws
                    // InvalidCastException.
                    var permitDoc = (XTPermitDoc) xtPermitDoc;
                    var permit = new Permit
                                     {
                                         beginningAmount = permitDoc.BeginningAmount,
                                         endingAmount = permitDoc.EndAmount,
                                         percentageRate = permitDoc.PercentageRate
                                     };

                    schedules.Add(permit);
                }

                return schedules;
            }

            set
            {
                var pricingScheduleDocs = new List<XTPricingScheduleDoc>();
                var valuationPricingSchedules = value;

                for (var i = 0; i < valuationPricingSchedules.Count; ++i)
                {
                    var pricingSchedule = valuationPricingSchedules[i];
                    var pricingScheduleDoc = new XTPermitDoc
                                         {
                                             BeginningAmount = pricingSchedule.beginningAmount,
                                             EndAmount = pricingSchedule.endingAmount,
                                             PercentageRate = pricingSchedule.percentageRate
                                         };

                    pricingScheduleDocs.Add(pricingScheduleDoc);
                }

                _xtSettings.AgrPermitsSchedule = pricingScheduleDocs;
                // Set on every assignment, as with the other two schedule setters.
                _agChangeFlags.AgrPermitsScheduleChanged = true;
            }
        }

        #endregion

        #region Defaults

        /// <summary>
        /// Builds a new list on every call, so callers may modify the result freely. Each row is a
        /// beginning amount, an ending amount and a percentage rate. Rows run in steps of 250,000
        /// up to 10,000,000, and each row starts 0.01 above the previous row's end, so the ranges
        /// do not overlap. For example, 1,100,000 lies in the 1,000,000.01 to 1,250,000 row, whose
        /// rate is 3.88. The first four rows all use 3.00, and the final row extends from
        /// 10,000,000.01 up to 100,000,000,000 at 3.30.
        /// </summary>
        internal static List<ValuationPricingSchedule> GetAgrArchitectFeesDefaults()
        {
            return new List<ValuationPricingSchedule>
                       {
                           new ValuationPricingSchedule(0, 250000, 3.00),
                           new ValuationPricingSchedule(250000.01, 500000, 3.00),
                           new ValuationPricingSchedule(500000.01, 750000, 3.00),
                           new ValuationPricingSchedule(750000.01, 1000000, 3.00),
                           new ValuationPricingSchedule(1000000.01, 1250000, 3.88),
                           new ValuationPricingSchedule(1250000.01, 1500000, 3.86),
                           new ValuationPricingSchedule(1500000.01, 1750000, 3.85),
                           new ValuationPricingSchedule(1750000.01, 2000000, 3.83),
                           new ValuationPricingSchedule(2000000.01, 2250000, 3.79),
                           new ValuationPricingSchedule(2250000.01, 2500000, 3.77),
                           new ValuationPricingSchedule(2500000.01, 2750000, 3.75),
                           new ValuationPricingSchedule(2750000.01, 3000000, 3.73),
                           new ValuationPricingSchedule(3000000.01, 3250000, 3.71),
                           new ValuationPricingSchedule(3250000.01, 3500000, 3.70),
                           new ValuationPricingSchedule(3500000.01, 3750000, 3.68),
                           new ValuationPricingSchedule(3750000.01, 4000000, 3.65),
                           new ValuationPricingSchedule(4000000.01, 4250000, 3.64),
                           new ValuationPricingSchedule(4250000.01, 4500000, 3.63),
                           new ValuationPricingSchedule(4500000.01, 4750000, 3.62),
                           new ValuationPricingSchedule(4750000.01, 5000000, 3.60),
                           new ValuationPricingSchedule(5000000.01, 5250000, 3.57),
                           new ValuationPricingSchedule(5250000.01, 5500000, 3.56),
                           new ValuationPricingSchedule(5500000.01, 5750000, 3.55),
                           new ValuationPricingSchedule(5750000.01, 6000000, 3.53),
                           new ValuationPricingSchedule(6000000.01, 6250000, 3.52),
                           new ValuationPricingSchedule(6250000.01, 6500000, 3.50),
                           new ValuationPricingSchedule(6500000.01, 6750000, 3.49),
                           new ValuationPricingSchedule(6750000.01, 7000000, 3.47),
                           new ValuationPricingSchedule(7000000.01, 7250000, 3.46),
                           new ValuationPricingSchedule(7250000.01, 7500000, 3.44),
                           new ValuationPricingSchedule(7500000.01, 7750000, 3.43),
                           new ValuationPricingSchedule(7750000.01, 8000000, 3.41),
                           new ValuationPricingSchedule(8000000.01, 8250000, 3.40),
                           new ValuationPricingSchedule(8250000.01, 8500000, 3.38),
                           new ValuationPricingSchedule(8500000.01, 8750000, 3.37),
                           new ValuationPricingSchedule(8750000.01, 9000000, 3.36),
                           new ValuationPricingSchedule(9000000.01, 9250000, 3.34),
                           new ValuationPricingSchedule(9250000.01, 9500000, 3.33),
                           new ValuationPricingSchedule(9500000.01, 9750000, 3.31),
                           new ValuationPricingSchedule(9750000.01, 10000000, 3.30),
                           new ValuationPricingSchedule(10000000.01, 100000000000, 3.30),
                       };
        }

        /// <summary>
        /// Returns four contiguous brackets whose rates step down from 8.00 to 5.00 as the amount
        /// rises. For example, 1,500,000 lies in the 1,000,000.01 to 2,000,000 row, whose rate is
        /// 7.00. The last row runs up to 100,000,000,000. A new list is built on each call.
        /// </summary>
        internal static List<ValuationPricingSchedule> GetAgrOverheadAndProfitDefaults()
        {
            return new List<ValuationPricingSchedule>
                       {
                           new ValuationPricingSchedule(0, 1000000, 8.00),
                           new ValuationPricingSchedule(1000000.01, 2000000, 7.00),
                           new ValuationPricingSchedule(2000000.01, 8000000, 6.00),
                           new ValuationPricingSchedule(8000000.01, 100000000000, 5.00),
                       };
        }

        /// <summary>
        /// Uses the same four bracket bounds as the overhead-and-profit defaults, with rates 2.00,
        /// 1.40, 1.00 and 0.80. For example, 5,000,000 lies in the 2,000,000.01 to 8,000,000 row,
        /// whose rate is 1.00. A new list is built on each call.
        /// </summary>
        internal static List<ValuationPricingSchedule> GetAgrPermitsDefaults()
        {
            return new List<ValuationPricingSchedule>
                       {
                           new ValuationPricingSchedule(0, 1000000, 2.00),
                           new ValuationPricingSchedule(1000000.01, 2000000, 1.40),
                           new ValuationPricingSchedule(2000000.01, 8000000, 1.00),
                           new ValuationPricingSchedule(8000000.01, 100000000000, 0.80),
                       };
        }

        #endregion
    }
}
