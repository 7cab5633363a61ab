/*
 * Backs a dialog that chooses how items in a group are handled, using radio options and a
 * bold-marking box. Each constructor stores the valid and default options, the group path and the
 * title, then calls Init. Init picks the label wording, enables bypass for one option set and
 * pre-checks the radio that matches the default. The checked properties report changes through
 * PropertyChanged. The outcome is read from OptionPicked, MarkBold and DialogAccepted, which only
 * internal code can set.
 */
using Core.Data.Estimation;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using System.Windows;
using Core.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    public class LinDupModel : IModel
    {
        #region Public Constructors

        /// <summary>
        /// This constructor always uses the duplicate-items wording.
        /// </summary>
        public LinDupModel(Options validOptions, Options defaultOption, string groupPath, string title)
        {
            _defaultOption = defaultOption;
            _validOptions = validOptions;
            _groupPath = groupPath;
            _whichForm = true;
            Title = title;
            Init();
        }

        /// <summary>
        /// With form set to false, Init uses the all-items wording instead of the duplicate-items
        /// wording.
        /// </summary>
        public LinDupModel(Options validOptions, Options defaultOption, string groupPath, string title, bool form)
        {
            _defaultOption = defaultOption;
            _validOptions = validOptions;
            _groupPath = groupPath;
            _whichForm = form;
            Title = title;
            Init();
        }

        #endregion Public Constructors

        #region Internal Delegates

        /// <summary>
        /// Receives the name of the property that changed; OnChange is the only caller.
        /// </summary>
        internal delegate void OnPropertyChangedDelegate(string propertyName);

        #endregion Internal Delegates

        #region Public Properties

        #region Text Properties

        /// <summary>
        /// The text properties are set once in Init and raise no change notification.
        /// </summary>
        public string SkipText { get; private set; }

        public string AllowAllText { get; private set; }

        public string MarkItemsBoldText { get; private set; }

        public string Title { get; private set; }

        public string GroupingText { get; private set; }

        #endregion Text Properties

        #region Radio Properties

        /// <summary>
        /// Set once in Init; true only when the valid option set is LIN_DC_GRP_OPTIONS.
        /// </summary>
        public bool BypassEnabled { get; private set; }

        /// <summary>
        /// Also reachable through AllowModifyItem, so setting either one raises a notification.
        /// </summary>
        public bool ModifyItemEnabled
        {
            get
            {
                return _modifyItemEnabled;
            }
            set
            {
                _modifyItemEnabled = value;
                OnChange("ModifyItemEnbabled");
            }
        }

        /// <summary>
        /// Init sets at most one of these radio flags. The setters do not clear the other flags, so
        /// keeping a single choice is up to the caller or the view.
        /// </summary>
        public bool SkipAllChecked
        {
            get
            {
                return _skipAllChecked;
            }
            set
            {
                _skipAllChecked = value;
                OnChange("SkipAllChecked");
            }
        }

        public bool AllowAllChecked
        {
            get
            {
                return _allowAllChecked;
            }
            set
            {
                _allowAllChecked = value;
                OnChange("AllowAllChecked");
            }
        }

        public bool AllowItemChecked
        {
            get
            {
                return _allowItemChecked;
            }
            set
            {
                _allowItemChecked = value;
                OnChange("AllowItemChecked");
            }
        }

        public bool BypassChecked
        {
            get
            {
                return _bypassChecked;
            }
            set
            {
                _bypassChecked = value;
                OnChange("BypassChecked");
            }
        }

        public bool ModifyItemChecked
        {
            get
            {
                return _modifyItemChecked;
            }
            set
            {
                _modifyItemChecked = value;
                OnChange("ModifyItemChecked");
            }
        }

        public bool SkipItemChecked
        {
            get
            {
                return _skipItemChecked;
            }
            set
            {
                _skipItemChecked = value;
                OnChange("SkipItemChecked");
            }
        }

        public bool MarkItemsBoldChecked
        {
            get
            {
                return _markItemsBoldChecked;
            }
            set
            {
                _markItemsBoldChecked = value;
                OnChange("MarkItemsBoldChecked");
            }
        }

        #endregion Radio Properties

        /// <summary>
        /// The chosen option; only internal code sets it, and callers read it after the dialog
        /// closes.
        /// </summary>
        public Options OptionPicked
        {
            get
            {
                return _optionPicked;
            }
            internal set
            {
                _optionPicked = value;
            }
        }

        public bool MarkBold
        {
            get
            {
                return _markBold;
            }
            internal set
            {
                _markBold = value;
            }
        }

        /// <summary>
        /// Alias for ModifyItemEnabled.
        /// </summary>
        public bool AllowModifyItem
        {
            get
            {
                return ModifyItemEnabled;
            }
            set
            {
                ModifyItemEnabled = value;
            }
        }

        public bool DialogAccepted { get; internal set; }

        #endregion Public Properties

        #region Internal Properties

        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        #endregion Internal Properties

        #region Private Methods

        private void Init()
        {
            // The group path is placed into the grouping label.
            GroupingText = RS.EWD2_GROUPING_TEXT(_groupPath);

            if (_whichForm)
            {
                SkipText = RS.EWD2_SKIP_ALL_DUP_ITEMS;
                AllowAllText = RS.EWD2_ALLOW_ALL_DUP_ITEMS;
                MarkItemsBoldText = RS.EWD2_BOLD_ALL_DUP_ITEMS;
            }
            else
            {
                SkipText = RS.EWD2_SKIP_ALL_ITEMS;
                AllowAllText = RS.EWD2_ALLOW_ALL_ITEMS;
                MarkItemsBoldText = RS.EWD2_BOLD_ALL_ITEMS;
            }

            // Bypass is offered only with the group option set; any other set leaves it disabled.
            BypassEnabled = _validOptions == Options.LIN_DC_GRP_OPTIONS;

            // An option with no case here leaves every radio unchecked; for example, a default of
            // LIN_DC_MODIFY checks only ModifyItemChecked.
            switch (_defaultOption)
            {
                case Options.LIN_DC_SKIP_ALL_DUPES:
                    SkipAllChecked = true;
                    break;

                case Options.LIN_DC_ALLOW_ITEM:
                    AllowItemChecked = true;
                    break;

                case Options.LIN_DC_BYPASS_ROOM:
                    BypassChecked = true;
                    break;

                case Options.LIN_DC_ALLOW_ALL_DUPES:
                    AllowAllChecked = true;
                    break;

                case Options.LIN_DC_MODIFY:
                    ModifyItemChecked = true;
                    break;

                case Options.LIN_DC_SKIP_ITEM:
                    SkipItemChecked = true;
                    break;
            }

            // The bold box is pre-checked from the stored bold flag.
            if (_markBold)
            {
                MarkItemsBoldChecked = true;
            }
        }

        private void OnChange(string prop)
        {
            // Copies the handler to a local first, so the null check and the call both use the
            // same delegate.
            OnPropertyChangedDelegate handler = PropertyChanged;
            if (handler != null)
            {
                handler(prop);
            }
        }

        #endregion Private Methods

        #region Fields

        /// <summary>
        /// True selects the duplicate-items wording for the labels; false selects the all-items
        /// wording.
        /// </summary>
        private bool _whichForm;
        private Options _validOptions;
        private Options _defaultOption;
        private Options _optionPicked;
        private string _groupPath;
        private bool _markBold;
        private bool _modifyItemEnabled;
        private bool _skipAllChecked;
        private bool _allowAllChecked;
        private bool _allowItemChecked;
        private bool _bypassChecked;
        private bool _modifyItemChecked;
        private bool _skipItemChecked;
        private bool _markItemsBoldChecked;
        #endregion Fields
    }
}
