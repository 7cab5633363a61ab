/*
 * Binds a CauseOfLossFieldState to a spinner of causes plus an 'Other' text box. Every spinner
 * selection or text edit builds a fresh CauseOfLossData from the current cause and text, then
 * saves it through Saver. The text box is visible only while the selected value equals
 * RS.LBL_OTHER. Bind detaches all listeners, fills both controls from the field state and then
 * reattaches the listeners. Setting the spinner selection and the text while filling therefore
 * does not call back into this holder.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Res;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
	public class CauseOfLossViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, View.IOnClickListener, VelroFenSpinnerListener, VelroFenEditTextChangeListener, VelroFenEditTextFocusListener, IErrorViewHolder
	{
		CauseOfLossFieldState _fieldState;

		XactSpinner _spinner;
		XactEditText _editText;

		public CauseOfLossViewHolder(View view, IFieldStateEventListener eventListener)
			: base(view)
		{
			_spinner = view.FindViewById<XactSpinner>(Resource.Id.fs_causeOfLoss);
			// Selecting an item does not hide the error on its own; the error display follows
			// _fieldState.Error through ShowHideError.
			_spinner.HideErrorOnItemSelected = false;

			_editText = view.FindViewById<XactEditText>(Resource.Id.fs_causeOfLossOther);

			EventListener = eventListener;
		}

		#region IFieldStateViewHolder

		public IState State => _fieldState;
		public IFieldStateSaver Saver { get; private set; }
		public IFieldStateEventListener EventListener { get; private set; }

		public void Bind(IFieldState field, IFieldStateSaver saver)
		{
			_fieldState = field as CauseOfLossFieldState;

			if (_fieldState == null || saver == null)
			{
				throw new System.ArgumentException(GetType().Name + "Bind() arguments are invalid.");
			}

			ClearListeners();
			Saver = saver;

			_spinner.Title = _fieldState.Title;
			_spinner.SetOptions(_fieldState.Options, _fieldState.SelectionState, _fieldState.DeselectedText);
			// The selection is restored from the stored cause string. The text box below is
			// restored from the stored other-cause text.
			_spinner.SetSelection(_fieldState.Val.CauseOfLoss);
			_spinner.Id = _fieldState.ViewId;
			_spinner.Enabled = !_fieldState.ReadOnly;
			_spinner.HideErrorOnClick = false;

			_editText.Title = _fieldState.OtherTitle;
			_editText.Text = _fieldState.Val.OtherCause;
			_editText.Enabled = !_fieldState.ReadOnly;

			SetListeners();

			ShowHideError();
		}

		/// <summary>
		/// Listeners are nulled on both controls so that Bind can set values without triggering
		/// OnItemSelected or OnChange.
		/// </summary>
		private void ClearListeners()
		{
			_spinner.SetOnClickListener(null);
			_spinner.SetListener(null);

			_editText.SetOnClickListener(null);
			_editText.SetChangeListener(null);
			_editText.SetFocusListener(null);
		}

		private void SetListeners()
		{
			_spinner.SetOnClickListener(this);
			_spinner.SetListener(this);

			_editText.SetOnClickListener(this);
			_editText.SetChangeListener(this);
			_editText.SetFocusListener(this);
		}

		#endregion

		/// <summary>
		/// Builds a new data object rather than mutating Val, and returns UpdateVal's result.
		/// Callers treat that result as whether the value changed.
		/// </summary>
		private bool SaveVal(string newCause, string newOther)
		{
			var data = new CauseOfLossData()
			{
				CauseOfLoss = newCause,
				OtherCause = newOther,
			};

			return Saver.UpdateVal(_fieldState, data);
		}

		#region View.IOnClickListener

		public void OnClick(View v)
		{
			EventListener?.OnFieldClicked(_fieldState, null);
		}

		#endregion

		#region VelroFenSpinnerListener

		public void OnDeselected(XactSpinner view)
		{
			// Hide 'Other' text box
			_editText.Visibility = ViewStates.Gone;

			// No new selection to save, so just pass along the old one
			if (SaveVal(string.Empty, _editText.Text))
			{
				// The error is cleared and redrawn only when the save actually changed the value.
				_fieldState.Error = null;
				ShowHideError();

				_fieldState.ValChanged?.Invoke(_fieldState.Id);
			}
		}

		public void OnItemSelected(XactSpinner view, string value, int position)
		{
			// Handle 'Other' text box
			_editText.Visibility = (value == RS.LBL_OTHER) ? ViewStates.Visible : ViewStates.Gone;

			if (SaveVal(value, _editText.Text))
			{
				// This is a hacky solution for a weird issue that left the error bit showing when
				// the field was populated from the IXRERIO file
				_fieldState.Error = null;
				ShowHideError();

				_fieldState.ValChanged?.Invoke(_fieldState.Id);
			}
		}

		#endregion

		#region VelroFenEditTextChangeListener

		public void OnChange(XactEditText sender)
		{
			// A text edit keeps the stored cause and replaces only the other-cause text. This path
			// raises no ValChanged and leaves the error display as it is.
			SaveVal(_fieldState.Val.CauseOfLoss, _editText.Text);
		}

		#endregion

		#region VelroFenEditTextFocusListener

		public void OnFocusChange(XactEditText sender, bool hasFocus)
		{
			EventListener?.OnFieldFocusChanged(_fieldState, hasFocus);
		}

		#endregion

		#region IErrorViewHolder

		/// <summary>
		/// The error is shown on the spinner, not on the text box.
		/// </summary>
		public void ShowHideError()
		{
			if (!string.IsNullOrEmpty(_fieldState.Error))
			{
				_spinner.ShowError(_fieldState.Error);
			}
			else
			{
				_spinner.HideError();
			}
		}

		#endregion
	}
}
