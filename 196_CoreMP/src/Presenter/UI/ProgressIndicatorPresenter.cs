/*
 * Wraps a ProgressIndicatorModel for binding and forwards its properties and its ValueChanged
 * event to the model. Each property change in the model is raised again by name and then runs
 * UpdateLabel, so a view that assigns UpdateLabel can redraw its counter after any change. Cleanup
 * detaches from the model's PropertyChanged.
 */
using System;
using Core.MP.Model.UI;
using Core.Sys;

namespace Core.MP.Presenter.UI
{
    public class ProgressIndicatorPresenter : Presenter<ProgressIndicatorModel>
    {
        public event ProgressIndicatorModel.ValueChangedFunction ValueChanged
        {
            add { _model.ValueChanged += value; }
            remove { _model.ValueChanged -= value; }
        }

        public ProgressIndicatorPresenter([NotNull] ProgressIndicatorModel model) : base(model)
        {
            _model.PropertyChanged += _model_PropertyChanged;
        }

        public override void Initialized()
        {
        }

        public string ActionText
        {
            get { return _model.ActionText; }
        }

        public string CounterText
        {
            get { return _model.CounterText; }
        }

        public string Item
        {
            get { return _model.Item; }
            set { _model.Item = value; }
        }

        public ProgressAction Action
        {
            get { return _model.Action; }
            set { _model.Action = value; }
        }

        public int Value
        {
            get { return _model.Value; }
            set { _model.Value = value; }
        }

        public int Maximum
        {
            get { return _model.Maximum; }
            set { _model.Maximum = value; }
        }

        /// <summary>
        /// Runs for every property name, not only Value or Maximum, so UpdateLabel is called after
        /// any change.
        /// </summary>
        private void _model_PropertyChanged(string propertyName)
        {
            OnChange(propertyName);
            UpdateCounter();
        }

        /// <summary>
        /// A public field rather than an event, so assigning it replaces any earlier handler; null
        /// means no label update.
        /// </summary>
        public Action UpdateLabel;

        private void UpdateCounter()
        {
            // Copied to a local first, so setting the field to null between the check and the call
            // cannot cause a NullReferenceException.
            var update = UpdateLabel;
            if (update != null)
                update();
        }

        public void Cleanup()
        {
            _model.PropertyChanged -= _model_PropertyChanged;
        }
    }
}
