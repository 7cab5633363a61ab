/*
 * Binds a spinner field: Bind loads the options, selection mode and stored value into the spinner,
 * and user selections or deselections flow back through SaveVal into the saver. The listener is
 * removed while the spinner is filled and attached again at the end, so setting the stored
 * selection is not saved as a user choice.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class SpinnerViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, VelroFenSpinnerListener, IErrorViewHolder
    {
        SpinnerFieldState _fieldState;
        XactSpinner _spinner;

        public SpinnerViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _spinner = view.FindViewById<XactSpinner>(Resource.Id.xactSpinner);

            // Do not want users to have to press yes on certain fields in order to dismiss the error message.
            _spinner.HideErrorOnItemSelected = false;

            EventListener = eventListener;
        }

        #region IFieldStateViewHolder
        public IState State => _fieldState;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as SpinnerFieldState;

            // The saver is not cast here; any non-null saver is accepted.
            if (_fieldState == null || saver == null)
                throw new ArgumentException($"{GetType().Name}Bind() arguments are invalid.");

            ClearListeners();
            Saver = saver;

            _spinner.Title = _fieldState.Title;
            _spinner.SetOptions(_fieldState.Options, _fieldState.SelectionState, _fieldState.DeselectedText);
            _spinner.SetSelection(_fieldState.Val);

            _spinner.Enabled = !_fieldState.ReadOnly;
            _spinner.Id = _fieldState.ViewId;

            // Hiding the error means that the user needs to click the "yes" button to dismiss it.
            _spinner.HideErrorOnClick = false;
            
            ShowHideError();
            SetListeners();
        }

        private void ClearListeners()
        {
            _spinner.SetListener(null);
        }

        private void SetListeners()
        {
            _spinner.SetListener(this);
        }

        /// <summary>
        /// Only a real change clears the error, refreshes the display and raises ValChanged;
        /// picking the value already stored leaves a shown error in place.
        /// </summary>
        void SaveVal(string newVal)
        {
            if (Saver.UpdateVal(_fieldState, newVal))
            {
                _fieldState.Error = null;

                ShowHideError();

                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
        }
        #endregion

        #region VelroFenSpinnerListener
        /// <summary>
        /// Deselecting saves null, so the saver receives null as the new value.
        /// </summary>
        public void OnDeselected(XactSpinner view)
        {
            SaveVal(null);
        }

        /// <summary>
        /// The position argument is not used; the selected value string is what gets saved.
        /// </summary>
        public void OnItemSelected(XactSpinner view, string value, int position)
        {
            SaveVal(value);
        }
        #endregion

        #region ShowHideError
        public void ShowHideError()
        {
            // A non-empty Error shows on the spinner; null or empty hides it.
            if (!string.IsNullOrEmpty(_fieldState.Error))
                _spinner.ShowError(_fieldState.Error);
            else
                _spinner.HideError();
        }
        #endregion
    }
}
