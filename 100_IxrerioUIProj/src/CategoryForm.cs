/*
 * Runs a modal-style category dialog as a passive view of CategoryFormPresenter, holding a code, a
 * description, labour, material and equipment percentages, a market percentage and three flags. In
 * OnInitialize the form subscribes to the presenter's events, and from then on the presenter
 * drives it: it sets the title and enabled states, caps the spinners, pushes values in, pulls them
 * back, shows warnings, moves focus and closes the window. Button clicks and spinner changes only
 * notify the presenter, which owns every decision.
 */
#region Using directives

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

using Ixrerio.MP.Global;

#endregion

namespace Ixrerio.UI.Proj
{
	/// <summary>
	/// Interaction logic for CategoryForm.xaml
	/// </summary>
	public partial class CategoryForm : CategoryFormWrapper
	{
		public CategoryForm()
		{
			this.InitializeComponent();

			// MaxLength limits only what the user types; text assigned in LoadFieldValues is not
			// cut to these lengths.
			this._code.MaxLength = 3;
			this._desc.MaxLength = 50;

			this.SizeToContent = SizeToContent.WidthAndHeight;
			this.ShowInTaskbar = false;
			// Esc acts as the Cancel button and Enter as the OK button, so both keys run the click
			// handlers below.
			this._cancelBtn.IsCancel = true;
			this._okBtn.IsDefault = true;
		}

		protected override void OnInitialize(CategoryFormPresenter presenter)
		{
			// Every form method below is reached only through these subscriptions, except the
			// click and value-changed handlers.
			this._presenter.EventSetInitialStates += new CategoryFormPresenter.DelegateSetStates(SetInitialStates);
			this._presenter.EventSetStates += new CategoryFormPresenter.DelegateSetStates(SetStates);
			this._presenter.EventLoadFieldValues +=
				new CategoryFormPresenter.DelegateLoadFieldValues(LoadFieldValues);
			this._presenter.EventSaveFieldValues +=
				new CategoryFormPresenter.DelegateSaveFieldValues(SaveFieldValues);
			this._presenter.EventShowWarning += new CategoryFormPresenter.DelegateShowWarning(ShowWarning);
			this._presenter.EventSetFocusToCode +=
				new CategoryFormPresenter.DelegateSetFocusToCode(SetFocusToCode);
			this._presenter.EventCloseForm += new CategoryFormPresenter.DelegateCloseForm(CloseForm);

			base.OnInitialize(presenter);
		}

		private void SetInitialStates()
		{
			// The presenter receives the title set in the markup and returns the one to show.
			base.Title = this._presenter.GetTitle(base.Title);

			this._code.IsEnabled = this._presenter.IsCodeEnabled;

			// One flag enables or disables every editable field other than the code box.
			var other = this._presenter.AreAllOtherEnabled;
			this._desc.IsEnabled = other;
			this._labPer.IsEnabled = other;
			this._matPer.IsEnabled = other;
			this._equPer.IsEnabled = other;
			this._taxableCB.IsEnabled = other;
			this._overheadCB.IsEnabled = other;
			this._ignoreCB.IsEnabled = other;

			this._okBtn.Visibility = (this._presenter.IsOKVisible) ? Visibility.Visible :
				Visibility.Collapsed;

			// The presenter gets the current caption and may return a different one.
			this._cancelBtn.Content = this._presenter.GetCancelButtonText(this._cancelBtn.Content.ToString());
		}

		private void SetStates()
		{
			// Only the upper limits change here; current values are left to LoadFieldValues.
			this._labPer.Maximum = this._presenter.MaxLabPercent;
			this._matPer.Maximum = this._presenter.MaxMatPercent;
			this._equPer.Maximum = this._presenter.MaxEquPercent;
		}

		/// <summary>
		/// When justMktDistPercent is true only the market spinner is refreshed, so the user's
		/// other unsaved edits stay on screen; SaveFieldValues never reads the market spinner back.
		/// </summary>
		private void LoadFieldValues(bool justMktDistPercent)
		{
			this._mktPer.Value = (double)this._presenter.MktDistPercent;
			if (!justMktDistPercent)
			{
				this._code.Text = this._presenter.DispCatCode;
				this._desc.Text = this._presenter.DispCatDesc;
				this._labPer.Value = (double)this._presenter.LabDistPercent;
				this._matPer.Value = (double)this._presenter.MatDistPercent;
				this._equPer.Value = (double)this._presenter.EquDistPercent;
				this._taxableCB.IsChecked = this._presenter.Taxable;
				this._overheadCB.IsChecked = this._presenter.OPAble;
				// The checkbox shows the inverse of ShowPrefix, and SaveFieldValues inverts it
				// again.
				this._ignoreCB.IsChecked = !this._presenter.ShowPrefix;
			}
		}

		private void SaveFieldValues()
		{
			this._presenter.DispCatCode = this._code.Text;
			this._presenter.DispCatDesc = this._desc.Text;
			// An empty spinner saves as 0, a fraction is truncated (12.7 becomes 12), and a value
			// outside the int range throws OverflowException because of checked.
			this._presenter.LabDistPercent = checked((int)this._labPer.Value.GetValueOrDefault());
			this._presenter.MatDistPercent = checked((int)this._matPer.Value.GetValueOrDefault());
			this._presenter.EquDistPercent = checked((int)this._equPer.Value.GetValueOrDefault());
			this._presenter.Taxable = this._taxableCB.IsChecked.GetValueOrDefault();
			this._presenter.OPAble = this._overheadCB.IsChecked.GetValueOrDefault();
			this._presenter.ShowPrefix = !this._ignoreCB.IsChecked.GetValueOrDefault();
		}

		private void ShowWarning(string msg, bool serious)
		{
			// Both box kinds report closing through ShowWarningClosed.
			if (serious)
				MessageBoxNew.SeriousError(this,
					msg,
					new MessageBoxModel.MessageBoxDialogClosed(ShowWarningClosed)
				);
			else
				MessageBoxNew.Warning(this,
					msg,
					new MessageBoxModel.MessageBoxDialogClosed(ShowWarningClosed)
				);
		}
		private void ShowWarningClosed(Result result, MessageBoxModel messageBoxModel)
		{
			// The presenter is told the warning closed whichever button the user used.
			this._presenter.CatWarningClosed();
		}

		private void SetFocusToCode(int pos)
		{
			this._code.Focus();
			// pos places the caret inside the code text, for example 0 for its start.
			this._code.SelectionStart = pos;
		}

		private void CloseForm(bool accept)
		{
			// WPF lets DialogResult be set only on a window opened with ShowDialog and throws
			// otherwise.
			this.DialogResult = accept;
			this.Close();
		}

		private void _okBtn_Click(object sender, RoutedEventArgs e)
		{
			this._presenter.OKPressed();
		}

		private void _cancelBtn_Click(object sender, RoutedEventArgs e)
		{
			this._presenter.CancelPressed();
		}

		/// <summary>
		/// The new value is not passed on; the presenter is only told that a distribution spinner
		/// changed.
		/// </summary>
		private void DistValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
		{
			this._presenter.DistFieldChanged();
		}
	}
}
