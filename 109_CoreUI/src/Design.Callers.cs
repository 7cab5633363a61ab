// Written for the build from its callers (182 Core.UI.WinForms' SmartList3; 028 Core.UI.Extended's RtfEditorCtrl and
// parts above: 056, 097, 157, 203, 224): whether the code runs inside a forms designer, where a control's
// DesignMode is not yet set while its constructor and InitializeComponent run.
using System.ComponentModel;

namespace Core.UI
{
	public static class Design
	{
		/// <summary>True while a designer creates the controls; false in the running program.</summary>
		public static bool DesignTime
		{
			get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
		}
	}
}
