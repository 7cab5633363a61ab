/*
 * Drives a dialog for editing a user's default percentage for each work order category, with Apply
 * and Close buttons. The constructor adds the two buttons, starts in non-editing mode and loads
 * the defaults. The defaults are fetched from the user profile store asynchronously. The grid then
 * shows either every known category or only the work order's current categories, taking
 * percentages from the defaults or 100 when there is none. The Edit/Save command toggles editing
 * and saves when leaving edit mode. Switching the view-all box, or closing with unsaved grid
 * edits, first asks whether to save, and the switch or close goes ahead only on yes.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.WorkOrder.Model;
using Core.MP.ViewModel;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.WorkOrder.Presenter
{
    public class DefaultCatPercentPresenter : PresenterDialog<DefaultCatPercentModel>
    {
        /// <summary>
        /// True while the grid is enabled for changes; it gates the save prompts in ChangeViewAll
        /// and CloseWindow.
        /// </summary>
        private bool _editing;
        private string _editSaveButtonText;
        private readonly ButtonController _applyButton;
        private readonly ButtonController _closeButton;

        public CatPercentGridPresenter CatPercentGrid;

        internal CategoryList AllCatsList { get { return _model.AllCatsList; } }
        /// <summary>
        /// These setters write through to the model and raise change notification so bound views
        /// refresh.
        /// </summary>
        internal WorkOrderCatsDoc CurrentCats { get { return _model.CurrentCats; } set { _model.CurrentCats = value; OnChange("CurrentCats"); } }
        internal WorkOrderCatsDoc DefaultCats { get { return _model.DefaultCats; } set { _model.DefaultCats = value; OnChange("DefaultCats"); } }
        internal IXm8State State { get { return _model.State; } set { _model.State = value; } }
        
        public string EditSaveButtonText { get { return _editSaveButtonText; } set { _editSaveButtonText = value; OnChange("EditSaveButtonText"); } }
        /// <summary>
        /// DefaultChecked and ApplyAllChecked raise no notification when the value does not change.
        /// </summary>
        public bool DefaultChecked { get { return _model.DefaultChecked; } set { if (_model.DefaultChecked == value) return; _model.DefaultChecked = value; OnChange("DefaultChecked"); } }
        public bool ApplyAllChecked { get { return _model.ApplyAllChecked; } set { if (_model.ApplyAllChecked == value) return; _model.ApplyAllChecked = value; OnChange("ApplyAllChecked"); } }
        public bool ViewAllChecked
        {
            get { return _model.ViewAllChecked; }
            set 
            { 
                // The model flag is set before the reload is attempted. If the user declines to
                // save pending edits, the callback flips it back, so checking the box and
                // answering No leaves it unchecked. The grid is not reloaded in that case, and the
                // notification makes the checkbox show the final value either way.
                _model.ViewAllChecked = value;
                ChangeViewAll(value, result =>
                {
                    if (!result)
                        _model.ViewAllChecked = !ViewAllChecked;

                    OnChange("ViewAllChecked");
                });
            }
        }

        public ButtonListModel ApplyButtonList { get { return _model.ApplyButtonList; } set { _model.ApplyButtonList = value; OnChange("ApplyButtonList"); } }
        internal bool ReadOnly { get { return _model.ReadOnly; } set { _model.ReadOnly = value; OnChange("ReadOnly"); } }
        public double PercentageValue { get { return _model.PercentageValue; } set { _model.PercentageValue = value; OnChange("PercentageValue"); } }

        public ICommand EditSaveDefaultsClick { get; set; }
        public string Title { get { return _model.Title; } }

        public DefaultCatPercentPresenter(DefaultCatPercentModel model) : base(model)
        {
            // Apply's enabled state follows ReadOnly only as it stands at construction.
            _applyButton = new ButtonController(true, RS.APPLY, OnApplyClick) { IsEnabled = !ReadOnly };
            _closeButton = new ButtonController(true, RS.CLOSE, OnCloseClick);
            ApplyButtonList.ButtonList.Add(_applyButton);
            ApplyButtonList.ButtonList.Add(_closeButton);

            CatPercentGrid = new CatPercentGridPresenter(_model.CatPercentGridModel);
            EditSaveDefaultsClick = new RelayCommand(OnEditSaveDefaultsClick);
            // Must come after CatPercentGrid is created, because it sets the grid's IsEnabled.
            SetEditingMode(false);
            LoadDefaultCatsGrid(_model.ViewAllChecked);
        }
        public override void Initialized() {}

        /// <summary>
        /// With no defaults held yet, this stores an empty document, requests the saved bytes and
        /// calls itself again from the callback. That second pass finds DefaultCats non-null and
        /// fills the grid. After a failed fetch the defaults stay empty, so every category falls
        /// back to 100.
        /// </summary>
        private void LoadDefaultCatsGrid(bool viewAll)
        {
            if (DefaultCats == null)
            {
                var userCode = State.UserCode;
                DefaultCats = new WorkOrderCatsDoc();
                // The empty document is assigned before the request so the recursive call does not
                // fetch a second time.
                State.Xm8Tables.UserProfileData.GetAsync(userCode, UserProfileDataType.WorkOrderDefaultCategoryPercentage, (success, docBytes) =>
                {
                    if (success)
                        DefaultCats.Load(docBytes, true);

                    LoadDefaultCatsGrid(viewAll);
                });
                return;
            }

            if (viewAll)
            {
                // View-all mode gives every known category an entry in the defaults, refreshing
                // descriptions on existing ones and adding missing ones at 100%. The grid then
                // shows DefaultCats itself.
                foreach (var catDef in AllCatsList)
                {
                    string catCode = catDef.Code;
                    string catDesc = catDef.Desc;
                    WorkOrderCatDoc catDefault;
                    if (DefaultCats.Get(catCode, out catDefault))
                    {
                        catDefault.Desc = catDesc;
                    }
                    else
                    {
                        var catItem = new WorkOrderCatDoc
                        {
                            Code = catCode,
                            Desc = catDesc,
                            Percent = 100.0,
                        };
                        DefaultCats.Add(new WorkOrderCatDoc(catItem));
                    }
                }
                CatPercentGrid.LoadCats(DefaultCats);
            }
            else
            {
                // Rows come from a document built from CurrentCats, with each Percent overwritten
                // from the defaults: a default of 40 shows 40. A code with no default shows 100
                // and is also added to DefaultCats at 100.
                var catsView = new WorkOrderCatsDoc(CurrentCats);

                foreach (WorkOrderCatDoc catView in catsView)
                {
                    WorkOrderCatDoc catDefault;
                    if (DefaultCats.Get(catView.Code, out catDefault))
                    {
                        catView.Percent = catDefault.Percent;
                        catDefault.Desc = catView.Desc;
                    }
                    else
                    {
                        catView.Percent = 100.0;
                        var catItem = new WorkOrderCatDoc
                        {
                            Code = catView.Code,
                            Desc = catView.Desc,
                            Percent = catView.Percent,
                        };
                        DefaultCats.Add(new WorkOrderCatDoc(catItem));
                    }
                }

                CatPercentGrid.LoadCats(catsView);
            }
        }
        /// <summary>
        /// Grid values are written into DefaultCats first, then serialized and stored under the
        /// user's code. A failed store only raises a warning, and the in-memory defaults keep the
        /// edits.
        /// </summary>
        private void SaveDefaultCats()
        {
            CatPercentGrid.Save(DefaultCats, true);

            byte[] bytes;
            DefaultCats.Save(out bytes, true);
            State.Xm8Tables.UserProfileData.AddOrUpdateAsync(null, State.UserCode, UserProfileDataType.WorkOrderDefaultCategoryPercentage, bytes, success =>
            {
                if(!success)
                     SendWarning(RS.WO_UI_DEF_CAT_PERC_FORM_DEF_CAT_NOT_SAVED);
            });
        }
        /// <summary>
        /// Enables the grid only while editing and switches the button label between Save and Edit.
        /// </summary>
        private void SetEditingMode(bool editing)
        {
            _editing = editing;
            CatPercentGrid.IsEnabled = _editing;
            EditSaveButtonText = _editing ? RS.WO_UI_BTN_TEXT_SAVE : RS.WO_UI_BTN_TEXT_EDIT;
        }
        private void ChangeViewAll(bool viewAll, Action<bool> onComplete)
        {
            // The prompt appears only when editing and the grid reports changes; otherwise the
            // grid reloads at once and success is reported.
            if (_editing && CatPercentGrid.Changed)
            {
                PromptAndSaveDefaults(result =>
                {
                    if (result)
                        LoadDefaultCatsGrid(viewAll);

                    SysAction.RunAction(onComplete, result);
                });
            }
            else
            {
                LoadDefaultCatsGrid(viewAll);
                SysAction.RunAction(onComplete, true);
            }
        }
        private void PromptAndSaveDefaults(Action<bool> onComplete)
        {
            AskYesNoQuestion(RS.WO_UI_SAVE_CHANGES_TO_DEFAULTS, result =>
            {
                if (result)
                    SaveDefaultCats();

                SysAction.RunAction(onComplete, result);
            });
        }
        /// <summary>
        /// In edit mode a click saves and then leaves editing; otherwise it just enters editing.
        /// </summary>
        private void OnEditSaveDefaultsClick()
        {
            if (_editing)
                SaveDefaultCats();

            SetEditingMode(!_editing);
        }
        private void OnApplyClick()
        {
            DialogResult = true;
            CloseWindow();
        }
        private void OnCloseClick()
        {
            DialogResult = false;
            CloseWindow();
        }
        public override void CloseWindow()
        {
            // A null DialogResult is recorded as false. It is recorded before any prompt, so it is
            // set even if the close is then abandoned.
            _model.DialogResult = DialogResult.GetValueOrDefault();

            if (_editing && CatPercentGrid.Changed)
            {
                // Answering No keeps the dialog open, still in edit mode with the unsaved changes.
                PromptAndSaveDefaults(result =>
                {
                    if (result)
                        base.CloseWindow();
                });
            }
            else
            {
                base.CloseWindow();
            }
        }
    }
}
