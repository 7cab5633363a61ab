/*
 * Opens the application on the main view and raises CurrViewChanged on every change of current
 * view, which both view controllers subscribe to so they can rebuild their models whenever
 * navigation happens.
 */
using System;

using MVCSharp.Core;
using MVCSharp.Core.Tasks;
using MVCSharp.Core.Configuration.Tasks;
using MVCSharp.Core.Configuration.Views;

namespace Core.App.QualityAgent.ApplicationLogic
{
	#region MainTask

	public class MainTask : TaskBase			// MVCSharp TaskBase
	{
		public event EventHandler CurrViewChanged;		// raised whenever the current view changes

		/// <summary>
		/// Each attribute ties a view name to the controller type that drives it.
		/// </summary>
		[IPointAttribute(typeof(MainViewController), IsCommonTarget = true)]
		public const string MainView = "Main View";
		[IPointAttribute(typeof(ReportViewController), IsCommonTarget = true)]
		public const string ReportView = "Report View";
		
		public override string CurrViewName
		{
			get
			{
				return base.CurrViewName;
			}
			set
			{
				// The base setter runs first, so handlers that read CurrViewName see the new
				// value.
				base.CurrViewName = value;

				// notify any listeners that the view has changed
				if (CurrViewChanged != null)
				{
					CurrViewChanged(this, EventArgs.Empty);
				}
			}
		}

		public override void OnStart(object param)
		{
			Navigator.NavigateDirectly(MainTask.MainView);
		}
	}
	
	#endregion
}
