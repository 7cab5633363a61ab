/*
 * Presents the estimate's component grid and lets the user edit a component by double-clicking its
 * row. On initialization, column layout saved under smart list 101 of the summary matrix state
 * document is restored, provided that document is not new. A double-click asks the model for an
 * editable component, shows a component dialog through the ShowComponentDialog event, and on
 * acceptance calls ReflectCmpChangeInPlAndEst only when the price-relevant figure changed. Excel
 * export and yes/no questions are raised as events for the view to handle.
 */
using System;
using System.Collections.ObjectModel;
using Core.Data;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using System.Diagnostics.CodeAnalysis;

namespace Ixrerio.MP.EWD.Presenter
{
    public class ComponentListPresenter : Xm8GridControlPresenter<ComponentListModel>
    {
        public enum ComponentListColumns { ID, LABOR_CODE, CODE, DESC, TAX_STATUS, CS, QTY, UNIT, UNIT_PRICE, TOTAL_STR, TOTAL };

        #region Events

        public event Action<ComponentDialogPresenter> ShowComponentDialog;

        public event Action SendDataToExcel;

        public event Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowYesNo;

        #endregion Events

        #region Setup

        public ComponentListPresenter(ComponentListModel model)
            : base(model)
            {
            }

        /// <summary>
        /// Saved grid state is applied before base.Initialized so the grid starts with the stored
        /// column layout; a new state document has nothing stored and is skipped.
        /// </summary>
        public override void Initialized()
            {
            SummaryMatrixStateDoc smsDoc = _model.ED.UI.SummaryMatrixStateDoc;
            if (!smsDoc.IsNew)
                LoadState(smsDoc);

            base.Initialized();
            }

        #endregion Setup

        #region Properties

        public bool ReadOnly
            {
            get { return _model.ReadOnly; }
            set
                {
                _model.ReadOnly = value;
                OnChange<bool>(() => ReadOnly);
                }
            }

        public ObservableCollection<ComponentListGridRow> ComponentList
            {
            get { return _model.ComponentList; }
            }

        private ComponentListGridRow _selectedComponent;

        /// <summary>
        /// Each assignment also tells the model which row is selected, so model-side logic follows
        /// the grid selection.
        /// </summary>
        public ComponentListGridRow SelectedComponent
            {
            get { return _selectedComponent; }
            set
                {
                _selectedComponent = value;
                _model.NotifySelectedRowChange(value);
                OnChange("SelectedComponent");
                }
            }

        public GroupMarks GroupMarks
            {
            get { return _model.CurrentGroupMarks; }
            set { _model.CurrentGroupMarks = value; }
            }


        public string ExcelMenuItem
            {
            get { return RS.SEND_TO_EXCEL; }
            }


        #endregion Properties

        #region Commands / Actions

        public void SendToExcel()
            {
            SysAction.RunAction(SendDataToExcel);
            }

        /// <summary>
        /// Does nothing for a null row or when the model declines to give a component for
        /// modification; otherwise the dialog is shown only after the accept handler is attached.
        /// </summary>
        public void RowDoubleClicked(ComponentListGridRow row)
            {
            if (row == null)
                {
                return;
                }

            ComponentDoc cmp;
            if (_model.GetCmpForModification(row, out cmp))
                {
                // The division is read before the dialog opens, so the test below uses the
                // division the component had when editing began.
                string originalDiv = cmp.Div;
                var newCmp = new ComponentDoc(cmp);
                var model = _model.GetCmpDialogModelForRow(newCmp);
                var presenter = new ComponentDialogPresenter(model);

                presenter.WindowClosedEvent += delegate(ComponentDialogModel mdl)
                    {
                    if (!mdl.DialogAccepted)
                        {
                        return;
                        }

                    // Which figure counts depends on the division: for "L" only LabMarkup is
                    // compared, for every other division only Base. Example: a non-"L" component
                    // whose Base goes from 10 to 12 triggers the update, while a change to its
                    // LabMarkup alone does not.
                    if ((originalDiv != "L" && SysMath.CompareDoubles(newCmp.Base, cmp.Base) != 0) ||
                        (originalDiv == "L" && SysMath.CompareDoubles(newCmp.LabMarkup, cmp.LabMarkup) != 0))
                        {
                        _model.ReflectCmpChangeInPlAndEst(newCmp, false);
                        }
                    };

                SysAction.RunAction(ShowComponentDialog, presenter);
                }
            }

        /// <summary>
        /// Turns the view's message-box result into a nullable answer: true for Yes, false for any
        /// other button, and null when no view has subscribed, so the caller always gets a
        /// callback.
        /// </summary>
        private void OnShowYesNo(string question, Action<bool?> answerAction)
            {
            Action<string, MessageBoxModel.MessageBoxDialogClosed> dlg = ShowYesNo;
            if (dlg != null)
                dlg(question, (result, mbModel) => answerAction(Result.Yes == result));
            else
                answerAction(null);
            }

        #endregion Commands / Actions

        #region Data Transfer To/From State

        private void LoadState(SummaryMatrixStateDoc doc)
            {
            SmartListDoc smartListDoc;
            if (doc.SmartListsDoc.GetFromID(101, out smartListDoc))
                {
                LoadGridState(smartListDoc.View);
                }
            }

        /// <summary>
        /// Creates and registers smart list 101 if the state document lacks it, then replaces its
        /// columns with an empty set so columns from an earlier save are not left mixed with the
        /// current layout.
        /// </summary>
        private void SaveState(SummaryMatrixStateDoc doc)
            {
            SmartListDoc smartListDoc;
            if (!doc.SmartListsDoc.GetFromID(101, out smartListDoc))
                {
                smartListDoc = new SmartListDoc();
                smartListDoc.ID = 101;
                doc.SmartListsDoc.AddOrUpdate(smartListDoc);
                }
            smartListDoc.View.Columns = new ColumnsDoc();   // clear
            SaveGridState(smartListDoc.View);
            }

        #endregion Data Transfer To/From State
        }
    }
