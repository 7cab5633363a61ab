/*
 * Backs the settings dialog. A shared action helper computes the label, dropdown and spacer widths
 * and fills the model's filter collection from an action object, and the view reads these through
 * pass-through properties. Each user answer is packed into an object list whose leading items
 * identify the question or filter, and it is sent to the sketch through the model.
 */
namespace Ixrerio.MP.EWD.Presenter
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Core.Sys;
    using Core.Sys.NoRes;
    using Core.Sys.Windows;
    using Model;
    using Sketch.Interface;

    /// <summary>
    /// Settings dialog for generation options. It lays out questions through
    /// SketchValbenixItemsActionBase and sends each answer back to the sketch as a dialog-response
    /// message.
    /// </summary>
    public class SketchValbenixItemsUserSettingsPresenter : Core.Sys.PresenterDialog<SketchValbenixItemsUserSettingsModel>, ISketchValbenixItemsActionPresenter
    {
        /// <summary>
        /// Created once in the constructor. Every width value and the filter fill go through this
        /// one instance.
        /// </summary>
        private SketchValbenixItemsActionBase _actionBase;

        public double ViewWidth => GetPaneWidth();
        
        public ObservableCollection<ValbenixItemActionItemFilter> Filters  => _model.Filters;
        
        /// <summary>
        /// Computed from Filters, so SetFilters raises its change by hand.
        /// </summary>
        public bool HasFilters => Filters.Count > 0;

        public SketchValbenixItemsUserSettingsPresenter([Core.Sys.NoRes.NotNull] SketchValbenixItemsUserSettingsModel model)
            : base(model)
        {
            _actionBase = new SketchValbenixItemsActionBase();
        }

        public override void Initialized() {}

        public double GetPaneWidth()
        {
            return (_actionBase.GetPaneWidth());
        }

        public void SetStringWidthsAndIndentLevel(string questionString, string dropDownString, int indentLevel)
        {
            _actionBase.SetStringWidthsAndIndentLevel(questionString, dropDownString, indentLevel);
        }

        public void SetFilters(object action)
        {
            // The model's own collection is filled in place and assigned back. Only HasFilters is
            // announced, not Filters.
            ObservableCollection<ValbenixItemActionItemFilter> filters = _model.Filters;
            _actionBase.SetFilters(action, filters);
            _model.Filters = filters;
            OnChange(nameof(HasFilters));
        }
        
        public double LabelWidth => _actionBase.LabelWidth;
        public double DropdownWidth => _actionBase.DropdownWidth;
        public double SpacerWidth => _actionBase.SpacerWidth;
        public double SpacerMinWidth => _actionBase.SpacerMinWidth;
        
        public bool NeverResolveConflict { get; set; }
        public bool IsReadOnly { get; set; }

        // This method isn't really necessary for this type of dialog.
        public void DoReduceSelection(List<int> ids) { }

        public void NotifySketchOfOptionChange(string questionName, object selectedChoice)
        {
            // Values that are not a question choice are ignored, and nothing is sent. The payload
            // order is type tag, question name, choice name, tooltip.
            ValbenixItemActionItemQuestionChoice choice = selectedChoice as ValbenixItemActionItemQuestionChoice;
            if( choice != null )
            {
                string option = choice.Name;
                List<object> askSketchResponseData = new List<object>{ ScripterQuestionType.Dropdown, questionName, option, choice.ToolTip };
                SendSketchMessage(MESSAGE_ID.MSG_VALBENIX_ITEMS_DIALOG_RESPONSE, askSketchResponseData);
            }
        }
        
        public void NotifySketchOfNumericOrAgeInputChange(string questionName, string text)
        {
            double value;
            // A failed parse leaves value at 0, so empty or non-numeric text sends 0. Parsing uses
            // the current culture.
            double.TryParse(text, out value);

            List<object> askSketchResponseData = new List<object>{ ScripterQuestionType.Numeric, questionName, value };
            SendSketchMessage(MESSAGE_ID.MSG_VALBENIX_ITEMS_DIALOG_RESPONSE, askSketchResponseData);
        }

        public void NotifySketchOfFilterCollapse(string filterName, bool collapsed)
        {
            // Unlike the answer messages, this payload has no question type tag: just the filter
            // name and the collapsed flag.
            List<object> askSketchResponseData = new List<object>{ filterName, collapsed};
            SendSketchMessage(MESSAGE_ID.MSG_VALBENIX_ITEMS_DIALOG_FILTER_COLLAPSED, askSketchResponseData);
        }

        public void NotifySketchOfConflictResChoice( bool yes )
        {
        }

        public void SetFocusToWorkspace()
        {
        }

        public void SendSketchMessage(MESSAGE_ID msg, List<object> data = null)
        {
            // Messages go through the model, not through a workspace held here.
            _model.SendSketchMessage(msg, data);
        }
    }
}
