/*
 * A WPF view for a smart list of admin reports that opens dialogs when its presenter asks.
 * Initialize hooks three report events to the base class's generic OpenDialog and hooks the info
 * event to a local modal window. It then binds the embedded smart list and sets the DataContext.
 * Presenter.Initialized runs last, so anything raised during initialization already reaches these
 * handlers. CleanUpControl unhooks the same handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
	public partial class AdmReportSmartListView : ControlBase, IViewControl<AdmReportSmartListPresenter, AdmReportSmartListModel>
	{
		private AdmReportSmartListPresenter _presenter;

		public AdmReportSmartListView()
		{
			InitializeComponent();
		}

		public void Initialize(AdmReportSmartListPresenter presenter)
		{
			if (presenter == null)
			{
				throw new ArgumentNullException("presenter");
			}
			_presenter = presenter;
			// Each report event opens its dialog through the base OpenDialog, using the model,
			// view and presenter types named in the type arguments.
			_presenter.Show48Inspection += base.OpenDialog<Print48HrInspectionModel, Print48HrInspectionView, Print48HrInspectionPresenter>;
			_presenter.ShowSFPurchaseOrder += base.OpenDialog<SFPurchaseOrderModel, SFPurchaseOrderView, SFPurchaseOrderPresenter>;
			_presenter.ShowTagReport += base.OpenDialog<TagReportModel, TagReportView, TagReportPresenter>;
			_presenter.ShowInfo += ShowInfoView;
			_smartList.Initialize(presenter.SlPresenter);
			base.DataContext = presenter;
			presenter.Initialized();
		}

		/// <summary>
		/// Copies the three strings into a new info window owned by this control; ShowDialog blocks
		/// until the user closes it.
		/// </summary>
		private void ShowInfoView(string reportName, string reportDesc, string reportInfo)
		{
			AdminReportInfoWindow adminReportInfoWindow = new AdminReportInfoWindow();
			adminReportInfoWindow.ReportName = reportName;
			adminReportInfoWindow.ReportDescription = reportDesc;
			adminReportInfoWindow.Info = reportInfo;
			AdminReportInfoWindow window = adminReportInfoWindow;
			window.SetOwnerControl(this);
			window.ShowDialog();
		}

		public override void CleanUpControl()
		{
			// The guard lets cleanup run even when Initialize was never called.
			if (_presenter != null)
			{
				// Removal names the same closed generic method group as the subscription, so the
				// matching delegate is detached.
				_presenter.Show48Inspection -= base.OpenDialog<Print48HrInspectionModel, Print48HrInspectionView, Print48HrInspectionPresenter>;
				_presenter.ShowSFPurchaseOrder -= base.OpenDialog<SFPurchaseOrderModel, SFPurchaseOrderView, SFPurchaseOrderPresenter>;
				_presenter.ShowTagReport -= base.OpenDialog<TagReportModel, TagReportView, TagReportPresenter>;
				_presenter.ShowInfo -= ShowInfoView;
			}
			base.CleanUpControl();
		}
	}
}
