using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Threading;

using Core.Sys.Windows;
using Core.Data;

namespace Ixrerio.MP.Proj.Presenter
{
	/// <summary>
	/// Singleton; the constructor is private, so every caller shares the same events,
	/// ShowMessageBox and MainWindowDispatcher.
	/// </summary>
	public class PatcherMessage : Core.Sys.Windows.IShutDownAndLaunchPatcher
	{
		protected static readonly PatcherMessage _patcherMessage = new PatcherMessage();
		private PatcherMessage() { }
		public static PatcherMessage Instance { get { return _patcherMessage; } }
		/// <summary>
		/// Checks to see if we should shutdown and launches the patcher if we should
		/// </summary>
		public void ShutDownAndLaunchPatcher(System.IO.FileInfo path, bool unzip = true)
		{
			// Copy the event into a local so the null check and the invoke see the same delegate;
			// with several handlers only the last handler's return value decides.
			Func<bool> shouldShutdown = this.PrepareToShutdownForPatchEvent;
			if (shouldShutdown != null)
			{
				if (!shouldShutdown.Invoke())
				{
					// Shutdown has been cancelled
					return;
				}
			}
			// Reached when no handler is subscribed, so with no subscriber shutdown is never
			// vetoed.
			this.LaunchPatcher(path, unzip);
		}

		/// <summary>
		/// Launches the patcher
		/// </summary>
		public void LaunchPatcher(System.IO.FileInfo path, bool unzip = true)
		{
#if false // the patcher (JalterelPatcher.exe, its update folder and App.KillProcess) is not in this tree
			//close the patcher in case it is already open
			if(Process.GetProcessesByName("JalterelPatcher").Length>0)
				Core.Sys.Windows.App.KillProcess("JalterelPatcher");
			// If MainWindowDispatcher was never set, nothing runs: no unzip, no launch, no
			// shutdown event.
			this.MainWindowDispatcher?.Invoke(() =>
			{
				try
				{
					// Make sure the path is a file and not a directory
					if (!path.Name.EndsWith(".exe"))
						path = new System.IO.FileInfo(path.DirectoryName + System.IO.Path.DirectorySeparatorChar + "JalterelPatcher.exe");

					// Check the Update Files folder for files older than our current version, we don't need to worry about 
					// versions that are newer because the patch has already been bumped up to our version at least

					string version = ApplicationData.Version;
					// Runs before unzipping, so older update files are cleared before their zips
					// could be inflated.
					XWApplications.CleanOutUpdateFolder(ref version);

					// A failed or impossible unzip stops the launch; the patcher is not started
					// and the app keeps running.
					if (unzip && !UnzipFilesInFolder(path))
						return;
					if (path.Exists)
					{
						// The shutdown event fires only after the process start returned without
						// throwing; any exception lands in the log and the app stays up.
						Process.Start(path.FullName);
						this.ShutdownForPatchEvent?.Invoke();
					}
				}
				catch (Exception ex)
				{
					Log.LogException(ex);
				}
			}, DispatcherPriority.ApplicationIdle);
#endif
		}

		// In the event that the sync project message handler had to download the .zip
		// we have to inflate it first... This assumes ExportImportUtil is not running, i.e.
		// we did the Restore step previously
		private bool UnzipFilesInFolder(System.IO.FileInfo path)
		{
			var directory = path.Directory;
			// A missing directory counts as failure, so the patcher is not launched when unzip was
			// requested.
			if (directory != null && directory.Exists)
			{
				var fileList = directory.GetFiles("*.zip").Select(i => i.FullName).ToList();
				// now, sort them according to format so that the oldest update gets done first
				fileList.Sort(new UpdateFileNameComparer());

				for (int p = 0; p < fileList.Count; p++)
				{
					string strError = string.Empty;
					// Stops at the first failing archive; archives already inflated stay
					// extracted.
					if (!XWApplications.Unzip(fileList[p], path.DirectoryName, out strError))
					{
						this.ShowMessageBox?.Invoke(strError);
						return false;
					}
				}
				// No zip files at all still counts as success.
				return true;
			}
			return false;
		}

		public event Func<bool> PrepareToShutdownForPatchEvent;
		public event Action ShutdownForPatchEvent;

		public Action<string> ShowMessageBox;
		public System.Windows.Threading.Dispatcher MainWindowDispatcher;
	}
}
