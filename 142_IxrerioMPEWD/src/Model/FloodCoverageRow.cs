/*
 * Wraps one flood coverage for data binding and raises PropertyChanged for each change. Name and
 * policy limit go to the CombinedCoverageDoc when one is given, otherwise to the CoverageDoc.
 * Setters mark the estimate changed through EstDataChanged unless SuppressChanges is set, and in
 * inspection mode they also send a violation-change notice. Each enabled flag combines the row's
 * read-only state with a per-field read-only setting on the FloodCoverageDoc, and setting
 * IsReadyOnly re-raises all three. An accepted policy limit edit also invokes
 * UpdatePercentOfPolicyLimits with the coverage ID.
 */
using System;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// This is abstraction between FloodCoverageDoc and UI. Critical abstraction between UI and EDPL logic when running in inspection mode.
    /// </summary>
    public class FloodCoverageRow : INotifyPropertyChanged
    {
        #region fields
        /// <summary>
        /// Receives Coverage.ID after each accepted policy limit edit.
        /// </summary>
        public Action<int> UpdatePercentOfPolicyLimits;
        private readonly bool _isInspectionMode;
        private bool _isReadOnly;
        #endregion

        public FloodCoverageRow(CoverageDoc coverageDoc, FloodCoverageDoc floodCoverageDoc, CombinedCoverageDoc combinedCoverageDoc, EstData estData, bool isInspectionMode, bool isReadOnly, bool suppressChanges = false)
        {
            Coverage = coverageDoc;
            FloodCoverageDoc = floodCoverageDoc;
            CombinedCoverageDoc = combinedCoverageDoc;
            ED = estData;
            _isInspectionMode = isInspectionMode;
            // Setting through the property raises the three enabled-flag notices, but no handler
            // can be attached yet, so none is sent.
            IsReadyOnly = isReadOnly;

            SuppressChanges = suppressChanges;
        }

        #region properties

        private FloodCoverageDoc FloodCoverageDoc { get; set; }

        public CoverageDoc Coverage { get; set; }

        private CombinedCoverageDoc CombinedCoverageDoc { get; set; }

        public bool SuppressChanges { get; set; }

        public EstData ED { get; set; }

        public bool IsReadyOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
                OnChange("IsPolicyLimitEnabled");
                OnChange("IsDeductibleEnabled");
                OnChange("IsReserveEnabled");
            }
        }

        private bool IsCombinedCoverage
        {
            get
            {
                return this.CombinedCoverageDoc != null;
            }
        }

        /// <summary>
        /// Zero when there is no combined coverage.
        /// </summary>
        public int CombinedCoverageID
        {
            get
            {
                return IsCombinedCoverage ? CombinedCoverageDoc.ID : 0;
            }
        }

        public string RemoveText
        {
            get
            {
                return RS.REMOVE;
            }
        }

        public String CoverageName
        {
            get
            {
                // The display name is the combined coverage's name when one exists, else the
                // coverage's name, passed through the translator. The setter stores the raw value
                // on that same document.
                return CombinedCoverageDoc != null ? ED.Xm8State.Translator.CoverageDescToDisplay(CombinedCoverageDoc.Name) : 
                    ED.Xm8State.Translator.CoverageDescToDisplay(Coverage.Name);
            }
            set
            {
                if (CombinedCoverageDoc != null)
                {
                    CombinedCoverageDoc.Name = value;
                }
                else
                {
                    Coverage.Name = value;
                }
                EstDataChanged(true);
                OnChange("CoverageName");
            }
        }

        public double PolicyLimitAmount
        {
            get
            {
                // If Combined Coverage, we need to load these
                return CombinedCoverageDoc != null ? CombinedCoverageDoc.PolicyLimit : ED.GetPolicyLimitAmount(Coverage);
            }
            set
            {
                // Only a coverage whose limit is not a percent of another, meaning
                // PolicyLimitPercentOfRefID is below 1, accepts a typed limit. With a reference ID
                // of 3, a typed 5000 is dropped. The notice below still fires, so the view
                // redisplays what the getter returns.
                if (Coverage.PolicyLimitPercentOfRefID < 1)
                {
                    if (CombinedCoverageDoc != null)
                    {
                        CombinedCoverageDoc.PolicyLimit = value;
                    }
                    else
                    {
                        Coverage.PolicyLimit = value;
                    }

                    EstDataChanged(true);
                    SysAction.RunAction(UpdatePercentOfPolicyLimits, Coverage.ID);
                }
                OnChange("PolicyLimitAmount"); 
            }
        }

        public double DeductibleAmount
        {
            get
            {
                return Coverage.Deductible;
            }
            set
            {
                // Any value is accepted, and the estimate is flagged changed even when the value
                // equals the old one; the reserve setter behaves the same way.
                EstDataChanged(true);
                Coverage.Deductible = value;
                OnChange("DeductibleAmount");
            }
        }

        public double ReserveAmount
        {
            get
            {
                return Coverage.ReserveAmount;
            }
            set
            {
                EstDataChanged(true);
                Coverage.ReserveAmount = value;
                OnChange("ReserveAmount");
            }
        }

        #region enable disable items

        /// <summary>
        /// Controls enable/disable on policy limit
        /// </summary>
        public bool IsPolicyLimitEnabled
        {
            get
            {
                // Row-level read-only wins; otherwise the FloodCoverageDoc's per-field flag
                // decides. The other two flags follow the same pattern.
                return !IsReadyOnly && !FloodCoverageDoc.PolicyLimitReadOnly;
            }
        }
        /// <summary>
        /// Controls enable/disable on deductible
        /// </summary>
        public bool IsDeductibleEnabled
        {
            get
            {
                return !IsReadyOnly && !FloodCoverageDoc.DeductibleReadOnly;
            }
        }

        /// <summary>
        /// Controls enable/disable on reserve
        /// </summary>
        public bool IsReserveEnabled
        {
            get
            {
                return !IsReadyOnly && !FloodCoverageDoc.ReserveReadOnly;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Refreshes the data on policy limits amount only. This triggers a commit of the data in edit of the UI
        /// and updates the value if there was a rounding change in the model.
        /// Used because we want to be able to change and display the data the user entered before its recalculated down the road.
        /// </summary>
        public void RefreshPolicyLimit()
        {
            OnChange("PolicyLimitAmount");
        }

        /// <summary>
        /// Every caller in this class passes true. With SuppressChanges set, ED.Changed is left
        /// alone, but inspection mode still sends the violation notice.
        /// </summary>
        private void EstDataChanged(bool changed)
        {
            if (changed && this.SuppressChanges == false)
            {
                this.ED.Changed = true;
            }

            if (this._isInspectionMode)
            {
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
            }
        }

        #region UI Refresh Code

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnChange(string name)
        {
            // Copying the handler to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            var handle = PropertyChanged;
            if (handle != null)
            {
                handle(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
