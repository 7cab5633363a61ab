/*
 * Drives the preview. Each time the view is attached or the current view changes, it loads the
 * saved contact details and builds the same error report an upload would send, then gives that
 * report to the report view.
 */
using System;

using MVCSharp.Core;
using MVCSharp.Core.Views;
using MVCSharp.Core.Tasks;
using Core.App.QualityAgent.Models;

namespace Core.App.QualityAgent.ApplicationLogic
{
	#region ReportViewController

	public class ReportViewController : ControllerBase
	{
		public override ITask Task
		{
			get
			{
				return base.Task;
			}

			set
			{
				base.Task = value;
				((MainTask)Task).CurrViewChanged += new EventHandler(CurrViewChanged);
			}
		}

		public override IView View
		{
			get
			{
				return base.View;
			}

			set
			{
				base.View = value;
				this.CurrViewChanged(Task, EventArgs.Empty);
			}
		}

		void CurrViewChanged(object sender, EventArgs e)
		{
			MainFormModel mainModel = new MainFormModel();
			mainModel.Load();
			// The full report is rebuilt on every call, which reruns the system queries and
			// rereads the .err files.
			ErrorReport errReport = ErrorReport.BuildErrorReport("x.exe", false, mainModel);
			((IReportView)View).SetModel(errReport);
		}

		public void Navigate(string viewName)
		{
			try
			{
				Task.Navigator.Navigate(viewName);
			}
			catch (MVCSharp.Core.Configuration.Views.ViewInfoNotFoundException)
			{
			}
		}
	
	}

	#endregion
}
