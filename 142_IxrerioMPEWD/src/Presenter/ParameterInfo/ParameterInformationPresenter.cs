/*
 * Combines pricing, add-ons and report-text child presenters into one parameter-information page.
 * Each child is created only if the model supplies its sub-model. Price-list changes and add-on
 * selections cause refreshes, and read-only state is pushed down from this presenter. On entering
 * and leaving the page, the children's line-item refresh flags are reset and checked, so that the
 * estimate's line items refresh at most once per visit.
 */
using System.Collections.ObjectModel;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.ParameterInfo;

namespace Ixrerio.MP.EWD.Presenter.ParameterInfo {
    public class ParameterInformationPresenter : ClaimInfoChildPresenter<ParameterInformationModel> {
        public override ClaimInfoChildType Type { get { return ClaimInfoChildType.Parameters; } }

        public PricingPresenter PricingPresenter { get; private set; }
        public AddOnsPresenter AddOnsPresenter { get; private set; }
        public ReportTextPresenter ReportTextPresenter { get; private set; }
        public System.Action RefreshAfterPLChange;
        public System.Action UpdateResetPaymentsBackstageItem;

        /// <summary>
        /// Subscriptions are forwarded to whichever children exist, so one handler hears value
        /// changes from all of them. Removing the handler undoes the same forwarding.
        /// </summary>
        public event System.Action ValueChanged {
            add {
                if (PricingPresenter != null) {
                    PricingPresenter.ValueChanged += value;
                }
                if (AddOnsPresenter != null) {
                    AddOnsPresenter.ValueChanged += value;
                }
                if (ReportTextPresenter != null) {
                    this.ReportTextPresenter.ValueChanged += value;
                }               
            }
            remove {
                if (PricingPresenter != null) {
                    PricingPresenter.ValueChanged -= value;
                }
                if (AddOnsPresenter != null) {
                    AddOnsPresenter.ValueChanged -= value;
                }
                if (ReportTextPresenter != null) {
                    this.ReportTextPresenter.ValueChanged -= value;
                }
            }
        }
        

        public ParameterInformationPresenter(ParameterInformationModel model) : base(model) {

            if (model.PricingModel != null) {
                PricingPresenter = new PricingPresenter(model.PricingModel);
                // This handler and the add-ons Refresh handler below are detached again in
                // CleanUp.
                PricingPresenter.PriceListChanged += PricingPresenterPriceListChanged;
            }
            if (model.AddOnsModel != null) {
                AddOnsPresenter = new AddOnsPresenter(model.AddOnsModel);
                AddOnsPresenter.UpdateResetPaymentsBackstageItem = RunUpdateResetPaymentsBackstageItem;
                AddOnsPresenter.SelectPLOnComplete += Refresh;
            }
            if (model.ReportTextModel != null) {
                ReportTextPresenter = new ReportTextPresenter(model.ReportTextModel);
            }

            // The page is read-only while the estimate has a read-only status, and always for
            // mitigation projects.
            SetReadOnly(this._model.EstData.IsReadOnlyStatus() ||  // here it is read-only status (NOT read-only).
                this._model.EstData.Info.ProjType == ProjectType.Mitigation);
            
            // The page offers one merge document, built from the header and the model's template.
            Documents = new ObservableCollection<MergeDocumentItem> {
                new MergeDocumentItem(Header, _model.Template, MergeDocumentItem.DocType.Parameter)
            };
        }

        private void RunUpdateResetPaymentsBackstageItem() {
            // The backstage update is run only when a handler has been assigned.
            if (UpdateResetPaymentsBackstageItem != null)
                SysAction.RunAction(UpdateResetPaymentsBackstageItem);
        }

        public override void Initialized() {
        }       

        public sealed override void SetReadOnly(bool isReadOnly) {
            // Base state is set first, then the same value is copied to the add-ons and
            // report-text children.
            base.SetReadOnly(isReadOnly);
            AddOnsPresenter.IsReadOnly = isReadOnly;
            ReportTextPresenter.IsReadOnly = isReadOnly;
        }

        public override void SaveMergeDocsList() {
        }

        public override void UpdateImageCountIfNecessary() {
        }

        //Event handler methods
        void PricingPresenterPriceListChanged(object sender, PLChangedEventArgs plChangedEventArgs) {
            // Assigning Edpl its own value makes the add-ons setter run again after the price list
            // changes. The external refresh callback is then invoked through SysAction.
            AddOnsPresenter.Edpl = AddOnsPresenter.Edpl;
            SysAction.RunAction(RefreshAfterPLChange);
        }

        public override void Refresh()
        {
            // The read-only status and the mitigation rule set in the constructor are both
            // re-checked here.
            SetReadOnly(this._model.EstData.IsReadOnlyStatus() ||
                this._model.EstData.Info.ProjType == ProjectType.Mitigation);
            PricingPresenter.Refresh();
            AddOnsPresenter.Refresh();
            ReportTextPresenter.Refresh();
            // An empty property name raises change notifications for all bindings after the
            // children have refreshed.
            OnChange(string.Empty);
        }

        public void CleanUp() { 
            AddOnsPresenter.SelectPLOnComplete -= Refresh;
            PricingPresenter.PriceListChanged -= PricingPresenterPriceListChanged;
        }

        public void OnEnteringParameterInfo() {
            // Both flags are reset on entry, so only edits made during this visit trigger the
            // line-item refresh on leaving.
            PricingPresenter.NeedToRefreshLineItems = AddOnsPresenter.NeedToRefreshLineItems = false;
            Refresh();
        }

        public void OnLeavingParameterInfo() {
            if (PricingPresenter.NeedToRefreshLineItems ||
                AddOnsPresenter.NeedToRefreshLineItems) {
                // One estimate-wide line-item refresh covers changes from either child. The flags
                // are then cleared so a second exit does not repeat the refresh.
                _model.EstData.UIExchange.EDCommRefreshLineItems();
                PricingPresenter.NeedToRefreshLineItems = AddOnsPresenter.NeedToRefreshLineItems = false;
            }
        }

        public void Refresh(InspectionPageEnum pageEnum) {
            // Only the child that backs the given page is refreshed. Other pages just raise the
            // change notification.
            switch (pageEnum) {
                case InspectionPageEnum.V_ParamPricing:
                    PricingPresenter.Refresh();
                    break;
                case InspectionPageEnum.V_ParamAddOns:
                    AddOnsPresenter.Refresh();
                    break;
                case InspectionPageEnum.V_ParamCover:
                    ReportTextPresenter.Refresh();
                    break;
            }
            OnChange(string.Empty);
        }
    }
}
