/*
 * A dialog for adding or editing one named model statement in the current project's report text.
 * Create stores an existing name in the arguments. Initialize then loads that statement's text and
 * shows the name without its custom-item indicator. Save checks the name, adds the indicator when
 * the user lacks the modify right, rejects names used by another statement, writes through
 * UpdateModelStatement, raises StatementChanged and dismisses. Text captured in
 * OnSaveInstanceState is kept in fields and restored by the next Initialize on the same instance.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Shared.Res;
using Shared.Project;
using System;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.InputFilters;
using Shared.Data;
using Core.Interface.ITables;
using Jalterel.Core.Project;
using EldeRex.AndroidShared;
using Xm8State = Shared.Data.GlobalXm8StateWrapper;
using EldeRex.AndroidShared.Utilities;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace EldeRex.Documents.ReportText
{
    public class ModelStatementEditFragment : XactDialogFragment
    {
        /// <summary>
        /// Tag that callers pass when showing this dialog.
        /// </summary>
        public const string FRAGMENT_TAG = "EldeRex.fragments.ModelStatementEditFragment";
        public delegate void StatementChangedHandler();

        /// <summary>
        /// Argument key for the stored name of the statement being edited; it is absent when
        /// adding.
        /// </summary>
        private const string MODEL_NAME = ".ModelStatementName";

        XactEditText _name;
        XactEditText _statement;

        /// <summary>
        /// Copies of both fields taken in OnSaveInstanceState. _savedData tells Initialize to
        /// restore them once and is then cleared.
        /// </summary>
        string _modelName;
        string _modelStmt;
        /// <summary>
        /// The name as stored in the model, including any indicator. Null means a new statement is
        /// being added.
        /// </summary>
        string _originalName;
        bool _savedData;


        /// <summary>
        /// Raised after a successful save, just before the dialog dismisses.
        /// </summary>
        public event StatementChangedHandler StatementChanged;

        /// <summary>
        /// The title is the existing model name when editing, or the add caption when creating.
        /// </summary>
        public ModelStatementEditFragment(String title) : base(Resource.Layout.fragment_model_statement_edit, title, RS.SAVE, RS.CANCEL) { }

        public static ModelStatementEditFragment Create(String existingModelName)
        {
            // A null or empty name gives an add dialog with no name argument.
            if (!string.IsNullOrEmpty(existingModelName))
            {
                ModelStatementEditFragment fragment = new ModelStatementEditFragment(existingModelName);
                fragment.Arguments.PutString(MODEL_NAME, existingModelName);
                return fragment;
            }
            return new ModelStatementEditFragment(RS.ADD_MODEL_STATEMENT);
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            string name = null;
            if (Arguments != null)
            {
                name = Arguments.GetString(MODEL_NAME);
            }

            // Save must not close the dialog by itself, so validation errors can be shown;
            // OnPositiveButton calls Dismiss itself. Cancelable is false, so the dialog cannot be
            // cancelled by outside taps.
            DismissOnPositiveButton = false;
            Cancelable = false;

            _name = view.FindViewById<XactEditText>(Resource.Id.edit_model_name_field);
            _name.Title = RS.LBL_FIELD_NAME;
            _statement = view.FindViewById<XactEditText>(Resource.Id.edit_statement_field);
            _statement.Title = RS.STATEMENT;
            // Only the name field goes through CodeInputFilter; the statement text is not
            // filtered.
            _name.InputFilters = new IInputFilter[] { new CodeInputFilter() };
            if (!String.IsNullOrEmpty(name))
            {
                _originalName = name;
                // The indicator is stripped only for display. _originalName keeps the stored form
                // for the text lookup and for the update call.
                _name.Text = ReportTextModel.RemoveCustomItemIndicator(name);
                _statement.Text = ModelManager.CurrentProjectModel.ReportText.GetModelStatementText(name);
            }

            // Set values after rotation (onSaveInstanceState was called before rotation)
            if (_savedData)
            {
                _name.Text = _modelName;
                _statement.Text = _modelStmt;
                _savedData = false;
            }

            AdjustDialogWidth(false);
        }

        public override void OnPositiveButton()
        {
            // don't allow save if name is empty
            if (string.IsNullOrWhiteSpace(_name.Text))
            {
                ShowErrorMessage(RS.NAME_FIELD_REQUIRED);
                return;
            }
            // don't allow save if name is duplicated
            bool createModelStmt = Xm8State.Xm8State.IsAvailable(AvailableEnum.ModifyModelOpeningStatement);
            // Matches the rule used for company header codes: users without the create right (the
            // built right to modify model statements) get the indicator added to the name.
            string name = createModelStmt ? _name.Text : ReportTextModel.AddCustomItemIndicator(_name.Text);
            // Example: renaming 'A' to 'B' when 'B' already exists is rejected. Saving 'A'
            // unchanged passes, because NameExists skips the original name.
            if (NameExists(name))
            {
                ShowErrorMessage(RS.ERROR_NAME_EXISTS);
                return;
            }
            ReportTextModel reportTextModel = ModelManager.CurrentProjectModel.ReportText;
            // With no original name, the new name is passed as both the old and the new argument.
            // Otherwise the stored original name identifies the entry being updated.
            if (string.IsNullOrWhiteSpace(_originalName))
            {
                reportTextModel.UpdateModelStatement(name, name, _statement.Text);
            }
            else
            {
                reportTextModel.UpdateModelStatement(_originalName, name, _statement.Text);
            }
            StatementChanged?.Invoke();
            Dismiss();
        }

        /// <summary>
        /// Returns true only when some other stored name equals the candidate under current-culture
        /// comparison.
        /// </summary>
        private bool NameExists(string name)
        {
            foreach (string existingName in ModelManager.CurrentProjectModel.ReportText.ModelStatementNames)
            {
                // this check allows for the button to illuminate if user does not change the name in model edit
                if (!existingName.Equals(_originalName, StringComparison.CurrentCulture)
                    && existingName.Equals(name, StringComparison.CurrentCulture))
                {
                    return true;
                }

            }
            return false;
        }
        
        private void ShowErrorMessage(String message)
        {
            // Errors appear as a long centered toast, and the dialog stays open.
            UiDisplayUtil.MakeCenteredToast(Activity, message, ToastLength.Long).Show();
        }

        // Temporarily save data before fragment destroy (rotation).
        public override void OnSaveInstanceState(Bundle outState)
        {
            // Only the two texts are captured; _originalName is not part of what Initialize
            // restores.
            _modelName = _name.Text;
            _modelStmt = _statement.Text;
            _savedData = true;

        }
    }
}
