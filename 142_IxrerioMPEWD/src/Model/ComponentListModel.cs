using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;


namespace Ixrerio.MP.EWD.Model
{
    public class ComponentListModel : IModel
    {
        #region Construction
        /// <summary>
        /// The list is built straight away, so the estimate data and group marks must be usable
        /// when the model is constructed.
        /// </summary>
        public ComponentListModel([NotNull] ReflectComponentChangesInPriceListAsyncDelegate reflectCompPLChanges, [NotNull] EstData ed, [NotNull] EDPL edPL)
        {
            ED = ed;
            _edPL = edPL;
            _reflectComponentPLChanges = reflectCompPLChanges;
            ComponentList = new ObservableCollection<ComponentListGridRow>();
            // Captures the dispatcher of the constructing thread, which should be the UI thread;
            // timer ticks later marshal RefreshData back onto it.
            _dispatcher = Dispatcher.CurrentDispatcher;

            RefreshData();
        }
        #endregion

        #region Public Events
        public event CurrentRowChangedHandler CurrentRowChanged;

        internal event Action<string> ShowError;
        internal event Action<string, Action<bool?>> ShowYesNo;
        internal event Action<SummaryMatrixStateDoc> SaveStateAct;
        #endregion

        #region Public Properties && Methods
        /// <summary>
        /// A link to the estimate data that is being displayed for the user's inspection.
        /// </summary>
        [NotNull]
        internal EstData ED { get; private set; }
        #endregion

        /// <summary>
        /// Event handler for the timer which schedules invocation of RefreshData() on the 
        /// UI thread (window's thread).
        /// </summary>
        /// <param name="timerObj">The timer object which instantiated this method.</param>
        private void OnRefreshTimerTick([CanBeNull]object timerObj)
        {
            //Stop the timer.
            var timer = timerObj as Timer;
            // ReSharper disable PossiblyMistakenUseOfParamsMethod
            if (timer != null)
            {
                // The timer is disabled and disposed on its first tick, so each scheduled refresh
                // runs at most once.
                timer.Change(-1, -1);
                timer.Dispose();
            }
            // ReSharper restore PossiblyMistakenUseOfParamsMethod
            _dispatcher.BeginInvoke(new Action(RefreshData));           
        }

        /// <summary>
        /// Builds a list of components that should be displayed by the is-a view.
        /// </summary>
        public void RefreshData()
        {
            // The whole list is rebuilt, so any existing rows and their UnitPriceChanged
            // subscriptions are thrown away and replaced.
            ComponentList.Clear();

            // One cache is shared across all four divisions so transfer items already looked up
            // are reused during a single refresh.
            var transferItemCache = new Dictionary<int,TransferItemDoc>();

            //Add all the matching component lines...
            UpdateComponentDivSpecific(ED.Components.ContractorLabComponents, transferItemCache);
            // Rows appear in this order: contractor labour, homeowner labour, materials, then
            // equipment.
            UpdateComponentDivSpecific(ED.Components.HomeownerLabComponents, transferItemCache);
            UpdateComponentDivSpecific(ED.Components.MatComponents, transferItemCache);
            UpdateComponentDivSpecific(ED.Components.EquComponents, transferItemCache);
        }

        /// <summary>
        /// Determines if a component should be included for display by the matrix.
        /// </summary>
        private bool ShowComponent([NotNull] ComponentDoc component)
        {
            int cmpID = component.ID;
            QuickLookup ql = ED.QuickLookup;
            int sumCount = ql.GetCmpNumSumLinks(cmpID);
            EstimateUIDoc estUI = ED.UI;
            // Excluded lines stay visible if either the state option or the estimate's UI flag
            // allows it.
            bool showExcluded = ED.Xm8State.IsAvailable(AvailableEnum.AlwaysShowExcludedMatrixLines) || estUI.ShowExcluded;
            
            
            //Default to showing the component row in the matrix.
            bool show = true;

            // A component with no linked summary lines skips the loop and is shown by default.
            SumItemDoc sumItem;
            
            //Determine if any of the linked summary lines have a qty for this
            // component.
            for (int i = 0; i < sumCount; i++)
            {
                // Each linked summary is judged on its own; the component is shown as soon as any
                // one of them passes both checks.
                show = true;

                int sumID = ql.GetCmpNthSumLink(cmpID, i);
                ED.Get(sumID, out sumItem);


                //First check if this component's summary is in the 
                //view-filtered room marks.
                if (_groupMarks != null && ED.LineItemsInMarkedRooms(sumID, _groupMarks) == false)
                    show = false;

                //Check if this component's summary is entirely excluded and should not be 
                //displayed i.e. AlwaysShowExcludedMatrixLines not available and MX_SHOW_EXCLUDED == false
                if (show && showExcluded == false && ED.IsSummaryItemCompletelyExcluded(_groupMarks, sumID))
                    show = false;

                //Found one, no need to continue.
                if (show) break;
            }//(next linked summary)

            return show;
        }

        /// <summary>
        /// Adds rows from the specified CmpDiv to the matrix's ComponentList.
        /// </summary>
        private void UpdateComponentDivSpecific([NotNull] ComponentDivDoc cmpDiv, [NotNull] Dictionary<int, TransferItemDoc> transferItemCache)
        {
            ComponentDoc component;
            if (cmpDiv.GetFirst(out component))
            {
                do
                {
                    if (ShowComponent(component))
                    {
                        double qty = 0;
                        GetQuantity(component, ref qty, transferItemCache);

                        // Components whose total quantity is zero or negative are left out, even
                        // when ShowComponent accepted them.
                        if (SysMath.CompareDoubles(qty, 0) <= 0)
                            continue;

                        var newRow = new ComponentListGridRow();

                        UpdateRow(newRow, component, qty);
                        // The row is subscribed only after UpdateRow has set its UnitPrice, so
                        // filling in the row does not trigger a price modification.
                        newRow.UnitPriceChanged += ModifyComponentUnitPrice;

                        ComponentList.Add(newRow);
                    }
                } while (cmpDiv.GetNext(ref component));
            }
        }

        /// <summary>
        /// Invokes the handler for a change in (P&P) unit price.
        /// </summary>
        /// <param name="row">The component row which the user modified.</param>
        private void ModifyComponentUnitPrice([NotNull] ComponentListGridRow row)
        {
            // get the component for modification
            ComponentDoc component;
            // Nothing happens if the component no longer exists or if it is homeowner labour and
            // that option is not available.
            if (GetCmpForModification(row, out component) == false) return;

            // modify and save
            double price = row.UnitPrice;
            string oldDiv = component.Div;
            // The restore point is taken for the component's division before the new component is
            // built and applied.
            ED.SetCmpChangeRestorePoint(oldDiv);

            // For labour, the entered price is the full unit price, so the markup becomes price
            // minus base minus labour burden; with price 50, base 30 and burden 5, LabMarkup is
            // 15. Every other division stores the price as Base.
            var newComponent =
                oldDiv == "L"
                    ? new ComponentDoc(component) { LabMarkup = (price) - (component.Base + EstData.GetLaborBurden(component)) } 
                    : new ComponentDoc(component) { Base = price };

            // reflect the change
            ReflectCmpChangeInPlAndEst(newComponent, true);
            // The audit entry records the old Base, not the old unit price, so for labour the
            // "from" value is the base rate.
            ED.ProjectAuditTrailFromTo(AuditType.ModifyPricesForComponents, component.Code + ": " + component.Base.ToString(), price.ToString(), "", "", "");
        }

        #region Row Setting

        /// <summary>
        /// case the value to a 'ListGridRow' so the is-a-control will grok the value
        /// </summary>
        private void UpdateRow([NotNull] ComponentListGridRow row, [NotNull] ComponentDoc component, double qty)
        {
            // copy over the fields
            string unit = component.Unit;
            Translator t = ED.Translator;

            row.ID = component.ID;
            row.Code = t.CmpCodeToDisplay(component.Div, component.Code);
            row.Description = t.CmpDescToDisplay(component.Div, component.Code, component.Desc);
            row.Quantity = qty;
            row.Unit = t.UnitCodeToDisplay(unit);

            string div = component.Div;
            if (div == "L")
            {
                row.LaborCode = RS.EWD2_RETAIL_LABOR;
            }
            // if this is a home owner component set the code
            else if (div == "H")
            {
                row.LaborCode = RS.EWD2_LABOR_HOMEOWNER;
            }
            else if (div == "M")
            {
                row.LaborCode = RS.EWD2_MATERIALS;
            }
            else if (div == "E")
            {
                row.LaborCode = RS.EWD2_EQUIPMENT;
            }

            // get the unit price based on the div and attach to the rows
            double price = EstData.GetComponentUnitPrice(component);
            row.UnitPrice = price;

            // create the pretty total field.
            double roundedqty = SysMath.Round(qty, 2);
            // Compares a total built from rounded quantity and price with the exact total. For qty
            // 1.004 and price 10.0049 the rounded values give 1.00 * 10.005 = 10.01 but the exact
            // total is 10.05, so the displayed string becomes "10.05*".
            double acctotal = SysMath.Round(roundedqty * SysMath.Round(price, 3), 2);
            double dispTotal = SysMath.Round(qty * price, 2);
            string dispTotalString = dispTotal.ToString("n2");
            if (acctotal != dispTotal)
                dispTotalString += "*";
            row.Total = dispTotal;
            row.TotalStr = dispTotalString;

            // other fields
            row.TaxStatus = component.Taxable ? MiscStrings.TermCmpListTaxable : MiscStrings.TermCmpListExempt;
            row.ContractorSupplied = component.ContractorSupplied ? RS.EWD2_YES : RS.EWD2_NO;
            // Labour and homeowner labour use the estimate's configured decimal places; materials
            // and equipment always use 3.
            row.UnitPriceDecPlaces = div == "L" || div == "H" ? ED.QuickLookup.UnitPriceDecPlaces : 3;
            row.Modified = component.PriceModified || component.BscQtyModified;
        }

        /// <summary>
        /// Gets the total quantity of the component as used in the project for the current group marks.
        /// </summary>
        private void GetQuantity([NotNull] ComponentDoc component, ref double qty, [NotNull] Dictionary<int, TransferItemDoc> transferItemCache)
        {
            qty = ED.GetTotalComponentQtyAsUsedInProjAccum(component.ID, _groupMarks, transferItemCache);
        }
        #endregion

        #region Editing

        /// <summary>
        /// returns the dialog type based on the component passed
        /// </summary>
        private static ComponentDialogModel.DialogType GetCmpDialogType([NotNull] string division)
        {
            if (division == "L")
            {
                return ComponentDialogModel.DialogType.LaborCmpDlg;
            }
            else if (division == "H")
            {
                return ComponentDialogModel.DialogType.HomeownerLaborCmpDlg;
            }
            else
            {
                return ComponentDialogModel.DialogType.CmpDlg;
            }
        }

        /// <summary>
        /// Retrieve the dialog model for the specified row.
        /// </summary>
        /// <returns>The dialog model of the selected row.</returns>
        internal ComponentDialogModel GetCmpDialogModelForRow([NotNull] ComponentDoc newCmp)
        {
            string div = newCmp.Div;
            var dlgModel = new ComponentDialogModel(_edPL, _groupMarks, newCmp, ReadOnly, GetCmpDialogType(div));
            return dlgModel;
        }

        /// <summary>
        /// Get the component for modification (for unit price for example).
        /// </summary>
        internal bool GetCmpForModification([NotNull] ComponentListGridRow row, out ComponentDoc cmp)
        {
            int cmpID = row.ID;
            // Homeowner labour may only be modified when the ModifyHOLaborChanges option is
            // available.
            if (ED.Components.Get(cmpID, out cmp) == false
                || cmp.Div == "H" && ED.Xm8State.IsAvailable(AvailableEnum.ModifyHOLaborChanges) == false)
                return false;           

            return true;
        }

        /// <summary>
        /// Modifies the specified component in the priceList reflect the change in the row.
        /// </summary>
        /// <param name="newComponent">The new value to be applied.</param>
        /// <param name="doModify">Whether edpl.ModifyComponent should be called to apply changes to the ED.</param>
        internal void ReflectCmpChangeInPlAndEst([NotNull] ComponentDoc newComponent, bool doModify)
        {
            // Homeowner labour changes are applied to the estimate only; every other division
            // first goes through the price list delegate, which calls PerformModifyComponent when
            // it completes.
            if (newComponent.Div != "H")
                _reflectComponentPLChanges(newComponent, ErrorHandler, YesNoQuestionHandler, () => { PerformModifyComponent(newComponent, doModify); });
            else
                PerformModifyComponent(newComponent, doModify);
        }

        private void PerformModifyComponent([NotNull] ComponentDoc newComponent, bool doModify)
        {
            // When doModify is false, the caller has already applied the change, and only the
            // notify and refresh steps below run.
            if (doModify)
            {
                _edPL.ModifyComponent(newComponent.ID, newComponent, _groupMarks);
            }

            ED.UIExchange.EDCommSetChanged();
            ED.UIExchange.EDCommRefreshAll();
            RefreshDataMomentarily();
        }

        internal void NotifySelectedRowChange([CanBeNull] ComponentListGridRow selectedRow)
        {
            // A cleared selection is reported as ID -1.
            int cmpID = selectedRow == null ? -1 : selectedRow.ID;
            CurrentRowChangedHandler handler = CurrentRowChanged;
            if (handler != null)
                handler(this, new CurrentRowChangedEventArgs(cmpID, selectedRow == null ? 0 : 1));
        }

        private void ErrorHandler(string error)
        {
            Action<string> handler = ShowError;
            if(handler != null)
                handler(error);
        }

        private void YesNoQuestionHandler([NotNull] string question, [CanBeNull] Action<bool?> OnQuestionAnswered)
        {
            Action<string, Action<bool?>> handler = ShowYesNo;
            if (handler != null)
                handler(question, OnQuestionAnswered);
            else
            {
                // With no listener attached, the callback is answered with null so the caller's
                // flow is not left waiting.
                if(OnQuestionAnswered != null)
                    OnQuestionAnswered(null);
            }
        }


        #endregion

        #region Filtering

        [CanBeNull]
        public GroupMarks CurrentGroupMarks
        {
            get
            {
                // Falls back lazily to the estimate's group marks on first read, so reading this
                // property can change the filter that later refreshes use.
                if (_groupMarks == null)
                    _groupMarks = ED.EstItemsGroupMarks;

                return _groupMarks;
            }
            set
            {
                _groupMarks = value;
                // Setting the marks schedules a rebuild instead of refreshing right away.
                RefreshDataMomentarily();

            }
        }

        private GroupMarks _groupMarks;

        /// <summary>
        /// Performs the view's state persistance to the client project's UI document.
        /// </summary>
        /// <param name="doc"></param>
        public void SaveState([NotNull] SummaryMatrixStateDoc doc)
        {
            Action<SummaryMatrixStateDoc> handler = SaveStateAct;
            if(handler != null)
                handler(doc);
        }

        #endregion

        #region ReadOnly

        bool _readOnly;

        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                if(value != _readOnly)
                    _readOnly = value;
            }
        }

        #endregion

        #region Data
        #region Private
        private readonly EDPL _edPL;
        private readonly ReflectComponentChangesInPriceListAsyncDelegate _reflectComponentPLChanges;

        private readonly Dispatcher _dispatcher;
        #endregion

        #region Public

        [NotNull]
        internal ObservableCollection<ComponentListGridRow> ComponentList { get; private set; }
        #endregion
        #endregion

        /// <summary>
        /// Makes the timer do its job. This method should be called any time any event should trigger an 
        /// update to the component list - for instance, when the user selects all, or deselects all.
        /// </summary>
        private void RefreshDataMomentarily()
        {
            //Since we need to regenerate the entire list anyways, we want to update
            //the list as quickly as possible, so we use the minimum amount of time.
            var timer = new Timer(OnRefreshTimerTick);
            // Fires once, after 50 ms, with no repeat. Several calls in a row each create their
            // own timer and each trigger a refresh.
            timer.Change(50, -1);
        }
    }

}
