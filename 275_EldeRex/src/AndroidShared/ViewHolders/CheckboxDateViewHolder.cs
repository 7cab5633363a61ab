/*
 * Binds a CheckboxDateFieldState to a combined checkbox-and-date control. Toggling the checkbox
 * saves a new CheckboxDateData holding the checked flag and the date control's current date.
 * Unchecking first resets that date. Taps on the date control are forwarded to the field event
 * listener. Bind clears the checkbox callback before writing values into the control and
 * reattaches it afterwards.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Sys;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
	public class CheckboxDateViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, VelroFenTextViewListener, IErrorViewHolder
	{
		private CheckboxDateFieldState _fieldState;

		XactCheckboxDate _checkboxDate;  

		public CheckboxDateViewHolder(View view, IFieldStateEventListener eventListener)
			: base(view)
		{
			_checkboxDate = view.FindViewById<XactCheckboxDate>(Resource.Id.xactCheckboxDate);

			EventListener = eventListener;
        }

        #region IFieldStateViewHolder

        public IState State => _fieldState;
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
		{
			_fieldState = field as CheckboxDateFieldState;

			if (_fieldState == null || saver == null)
			{
                throw new ArgumentException(GetType().Name + "Bind() arguments are invalid.");
			}

            _checkboxDate.Enabled = !_fieldState.ReadOnly;
            _checkboxDate.OnInspectionCheckBoxChanged = null; // timing issue, must remove check box listener or will infinitely loop
            Saver = saver;
            _checkboxDate.DateControl.Title = _fieldState.Title;
            _checkboxDate.CheckBoxText = _fieldState.CheckboxTitle;
			// The stored checked flag decides whether the date part is displayed.
			_checkboxDate.DisplayDate = _fieldState.Val.IsChecked;
			_checkboxDate.DateControl.Date = _fieldState.Val.Date;

			_checkboxDate.Id = _fieldState.ViewId;

			// Date control clicks arrive at OnClick below, which forwards them to the event
			// listener.
			_checkboxDate.DateControl.SetListener(this);
			_checkboxDate.OnInspectionCheckBoxChanged = CheckboxChanged;
            _checkboxDate.DateControl.HideErrorOnClick = false;
			
			ShowHideError();
		}

        /// <summary>
        /// Unchecking sets the control to a new XWDateTime before the date is read, so that default
        /// value is saved with IsChecked false. Checking keeps whatever date the control already
        /// shows.
        /// </summary>
        private void CheckboxChanged(CheckBox checkBox, bool isChecked)
        {
			var val = new CheckboxDateData();
			val.IsChecked = isChecked;
            if (!isChecked)
            {
				_checkboxDate.DateControl.Date = new XWDateTime();
			}
			val.Date = _checkboxDate.DateControl.Date;

			// The error is cleared before saving, whatever UpdateVal returns. It is not redrawn
			// here.
			_fieldState.Error = null;
			if (Saver.UpdateVal(_fieldState, val))
            {
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
        }

        #endregion
        #region VelroFenTextViewListener

        public void OnClick(XactTextView view)
		{
			EventListener?.OnFieldClicked(_fieldState, null);
		}

		#endregion

		#region IErrorViewHolder

		public void ShowHideError()
		{
			if (!string.IsNullOrEmpty(_fieldState.Error))
			{
				_checkboxDate.ShowError(_fieldState.Error);
			}
			else
			{
				_checkboxDate.HideError();
			}
		}

		#endregion
	}
}
