/*
 * Binds a DateTimeFieldState to a date control. The holder only displays the state's date, time
 * requirement and format, and it never writes to the saver itself. A click on the control goes to
 * the event listener with a null Bundle.
 */
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class DateTimeViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IFieldStateViewHolder, VelroFenTextViewListener, IErrorViewHolder
    {
        public DateTimeViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _dateTime = view.FindViewById<XactDate>(Resource.Id.xact_date_time);
            EventListener = eventListener;
        }

        private DateTimeFieldState _fieldState;
        public IState State { get { return _fieldState; } }
        private XactDate _dateTime;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as DateTimeFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new System.ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }
            // The listener is attached before the fields are set. Saver is stored here but is not
            // used anywhere in this class.
            _dateTime.SetListener(this);
            Saver = saver;
            _dateTime.Title = _fieldState.Title;
            // Time is shown only for DateValueType.DateTime, and any other type shows the date
            // alone. IsTimeRequired is passed through separately.
            _dateTime.ShowTime = _fieldState.DateValueType == DateValueType.DateTime;
            _dateTime.IsTimeRequired = _fieldState.IsTimeRequired;
            _dateTime.DisplayFormatString = _fieldState.Format;
            _dateTime.Id = _fieldState.ViewId;
            _dateTime.Enabled = !_fieldState.ReadOnly;
            _dateTime.Date = _fieldState.Val;
            // Clicking the control leaves any shown error in place, so errors change only through
            // ShowHideError.
            _dateTime.HideErrorOnClick = false;
            ShowHideError();
        }

        public void ShowHideError()
        {
            if(string.IsNullOrEmpty(_fieldState.Error))
            {
                _dateTime.HideError();
            }
            else
            {
                _dateTime.ShowError(_fieldState.Error);
            }
        }

        public void OnClick(XactTextView view)
        {
            EventListener?.OnFieldClicked(_fieldState, null);
        }

    }
}
