/*
 * Drives the duplicate-item dialog. Its labels come either from fixed resource strings or from
 * text in LinDupModel, and its check boxes read and write the model directly. OK maps the checked
 * choice to one Options value and records the bold flag. Abort records the abort option. Both
 * paths close the window, and the model's property changes reach the base OnChange only after
 * Initialized subscribes.
 */
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LinDupPresenter : PresenterDialog<LinDupModel>
    {
        public LinDupPresenter(LinDupModel model) : base(model)
        {
            // The commands are created in the constructor, so they exist before Initialized.
            // OkCommand runs OkClicked and AbortCommand runs AbortClicked.
            OkCommand = new RelayCommand(OkClicked);
            AbortCommand = new RelayCommand(AbortClicked);
        }

        public override void Initialized()
        {
            // Each call adds another subscription, so the model's changes are forwarded once per
            // Initialized call.
            _model.PropertyChanged += OnChange;
        }


        #region properties

        public ICommand OkCommand
        {
            get;
            set;
        }

        public ICommand AbortCommand
        {
            get;
            set;
        }

        /// <summary>
        /// The skip-all, allow-all and mark-bold labels, the title and the grouping text are
        /// supplied by the model, unlike the resource-based labels.
        /// </summary>
        public string SkipAllDuplicatesText
        {
            get { return _model.SkipText; }
        }

        public string BypassRoomOrDivisionText
        {
            get { return RS.EWD2_BYPASS_ROOM_OR_DIVISION; }
        }

        public string SkipItemText
        {
            get { return RS.EWD2_SKIP_THIS_ITEM; }
        }

        public string AllowItemText
        {
            get { return RS.EWD2_ALLOW_THIS_ITEM; }
        }

        public string AllowAllDupItemsText
        {
            get { return _model.AllowAllText; }
        }

        public string ModifyItemText
        {
            get { return RS.EWD2_MODIFY_ITEM; }
        }

        public string MarkDupItemsBoldText
        {
            get { return _model.MarkItemsBoldText; }
        }

        public string OkBtnText
        {
            get { return RS.GENERIC_OK_BUTTON; }
        }

        public string AbortBtnText
        {
            get { return RS.ABORT; }
        }

        public string Title
        {
            get { return _model.Title; }
        }

        public string GroupingText
        {
            get { return _model.GroupingText; }
        }

        public bool BypassEnabled
        {
            get { return _model.BypassEnabled; }
        }

        /// <summary>
        /// These check box properties only pass values through to the model. Nothing here enforces
        /// that a single option is checked; OkClicked resolves any overlap.
        /// </summary>
        public bool SkipAllChecked
        {
            get { return _model.SkipAllChecked; }
            set { _model.SkipAllChecked = value; }
        }

        public bool AllowAllChecked
        {
            get { return _model.AllowAllChecked; }
            set { _model.AllowAllChecked = value; }
        }

        public bool AllowItemChecked
        {
            get { return _model.AllowItemChecked; }
            set { _model.AllowItemChecked = value; }
        }

        public bool BypassChecked
        {
            get { return _model.BypassChecked; }
            set { _model.BypassChecked = value; }
        }

        public bool ModifyItemChecked
        {
            get { return _model.ModifyItemChecked; }
            set { _model.ModifyItemChecked = value; }
        }

        public bool SkipItemChecked
        {
            get { return _model.SkipItemChecked; }
            set { _model.SkipItemChecked = value; }
        }

        public bool MarkItemsBoldChecked
        {
            get { return _model.MarkItemsBoldChecked; }
            set { _model.MarkItemsBoldChecked = value; }
        }

        #endregion

        #region events

        /// <summary>
        /// The checks run in a fixed priority order: skip all, bypass, allow item, modify, allow
        /// all, skip item. If several are checked the first wins; for example, with BypassChecked
        /// and AllowItemChecked both true, LIN_DC_BYPASS_ROOM is picked. With none checked,
        /// OptionPicked keeps whatever value it already had.
        /// </summary>
        internal void OkClicked()
        {
            if (SkipAllChecked)
            {
                _model.OptionPicked = Options.LIN_DC_SKIP_ALL_DUPES;
            }
            else if (BypassChecked)
            {
                _model.OptionPicked = Options.LIN_DC_BYPASS_ROOM;
            }
            else if (AllowItemChecked)
            {
                _model.OptionPicked = Options.LIN_DC_ALLOW_ITEM;
            }
            else if (ModifyItemChecked)
            {
                _model.OptionPicked = Options.LIN_DC_MODIFY;
            }
            else if (AllowAllChecked)
            {
                _model.OptionPicked = Options.LIN_DC_ALLOW_ALL_DUPES;
            }
            else if (SkipItemChecked)
            {
                _model.OptionPicked = Options.LIN_DC_SKIP_ITEM;
            }

            // The bold flag is recorded apart from the chosen option, and DialogAccepted is set
            // before the window closes.
            _model.MarkBold = MarkItemsBoldChecked;
            _model.DialogAccepted = true;
            CloseWindow();
        }

        internal void AbortClicked()
        {
            // Abort ignores every check box, and MarkBold is left untouched.
            _model.OptionPicked = Options.LIN_DC_ABORT;
            _model.DialogAccepted = false;
            CloseWindow();
        }

        #endregion
    }
}
