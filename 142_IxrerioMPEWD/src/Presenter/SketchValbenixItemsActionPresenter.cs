/*
 * Presenter for the items action pane. It exposes model state as bindable properties and forwards
 * user answers to the sketch as messages through the model. Sizing and the conversion of scripter
 * filters are delegated to a SketchValbenixItemsActionBase. Two child presenters are created on
 * request, each sharing model data and running a callback once it exists. Conflict resolution runs
 * through shared state: AskConflictResQuestion either declines at once or sets ConflictResNeeded.
 * NotifySketchOfConflictResChoice clears it and sends an apply or don't-apply message. SetFilters,
 * HandleConflictUndo and the conflict choice also clear it. While it is set, ShowAllItems and
 * DisplayNonExpanderFilters read false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Sketch.Interface;
using Telerik.Windows.Controls;
using Jalterel.Core.Calculations;
using Ixrerio.MP.EWD.Model;
namespace Ixrerio.MP.EWD.Presenter
{
    public class SketchValbenixItemsActionPresenter : Core.Sys.Windows.Presenter<SketchValbenixItemsActionModel>, ISketchValbenixItemsActionPresenter
    {
        /// <summary>
        /// Created once in the constructor and owns the label and dropdown widths that the width
        /// properties read.
        /// </summary>
        private SketchValbenixItemsActionBase _actionBase;

        /// <summary>
        /// Stays null until InitializeValbenixItemsPresenter runs. Every forwarding method uses ?.
        /// so calls made before that do nothing.
        /// </summary>
        [CanBeNull]
        public SketchValbenixItemsPresenter ValbenixItemsPresenter { get; private set; }
        public SketchValbenixItemActionResPresenter ValbenixItemsActionResPresenter { get; private set; }
        public int NumOfSelectedObjs { get; private set; }

        /// <summary>
        /// Passed on to the items presenter that InitializeValbenixItemsPresenter creates.
        /// </summary>
        public Dispatcher Dispatcher { get; }
        public ObservableCollection<ValbenixItemActionItemFilter> Filters { get { return _model.Filters; } }
        public bool HasFilters { get { return Filters.Count > 0; } }

        public double LabelWidth { get { return _actionBase.LabelWidth; } }
        public double DropdownWidth { get { return _actionBase.DropdownWidth; } }
        public double SpacerWidth { get { return _actionBase.SpacerWidth; } }
        public double SpacerMinWidth { get { return _actionBase.SpacerMinWidth; } }

        /// <summary>
        /// When true, AskConflictResQuestion declines every conflict without asking.
        /// </summary>
        public bool NeverResolveConflict { get; set; } 

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
            set
            {
                _model.IsReadOnly = value;
                OnChange("IsReadOnly");
            }
        }

        //The total number of objects that are not perfectly matching with Valbenix contents
        public int NumOfAttentionNeededObjs
        {
            get { return _model.NumOfAttentionNeededObjs; }
            set
            {
                _model.NumOfAttentionNeededObjs = value;
                // Raises its own name, the add-button state and ValbenixItemsVersion, because the
                // button state and the version text depend on this count.
                OnChange("NumOfAttentionNeededObjs");
                OnChange("AddValbenixItemsBtnIsValid");
                OnChange("ValbenixItemsVersion");
            }
        }

        public string AddItemsStr { get { return _model.AddItemsStr; } }

        public bool AddValbenixItemsBtnIsValid
        {
            // Read-only always gives false. Otherwise either the model flag or a positive
            // attention count enables the button. For example, a false flag with 2 objects needing
            // attention still gives true.
            get { return !IsReadOnly && (_model.AddValbenixItemsBtnIsValid || _model.NumOfAttentionNeededObjs > 0); }
            set
            {
                _model.AddValbenixItemsBtnIsValid = value;
                OnChange("AddValbenixItemsBtnIsValid");
            }
        }

        public bool AttentionNeededForQuestions
        {
            get { return _model.AttentionNeededForQuestion; }
            set
            {
                _model.AttentionNeededForQuestion = value;
                OnChange("AttentionNeededForQuestions");
                OnChange("AddItemsStr");
            }
        }

        public bool ShowAllItems
        {
            // A pending conflict question hides all items regardless of the stored flag. This is
            // why the ConflictResNeeded setter raises ShowAllItems.
            get { return _model.ShowAllItems && !_model.ConflictResNeeded; }
            set
            {
                _model.ShowAllItems = value;
                OnChange("ShowAllItems");
            }
        }

        public bool ValbenixItemsAdded
        {
            get { return _model.ValbenixItemsAdded; }
            set
            {
                _model.ValbenixItemsAdded = value;
                OnChange("ValbenixItemsAdded");
            }
        }

        public string ValbenixItemsAddedText
        {
            get { return _model.ValbenixItemsAddedText; }
            set
            {
                _model.ValbenixItemsAddedText = value;
                OnChange("ValbenixItemsAddedText");
                OnChange("ValbenixItemsVersion");
            }
        }

        public string ValbenixItemsVersion { get { return _model.ValbenixItemsVersion; } }


        public SketchValbenixItemsActionPresenter(System.Windows.Threading.Dispatcher dispatcher, SketchValbenixItemsActionModel model) : base(model)
        {
            _actionBase = new SketchValbenixItemsActionBase();
            Dispatcher = dispatcher;
            // Both widths start at -1 before any text has been measured.
            _actionBase.LabelWidth = -1f;
            _actionBase.DropdownWidth = -1f;
        } // END CONSTRUCTOR


        public override void Initialized()
        {
        } // END Initialized() METHOD
        

        /// <summary>
        /// Replaces any earlier items presenter with one built from the model's EstData, EDPL and
        /// workspace, then runs the callback.
        /// </summary>
        public void InitializeValbenixItemsPresenter(Action presenterInitialized)
        {
            this.ValbenixItemsPresenter = new SketchValbenixItemsPresenter(Dispatcher, new SketchValbenixItemsModel(this._model.EstData, this._model.EDPL, this._model.SketchWorkspace));
            SysAction.RunAction(presenterInitialized);
        }

        /// <summary>
        /// Creates a fresh dialog presenter on each call, sharing the model's SketchWorkspace, then
        /// runs the callback.
        /// </summary>
        public void InitializeValbenixItemActionResPresenter(Action presenterInitialized, string questionName, int numOfSelectedObjs, List<ValbenixItemActionItemQuestionChoice> massChangeOptions)
        {
            this.ValbenixItemsActionResPresenter = new SketchValbenixItemActionResPresenter(new SketchValbenixItemActionResModel(this._model.SketchWorkspace), questionName, numOfSelectedObjs, massChangeOptions);
            SysAction.RunAction(presenterInitialized);
        }

        public void DoReduceSelection(List<int> ids)
        {
            // Each id is boxed into the dynamic list sent with the reduced-selection message.
            var data = ids.OfType<dynamic>().ToList();
            this._model.SendSketchMessage(MESSAGE_ID.SK_MSG_ID_FLOAT_WINDOW_CHOOSE_REDUCED_SELECTED_OBJECTS, data);
        }

        public void SetValbenixItemsSelectionLineItems(IEnumerable<IValbenixItemsLineItem> itemsForSelectedObjs)
        {
            ValbenixItemsPresenter?.SetValbenixItemsSelectionLineItems(itemsForSelectedObjs);
        }

        public void SetValbenixItemsAllItems(IEnumerable<IValbenixItemsLineItem> allItems)
        {
            ValbenixItemsPresenter?.SetValbenixItemsAllItems(allItems);
            // The add button is enabled even when no items presenter exists yet.
            this.AddValbenixItemsBtnIsValid = true;
        }

        public void FixUpItemsBasedOnGroupingToggle()
        {
            ValbenixItemsPresenter?.FixUpItemsBasedOnGroupingToggle();
        }

        public bool ShowAnnotationsIsChecked
        {
            get { return _model.ShowAnnotationsIsChecked; }
            set
            {
                _model.ShowAnnotationsIsChecked = value;
                OnChange("ShowAnnotationsIsChecked");
            }
        }
        

        public bool DisplayNonExpanderFilters
        {
            // Hidden while profile defaults are selected or a conflict question is pending. Both
            // setters raise this name for that reason.
            get { return !_model.IsProfileDefaultsSelected && !_model.ConflictResNeeded; }
        }

        /// <summary>
        /// Setting it also raises the two derived properties that read it.
        /// </summary>
        public bool ConflictResNeeded
        {
            get { return _model.ConflictResNeeded; }
            set
            {
                _model.ConflictResNeeded = value;
                OnChange("ConflictResNeeded");
                OnChange("DisplayNonExpanderFilters");
                OnChange("ShowAllItems");
            }
        }

        public bool IsProfileDefaultsSelected
        {
            get { return _model.IsProfileDefaultsSelected; }
            set
            {
                _model.IsProfileDefaultsSelected = value;
                OnChange("IsProfileDefaultsSelected");
                OnChange("DisplayNonExpanderFilters");
            }
        }

        public bool ShowUserSetBtn
        {
            get { return _model.ShowUserSetBtn; }
            set
            {
                _model.ShowUserSetBtn = value;
                OnChange("ShowUserSetBtn");
            }
        }

        public bool CanValbenixItemsUndo
        {
            get { return _model.CanValbenixItemsUndo; }
            set
            {
                _model.CanValbenixItemsUndo = value;
                OnChange("CanValbenixItemsUndo");
            }
        }

        public bool CanValbenixItemsRedo
        {
            get { return _model.CanValbenixItemsRedo; }
            set
            {
                _model.CanValbenixItemsRedo = value;
                OnChange("CanValbenixItemsRedo");
                OnChange("ValbenixItemsVersion");
            }
        }

        #region Sized-based Stuff
        public double GetPaneWidth()
        {
            return _actionBase.GetPaneWidth();
        }

        public void SetStringWidthsAndIndentLevel(string questionString, string dropDownString, int indentLevel)
        {
            _actionBase.SetStringWidthsAndIndentLevel(questionString, dropDownString, indentLevel);
        }
        #endregion

        #region Displayed ScripterActions Related Stuff
        /// <summary>
        /// Any pending conflict question is dropped before the filters are rebuilt.
        /// </summary>
        public void SetFilters(object action)
        {
            bool wasAlreadyHaveFilters = HasFilters;
            this.ConflictResNeeded = false;
            ObservableCollection<ValbenixItemActionItemFilter> filters = _model.Filters;
            _actionBase.SetFilters(action, filters);
            // The same collection instance is refilled in place by the helper and then assigned
            // back to the model.
            _model.Filters = filters;
            // HasFilters is raised only when the collection switches between empty and non-empty.
            // Going from 0 to 3 filters raises it; going from 2 to 3 does not.
            if(wasAlreadyHaveFilters != HasFilters)
                OnChange("HasFilters");
        }

        public void NotifySketchOfOptionChange(string questionName, object selectedChoice)
        {
            var selectedChoiceItem = selectedChoice as ValbenixItemActionItemQuestionChoice;
            if (selectedChoiceItem != null)
            {
                string toSend = selectedChoiceItem.Name;
                var data = new List<dynamic> {ScripterQuestionType.Dropdown, questionName, toSend, selectedChoiceItem.ToolTip};
                this.SendSketchMessage(MESSAGE_ID.SK_MSG_ID_SCRIPTER_ANSWER_CHANGED, data);
            }
        }

        public void NotifySketchOfNumericOrAgeInputChange(string questionName, string text)
        {
            double theNum;
            // Text that fails to parse leaves the value at 0, and 0 is sent.
            double.TryParse(text, out theNum);

            var data = new List<dynamic> { ScripterQuestionType.Numeric, questionName, theNum };
            this.SendSketchMessage(MESSAGE_ID.SK_MSG_ID_SCRIPTER_ANSWER_CHANGED, data);
        }

        public void NotifySketchOfFilterCollapse(string filterName, bool collapsed)
        {
            var data = new List<dynamic> { filterName, collapsed };
            this.SendSketchMessage(MESSAGE_ID.SK_MSG_ID_SCRIPTER_FILTER_COLLAPSE_CHANGED, data);
        }
        #endregion

        /// <summary>
        /// Clears the pending question before sending. The don't-apply message is the default, and
        /// the apply message is sent only for yes.
        /// </summary>
        public void NotifySketchOfConflictResChoice(bool yes)
        {
            this.ConflictResNeeded = false;
            var msgId = MESSAGE_ID.SK_MSG_ID_EWD_DONT_APPLY_CONFLICTING_OVERLAPPING_ESTIMATE_CONSEQUENCES;
            if (yes)
            {
                msgId = MESSAGE_ID.SK_MSG_ID_EWD_APPLY_CONFLICTING_OVERLAPPING_ESTIMATE_CONSEQUENCES;
            }
            this.SendSketchMessage(msgId);
        }

        public void SendTabChangbrimeRelMessage(MESSAGE_ID id)
        {
            // Only the profile-defaults message id sets this true; any other id sets it false. It
            // is set before the message is sent, and focus returns to the workspace afterwards.
            IsProfileDefaultsSelected = id == MESSAGE_ID.SK_MSG_ID_EWD_USE_PROFILE_DEFAULTS_SELECTED;
            this.SendSketchMessage(id);
            SetFocusToWorkspace();
        }

        public void SendSketchMessage(MESSAGE_ID id, List<dynamic> data = null)
        {
            _model.SendSketchMessage(id, data);
        }

        /// <summary>
        /// With NeverResolveConflict or read-only set, the conflict is declined at once. Otherwise
        /// the pending flag is raised so the view can ask.
        /// </summary>
        public void AskConflictResQuestion()
        {
            if (NeverResolveConflict)
            {
                this.NotifySketchOfConflictResChoice(false);
                return;
            }
            if (IsReadOnly)
            {
                this.NotifySketchOfConflictResChoice(false);
                return;
            }

            this.ConflictResNeeded = true;
        }

        /// <summary>
        /// Declines only when a question is still pending. Otherwise it sends nothing.
        /// </summary>
        public void HandleConflictUndo()
        {
            if (ConflictResNeeded)
            {
                this.NotifySketchOfConflictResChoice(false);
            }
        }

        public void SetFocusToWorkspace()
        {
            ValbenixItemsPresenter?.SetFocusToWorkspace();
        }
    }
}
