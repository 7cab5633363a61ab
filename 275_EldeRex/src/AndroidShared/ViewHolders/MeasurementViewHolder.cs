/*
 * Binds a measurement field state to a measurement control in a recycler row and saves changed
 * measurements through the saver. Bind checks the argument types, detaches the change listener and
 * copies the title, enabled state and view id. It then initialises the control with the stored
 * value, the current project's metric flag and the title before reattaching this holder. Each
 * OnMeasurementChanged call goes to SaveVal. A true UpdateVal result there clears and hides the
 * error and raises ValChanged with the field id.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class MeasurementViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder,
        XactMeasurementControl.VelroFenMeasurementListener
    {
        private MeasurementFieldState _fieldState;
        private readonly XactMeasurementControl _xactMeasurement;

        public MeasurementViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _xactMeasurement = view.FindViewById<XactMeasurementControl>(EldeRex.Resource.Id.measurement_control);
            EventListener = eventListener;
        }

        #region IFieldStateViewHolder

        public IState State
        {
            get { return _fieldState; }
        }

        public IFieldStateSaver Saver { get; private set; }

        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as MeasurementFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }

            ClearListeners();

            Saver = saver;

            _xactMeasurement.Title = _fieldState.Title;
            _xactMeasurement.Enabled = !_fieldState.ReadOnly;
            _xactMeasurement.Id = _fieldState.ViewId;
            // The unit system comes from the currently loaded project model rather than from the
            // field state, so Bind depends on ModelManager having a current project with estimate
            // info.
            bool isMetric = ModelManager.CurrentProjectModel.EstimateData.EstimateDoc.Info.IsMetric;
            // Init runs while the listener is detached, so loading the stored value does not call
            // back into SaveVal.
            _xactMeasurement.Init(_fieldState.Val, isMetric, _fieldState.Title);
            // Hiding the error is left to ShowHideError rather than to a click on the control.
            _xactMeasurement.HideErrorOnClick = false;

            SetListeners();
            ShowHideError();
        }

        private void ClearListeners()
        {
            _xactMeasurement?.SetOnMeasurementChangedListener(null);
        }

        private void SetListeners()
        {
            _xactMeasurement.SetOnMeasurementChangedListener(this);
        }

        #endregion //IFieldStateViewHolder

        #region Measurement logic

        /// <summary>
        /// Receives the control's new numeric measurement and touches the field state only when the
        /// saver accepts the value.
        /// </summary>
        private void SaveVal(double newVal)
        {
            if (Saver.UpdateVal(_fieldState, newVal))
            {
                _fieldState.Error = null;
                ShowHideError();
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
        }

        #endregion //Measurement logic

        #region IErrorViewHolder

        public void ShowHideError()
        {
            if (!string.IsNullOrEmpty(_fieldState.Error))
            {
                _xactMeasurement.ShowError(_fieldState.Error);
                return;
            }
            _xactMeasurement.HideError();
        }

        #endregion //IErrorViewHolder

        #region VelroFenMeasurementListener

        public void OnMeasurementChanged(XactMeasurementControl measurementControl, double newMeasurement)
        {
            SaveVal(newMeasurement);
        }

        #endregion //VelroFenMeasurementListener
    }
}
