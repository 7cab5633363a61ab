/*
 * Shows either the list of processes or the activities of one process in a smart list dialog,
 * chosen by the model's ListType. Construction creates the list presenter, adds four columns and
 * the OK and Cancel handlers, and loads the rows. Loading asks the matching table asynchronously
 * for its selection items, turns each into a row holding the stored code and description plus
 * their translated display forms, and hands the whole list to the model in one call. OK and Cancel
 * set DialogResult to true or false and close; CleanUpMemory detaches those handlers.
 */
using System;
using Ixrerio.MP.Global.Model.Low;
using Core.Sys;
using Core.MP.Presenter;
using Core.MP.Model;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;

namespace Ixrerio.MP.Global.Presenter.Low
    {
    public class ProcessAndActivitySmartListPresenter : PresenterDialog<ProcessAndActivitySmartListModel>
        {
        [NotNull]
        public SmartListPresenter SLPresenter { get; private set; }

        [NotNull]
        public string Title
            {
            get
                {
                // The IsGaltavex flag only switches which captions are used for the same two list
                // types.
                if (_model.ListType == ListTypeEnum.Process)
                    {
                    if (_model.IsGaltavex == false)
                        {
                        return RS.XC_UI_ACT_PROCESS;
                        } // if (_model.IsGaltavex
                    // Process list with the IsGaltavex flag set.
                    return RS.XC_UI_ACT_ACTION;
                    } // if (_model.ListType
                // Any list type other than Process takes the activity captions.
                if (_model.IsGaltavex == false)
                    {
                    return RS.XC_UI_ACT_ACT;
                    }// if (_model.IsGaltavex
                return RS.XC_UI_ACT_OBJ_PERSON;
                }
            }


        [NotNull]
        private IXm8State Xm8State { get { return _model.Xm8State; } }

        [NotNull]
        internal SmartListColumn CodeColumn { get; private set; }

        [NotNull]
        internal SmartListColumn DescColumn { get; private set; }

        [NotNull]
        internal SmartListColumn CodeDisplayColumn { get; private set; }

        [NotNull]
        internal SmartListColumn DescDisplayColumn { get; private set; }

        public ProcessAndActivitySmartListPresenter([NotNull] ProcessAndActivitySmartListModel model)
            : base(model)
            {
            SLPresenter = new SmartListPresenter(model, false);
            InitializeSmartlist();
            }

        private void InitializeSmartlist()
            {
            // The first two columns carry the raw code and description; the last two carry the
            // translated text under resource captions.
            SLPresenter.ColumnsList.Add(CodeColumn = new SmartListColumn("code", "code", typeof(string), true, false, false, true, false, true));
            SLPresenter.ColumnsList.Add(DescColumn = new SmartListColumn("desc", "desc", typeof(string), true, false, false, true, false, true));
            SLPresenter.ColumnsList.Add(CodeDisplayColumn = new SmartListColumn("Value", RS.XC_UI_PROC_ACT_SL_VALUE, typeof(string), true, false, false, true, true, true));
            SLPresenter.ColumnsList.Add(DescDisplayColumn = new SmartListColumn("Description", RS.XC_UI_PROC_ACT_SL_DESC, typeof(string), true, false, false, true, true, true));

            SLPresenter.ShowSearchPanel = true;
            SLPresenter.OkButtonClick += new EventHandler(OkButtonClick);
            SLPresenter.CancelButtonClick += new EventHandler(CancelButtonClick);
            RefreshSLData();
            }

        public override void CleanUpMemory()
            {
            // A new delegate for the same instance method compares equal to the one attached in
            // InitializeSmartlist, so these lines remove those handlers.
            SLPresenter.OkButtonClick -= new EventHandler(OkButtonClick);
            SLPresenter.CancelButtonClick -= new EventHandler(CancelButtonClick);
            }

        public override void Initialized()
            {
            
            }

        private void OkButtonClick(object sender, EventArgs e)
            {
            _model.DialogResult = true;
            CloseWindow();
            }

        private void CancelButtonClick(object sender, EventArgs e)
            {
            _model.DialogResult = false;
            CloseWindow();
            }

        private void RefreshSLData()
            {
            // Guards the call when the list presenter is absent; InitializeSmartlist assigns it
            // before calling here.
            if (SLPresenter == null)
                {
                return;
                } // if (SLPresenter ==

            if (_model.ListType == ListTypeEnum.Process)
                {
                GetProcessDataAndRefresh();
                } // if (_model.ListType
            else
                {
                // Every list type other than Process is treated as the activity list of the
                // model's Process.
                GetActivityDataAndRefresh();
                } // if (_model.ListType else
            }

        private void GetActivityDataAndRefresh()
            {
            var trans = Xm8State.Translator;
            // Rows are filled inside the callback and passed to the model only after the loop, so
            // the list is replaced in one call.
            var rows = new List<ProcessAndActivitySlRow>();

            Xm8State.Xm8Tables.ProcessActivity.GetSelectionItemsAsync(_model.Process, items =>
            {
                // A null result returns without calling the model, so the list keeps its previous
                // rows.
                if (items == null)
                {
                    return;
                } // if (selectionItems == null

                foreach (ProcessActivitySelectionItem item in items)
                {
                    // Each row keeps the stored activity and description next to their display
                    // forms; the activity is translated in the context of the model's Process.
                    ProcessAndActivitySlRow row = new ProcessAndActivitySlRow(item.Activity, item.Description,
                       trans.ProcessActivityToDisplay(_model.Process, item.Activity),
                       trans.ProcessActivityDescToDisplay(item.Description));

                    rows.Add(row);
                }// foreach item

                _model.RefreshSLData(rows);
            }); // lambda items
            }

        private void GetProcessDataAndRefresh()
            {
            var trans = Xm8State.Translator;
            var rows = new List<ProcessAndActivitySlRow>();

            Xm8State.Xm8Tables.Process.GetSelectionItemsAsync(items =>
            {
                if (items == null)
                {
                    return;
                } // if (selectionItems == null

                foreach (ProcessSelectionItem item in items)
                {
                    // Items with a null process are skipped, so they never appear as rows.
                    if (item.Process != null)
                    {
                        ProcessAndActivitySlRow row = new ProcessAndActivitySlRow(item.Process, item.Description,
                            trans.ProcessCodeToDisplay(item.Process), trans.ProcessDescToDisplay(item.Process, item.Description));

                        rows.Add(row);
                    }
                } // foreach item

                _model.RefreshSLData(rows);
            });
          } // GetProcessDataAndRefresh()

        }
    }
