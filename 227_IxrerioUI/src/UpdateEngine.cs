/*
 * Copies update files into an instance's inbox folder, either from one folder or from a series of
 * numbered disks in a drive root. ExecuteAsync shows the path dialog modelessly and does the work
 * in the dialog's closed handler. CopyDisks then loops: InsertDisk waits for the _DISK_.<n>
 * marker, and CopyOneDisk copies every file that is not a marker. GetFiles decides through _last
 * whether another disk follows. Refresh turns true after a copy that fully succeeds.
 */
namespace Ixrerio.UI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Diagnostics.CodeAnalysis;
    using Core.Data;
    using System.Windows.Forms;
    using Core.Busi;
    using Ixrerio.MP.Proj.Presenter.UI;
    using Ixrerio.MP.Proj.Model.UI;
    using Core.UI;
    using Core.Sys;

    public class UpdateEngine
    {
        private const string DISK_FILENAME = "_DISK_";

        private IWin32Window _owner;
        private readonly DynamicProgressDelegates DynamicProgressDelegates;

        private bool _refresh;
        /// <summary>
        /// This is never reset to false, so once one run has succeeded it stays true for later runs
        /// on the same instance.
        /// </summary>
        public bool Refresh { get { return _refresh; } }
        /// <summary>
        /// This is the number of the disk expected next. It starts at 1 and goes up after each
        /// marker is found, before that disk is copied.
        /// </summary>
        private int _diskNo = 1;
        private string _updatePath = "";
        /// <summary>
        /// GetFiles sets this and CopyDisks reads it to end its loop.
        /// </summary>
        bool _last;

        public UpdateEngine(IWin32Window owner, DynamicProgressDelegates dynamicProgressDelegates)
        {
            _owner = owner;
            DynamicProgressDelegates = dynamicProgressDelegates;
        }

        public void ExecuteAsync(int instance, [NotNull] Action OnComplete)
        {
            // Path and disk number are reset on each run, so a second run starts again from disk
            // 1.
            _updatePath = null;
            _diskNo = 1;
            var dlg = new UpdateDrivePresenter(new UpdateDriveModel());
            var view = new UpdateDriveDialog();
            view.Initialize(dlg);
            dlg.WindowClosedEvent +=
                model =>
                    {
                        if (model.DialogAccepted)
                        {
                            _updatePath = model.UpdatePath;
                            // An accepted dialog with an empty path returns here without calling
                            // OnComplete.
                            if (string.IsNullOrEmpty(_updatePath))
                                return;
                            UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.UPDATE_DATA);
                            if (CopyDisks(instance))
                                _refresh = true;
                        }
                        // This runs when the dialog is cancelled and after any copy attempt,
                        // whether it succeeded or failed.
                        SysAction.RunAction(OnComplete);
                    };
            view.Show();
        }
            
        private bool IsRoot(string path)
        {
            return path.Length == 2 && path[1] == ':';
        }

        private FileInfo[] GetFiles(string path, out long totalSize)
        {
            totalSize = 0;
            // A path that is not a root is copied in a single pass; a root keeps asking for disks
            // until _DISK_.LST is seen.
            _last = !IsRoot(path);
            List<FileInfo> files = new List<FileInfo>();
            foreach (var file in Directory.GetFiles(path))
            {
                FileInfo fi = new FileInfo(file);
                // The prefix test ignores case and leaves every marker out of the copy and the
                // size total, but the .LST test matches case exactly.
                if (fi.Name.ToUpper().StartsWith(DISK_FILENAME))
                {
                    if (fi.Name == "_DISK_.LST")
                        _last = true;
                }
                else
                {
                    files.Add(fi);
                    totalSize += fi.Length;
                } 
            }
            return files.ToArray();
        }

        private bool InsertDisk()
        {
            if (IsRoot(_updatePath))
            {
                string name = Path.Combine(_updatePath, DISK_FILENAME + "." + _diskNo);
                // This asks again until the marker for the current number, such as _DISK_.2,
                // exists; OK checks again and Cancel stops the whole update.
                while (!File.Exists(name))
                {
                    string mess = Ixrerio.Data.Res.RS.INSERT_DISK_NUMBER0_IN_DRIVE_1(_diskNo, _updatePath);
                    if (MessageBoxOld.OKCancelQuestion(_owner, mess) == DialogResult.Cancel)
                        return false;
                }
            }
            // A path that is not a root skips the disk prompt entirely.
            return true;
        }

        private bool CopyDisks(int instance)
        {
            _last = false;
            // For a root the loop goes on disk by disk; it ends when a copied disk contains
            // _DISK_.LST or when a step fails.
            while (!_last)
            {
                if (!InsertDisk())
                    return false;
                _diskNo++;
                if (!CopyOneDisk(instance))
                    return false;
            }
            return true;
        }

        private bool CopyOneDisk(int instance)
        {
            // dynamicProgress stays null when no delegates were given, and the finally block then
            // skips the close call.
            IDynamicProgress dynamicProgress = DynamicProgressDelegates == null ? null : DynamicProgressDelegates.OnOpenDynamicProgress();
            try
            {
                long totalSize;
                ProgressHelpers.Begin(dynamicProgress, Ixrerio.Data.Res.RS.COPYING_FILES, 100);
                long soFar = 0;
                foreach (var fiSrc in GetFiles(_updatePath, out totalSize))
                {
                    // Get file pathnames
                    string sourceFileName = System.IO.Path.Combine(_updatePath, fiSrc.Name);
                    string destFileName = System.IO.Path.Combine(Paths.GetInboxPath(instance), fiSrc.Name);

                    // Copy file 
                    ProgressHelpers.CurrentItem(dynamicProgress, fiSrc.Name);
                    // Existing inbox files with the same name are overwritten.
                    File.Copy(sourceFileName, destFileName, true);
                    // File.Copy keeps the source attributes, so the read-only bit is cleared to
                    // leave the copy writable.
                    File.SetAttributes(destFileName, File.GetAttributes(destFileName) & ~System.IO.FileAttributes.ReadOnly);
                    soFar += fiSrc.Length;
                    // This is the progress by bytes: with files of 50, 25 and 25 bytes, the value
                    // goes 50, 75, 100.
                    int percent = (int)((double)soFar / (double)totalSize * 100.0);
                    ProgressHelpers.SetValue(dynamicProgress, percent);
                }
                ProgressHelpers.End(dynamicProgress);
            }
            catch (Exception ex)
            {
                // Any I/O error shows a warning and ends the update; files copied so far stay in
                // the inbox.
                MessageBoxOld.WarningNoParent(ex.Message);
                return false;
            }
            finally
            {
                // The progress display is closed on success and on failure alike.
                if (DynamicProgressDelegates != null)
                    DynamicProgressDelegates.OnCloseDynamicProgress(dynamicProgress);
            }
            return true;
        }
    }
}
