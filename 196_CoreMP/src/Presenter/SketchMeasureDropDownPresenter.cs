/*
 * Exposes a SketchMeasureDropDownModel's unit list, selected unit and measure values (default,
 * minimum, maximum, increment, decrement, edit-all) to a drop-down view. Every setter writes
 * straight into the model and passes the property's name to OnChange. OK commits the values
 * through the model's UpdateData and Cancel reverts them through ResetData. Both then raise
 * CloseDropDown so the view can shut the drop-down. The name constants come from nameof, so
 * renaming a property keeps its change name in step.
 */
using System;
using System.Windows.Input;
using Core.Data.Res;
using Core.MP.Model;
using Core.Sys;

namespace Core.MP.Presenter
{
    public class SketchMeasureDropDownPresenter : Sys.Presenter<SketchMeasureDropDownModel>
    {
        private const string PROPERTY_NAME_SELECTED_UNIT_INDEX = nameof(SelectedUnitIndex);
        private const string PROPERTY_NAME_DEFAULT = nameof(Default);
        private const string PROPERTY_NAME_MINIMUM = nameof(Minimum);
        private const string PROPERTY_NAME_MAXIMUM = nameof(Maximum);
        private const string PROPERTY_NAME_INCREMENT = nameof(Increment);
        private const string PROPERTY_NAME_DECREMENT = nameof(Decrement);
        private const string PROPERTY_NAME_EDIT_ALL = nameof(EditAll);

        public event Action CloseDropDown;

        /// <summary>
        /// Read-only pass-through with no setter, so no change notice is ever raised for it.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<string> Units => _model.Units;

        /// <summary>
        /// The setter does no range or equality check, so every assignment reaches the model and
        /// raises a notice even when the value is unchanged.
        /// </summary>
        public int SelectedUnitIndex
        {
            get { return _model.SelectedUnitIndex; }
            set
            {
                _model.SelectedUnitIndex = value;
                OnChange(PROPERTY_NAME_SELECTED_UNIT_INDEX);
            }
        }

        public string Default
        {
            get { return _model.Default; }
            set
            {
                _model.Default = value;
                OnChange(PROPERTY_NAME_DEFAULT);
            }
        }

        public string Minimum
        {
            get { return _model.Minimum; }
            set
            {
                _model.Minimum = value;
                OnChange(PROPERTY_NAME_MINIMUM);
            }
        }

        public string Maximum
        {
            get { return _model.Maximum; }
            set
            {
                _model.Maximum = value;
                OnChange(PROPERTY_NAME_MAXIMUM);
            }
        }

        public string Increment
        {
            get { return _model.Increment; }
            set
            {
                _model.Increment = value;
                OnChange(PROPERTY_NAME_INCREMENT);
            }
        }

        public string Decrement
        {
            get { return _model.Decrement; }
            set
            {
                _model.Decrement = value;
                OnChange(PROPERTY_NAME_DECREMENT);
            }
        }
        public bool EditAll
        {
            get { return _model.EditAll; }
            set
            {
                _model.EditAll = value;
                OnChange(PROPERTY_NAME_EDIT_ALL);
            }
        }

        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public SketchMeasureDropDownPresenter(SketchMeasureDropDownModel model) : base(model)
        {
            OkCommand = new RelayCommand(OnOkCommand);
            CancelCommand = new RelayCommand(OnCancelCommand);
        }

        private void OnCloseDropDown()
        {
            // Does nothing when no view has subscribed.
            CloseDropDown?.Invoke();
        }

        private void OnOkCommand()
        {
            // Commits before closing, so CloseDropDown handlers already see the updated model.
            UpdateData();
            Close();

        }

        private void OnCancelCommand()
        {
            ResetData();
            Close();
        }

        public override void Initialized()
        {
        }

        public void ResetData()
        {
            _model.ResetData();
            // Passes null as the property name instead of naming each of the seven reset
            // properties.
            OnChange((string)null);
        }

        private void UpdateData()
        {
            _model.UpdateData();
        }

        /// <summary>
        /// Public so callers can close the drop-down without committing or resetting the model.
        /// </summary>
        public void Close()
        {
            OnCloseDropDown();
        }
    }
}
