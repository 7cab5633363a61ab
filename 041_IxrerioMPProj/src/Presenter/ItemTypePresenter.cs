/*
 * Runs an edit dialog for how an item type applies, keeping no state of its own: every bindable
 * property reads and writes the model. The Replace and Replaced-by commands open a room item
 * chooser, and its OK result is copied into transfer docs and passed to the model's
 * SetReplaceText. The scenario command fills the scenario name from the chosen row. OK checks that
 * an applies-to option is ticked, asks the model to save, records one usage count and closes.
 * Child dialogs are not shown here but handed to the host through the two events.
 */
#region

using System;
using System.Collections.Generic;
using Core.Data;
using static Core.Data.UsageCounts;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Busi.Transfer;

#endregion

namespace Ixrerio.MP.Proj.Presenter
{
    public class ItemTypePresenter : Core.Sys.PresenterDialog<ItemTypeModel>
    {
        //##############################################################################
        #region Events Section : Event + constructor - declaration and init

        public event Action<ScenarioSLPresenter> ShowScenarioSL;
        public event Action<ChooseItemFromRoomSLPresenter> ShowChooseItemSL;

        public Core.Sys.RelayCommandBase ReplacedByCommand { get; private set; }
        public Core.Sys.RelayCommandBase ReplaceCommand { get; private set; }
        public Core.Sys.RelayCommandBase ScenarioSLCommand { get; private set; }

        public ItemTypePresenter(ItemTypeModel model)
            : base(model)
        {
            // Plain assignment rather than +=, so OnChange replaces whatever change handler the
            // model held before.
            model.PropertyChanged = OnChange;

            // SetUpButtons and SetReadOnly both read ReadOnly, so the model's ReadOnly must
            // already be set when the presenter is built.
            SetUpButtons();
            SetReadOnly();

            var replacedBy = new Core.Sys.RelayCommand(OnReplacedByClick);
            // The command starts enabled only if its checkbox is already ticked; after that the
            // IsReplacedByChecked setter keeps it in step.
            replacedBy.IsEnabled = IsReplacedByChecked;
            ReplacedByCommand = replacedBy;

            var replace = new Core.Sys.RelayCommand(OnReplaceClick);
            replace.IsEnabled = IsReplaceChecked;
            ReplaceCommand = replace;

            ScenarioSLCommand = new Core.Sys.RelayCommand(OnScenarioClick);
        }

        private void SetUpButtons()
        {
            _model.OkCancelHelpButtonList.ListOrientation = System.Windows.Controls.Orientation.Horizontal;

            if (!ReadOnly)
            {
                // The OK button exists only in edit mode and is marked as the default button.
                _model.OkButton = new Core.Sys.ButtonControllers.ButtonController(true, Core.Data.Res.RS.OK, OkClicked) { IsDefault = true };
                _model.OkCancelHelpButtonList.CreateButton(_model.OkButton);
            }
            // Read-only mode shows a single Close button; edit mode shows Cancel beside OK, and
            // both close the window.
            _model.OkCancelHelpButtonList.CreateButton(new Core.Sys.ButtonControllers.ButtonController(true, ReadOnly ? RS.GLOBAL_CLOSE : Core.Data.Res.RS.CANCEL, CloseWindow));
        }

        private void SetReadOnly()
        {
            SetEverythingDisabled();
        }

        private void SetEverythingDisabled()
        {
            // Read-only mode turns off both the general controls and the wasted controls; edit
            // mode turns both on.
            GeneralIsEnabled = !ReadOnly;
            IsWastedEnabling = !ReadOnly;
        }

        public override void Initialized()
        {

        }

        #endregion
        //##############################################################################
        #region Replace by / Replace ...

        private void OnReplaceClick()
        {
            CreateChooseItemFromRoomSL(true);
        }

        private void OnReplacedByClick()
        {
            CreateChooseItemFromRoomSL(false);
        }

        /// <summary>
        /// isReplace is true for Replace and false for Replaced by, and is passed unchanged to
        /// SetReplaceText when the chooser returns.
        /// </summary>
        private void CreateChooseItemFromRoomSL(bool isReplace)
        {
            Ixrerio.Data.ProjDoc.ItemDoc itemDoc;
            // The first selected item supplies the group, so ItemIDs must not be empty; if that
            // item is not found, no chooser opens.
            if (_model.ED.Get(_model.ItemIDs[0], out itemDoc))
            {
                bool hashingID;
                // Gets the items of the same group for the selected IDs, and the hashingID flag it
                // returns is passed on to the chooser model.
                var refs = _model.ED.LIN_GetItemTypeItems(itemDoc.GrpID, _model.ItemIDs, out hashingID);
                // The third argument is true only when exactly one item is being edited.
                var model = new ChooseItemFromRoomSLModel(_model.ED, null, _model.ItemIDs.Count == 1, _model.ReadOnly, false, refs, hashingID);
                var presenter = new ChooseItemFromRoomSLPresenter(model);
                presenter.WindowClosedEvent += returnedModel =>
                    {
                        // Any result other than OK leaves the replace text untouched.
                        if (returnedModel.DialogResult != Core.MP.Model.Result.OK) return;

                        // Each selected row gives one TransferItemDoc with its Act, Cat, Sel and
                        // Description copied. An empty selection still passes an empty list to the
                        // model.
                        var list = new List<TransferItemDoc>();
                        foreach (var row in returnedModel.GetSelectedRows())
                        {
                            var item = TransferItemDoc.Create();
                            item.Act = ((ChooseItemFromRoomRow)row).Act;
                            item.Cat = ((ChooseItemFromRoomRow)row).Cat;
                            item.Sel = ((ChooseItemFromRoomRow)row).Sel;
                            item.Desc = ((ChooseItemFromRoomRow)row).Description;
                            list.Add(item);
                        }
                        _model.SetReplaceText(list, isReplace);
                    };

                ShowChooseItemSL(presenter);
            }
        }

        #endregion
        //##############################################################################
        #region Scenario

        private void OnScenarioClick()
        {
            var mod = new ScenarioSLModel(_model.ED);
            var pres = new ScenarioSLPresenter(mod);
            pres.WindowClosedEvent += returnedModel =>
                {
                    if (returnedModel.DialogResult != Core.MP.Model.Result.OK) return;
                    var selection = returnedModel.GetSelectedRows();
                    // Exactly one selected row sets the name to its Code. No rows or several rows
                    // fall back to the basic scenario text.
                    if (selection.Count == 1)
                    {
                        var value = ((ScenarioSLRow)selection[0]).Code;
                        ScenarioNameText = value;
                    }
                    else
                        ScenarioNameText = RS.BASIC_SCENARIO;
                };
            ShowScenarioSL(pres);
        }

        #endregion
        //##############################################################################
        #region A. OK / CANCEL

        private void OkClicked()
        {
            // Because && short-circuits, SaveData runs only after validation passes. A failed save
            // leaves the dialog open with no result set.
            if (ValidateFields() && _model.SaveData())
            {
                _model.DialogResult = Core.MP.Model.Result.OK;
                // Only the first ticked option in the order Replace, Replaced by, Upgrade,
                // Downgrade is counted. For example, with both Replace and Upgrade ticked, only
                // EstItemReplace is incremented.
                if (IsReplaceChecked)
                    UsageCounts.Current.IncrementUsage(Xm8Features.EstItemReplace);
                else if (IsReplacedByChecked)
                    UsageCounts.Current.IncrementUsage(Xm8Features.EstItemReplaceBy);
                else if (IsUpgradeChecked)
                    UsageCounts.Current.IncrementUsage(Xm8Features.EstItemUpgrade);
                else if (IsDowngradeChecked)
                    UsageCounts.Current.IncrementUsage(Xm8Features.EstItemReplaceDowngrade);

                CloseWindow();
            }
        }
        private bool ValidateFields()
        {
            // At least one of Standard, Excluded, Report time or Permanent must be ticked. Ticking
            // only a replace, upgrade or downgrade option does not satisfy this check.
            if (!IsStandardChecked && !IsExcludedChecked && !IsReportTimeChecked && !IsPermanentChecked)
            {
                SendWarning(RS.APPLIES_TO_INCOMPLETE);
                return false;
            }
            return true;
        }

        #endregion
        //##############################################################################
        #region Public getter & setter properties

        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
            set { _model.ReadOnly = value; }
        }
        public Core.MP.ViewModel.ButtonListModel OkCancelHelpButtonList { get { return _model.OkCancelHelpButtonList; } }

        //Scenario
        public string ScenarioNameText { get { return _model.ScenarioNameText; } set { _model.ScenarioNameText = value; } }

        /// <summary>
        /// This and the properties below are plain pass-throughs to the model, so a view bound here
        /// and one bound to the model see the same values.
        /// </summary>
        public bool GeneralIsEnabled { get { return _model.GeneralIsEnabled; } set { _model.GeneralIsEnabled = value; } }

        public bool AppliesGroupEnabled { get { return _model.AppliesGroupEnabled; } set { _model.AppliesGroupEnabled = value; } }
        public bool IsWastedEnabling { get { return _model.IsWastedEnabling; } set { _model.IsWastedEnabling = value; } }

        public bool IsHintVisible { get { return _model.IsHintVisible; } set { _model.IsHintVisible = value; } }

        public bool ScenarioVisible { get { return _model.ScenarioVisible; } set { _model.ScenarioVisible = value; } }
        public bool ScenarioEnabled { get { return _model.ScenarioEnabled; } set { _model.ScenarioEnabled = value; } }

        //Replace group
        public string ReplaceByText { get { return _model.ReplaceByText; } set { _model.ReplaceByText = value; } }
        public string ReplaceLblText { get { return _model.ReplaceLblText; } set { _model.ReplaceLblText = value; } }
        public bool ReplaceByVisible { get { return _model.ReplaceByVisible; } set { _model.ReplaceByVisible = value; } }
        public bool ReplaceVisible { get { return _model.ReplaceVisible; } set { _model.ReplaceVisible = value; } }

        //Applies to group
        public bool IsStandardChecked { get { return _model.IsStandardChecked; } set { _model.IsStandardChecked = value; } }
        public bool IsExcludedChecked { get { return _model.IsExcludedChecked; } set { _model.IsExcludedChecked = value; } }
        /// <summary>
        /// Setting the checkbox also enables or disables the matching chooser command, so the
        /// button follows the tick.
        /// </summary>
        public bool IsReplaceChecked { get { return _model.IsReplaceChecked; } set { _model.IsReplaceChecked = value; ReplaceCommand.IsEnabled = value; } }
        public bool IsReplacedByChecked { get { return _model.IsReplacedByChecked; } set { _model.IsReplacedByChecked = value; ReplacedByCommand.IsEnabled = value; } }
        public bool IsUpgradeChecked { get { return _model.IsUpgradeChecked; } set { _model.IsUpgradeChecked = value; } }
        public bool IsDowngradeChecked { get { return _model.IsDowngradeChecked; } set { _model.IsDowngradeChecked = value; } }
        public bool IsReportTimeChecked { get { return _model.IsReportTimeChecked; } set { _model.IsReportTimeChecked = value; } }
        public bool IsPermanentChecked { get { return _model.IsPermanentChecked; } set { _model.IsPermanentChecked = value; } }

        #endregion
    }
}
