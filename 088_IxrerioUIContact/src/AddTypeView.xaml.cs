/*
 * Drives a small window with a single type text box, OK and cancel. The presenter pushes focus,
 * formatting (length limit, letter casing) and read-only state into the view through events, while
 * the view forwards cancel clicks and text changes back to it. Read-only mode hides OK and
 * relabels cancel as close.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.MP.Contact.Presenter;

namespace Ixrerio.UI.Contact
{
	public class AddTypeViewWrapper : WindowBase<AddTypePresenter, Ixrerio.MP.Contact.Model.AddTypeModel>
	{
	}

	public partial class AddTypeView
	{
		public AddTypeView()
		{
			InitializeComponent();

			//Resources
			_labelType.Text = RS.GLOBAL_TYPE + ":";
		}

		/// <summary>
		/// Handlers are attached before the base call, so any of these events raised during it
		/// already reaches this view.
		/// </summary>
		protected override void OnInitialize([NotNull] AddTypePresenter presenter)
		{
			presenter.EventFocusInputType += FocusInputType;
			presenter.EventFormatInputType += FormatInputType;
			presenter.EventReadOnly += SetReadOnly;

			base.OnInitialize(presenter);

			// Unknown casing values fall back to Normal, leaving typed letters as entered.
			switch (presenter.CharacterCasing)
			{
				case TextValidator.CharacterCasing.Lower:
					_inputType.CharacterCasing = CharacterCasing.Lower;
					break;

				case TextValidator.CharacterCasing.Upper:
					_inputType.CharacterCasing = CharacterCasing.Upper;
					break;

				default:
					_inputType.CharacterCasing = CharacterCasing.Normal;
					break;
			}
		}

		public void Initialize(bool readOnly)
		{
			SetReadOnly(readOnly);
		}

		private void CancelButtonClick(object sender, RoutedEventArgs e)
		{
			_presenter.CancelClick();
		}

		/// <summary>
		/// The caret is saved because the presenter may change the text; restoring it clamped to
		/// the new length keeps it in range, e.g. caret 8 with text cut to 5 characters lands at 5.
		/// </summary>
		private void InputTypeTextChanged(object sender, RoutedEventArgs e)
		{
			int selectStart = _inputType.SelectionStart;

			_presenter.InputTypeTextChanged();

			_inputType.SelectionStart = Math.Min(selectStart, _inputType.Text.Length);
		}

		public void FocusInputType()
		{
			_inputType.Focus();
		}

		/// <summary>
		/// A maxLength of 0 or less keeps the box's current MaxLength instead of overriding it.
		/// </summary>
		public void FormatInputType(int maxLength, TextValidator.CharacterCasing characterCasing)
		{
			if (maxLength > 0)
			{
				_inputType.MaxLength = maxLength;
			}

			switch (characterCasing)
			{
				case TextValidator.CharacterCasing.Lower:
					_inputType.CharacterCasing = CharacterCasing.Lower;
					break;

				case TextValidator.CharacterCasing.Upper:
					_inputType.CharacterCasing = CharacterCasing.Upper;
					break;

				default:
					_inputType.CharacterCasing = CharacterCasing.Normal;
					break;
			}
		}

		/// <summary>
		/// The same setter serves the presenter event and Initialize, so both paths toggle OK
		/// visibility and the cancel label together.
		/// </summary>
		public void SetReadOnly(bool value)
		{
			_inputType.IsReadOnly = value;

			_okAddTypeButton.Visibility = value ? Visibility.Collapsed : Visibility.Visible;

			_cancelButton.Content = value ? RS.CONTACT_CLOSE : RS.CONTACT_CANCEL;
		}
	}
}
