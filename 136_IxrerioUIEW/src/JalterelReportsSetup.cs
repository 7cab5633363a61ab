/*
 * Opens the reports window while allowing at most one at a time by swapping OpenDelegate between a
 * no-op while a window is open and a window-opening action after it closes. The reports context is
 * created lazily on the first open and then reused, and Dispose disposes it only if it was
 * created.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Core.Sys.Functional;
using Core.UI;
using Microsoft.Win32;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EW.Messages;
using Ixrerio.Rpt.DataParse.JalterelReports;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;
using Ixrerio.Rpt.DataParse.JalterelReports.Pdf;
using Ixrerio.UI.EW.JalterelReports;
using Ixrerio.UI.EW.JalterelReports.ViewModels;
using Ixrerio.UI.EW.JalterelReports.Views;

namespace Ixrerio.UI.EW
{
	class JalterelReportsSetup : IDisposable
	{
		private JalterelReportsContext _jalterelReportsContext;

		public void Dispose()
		{
			_jalterelReportsContext?.Dispose();
		}
		
		public JalterelReportsSetup(
			IReportsCollectionsRepo reportsCollectionRepo,
			Func<JalterelReportsContext> makeReportsContext, string profileCode)
		{
			// The first call replaces itself before doing any work, so makeReportsContext runs
			// only once for the lifetime of this object.
			OpenDelegate = () =>
			{
				OpenDelegate = () => { };
				_jalterelReportsContext = makeReportsContext();
				MakeWindowAndAttachWhenItCloses();
			};
		}

		public void OpenJalterelReports()
		{
			OpenDelegate?.Invoke();
		}

		void MakeWindowAndAttachWhenItCloses()
		{
			// Opening is a no-op until this window closes.
			OpenDelegate = () => { };
			var window = _jalterelReportsContext.MakeWindow();
			window.Show();
			// When the window closes, the next OpenJalterelReports call builds a new window from
			// the same context.
			window.Closed += (o, e) => { OpenDelegate = MakeWindowAndAttachWhenItCloses; };
		}

		Action OpenDelegate { get; set; }
	}
}
