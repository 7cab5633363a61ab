/*
 * Drives the popup that edits one or several selected groupings through an embedded grouping pad.
 * The constructor reads the selected IDs from the grouping control model, records which groupings
 * are being edited, and sets up the pad for either a single grouping or a multi-selection.
 * Initialized hooks the model events and must run before the OK and Cancel commands exist. When
 * the window closes, OnClosing turns the pad's state into GroupingItem edits and hands them back
 * to the grouping control model. DialogClosed then announces the structure change and detaches the
 * pad's events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Global;
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.MP.EWD.Presenter
{

    public class EditGroupingPopupPresenter : PresenterDialog<EditGroupingPopupModel>
    {
        #region Properties

        public bool IsSelectedSketchDim
        {
            get { return _model.IsSelectedSketchDim; }
            set { _model.IsSelectedSketchDim = value; }
        }

        public bool IsSelectedEditGroup
        {
            get { return _model.IsSelectedEditGroup; }
            set { _model.IsSelectedEditGroup = value; }
        }

        public bool IsSelectedVariables
        {
            get { return _model.IsSelectedVariables; }
            set { _model.IsSelectedVariables = value; }
        }

        public bool ShowSketch
        {
            get { return _model.ShowSketch; }
            set { _model.ShowSketch = value; }
        }

        public bool ShowDimensions
        {
            get { return _model.ShowDimensions; }
            set { _model.ShowDimensions = value; }
        }

        public bool IsEnabledSketchDim
        {
            get { return _model.IsEnabledSketchDim; }
            set { _model.IsEnabledSketchDim = value; }
        }

        public bool IsEnabledVariables
        {
            get { return _model.IsEnabledVariables; }
            set { _model.IsEnabledVariables = value; }
        }

        public GroupingPadModel GroupPadModel
        {
            get { return _model.GroupPadModel; }
        }

        /// <summary>
        /// Created in the constructor in both branches, so it is never null once the presenter
        /// exists.
        /// </summary>
        public GroupingPadPresenter GroupPadPresenter { get; private set; }

        public DimControlModel DimControlModel
        {
            get { return _model.DimControlModel; }
        }

        public DimAllVarsSLModel DimAllVarsSLModel
        {
            get { return _model.DimAllVarsSLModel; }
        }

        public string Text
        {
            get { return _model.Text; }
        }

        public string SketchDimHeader
        {
            get { return _model.SketchDimHeader; }
        }

        public string VariablesHeader
        {
            get { return _model.VariablesHeader; }
        }

        public string EditGroupingHeader
        {
            get { return _model.EditGroupingHeader; }
        }

        public GroupingControlModel GroupingControlModel { get; set; }

        public GroupMarks Marks
        {
            get { return _model.Marks; }
            set { _model.Marks = value; }
        }

        public EditGroupingPopupState PopupState
        {
            get { return _model.PopupState; }
            set { _model.PopupState = value; }
        }

        public int CurrentPopupState
        {
            get { return (int) _model.PopupState; }
            set { _model.CurrentPopupState = value; }
        }

        public GroupingDoc GrpDoc
        {
            get { return _model.GrpDoc; }
        }

        public UIElement SketchDrawing
        {
            get { return _model.SketchDrawing; }
        }

        public Rect ImageSize
        {
            set { _model.ImageSize = value; }
        }

        /// <summary>
        /// Set to true in Initialized and raises no change notification.
        /// </summary>
        public bool IsDimensionTabVisible { get; private set; }

        public string OKText
        {
            get { return RS.GENERIC_OK_BUTTON; }
        }

        public string CancelText
        {
            get { return RS.CANCEL; }
        }

        #endregion

        // private fields
        readonly List<int> _idsOfEditedGroupings;

        // c-tor

        public EditGroupingPopupPresenter(EditGroupingPopupModel model, List<CoverageDataRow> coverages,
                                          GroupingControlModel groupingControlModel) : base(model)
        {
            // The selected IDs and all closing edits come from this model, so a null one is
            // rejected at construction.
            if (groupingControlModel == null)
            {
                throw new ArgumentException("You can't pass a null GroupingControlModel to the EditGroupingPopupPresenter constructor.");
            }

            GroupingControlModel = groupingControlModel;

            // The selection is taken once here and is also stored on the model through Marks.
            Marks = GroupingControlModel.GetSelectedIDs();
            GroupMarks selectedIDs = Marks;

            _idsOfEditedGroupings = new List<int>();

            bool moreThaneOneGroupingIsSelected = selectedIDs.Count > 1;

            if (moreThaneOneGroupingIsSelected)
            {
                int? coverageID = null;
                bool canSetCompany = true;

                // Loads each selected grouping and compares its coverage with the one before it.
                // For coverages 3, 3, 3 canSetCompany stays true and coverageID ends as 3. For 3,
                // 4 the second step differs and canSetCompany becomes false.
                for (int i = 0; i < selectedIDs.Count; ++i)
                {
                    GroupingDoc groupingDoc;

                    _model.ED.Get(selectedIDs[i], out groupingDoc);

                    _idsOfEditedGroupings.Add(groupingDoc.ID);

                    if (coverageID != null && (groupingDoc.CoverageID != coverageID.GetValueOrDefault() || coverageID == null))
                    {
                        canSetCompany = false;
                    }

                    coverageID = groupingDoc.CoverageID;
                }

                // A multi-selection has no single grouping to show, so the pad gets a null
                // document and hides the name field. Only the coverage can be set here.
                GroupPadPresenter = new GroupingPadPresenter(model.GroupPadModel, coverages, null, false)
                                        {
                                            IsNameFieldVisible = false
                                        };

                if (canSetCompany)
                {
                    // Preselects the company row whose CoverageID matches the shared coverage. If
                    // no row matches, the pad's company stays as it was.
                    foreach (CoverageDataRow companyItem in GroupPadPresenter.CompanyList)
                    {
                        if (companyItem.CoverageID == coverageID &&
                            coverageID != null)
                        {
                            GroupPadPresenter.CompanyItem = companyItem;
                            break;
                        }
                    }
                }
                else
                {
                    // When the selected groupings have mixed coverages, no company is preselected.
                    // OnClosing then skips all edits unless the user picks one.
                    GroupPadPresenter.CompanyItem = null;
                    return;
                }
            }
            else
            {
                GroupingDoc groupingDoc;
                // This branch reads index 0, so it expects at least one selected ID.
                _model.ED.Get(selectedIDs[0], out groupingDoc);
                _idsOfEditedGroupings.Add(groupingDoc.ID);

                bool rootGroupingRenamed = false;

                // The root grouping is shown as a new GroupingDoc built from it, with Code and
                // Desc set to the project code. Its name is then locked further down.
                if (groupingDoc.ID == _model.ED.RootGrpID)
                {
                    rootGroupingRenamed = true;
                    var tempDoc = new GroupingDoc(groupingDoc)
                                      {
                                          Code = _model.ED.Info.ProjCode,
                                          Desc = _model.ED.Info.ProjCode
                                      };
                    groupingDoc = tempDoc;
                }

                GroupPadPresenter = new GroupingPadPresenter(model.GroupPadModel, coverages, groupingDoc, false);

                // Pressing Enter in the pad acts like OK. This is set only in the single-grouping
                // case.
                GroupPadPresenter.CustomEnterAction = OKButtonHandler;

                if (rootGroupingRenamed)
                {
                    GroupPadPresenter.NameEnabled = false;
                }
            }
        }

        public event Action<String> SaveRestorePoint;

        public override void Initialized()
        {
            // Both subscriptions are made here rather than in the constructor, so model changes
            // and restore points are forwarded only after the view is initialized.
            _model.PropertyChanged += OnChange;
            _model.SaveRestorePoint += s => this.SaveRestorePoint.RunAction(s);

            IsDimensionTabVisible = true;

            // If the pad finds and selects a default option for this grouping, the popup opens in
            // the Edit state.
            if (_model.GroupPadModel.CheckSetSelectedDefaultOption(GrpDoc))
            {
                PopupState = EditGroupingPopupState.Edit;
            }

            //set to the currently selected default size of the selected grouping, but remember it for later, if
            // the popup is closed empty. Otherwise, no change to sizing when the user takes the easy way out.
            _model.InitialDefaultSizeName = _model.GroupPadModel.SelectedDefaultOption.Name;

            // The commands are created here, so they stay null until Initialized has run.
            OKBtnClickCommand = new RelayCommand(OKButtonHandler);
            CancelBtnClickCommand = new RelayCommand(CancelButtonHandler);
        }


        public RelayCommand OKBtnClickCommand { get; set; }


        public RelayCommand CancelBtnClickCommand { get; set; }

        /// <summary>
        /// Passes the grouping's code to the sketch callback as the part of Path before the first
        /// '-', trimmed. For "AB12 - Kitchen" that is "AB12"; a path with no '-' is passed whole.
        /// The window closes whether or not a callback is set.
        /// </summary>
        public void PictureBoxSketchClick()
        {
            if (_model.SketchDelegate != null)
            {
                int index = _model.GrpDoc.Path.IndexOf('-');
                string code = (index != -1) ? _model.GrpDoc.Path.Substring(0, index).Trim() : _model.GrpDoc.Path;
                _model.SketchDelegate(_model.GrpDoc.ID, code, _model.GrpDoc.Count != 0);
            }

            CloseWindow();
        }

        public override bool OnClosing()
        {
            // With no company chosen, nothing is written back, whatever button closed the window.
            if (GroupPadPresenter.CompanyItem == null)
            {
                return base.OnClosing();
            }

            var items = new List<GroupingItem>();

            // Several groupings get the chosen coverage, but not on Cancel.
            if (_idsOfEditedGroupings.Count > 1)
            {
                int coverageID = ((CoverageDataRow) GroupPadPresenter.CompanyItem).CoverageID;

                //can't edit Name and Code when multiple groupings are selected
                if (Result != false)
                    items.AddRange(_idsOfEditedGroupings.Select(t => new GroupingItem {GrpID = t, CoverageID = coverageID}));
            }
            else
            {
                if (Result != false)
                {
                    // The trimmed name is turned into both a grouping code and a display
                    // description through the estimate's translator.
                    string name = GroupPadPresenter.NameText.Trim();

                    var groupingConverter = new GroupingNameToCodeConverter(_model.ED.Xm8State.Translator);
                    string groupingCode = groupingConverter.GetGroupingCode(name);
                    string groupingDesc = _model.ED.Xm8State.Translator.GrpDescFromDisplay(name);

                    int coverageID = ((CoverageDataRow) GroupPadPresenter.CompanyItem).CoverageID;
                    // The size chosen in the pad goes with the edit. The size captured in
                    // Initialized is passed alongside it for the single-grouping call.
                    string gSize = GroupPadPresenter.SelectedDefaultOption.Name;
                    var gi = new GroupingItem
                                 {
                                     GrpID = _idsOfEditedGroupings[0],
                                     Code = groupingCode,
                                     Desc = groupingDesc,
                                     CoverageID = coverageID,
                                     DefaultSizeName = gSize
                                 };

                    items.Add(gi);
                }
            }

            // A single item goes through the single-grouping edit. Every other count goes through
            // TryEditGroupings, including an empty list after Cancel. For example, three groupings
            // sharing coverage 5 give three items, each with CoverageID 5.
            if (items.Count == 1)
                GroupingControlModel.TryEditSingleGrouping(items[0], _model.InitialDefaultSizeName);
            else
                GroupingControlModel.TryEditGroupings(items);

            return base.OnClosing();
        }



        public override void DialogClosed()
        {
            // The structure-changed notice is sent only when the estimate has a UI exchange. It
            // goes out on every close, whether or not anything was edited.
            _model.ED.UIExchange?.EDCommGroupingStructModified();

            // Detaches the pad's events before the base class finishes closing the dialog.
            GroupPadPresenter.ClearAllEvents();
            base.DialogClosed();
        }

        // ok button handler
        private void OKButtonHandler()
        {
            Result = true;

            CloseWindow();
        }

        // canecl button handler
        private void CancelButtonHandler()
        {
            Result = false;

            CloseWindow();
        }

        // private properties
        private bool? Result { get; set; }
    }
}
