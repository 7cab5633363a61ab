/*
 * Binds a CheckboxFieldState to a checkbox row in a RecyclerView and sends taps back through the
 * saver. Bind must run before any callback, because OnClick and ShowHideError both read
 * _fieldState. A tap passes the new checked value to the saver, and the state's ValChanged is
 * raised with its Id only when the saver reports a change.
 */
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class CheckboxViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IFieldStateViewHolder, VelroFenCheckBoxListener, IErrorViewHolder
    {
        public CheckboxViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _checkbox = view.FindViewById<XactCheckBox>(Resource.Id.checkbox);
            EventListener = eventListener;
        }

        private CheckboxFieldState _fieldState;
        public IState State { get { return _fieldState; } }
        private XactCheckBox _checkbox;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as CheckboxFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new System.ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }
            // The listener is removed while the control is filled and attached again last, so no
            // callback raised by these assignments reaches this holder.
            _checkbox.SetListener(null);
            Saver = saver;
            _checkbox.Text = _fieldState.Title;
            _checkbox.Enabled = !_fieldState.ReadOnly;
            _checkbox.Checked = _fieldState.Val;
            _checkbox.Id = _fieldState.ViewId;
            _checkbox.SetListener(this);
            ShowHideError();
        }

        public void OnClick(XactCheckBox view)
        {
            // The stored error is cleared even when the saver then rejects the value.
            _fieldState.Error = null;
            if (Saver.UpdateVal(_fieldState, view.Checked))
            {
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
        }

        public void ShowHideError()
        {
            if(string.IsNullOrEmpty(_fieldState.Error))
            {
                _checkbox.HideError();
            }
            else
            {
                _checkbox.ShowError(_fieldState.Error);
            }
        }
    }
}
