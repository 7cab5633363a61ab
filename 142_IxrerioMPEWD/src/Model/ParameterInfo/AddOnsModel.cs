/*
 * Exposes an estimate's parameter document, reached through EstimateData.Prm, as bindable
 * properties for depreciation, overhead and profit, tags, indirect costs and recoverable defaults.
 * Each getter reads a Prm field directly. Most setters write the field back and then record an
 * entry with EstimateData.ProjectAuditTrail. Numeric setters first check whether the value changed
 * and log both the old and new values. Boolean setters log only the new value, as a 1 or 0 string.
 * GetLineItemTags loads the tag choices asynchronously and passes them, with the estimate's
 * current tags, to a caller's callback.
 */
namespace Ixrerio.MP.EWD.Model.ParameterInfo {
    using System;
    using System.Collections.ObjectModel;
    using Core.Data;
    using Core.Data.Estimation;
    using Core.Interface.ITables;
    using Core.Sys;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.EWD.Model.XactContents.Messages;

    public class AddOnsModel : IInspectionModel {
        private EDPL _estDataPricelist;
        private const string TRUE_STRING="1";
        private const string FALSE_STRING="0";

        public AddOnsModel([CanBeNull] EDPL estDataPricelist) : this(estDataPricelist, false) { }

        /// <summary>
        /// When estDataPricelist is null, EstimateData and State stay null, so any member that goes
        /// through Prm or State needs a non-null list; only IsReadOnly is set either way.
        /// </summary>
        public AddOnsModel([CanBeNull] EDPL estDataPricelist, bool isReadOnly) {
            this._estDataPricelist=estDataPricelist;
            if (estDataPricelist!=null) {
                this.EstimateData=_estDataPricelist.ED;
                this.State=EstimateData.Xm8State;
            }
            this.IsReadOnly=isReadOnly;
        }

        internal PrmDoc Prm { get { return EstimateData.Prm; } }

        public bool IsReadOnly { get; set; }

        public IXm8State State { get; private set; }

        public EstData EstimateData { get; private set; }

        /// <summary>
        /// Replacing the list here does not refresh EstimateData or State, which keep the values
        /// taken in the constructor.
        /// </summary>
        internal EDPL Edpl {
            get {
                return _estDataPricelist;
            }
            set {
                _estDataPricelist=value;
            }
        }

        #region Depreciation
        /// <summary>
        /// The index is the numeric value of DeprecType, so index 2 maps to whichever DeprecType
        /// member has the value 2.
        /// </summary>
        public int SelectedDepreciationByIndex {
            get {
                return (int)Prm.DefaultDepreciateByValue;
            }
            set {
                Prm.DefaultDepreciateByValue=(DeprecType)value;
            }
        }

        /// <summary>
        /// This upper limit comes from the system settings on State, not from the estimate's
        /// parameters.
        /// </summary>
        public double MaximumValueForDepreciation { get { return State.SystemSettings.MaxDepreciationLimit; } }

        public double MaxDepreciation {
            get {
                return Prm.MaxDepPercent;
            }
            set {
                // A CompareDoubles result of 0 counts as no change, so the value, the audit trail
                // and the refresh message are all left alone.
                if (SysMath.CompareDoubles(value, Prm.MaxDepPercent)==0)
                    return;

                // The old value is taken as a string before the assignment, so the audit entry
                // records both sides of the change.
                var oldValue=Prm.MaxDepPercent.ToString();

                Prm.MaxDepPercent=value;
                EstimateData.ProjectAuditTrail(AuditType.PARAM_MAX_DEPREC, oldValue, Prm.MaxDepPercent);

                // After the change is logged, a refresh message goes out through the estimate's
                // messenger; no other setter in this model sends one.
                EstimateMessenger.GetMessenger(EstimateData).Send(new XCRefreshMessage(false));
            }
        }

        public double IgnoreDepreciationUnder {
            get {
                return Prm.IgnoreItemDeprUnder;
            }
            set {
                if (SysMath.CompareDoubles(value, Prm.IgnoreItemDeprUnder)==0)
                    return;

                var oldValue=Prm.IgnoreItemDeprUnder.ToString();

                Prm.IgnoreItemDeprUnder=value;
                EstimateData.ProjectAuditTrail(AuditType.PARAM_IGNORE_ITEMS, oldValue, Prm.IgnoreItemDeprUnder);
            }
        }

        public bool DepreciateMaterial {
            get {
                return Prm.IsDepreciateMaterial;
            }
            set {
                // Boolean setters have no equality check, so assigning the current value still
                // writes an audit entry.
                Prm.IsDepreciateMaterial=value;
                EstimateData.ProjectAuditTrail(AuditType.PARAM_DEPREC_MATL, GetBoolAudit(value));
            }
        }

        public bool DepreciateNonMaterial {
            get {
                return Prm.IsDepreciateNonMaterial;
            }
            set {
                Prm.IsDepreciateNonMaterial=value;
                EstimateData.ProjectAuditTrail(AuditType.PARAM_DEPREC_NONMATL, GetBoolAudit(value));
            }
        }

        public bool DepreciateOverheadAndProfit {
            get {
                return Prm.IsDepreciateAddOns;
            }
            set {
                Prm.IsDepreciateAddOns=value;
                EstimateData.ProjectAuditTrail(AuditType.PARAM_DEPREC_OH_PROFIT, GetBoolAudit(value));
            }
        }

        public bool DepreciateRemoval {
            get {
                return Prm.IsDepreciateRemoval;
            }
            set {
                Prm.IsDepreciateRemoval=value;
                EstimateData.ProjectAuditTrail(AuditType.PARAM_DEPREC_REM, GetBoolAudit(value));
            }
        }

        public bool DepreciateSalesTax {
            get {
                return Prm.IsDepreciateTaxes;
            }
            set {
                Prm.IsDepreciateTaxes=value;
                EstimateData.ProjectAuditTrail(AuditType.PARAM_DEPREC_TAX, GetBoolAudit(value));
            }
        }
        #endregion

        #region Permits & Fees

        /// <summary>
        /// True when the parameter document holds at least one permit or fee entry.
        /// </summary>
        public bool HasPermitsFees {
            get { return Prm.PermitsAndFees.Count>0; }
        }
        #endregion
        #region Tags

        public bool ShowTags {
            get {
                return !Prm.TagsOffForEstimate;
            }
            set {
                // The flag is stored inverted, so ShowTags true writes TagsOffForEstimate false;
                // this setter writes no audit entry.
                Prm.TagsOffForEstimate=!value;
            }
        }
        #endregion

        #region Indirects
        public bool DistributeMarketConditions {
            get {
                return Prm.ApportionSoftCosts;
            }
            set {
                Prm.ApportionSoftCosts=value;
                EstimateData.ProjectAuditTrail(AuditType.PARAM_SOFT_COST_DISTR, GetBoolAudit(value));
            }
        }

        public bool IncludeAdvancePayments {
            get {
                return Prm.IncludeAdvancePayments;
            }
            set {
                Prm.IncludeAdvancePayments=value;
                EstimateData.ProjectAuditTrail(AuditType.PARAM_DISTRIB_AP, GetBoolAudit(value));
            }
        }

        public bool CumulativeOverheadAndProfit {
            get {
                return Prm.CumulativeOP;
            }
            set {
                Prm.CumulativeOP=value;
                EstimateData.ProjectAuditTrail(AuditType.CumOP, GetBoolAudit(value));
            }
        }

        public double ProfitValue {
            get {
                return Prm.Profit;
            }
            set {
                // This uses the same no-change guard and old-value capture as MaxDepreciation, but
                // sends no refresh message.
                if (SysMath.CompareDoubles(Prm.Profit, value)==0)
                    return;

                var oldValue=Prm.Profit.ToString();

                Prm.Profit=value;
                EstimateData.ProjectAuditTrail(AuditType.Profit, oldValue, value);
            }
        }

        public double OverheadValue {
            get {
                return Prm.Overhead;
            }
            set {
                if (SysMath.CompareDoubles(Prm.Overhead, value)==0)
                    return;

                var oldValue=Prm.Overhead.ToString();

                Prm.Overhead=value;
                EstimateData.ProjectAuditTrail(AuditType.Overhead, oldValue, value);
            }
        }
        #endregion

        #region Recoverable
        public bool DefaultRecoverable {
            get {
                return Prm.DefaultRecoverable;
            }
            set {
                // Unlike most setters here, this one writes no audit entry.
                Prm.DefaultRecoverable=value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// onGetTags is called from inside the completion callback of GetSelectionItemsAsync, so
        /// callers should not rely on the collections existing when this method returns.
        /// </summary>
        public void GetLineItemTags(Action<ObservableCollection<Tag>, ObservableCollection<Tag>> onGetTags) {
            State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.TagData, true, (tagCollection) => {
                var choosableTags=new ObservableCollection<Tag>();
                foreach (var instanceDataSelectionItem in tagCollection) {
                    // Null selection items are skipped. Each other item is copied into a fresh
                    // TagDoc through CloneReferenceFrom, and its Tag is added.
                    if (instanceDataSelectionItem!=null) {
                        var tag=new TagDoc();
                        tag.CloneReferenceFrom(instanceDataSelectionItem.Doc);
                        choosableTags.Add(tag.Tag);
                    }
                }

                // Prm is read when the callback runs, and its Tags are copied into a new
                // collection, so the callback gets its own list rather than the document's.
                var prm=EstimateData.Prm;

                onGetTags(choosableTags, new ObservableCollection<Tag>(prm.Tags));
            });
        }

        /// <summary>
        /// Turns a boolean into the "1" or "0" text that the audit trail stores for on/off
        /// settings.
        /// </summary>
        private static string GetBoolAudit(bool value) {
            return value ? TRUE_STRING : FALSE_STRING;
        }
        #endregion
    }
}
