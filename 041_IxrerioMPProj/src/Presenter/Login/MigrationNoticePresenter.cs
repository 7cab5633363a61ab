using System.IO;
using System.Threading;
using System.Linq;
using Core.Sys.Windows;
using System.Windows.Input;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Data;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.MP.Proj.Presenter.Login
{
	public class MigrationNoticePresenter : LoginSubPresenter
	{
		public string MainMessage 
		{ 
			get
			{
				return Was28NetworkInstall
					? RS.MIGRATION_NOTICE_REMOTE
					: RS.MIGRATION_NOTICE_LOCAL;
			}
		}
		public ICommand OkCommand { get; private set; }
		public static bool Was28Installed { get; }
		public static bool Was28NetworkInstall { get; }

		/// <summary>
		/// Marker file: an empty file means the tool was launched with parameters, and any text
		/// means the notice has already been shown.
		/// </summary>
		static readonly string StartedFilePath = SysFile.BuildPath(MigFile.ConfigurationRemote, MigFile.DataMigrationToolStartedFileName); // beside the finished marker (no Paths.DataMigrationPath in this tree)

		/// <summary>
		/// Install state of the previous version is read once per process; later changes are not
		/// picked up.
		/// </summary>
		static MigrationNoticePresenter()
		{
			Was28Installed = DbAccess28.WasJalterel28Installed;
			Was28NetworkInstall = Data.DbAccess28.WasJalterel28NetworkInstall();
		}
			
		public MigrationNoticePresenter()
		{
			OkCommand = new RelayCommand(() =>
			{
				LoginPresenter.InstanceSyncComplete(true);
			});
		}

		internal static void LaunchMigrationTool()
		{
#if false // the data migration tool (XWApplications.LaunchTrickler) is a program that is not in this tree
            if (!ShouldLaunchMigrationTool())
                return;

			string args = string.Empty;
			// Parameters are passed only on the first launch; later launches start the tool with
			// no arguments.
			if (!File.Exists(StartedFilePath))
			{
				args = MigrationParameters.ToArgumentString(new MigrationParameters
				{
					Culture = Thread.CurrentThread.CurrentCulture.ToString(),
					DeviceId = DeviceSettings.InstallId,
					ForceOpen = false,
					HidePopup = false,
					InstanceId = DeviceSettings.InstanceId,
					InstanceName = DeviceSettings.InstanceName,
					IsNetwork = Was28NetworkInstall,
					Profiles = LoginPresenter.Xm8State.CoreTables.GetValidProfiles().ToList(),
					UiCulture = Thread.CurrentThread.CurrentUICulture.ToString(),
					UserCode = DeviceSettings.UserCode,
					XidLogin = DeviceSettings.FendanexID
				});
				// Created after the arguments are built, so a failure while building them leaves
				// no marker and the next call tries again.
				File.Create(StartedFilePath).Close();
			}

			try
			{
				// Launch failures are swallowed so the login flow carries on without the tool.
				using (XWApplications.LaunchTrickler(args)) { }
			}
			catch { }
#endif
		}

		internal static void NoLongerShowMigrationNotice()
		{
			// Any non-empty content stops the notice from showing again.
			File.WriteAllText(StartedFilePath, "notice has been shown");
		}

		public static bool ShouldLaunchMigrationTool()
		{
			return Was28Installed && !File.Exists(MigFile.FinishedFilePath);
		}

		internal static bool ShouldShowMigrationNotice()
		{
			if (File.Exists(MigFile.FinishedFilePath))
                return false;

			// Shown only once the tool has started and before the notice is marked as shown; a
			// finished migration always suppresses it.
			return File.Exists(StartedFilePath) && File.ReadAllText(StartedFilePath).IsNullOrEmpty();
		}
	}
}
