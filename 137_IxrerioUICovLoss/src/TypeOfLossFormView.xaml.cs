/*
 * Window for adding or editing a type of loss. Before base initialization it sizes to content and
 * gives the presenter callbacks to focus the type box and show warnings; when the presenter
 * reports the window closed, both callbacks are removed.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;

namespace Ixrerio.UI.CovLoss
{
	public class TypeOfLossFormViewWrapper : WindowBase<TypeOfLossFormPresenter, TypeOfLossFormModel>
	{
	}

	public partial class TypeOfLossFormView : TypeOfLossFormViewWrapper
	{
		/// <summary>
		/// constructor for TypeOfLossForm
		/// </summary>
		public TypeOfLossFormView()
		{
			InitializeComponent();
		}

		protected override void OnInitialize(TypeOfLossFormPresenter presenter)
		{
			this.SizeToContent = SizeToContent.WidthAndHeight;

			_presenter.TbTypeFocus += TbTypeFocus;
			// Assigned rather than added, so it replaces any earlier handler; UnhookPresenter
			// clears it with null.
			_presenter.ShowWarningMessage = Message;

			_presenter.WindowClosedEvent += UnhookPresenter;

			base.OnInitialize(presenter);
		}

		public void Message(string mes)
		{
			MessageBoxNew.Warning(this, mes);
		}

		private void TbTypeFocus()
		{
			_tbType.Focus();
		}

		private void UnhookPresenter(TypeOfLossFormModel m)
		{
			_presenter.TbTypeFocus -= TbTypeFocus;
			_presenter.ShowWarningMessage = null;
		}
	}
}
