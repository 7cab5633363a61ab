/*
 * Dialog for adding a coverage. On initialize it binds the presenter as data context, fills the
 * type combo box and focuses the name box. It then lets the presenter ask for on-screen label text
 * and show warnings before calling HookUpEvents.
 */
using System.Windows;
using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.Data;
using Core.Sys;


namespace Ixrerio.UI.CovLoss
{
	/// <summary>
	/// Interaction logic for AddCovForm.xaml
	/// </summary>
	public class AddCovFormWrapper : WindowBase<AddCovFormPresenter, AddCovFormModel>
	{
	}
	public partial class AddCovForm : AddCovFormWrapper
	{
		/// <summary>
		/// Constructor for AddCovForm
		/// </summary>
		public AddCovForm()
		{
			InitializeComponent();

			LanguageReplacer.Replace(this);
		}

		#region IViewObject Members

		protected override void OnInitialize(AddCovFormPresenter presenter)
		{
			base.OnInitialize(presenter);

			this.DataContext = _presenter;

			FillCovTypeComboBox();
			_addlCovName.Focus();

			_presenter.GetFieldName += GetUIFieldName;
			_presenter.ShowWarning += ShowWarning;
			_presenter.HookUpEvents();
		}
		#endregion

		private void ShowWarning(string warning)
		{
			MessageBoxNew.Warning(this, warning);
		}

		/// <summary>
		/// Returns the displayed label text for the given field, after any language replacement;
		/// any other enum value gives an empty string.
		/// </summary>
		private string GetUIFieldName(AddCovFormModel.AddlCovFormFieldEnum fieldEnum)
		{
			switch(fieldEnum)
			{
				case AddCovFormModel.AddlCovFormFieldEnum.AddlCovName:
					return _lblCov.Content.ToString();
				case AddCovFormModel.AddlCovFormFieldEnum.AddlCovType:
					return _lblType.Content.ToString();
				default:
					return string.Empty;
			}
		}

		#region private
		private void FillCovTypeComboBox()
		{
			_covType.Items.Clear();

			foreach (AdditionalCovType covType in SysEnum<AdditionalCovType>.GetValues(typeof(AdditionalCovType)))
			{
				// None (not a sub-coverage) is left out of the choices.
				if (covType != AdditionalCovType.None)
				{
					_covType.Items.Add(Coverage.GetDescriptionFromType(covType));
				}
			}

			// Selection is by description string because the items added above are descriptions,
			// not enum values.
			_covType.SelectedItem = Coverage.GetDescriptionFromType(_presenter.OrigCovType);
		}
		#endregion
	}
}
