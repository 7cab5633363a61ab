/*
 * Binds a nullable yes/no field to a three-state control that has two options and an unspecified
 * state. A null value sets Unspecified, while true or false goes into Option1Selected. OnChange
 * maps the control back the same way and saves the result through the saver.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class TriStateViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, VelroFenTriStateControlListener, IErrorViewHolder
    {
        TriStateFieldState _fieldState;
        XactTriStateControl _triState;

        public TriStateViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _triState = view.FindViewById<XactTriStateControl>(Resource.Id.triStateControl);
            EventListener = eventListener;
        }

        #region IFieldStateViewHolder
        public IState State => _fieldState;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as TriStateFieldState;

            if (_fieldState == null || saver == null)
                throw new ArgumentException($"{GetType().Name}Bind() arguments are invalid.");

            // The listener is off while the control is filled, so setting the stored value is not
            // saved back as a user change.
            _triState.SetListener(null);

            Saver = saver;

            _triState.Title = _fieldState.Title;
            _triState.Option1Text = _fieldState.Option1Text;
            _triState.Option2Text = _fieldState.Option2Text;
            _triState.Enabled = !_fieldState.ReadOnly;
            _triState.Id = _fieldState.ViewId;
            if ( _fieldState.Val.HasValue )
                _triState.Option1Selected = _fieldState.Val.Value;
            else
                _triState.Unspecified = true;

            _triState.SetListener(this);

            ShowHideError();
        }
        #endregion

        #region ShowHideError
        public void ShowHideError()
        {
            if (!string.IsNullOrEmpty(_fieldState.Error))
                _triState.ShowError(_fieldState.Error);
            else
                _triState.HideError();
        }
        #endregion

        #region VelroFenTriStateControlListener
        public void OnChange(XactTriStateControl sender)
        {
            _fieldState.Error = null;

            // TriState can be null
            bool? val = null;
            // For example, choosing the second option gives Unspecified false and Option1Selected
            // false, so val is false; the unspecified state leaves val null.
            if (!sender.Unspecified)
                val = sender.Option1Selected;

            // val is passed boxed, so the saver receives null for the unspecified state, and
            // ValChanged fires only when the saver reports a replacement.
            if (Saver.UpdateVal(_fieldState, val))
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
        }
        #endregion
    }
}
