/*
 * Smart-list window for types of loss. It hands the presenter's smart-list presenter to the
 * embedded list and listens for add or edit requests. Each request opens a modal
 * TypeOfLossFormView for the given model, owned by this window, and its closing is reported back
 * to the presenter.
 */
using System;
using System.Windows;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;


namespace Ixrerio.UI.CovLoss
{
	public class TypeOfLossSLViewWrapper : WindowBase<TypeOfLossSLPresenter, TypeOfLossSLModel>
	{
	}

	public partial class TypeOfLossSLView : TypeOfLossSLViewWrapper
	{
		public TypeOfLossSLView()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		protected override void OnInitialize([NotNull]TypeOfLossSLPresenter presenter)
		{
			// With a null presenter the list stays uninitialized and no handler is attached, but
			// base initialization still runs.
			if (presenter != null)
			{
				_smartList.Initialize(presenter.SmartListPresenter);
				presenter.AddEditTypeOfLoss += ShowAddEdit;

			}
			base.OnInitialize(presenter);
		}

		private void ShowAddEdit(TypeOfLossFormModel model)
		{
			TypeOfLossFormPresenter presenter = new TypeOfLossFormPresenter(model);
			TypeOfLossFormView view = new TypeOfLossFormView();

			view.Initialize(presenter);

			view.SetOwnerControl(this);

			// Subscribed before ShowDialog, which blocks until the form closes.
			view.Closed += _presenter.AddEditClosing;

			view.ShowDialog();
		}
	}
}
