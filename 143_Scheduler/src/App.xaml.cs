/*
 * Applies a product override from the base install path when the WPF application starts.
 */
using Core.Data;
using Core.Sys;
using System.Windows;

namespace Scheduler
{
	public partial class App : Application
	{
		protected override void OnStartup( StartupEventArgs e )
		{

			BuildType.UtilityApplicationOverrideProduct(
				IniFile.GetBaseInstall( IniFile.GetBaseRegFilename() ) );

			// Runs after the override, so Startup event handlers raised here follow it.
			base.OnStartup( e );

		}
	}
}
