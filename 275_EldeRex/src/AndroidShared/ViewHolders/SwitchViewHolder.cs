/*
 * Binds a boolean field to a SwitchCompat and saves each toggle through the saver, raising
 * ValChanged only when the saver reports a change.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class SwitchViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, CompoundButton.IOnCheckedChangeListener
    {
        SwitchFieldState _fieldState;
        SwitchCompat _switch;

        public SwitchViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _switch = view.FindViewById<SwitchCompat>(Resource.Id.checkBox);
            EventListener = eventListener;
        }

        public IState State => _fieldState;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as SwitchFieldState;

            if (_fieldState == null || saver == null)
                throw new ArgumentException($"{GetType().Name}Bind() arguments are invalid.");

            // The checked listener is removed before Checked is set from the field, so loading a
            // recycled row does not run OnCheckedChanged and save the value as if the user had
            // toggled it; SetListeners attaches it again last.
            ClearListeners();
            Saver = saver;

            _switch.Text = _fieldState.Title;
            _switch.Enabled = !_fieldState.ReadOnly;
            _switch.Checked = _fieldState.Val;
            _switch.Id = _fieldState.ViewId;

            SetListeners();
        }
        private void ClearListeners()
        {
            _switch.SetOnCheckedChangeListener(null);
        }

        private void SetListeners()
        {
            _switch.SetOnCheckedChangeListener(this);
        }

        #region CompoundButton.IOnCheckedChangeListener
        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            // The error is cleared on every toggle; this holder has no error display to refresh.
            _fieldState.Error = null;
            
            // isChecked is boxed and passed to the saver's untyped UpdateVal overload.
            if (Saver.UpdateVal(_fieldState, isChecked))
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
        }
        #endregion
    }
}
