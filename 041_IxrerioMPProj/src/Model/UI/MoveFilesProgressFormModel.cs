/*
 * Moves the files of one directory into another on a BackgroundWorker, optionally descending into
 * subdirectories and recreating them under the target, while driving the progress form's Maximum
 * and Value. A run first walks the source tree to count files into one shared MoveProgressState,
 * then moves files in the same order and counts each attempt whether or not it succeeded. Failed
 * moves are only counted; once every file has been tried, a nonzero count becomes an IOException,
 * which closes the form without raising DeletionCompleteNotification. Start begins the run and
 * Cancel stops it between files.
 */
#region Using Directives

using System.ComponentModel;
using System.IO;

#endregion

namespace Ixrerio.MP.Proj.Model.UI
{
    public class MoveFilesProgressFormModel : Core.MP.Model.UI.ProgressFormModel
    {
        /// <summary>
        /// Invoked on completion only when DoWork ended without throwing, so it is not raised when
        /// any file failed to move.
        /// </summary>
        public System.Action DeletionCompleteNotification;
        private bool _includeSubDirs;
        private DirectoryInfo _fromDir;
        private DirectoryInfo _toDir;
        private System.ComponentModel.BackgroundWorker _fileMover;

        public MoveFilesProgressFormModel(DirectoryInfo fromDir, 
            DirectoryInfo toDir, bool includeSubDirs, string windowTitle) 
            : base(windowTitle)
        {
            _includeSubDirs = includeSubDirs;
            // Stays at the largest int until the first progress report sets Maximum to the counted
            // total.
            Maximum = System.Int32.MaxValue;

            _fromDir = fromDir;
            _toDir = toDir;

            _fileMover = new System.ComponentModel.BackgroundWorker();
            _fileMover.DoWork += new DoWorkEventHandler(FileMoverDoWork);
            _fileMover.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FileMoverWorkerCompleted);
            _fileMover.ProgressChanged += new ProgressChangedEventHandler(FileMoverProgressChanged);
            _fileMover.WorkerReportsProgress = true;
            // Both flags are needed, because without them ReportProgress and CancelAsync throw
            // InvalidOperationException.
            _fileMover.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// One instance is created per run and passed as UserState with every report, so the
        /// handler reads Total and Current as they are when it runs; CurFromDir and CurToDir hold
        /// the directory pair being moved.
        /// </summary>
        internal class MoveProgressState
        {
            public int Total { get; set; }

            public int Current { get; set; }

            public DirectoryInfo CurFromDir { get; set; }

            public DirectoryInfo CurToDir { get; set; }

            public int Failed { get; set; }
        }

        public void Start()
        {
            // A null or missing directory makes Start return without running, so no form close or
            // completion callback follows.
            if (_fromDir == null || _toDir == null || !_fromDir.Exists || !_toDir.Exists)
                return;
            // RunWorkerAsync throws if a previous run is still busy.
            _fileMover.RunWorkerAsync();
        }

        public void Cancel()
        {
            // Only sets CancellationPending, which MoveFiles checks before each file.
            _fileMover.CancelAsync();
        }

        private void FileMoverProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Counting reports pass a percentage of 0, so only the state object is used here.
            var query = e.UserState as MoveProgressState;
            if (query != null)
            {
                this.Maximum = query.Total;
                this.Value = query.Current;
            }
        }

        private void FileMoverWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The form is closed whether the run succeeded, failed or was cancelled.
            ProgressFormClose();
            System.Action queryDeletionCompleteNotification = DeletionCompleteNotification;
            if (e.Error == null && queryDeletionCompleteNotification != null)
            {
                queryDeletionCompleteNotification();
            }
        }

        private void FileMoverDoWork(object sender, DoWorkEventArgs e)
        {
            var query = sender as System.ComponentModel.BackgroundWorker;
            if (query == null)
                return;

            var state = new MoveProgressState();
            InitFilesToMove(_fromDir, state, query, _includeSubDirs);
            MoveFiles(_fromDir, _toDir, query, state, _includeSubDirs);
            // Throwing here hands the failure to RunWorkerCompleted as e.Error.
            if (state.Failed > 0)
                throw new IOException(state.Failed + " file(s) could not be moved.");
        }

        private static void InitFilesToMove(
            DirectoryInfo fromDir, MoveProgressState state, 
            System.ComponentModel.BackgroundWorker worker, bool includeSubDirs)
        {
            state.Total = state.Current = 0;
            IncludeFilesToMove(fromDir, state, worker, includeSubDirs);
        }

        private static void IncludeFilesToMove(
            DirectoryInfo dirInfo, MoveProgressState state, 
            System.ComponentModel.BackgroundWorker worker, bool includeSubDirs)
        {
            // Counts directory by directory and reports after each one, so Maximum grows while the
            // tree is walked; for example, 3 files plus a subdirectory holding 4 give Total 3,
            // then 7.
            var files = dirInfo.GetFiles();
            state.Total += files.Length;
            worker.ReportProgress(0, state);

            if (includeSubDirs)
            {
                foreach (var subDir in dirInfo.GetDirectories())
                {
                    IncludeFilesToMove(subDir, state, worker, true);
                }
            }
        }

        private static void MoveFiles(
            DirectoryInfo fromDir, DirectoryInfo toDir, System.ComponentModel.BackgroundWorker worker, 
            MoveProgressState state, bool includeSubDirs)
        {
            state.CurFromDir = fromDir;
            state.CurToDir = toDir;
            var fileList = fromDir.GetFiles();
            var count = fileList.Length;
            if (count > 0)
            {
                for (var i = 0; i < count; i++)
                {
                    if (worker.CancellationPending)
                        break;

                    var file = fileList[i];
                    // The target keeps the source file name inside toDir.
                    var newFilePath = Path.Combine(toDir.FullName, file.Name);
                    var newFile = new FileInfo(newFilePath);

                    try
                    {
                        // Delete the file if it already exists
                        if (newFile.Exists)
                            newFile.Delete();

                        // Move the file
                        file.MoveTo(newFilePath);
                    }
                    catch (System.Exception)
                    {
                        // Recorded so the worker reports an error once every file has been tried
                        state.Failed += 1;
                    }

                    // Counted after both success and failure, so Current reaches Total even when
                    // moves fail.
                    state.Current += 1;
                    // Reports at i = 0, 5, 10 and so on; with 12 files that is three reports
                    // inside the loop plus the one after it.
                    if (i % 5 == 0)
                        worker.ReportProgress(100 * state.Current / state.Total, state);
                }

                // The final report makes the bar include the directory's last files when the count
                // is not a multiple of five.
                worker.ReportProgress(100 * state.Current / state.Total, state);
            }

            if (includeSubDirs)
            {
                var subDirs = fromDir.GetDirectories();
                foreach (var curDir in subDirs)
                {
                    // CreateSubdirectory returns the existing directory when the target already
                    // has one with that name, so files merge into it. After a cancel, each
                    // remaining subdirectory is still created and entered, but its loop stops at
                    // its first file.
                    var newToDir = toDir.CreateSubdirectory(curDir.Name);
                    MoveFiles(curDir, newToDir, worker, state, true);
                }
            }
        }

        public string NewDirectory
        {
            get { return _toDir.FullName; }
        }

        public string OldDirectory
        {
            get { return _fromDir.FullName; }
        }
    }
}
