/*
 * Code-behind for a loss-report view that links its controls to presenter sub-presenters and
 * presenter events. Initialization binds the coverage-line list and the RTF heading editor. It
 * then subscribes handlers that ask yes/no questions, open modal dialogs and select remarks.
 * DeinitializeImpl removes the same four handlers. Grid selection is copied into the presenter's
 * AllSelectedRemarks, and deletes are handed to the presenter.
 */
using System.Windows;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.UI.PaymentTracker;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;
using System;

namespace Ixrerio.UI.ClaimManager
{
	/// <summary>
	/// Interaction logic for GeneralLossReportView.xaml
	/// </summary>
	public partial class GeneralLossReportView
	{
		public GeneralLossReportView()
		{
			InitializeComponent();
			_rtfHeadingEditor.MaxLength = 32767;
		}

		protected override void InitializeImpl()
		{
			base.InitializeImpl();

			var slPresenter = Presenter.GetCoverageLinePresenter();
			_glCoverageLines.Initialize(slPresenter);
			// Tells the sub-presenter it is initialized only after the coverage-line control has
			// been bound to it.
			slPresenter.Initialized();

			if (Presenter != null)
			{
				_rtfHeadingEditor.Initialize(Presenter.GetRtfEditorPresenter());

				// Each handler added here is removed in DeinitializeImpl, so a new subscription
				// needs a matching removal there, or the presenter keeps referencing this view.
				Presenter.YesNoQuestion += AskYesNoQuestion;
				Presenter.ShowTemplateSl += ShowTemplateSlMethod;
				Presenter.ShowAdvancePaymentSlPresenter += ShowAdvancePaymentsMethod;
				Presenter.SelectedRemarkChanged += UpdateSelectedRemark;
			}
		}

		private void UpdateSelectedRemark(Remark obj)
		{
			_mainGrid.SelectedItem = obj;
			// Forces an immediate layout pass so the grid reflects the presenter's chosen remark
			// at once.
			_mainGrid.UpdateLayout();
		}

		protected override void DeinitializeImpl()
		{
			if (Presenter != null)
			{
				Presenter.YesNoQuestion -= AskYesNoQuestion;
				Presenter.ShowTemplateSl -= ShowTemplateSlMethod;
				Presenter.ShowAdvancePaymentSlPresenter -= ShowAdvancePaymentsMethod;
				Presenter.SelectedRemarkChanged -= UpdateSelectedRemark;
			}

			base.DeinitializeImpl();
		}

		void GridSelectionChanged(object sender, SelectionChangeEventArgs e)
		{
			// While the presenter is moving remarks, grid selection changes are ignored, so its
			// selection list isn't rebuilt mid-move.
			if (Presenter.MovingRemarks)
				return;

			// Rebuilds the list from scratch on every change and skips null items, then notifies
			// the presenter once.
			Presenter.AllSelectedRemarks.Clear();
			foreach (Remark remark in _mainGrid.SelectedItems)
			{
				if (remark != null)
					Presenter.AllSelectedRemarks.Add(remark);
			}

			Presenter.AllSelectedRemarksChangedMethod();
		}

		void GridDeleting(object sender, GridViewDeletingEventArgs e)
		{
			// The grid's own delete is always cancelled, and QueryDeleteRows decides what happens.
			e.Cancel = true;

			if (Presenter != null)
			{
				Presenter.QueryDeleteRows();
			}
		}

		void ShowTemplateSlMethod(RtfTemplateSlPresenter pres)
		{
			var dlg = new RtfTemplateSlView();
			dlg.Initialize(pres);
			dlg.SetOwnerControl(this);
			dlg.ShowDialog();
		}

		void ShowAdvancePaymentsMethod(AdvancePaymentSLPresenter pres)
		{
			var dlg = new AdvancePaymentSLView();
			dlg.Initialize(pres);
			dlg.SetOwnerControl(this);
			dlg.ShowDialog();
		}

    	private void BottomSectionEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
    	{
			if (Presenter.BottomSectionEnabled)
        		Dispatcher.BeginInvoke(new Func<bool>(headingTextbox.Focus));
    	}
	}
}
