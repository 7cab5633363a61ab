/*
 * Shows the reprice summary and prints it on demand. When the presenter raises ShowPrintedReport,
 * a ProjRepriceAB report is built from the supplied document and handed to PrintLibUI as a preview
 * owned by this window. The subscription is made in OnInitialize and removed on close, along with
 * the Closed handler itself, so the presenter keeps no reference to the closed window.
 */
using System;
using System.Windows;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.Rpt.ProjRepriceAB;
using Ixrerio.UI.PrintLib;
using WF = System.Windows.Forms;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// ViewWrapper of RepriceSummaryView
	/// </summary>
	public class RepriceSummaryViewWrapper : WindowBase<RepriceSummaryPresenter, RepriceSummaryModel>
	{		
	}

	/// <summary>
	/// Interaction logic for RepriceSummaryView.xaml
	/// </summary>
	public partial class RepriceSummaryView
	{
		#region Constructor & Related Methods

		/// <summary>
		/// Constructor.
		/// </summary>
		public RepriceSummaryView()
		{
			InitializeComponent();

			Closed += OnClosed;
		}

		protected override void OnInitialize( RepriceSummaryPresenter presenter )
		{
			presenter.ShowPrintedReport += ShowPrint;
		}
		
		private void OnClosed( object sender, EventArgs e )
		{
			Closed -= OnClosed;

			// Relies on _presenter having been set by initialization before the window closes.
			_presenter.ShowPrintedReport -= ShowPrint;
		}

		#endregion Constructor & Related Methods

		#region Event Handlers

		private void ShowPrint( IXm8State State, RepriceProjDoc repriceProjDoc )
		{
			var report = new ProjRepriceAB( repriceProjDoc, State.Translator );
			// The report is shown in preview format under the key "ESTIMATE_REPRICE", with this
			// window as its owner.
			PrintLibUI.GenerateReport( State, "ESTIMATE_REPRICE", report, PrintFormat.Preview, this, "", false, false, null );
		}

		private void OnBscLinkClicked( object sender, RoutedEventArgs e )
		{
			string result_ret;
			// The result text returned through the out parameter is ignored.
			App.LaunchAppForFile( "http://www.estimating-vendor.example/resources/webcasts/labor-minimums-discussion/", out result_ret );
		}

		#endregion Event Handlers
	}
}
