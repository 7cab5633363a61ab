/*
 * Backs the base service charge list for an estimate. RefreshData builds one EstimateBSCListItem
 * per listed labor component and subscribes to each row's PropertyChanged. An Apply edit goes to
 * SetBscApplyToSelectedItems and a BscHours edit goes to ModifyBscQty. Both save a restore point,
 * change the component in the estimate, then rewrite the row from the component through
 * UpdateBSCListItem. Questions and errors leave through the YesNoQuestion and Error events.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.EWD.Model
{
    using System;

    public class EstimateBaseServiceChargeListModel : IInspectionModel, IModel
    {
        /// <summary>
        /// Cached by RefreshData, so a later change to IsReadOnly only affects BscHoursReadOnly
        /// after the next refresh.
        /// </summary>
        private bool _canEditBSC;
        /// <summary>
        /// Set while UpdateBSCListItem writes a row, so the row's own setter notifications do not
        /// re-enter the edit handlers.
        /// </summary>
        private bool _ignoreItemPropertyChanges;
        /// <summary>
        /// Called after a BSC hours edit, with error, question and completion callbacks.
        /// </summary>
        private ReflectComponentChangesInPriceListAsyncDelegate _reflectChangesAsync;
        private PriceList _priceList;

        public event Action EstimateWriterDataChanged;
        internal event Action<string> Error;
        /// <summary>
        /// Carries a question and a callback for the answer. If no handler is attached, the factor
        /// prompt path stops and OnComplete is never run.
        /// </summary>
        internal event Action<string, Action<bool>> YesNoQuestion;

        /// <summary>
        /// RefreshData runs at the end of construction, so ED and EdPL must already be assigned.
        /// estData must be a ProjectDoc, because several members cast ED to it.
        /// </summary>
        public EstimateBaseServiceChargeListModel(bool isReadOnly, EstData estData, EDPL estDataPriceList,
            PriceList priceList,  ReflectComponentChangesInPriceListAsyncDelegate reflectChangesDelegate)
        {
            this.IsReadOnly = isReadOnly;
            this._priceList = priceList;
            this.EdPL = estDataPriceList;
            this.ED = estData;
            this._reflectChangesAsync = reflectChangesDelegate;
            this.EstimateBSCList = new ObservableCollection<EstimateBSCListItem>();
            this.ApplyChoices = new ObservableCollection<string>();
            this.RefreshData();
        }

        /// <summary>
        /// Explicitly declared for readability reasons
        /// </summary>
        public bool IsReadOnly { get; set; }

        internal EstData ED { get; private set; }

        internal EDPL EdPL { get; private set; }

        /// <summary>
        /// False only when the project's labor efficiencies type is StaticIdeal. It controls which
        /// Apply choices are offered and whether rows show hours and cost.
        /// </summary>
        internal bool CanApply
        {
            get
            {
                return LaborEfficienciesType.StaticIdeal != ((ProjectDoc) this.ED).Prm.LaborEfficienciesTypeValue;
            }
        }

        internal ObservableCollection<string> ApplyChoices { get; private set; }

        internal ObservableCollection<EstimateBSCListItem> EstimateBSCList { get; private set; }

        /// <summary>
        /// True only while SetBscApplyToSelectedItems_Continued updates rows and raises
        /// EstimateWriterDataChanged, and false again before OnComplete runs.
        /// </summary>
        public bool SkipRefresh { get; private set; }

        public void RefreshData()
        {
            // Computed first because UpdateBSCListItem reads _canEditBSC for each row.
            this._canEditBSC = this.CanEditBSCHours();
            this.ApplyChoices.Clear();
            // With CanApply, the list offers Yes, Don't apply and Factor in; otherwise it offers
            // only Factor in.
            if (this.CanApply)
            {
                this.ApplyChoices.Add(RS.EWD2_YES);
                this.ApplyChoices.Add(RS.EWD2_DONT_APPLY);
                this.ApplyChoices.Add(RS.EWD2_FACTOR_IN);
            }
            else
            {
                this.ApplyChoices.Add(RS.EWD2_FACTOR_IN);
            }
            this.EstimateBSCList.Clear();
            var estBSCList = this.ED.GetBSCList(false);
            int count = estBSCList.Count;
            // The checked increment throws on overflow instead of wrapping.
            for (int i = 0; i < count; i = checked(i + 1))
            {
                var cmp = estBSCList[i];
                // A component is listed if BSC entry is available, or its code is not DMO
                // (case-insensitive), or its BSC quantity is nonzero. A DMO component with zero
                // quantity is hidden only when BSC entry is unavailable.
                if (((ICoreState)this.ED.Xm8State).IsAvailable(AvailableEnum.EWD_Caption_BSC_Entry) ||
                    string.Compare(cmp.Code, "DMO", StringComparison.InvariantCultureIgnoreCase) != 0 ||
                    cmp.BscQty != 0.0)
                {
                    var item = new EstimateBSCListItem();
                    // Subscribing before the row is filled is harmless, because UpdateBSCListItem
                    // suppresses handling of its own changes.
                    item.PropertyChanged += this.EstimateItemPropertyChanged;
                    this.UpdateBSCListItem(item, cmp);
                    this.EstimateBSCList.Add(item);
                }
            }
        }

        /// <summary>
        /// Same as the four-argument overload with factor false, so the component ends up Fixed.
        /// </summary>
        public void SetBscApplyToSelectedItems(bool applies, EstimateBSCListItem row, Action OnComplete)
        {
            this.SetBscApplyToSelectedItems(applies, row, false, OnComplete);
        }

        public void SetBscApplyToSelectedItems(bool applies, EstimateBSCListItem row, bool factor, Action OnComplete)
        {
            // If no component has the row's ID, nothing changes and OnComplete still runs.
            if (!((ProjectDoc) this.ED).Components.Get(row.ID, out var component))
            {
                RunAction(OnComplete);
            }
            else
            {
                var changeBscQtyToDefault = false;
                TransferLaborComponentDoc plComponent = null;

                // A prompt is only possible when factoring in a component that is currently Fixed.
                // For example, if the price list gives BSCQty 2.0 and the component has 1.5, the
                // user is asked, and a yes resets the component to 2.0.
                if (factor && component.LaborEfficiency == LaborEfficienciesType.Fixed)
                {
                    bool differenceConfirmed;
                    plComponent = new TransferLaborComponentDoc();
                    if (this.EdPL.PriceListAvailable &&
                        plComponent.FillFromPL(this.EdPL.PL, component.Div, component.Code,
                            LaborEfficienciesType.Fixed) == ErrorStatus.Success)
                    {
                        if (plComponent.BSCQty != component.BscQty)
                        {
                            differenceConfirmed = true;
                            changeBscQtyToDefault = true;
                        }
                        else
                        {
                            differenceConfirmed = false;
                        }
                    }
                    else
                    {
                        // Without a usable price list entry, the prompt is shown only if the
                        // component's BSC quantity was modified, and the quantity is then left
                        // unchanged.
                        differenceConfirmed = component.BscQtyModified ? true : false;
                    }

                    if (differenceConfirmed)
                    {
                        var message = RS.EWD2_BSC_FACTORED_PROMPT;
                        var YesNoQuestionHandler = this.YesNoQuestion;
                        if (YesNoQuestionHandler != null)
                            YesNoQuestionHandler(message,
                                answer =>
                                {
                                    if (answer)
                                    {
                                        SetBscApplyToSelectedItems_Continued(applies, factor, changeBscQtyToDefault, row, plComponent, component, OnComplete);
                                    }
                                    else RunAction(OnComplete);
                                });
                        // Returning here means the continuation and OnComplete run only from the
                        // answer callback; a no answer runs just OnComplete.
                        return;
                    }
                }

                // Reached when no prompt was needed, so the quantity is never reset to the price
                // list value on this path.
                SetBscApplyToSelectedItems_Continued(applies, factor, false, row, plComponent, component, OnComplete);
            }
        }

        /// <summary>
        /// The restore point is saved before any component change, so one undo step covers
        /// everything below.
        /// </summary>
        private void SetBscApplyToSelectedItems_Continued(bool applies, bool factor, bool changeBscQtyToDefault, EstimateBSCListItem row, TransferLaborComponentDoc plComponent, ComponentDoc component, Action OnComplete)
        {
            if (this.ED.UIExchange != null)
            {
                this.ED.UIExchange.EDCommSaveRestorePoint(RS.EWD2_SET_MINIMUMS_APPLY);
            }

            var newIDs = new List<ComponentDoc>();
            if (applies)
            {
                // When applying, the estimate does the work and may collect affected components in
                // newIDs; their rows are refreshed further down.
                this.ED.SetIdealComponentToApplyBSC(component.Code, component.ID, newIDs, false);
            }
            else
            {
                component.BscApplies = false;
                // Records that the user answered, alongside turning BSC off.
                component.BscAppliesUserAnswer = true;
            }

            if (changeBscQtyToDefault)
            {
                component.BscQty = plComponent.BSCQty;
            }

            // Factor in makes the component Automatic. Yes and Don't apply both make it Fixed.
            if (factor)
            {
                component.LaborEfficiency = LaborEfficienciesType.Automatic;
            }
            else
            {
                component.LaborEfficiency = LaborEfficienciesType.Fixed;
            }

            this.SkipRefresh = true;

            foreach (ComponentDoc newID in newIDs)
            {
                this.UpdateBSCListItem(newID);
            }

            // The estimate is told about the change before EstimateWriterDataChanged is raised.
            // The edited row is rewritten last, so it shows the component's final state.
            this.ED.LaborCmpBSCChanged(component.ID);
            RunAction(this.EstimateWriterDataChanged);
            this.UpdateBSCListItem(row, component);
            this.SkipRefresh = false;
            RunAction(OnComplete);
        }

        /// <summary>
        /// Finds the first row whose ID matches the component; if none matches, nothing happens.
        /// </summary>
        private void UpdateBSCListItem(ComponentDoc component)
        {
            int item = component.ID;
            foreach (EstimateBSCListItem childItem in this.EstimateBSCList)
            {
                if (item == childItem.ID)
                {
                    this.UpdateBSCListItem(childItem, component);
                    break;
                }
            }
        }

        /// <summary>
        /// Hours and cost are shown only when CanApply is true, BSC applies and the component is
        /// not factored in. Otherwise hours and cost are zero and CostStr is empty, though the rate
        /// is still shown.
        /// </summary>
        private void UpdateBSCListItem(EstimateBSCListItem item, ComponentDoc component)
        {
            this._ignoreItemPropertyChanges = true;

            var trans = ED.Translator;
            var bscQty = component.BscQty;
            item.ID = component.ID;
            item.TradeCode = trans.CmpCodeToDisplay(component.Div, component.Code);
            item.Desc = trans.CmpDescToDisplay(component.Div, component.Code, component.Desc);

            var apply = component.BscApplies;
            var factor = component.LaborEfficiency == LaborEfficienciesType.Automatic;
            var rate = EstData.GetComponentUnitPrice(component);
            if (this.CanApply && apply && !factor)
            {
                item.BscHours = bscQty;
                item.Rate = rate;

                // Cost is hours rounded to 2 places times the rate rounded to 2 places. An
                // asterisk marks cases where using the rate rounded to 3 places would give a
                // different product. For example, with 1.5 hours at 40.004, the cost is 1.5 ×
                // 40.00 = 60.00, but 1.5 × 40.004 = 60.006, so the text is "60.00*".
                var itemBscHours = SysMath.Round(bscQty, 2);
                var calculatedCost = itemBscHours * SysMath.Round(rate, 3);
                var decimaledCost = SysMath.Round(rate, 2);
                var costTotal = (itemBscHours*decimaledCost);
                var costTotalString= costTotal.ToString("n2");
                if (calculatedCost != costTotal)
                {
                    costTotalString = costTotalString + "*";
                }
                item.Cost = costTotal;
                item.CostStr = costTotalString;
            }
            else
            {
                item.BscHours = 0;
                item.Rate = rate;
                item.Cost = 0;
                item.CostStr = string.Empty;
            }
            // Hours are read-only when BSC does not apply or editing is not allowed; factoring in
            // does not affect this flag.
            item.BscHoursReadOnly = !apply || !this._canEditBSC;
            // Without CanApply, the row shows Not applicable, which is none of the choices that
            // EstimateItemPropertyChanged acts on.
            item.Apply = this.CanApply
                ? (apply ? (factor ? RS.EWD2_FACTOR_IN : RS.EWD2_YES) : RS.EWD2_DONT_APPLY)
                : RS.EWD2_NOT_APPLICABLE;

            this._ignoreItemPropertyChanges = false;
        }

        /// <summary>
        /// By the time this runs, the row's BscHours setter already holds the new value. A missing
        /// component leaves the estimate untouched and saves no restore point.
        /// </summary>
        private void ModifyBscQty(EstimateBSCListItem item)
        {
            int itemCmpID = item.ID;
            double itemBscQty = item.BscHours;

            if (!((ProjectDoc)this.ED).Components.Get(itemCmpID, out var component))
            {
                return;
            }

            if (this.ED.UIExchange != null)
            {
                // Save a restore point...
                this.ED.UIExchange.EDCommSaveRestorePoint(RS.EWD2_MODIFY_BASE_SERVICE_CHARGE);
            }

            // Apply modifications...
            // Need to clone the components because the EDPL object contains stale private fields,
            // causing Undo and Xml functionality to break.
            var modifiedComponent = new ComponentDoc(component);
            // Only the clone gets the new quantity; it is passed to the price list wrapper and to
            // the reflect delegate.
            modifiedComponent.BscQty = itemBscQty;

            this.EdPL.ModifyComponent(modifiedComponent.ID, modifiedComponent, false, this._priceList);

            if (this.ED.UIExchange != null)
            {
                // Mark the estimate as changed...
                this.ED.UIExchange.EDCommSetChanged();
            }

            // Questions from the delegate are forwarded to YesNoQuestion. On completion the
            // component is fetched again by ID and the row is rewritten, so the row shows whatever
            // the estimate holds afterwards.
            this._reflectChangesAsync(modifiedComponent, this.OnError, 
                (message,callback) => 
                { if (this.YesNoQuestion != null)
                    this.YesNoQuestion(message, result => callback(result)); 
                },
                () =>
                    {
                        ComponentDoc c;
                        if (((ProjectDoc)this.ED).Components.Get(itemCmpID, out c))
                        {
                            this.UpdateBSCListItem(item, c);
                        }
                    });
        }

        /// <summary>
        /// Ignores events from other senders and those raised while a row is being written by this
        /// model.
        /// </summary>
        private void EstimateItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = sender as EstimateBSCListItem;
            if (item == null || this._ignoreItemPropertyChanges)
            {
                return;
            }

            // The Apply text is compared with the resource strings. Any other value, such as Not
            // applicable, does nothing.
            if ("Apply" == e.PropertyName)
            {
                string apply = item.Apply;
                if (RS.EWD2_YES == apply)
                {
                    // Row edits pass no OnComplete.
                    this.SetBscApplyToSelectedItems(true, item, null);
                }
                else if (RS.EWD2_DONT_APPLY == apply)
                {
                    this.SetBscApplyToSelectedItems(false, item, null);
                }
                else if (RS.EWD2_FACTOR_IN == apply)
                {
                    // Factor in goes through the factor path, which can prompt before changing
                    // anything.
                    this.SetBscApplyToSelectedItems(true, item, true, null);
                }
            }
            else if ("BscHours" == e.PropertyName)
            {
                this.ModifyBscQty(item);
            }
        }

        private void OnError(string error)
        {
            var ErrorHandler = this.Error;
            if (ErrorHandler != null)
                ErrorHandler(error);
        }

        /// <summary>
        /// Invokes an action only when it is not null.
        /// </summary>
        private static void RunAction(Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// Editing is allowed unless the project's labor efficiencies type is Automatic or the
        /// model is read-only.
        /// </summary>
        private bool CanEditBSCHours()
        {
            return ((ProjectDoc)this.ED).LaborEfficienciesType != LaborEfficienciesType.Automatic && !this.IsReadOnly;
        }

        /// <summary>
        /// Returns null when no component has the ID. Otherwise it builds a summary dialog model
        /// whose labor markup is calculated from the component's base, labor markup and labor
        /// burden.
        /// </summary>
        internal ComponentDialogModel GetComponentDialogModel(int cmpID)
        {
            if (!((ProjectDoc)this.ED).Components.Get(cmpID, out var component))
            {
                return null;
            }

            var compMarkup = Ixrerio.Busi.Monetary.Calculate.Lab(component.Base, component.LabMarkup,
                EstData.GetLaborBurden(component));

            var componentDialog = new ComponentDialogModel(this.EdPL, null, component, compMarkup, true,
                ComponentDialogModel.DialogType.Summary);
            return componentDialog;
        }
    }
}
