/*
 * Drives an Excel import into the estimate. ImportFromExcel shows the options dialog through a
 * view-supplied callback; on OK it sets the busy indicator and calls DoImport. DoImport extracts
 * rows and imports them on a thread-pool task, and blocks on ShowWarningTask whenever the user
 * must see a message. Its continuation runs on the UI scheduler and reports status, whether
 * grouping changed, the parent group and any search results. ImportFromExcel's callback then
 * refreshes the project explorer if needed, clears the busy flag and forwards the result.
 * FeatureGridEntry is a separate bindable row whose comparer matches entries by Name.
 */
using Core.Data.Res;
using Core.Sys;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using System.Linq;
using Ixrerio.MP.Global;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using SearchData = Ixrerio.Busi.Search.SearchData;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class ExcelImportViewModel : ViewModelBase
    {
        /// <summary>
        /// View hook that shows a message and invokes the given callback once the user dismisses
        /// it. ShowWarningTask depends on that callback being called, or its task never completes.
        /// </summary>
        [CanBeNull] public Action<string, Action> ShowWarning;

        [CanBeNull] public Action<string, Action<bool>> ShowYesNo;

        /// <summary>
        /// Passed through to the options presenter so that its dialog can ask for the file.
        /// </summary>
        [CanBeNull] public Action<FileDialogArgs, Action<FileInfo>> ShowOpenFileDialog;

        /// <summary>
        /// View hook that shows the options dialog and calls back with the presenter once it
        /// closes; the presenter carries DialogResult, FI and ImportOptions.
        /// </summary>
        [CanBeNull] public Action<ImportOptionsPresenter, Action<ImportOptionsPresenter>> ShowImportOptions;

        /// <summary>
        /// Thread-pool scheduler on which the import itself runs.
        /// </summary>
        private readonly TaskScheduler DefaultTaskScheduler;

        /// <summary>
        /// Captured from the constructing thread's SynchronizationContext. The view model must
        /// therefore be built on the UI thread, because
        /// TaskScheduler.FromCurrentSynchronizationContext throws when no context is set.
        /// </summary>
        private readonly TaskScheduler UITaskScheduler;

        [NotNull]
        public EDPL EdPl { get; private set; }

        [NotNull]
        public EstData ED => EdPl.ED;

        /// <summary>
        /// Set true before DoImport starts and false in its completion callback. It is not touched
        /// when the dialog is cancelled.
        /// </summary>
        [NotNull]
        private IBusyIndicator BusyIndicator { get; set; }

        /// <summary>
        /// Copied to the presenter. It also decides whether search results from a successful import
        /// are handed back.
        /// </summary>
        public bool ShowBackgroundSearch { get; set; }

        public ExcelImportViewModel([NotNull] EDPL edpl, [NotNull] IBusyIndicator busyIndicator)
        {
            DefaultTaskScheduler = TaskScheduler.Default;
            UITaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            EdPl = edpl;
            BusyIndicator = busyIndicator;
        }

        /// <summary>
        /// onComplete receives the final status, the parent group ID and the search data. A
        /// cancelled or closed dialog reports Canceled with the root group and no searches.
        /// </summary>
        public void ImportFromExcel([CanBeNull] Action<ImportStatus, int, SearchData> onComplete)
        {
            // create the view model and presenter
            var model = new ImportOptionsModel(true, ED.Xm8State);
            var presenter = new ImportOptionsPresenter(model, -1)
            {
                Title = RS.EXCEL_IMPORT,
                OKText = Core.Data.Res.RS.IMPORT,
                ShowOpenFileDialog = ShowOpenFileDialog,
                ShowBackgroundSearch = ShowBackgroundSearch
            };

            // show the view
            ShowImportOptions.RunAction(
                presenter,
                ip =>
                {
                    // DialogResult is a nullable bool. Only an explicit true starts the import;
                    // false or null takes the cancel path.
                    if (ip.DialogResult != null && ip.DialogResult.Value)
                    {
                        BusyIndicator.IsBusy = true;
                        DoImport(ip.FI, ip.ImportOptions,
                            (importStatus, groupingModified, ParentGrpID, searches) =>
                            {
                                // The explorer is refreshed only when the import step was reached,
                                // and only if a UI exchange exists.
                                if (groupingModified && ED.UIExchange != null)
                                {
                                    ED.UIExchange.Refresh(CommunicateMessage.ProjectExplorerChange);
                                }
                                // The busy flag is cleared before the caller's callback runs, so
                                // that callback sees the UI as idle.
                                BusyIndicator.IsBusy = false;

                                // call the original call back, if we have one
                                onComplete.RunAction(importStatus, ParentGrpID, searches);
                            });
                    }
                    else
                    {
                        onComplete.RunAction(ImportStatus.Canceled, ED.RootGrpID, null);
                    }
                });
        }

        [CanBeNull]
        private Task ShowWarningTask([NotNull] string errorMessage)
        {
            // Shows the warning on the UI thread; the returned task completes only when the
            // dialog's close callback fires, so Wait() blocks the background thread until the user
            // dismisses it. With no ShowWarning set, nothing is shown and it completes at once.
            return Task.Factory.StartNew(() =>
            {
                // This source's task completes only when the dismiss callback fires, and Unwrap
                // below turns it into the returned task.
                var tcs = new TaskCompletionSource<object>();

                // show the warning message and set the completion result
                // of the Task source when done
                ShowWarning.RunAction(errorMessage, () => tcs.TrySetResult(null));
                if (ShowWarning == null)
                {
                    tcs.TrySetResult(null);
                }

                // return the appropriate Task
                return tcs.Task;
            }, CancellationToken.None, TaskCreationOptions.None, UITaskScheduler).Unwrap();
        }

        /// <summary>
        /// Each path ends with one onComplete call. When no file is given, the call is made at once
        /// on the caller's thread; otherwise it is made from the continuation on the UI scheduler.
        /// </summary>
        private void DoImport
        (
            [CanBeNull] FileInfo fi,
            XactContentsImportOptions options,
            [CanBeNull] Action<ImportStatus, bool, int, SearchData> onComplete
        )
        {
            // quit now if no file was chosen
            if (fi == null || string.IsNullOrEmpty(fi.Name))
            {
                // No file chosen: Failed, grouping untouched, root group, no searches.
                onComplete.RunAction(ImportStatus.Failed, false, ED.RootGrpID, null);
                return;
            }

            // create a background task for the import and wire the onComplete
            // handler to the onComplete
            Task.Factory.StartNew(() =>
            {
                // set the culture for the background task the same as the main app
                Thread.CurrentThread.CurrentCulture = Cultures.CurrentInfo;
                Thread.CurrentThread.CurrentUICulture = Cultures.CurrentInfo;
                bool groupingModified = false;
                // Stays the root group unless ImportData runs and returns another group.
                int parentGrpID = ED.RootGrpID;

                // create the worker class
                var worker = new XactContentsImport(fi, EdPl, UITaskScheduler);

                // try to import the data from Excel
                Task<Tuple<ImportStatus, List<ExcelRowMIL>>> task = worker.ExtractDataFromExcel();

                // Blocking on Result happens on the pool thread. If extraction throws, Result
                // raises an AggregateException, which faults this task and sends it down the
                // continuation's Failed path.
                Tuple<ImportStatus, List<ExcelRowMIL>> importData = task.Result;

                SearchData searches = null;

                // if the import was unsuccessful, tell the user
                ImportStatus importStatus = importData.Item1;
                List<ExcelRowMIL> data = importData.Item2;
                // A message can exist for a status that still counts as successful, and the
                // warning is then shown before the import goes on. A null message shows nothing.
                string statusMessage = worker.StatusToMessage(importStatus);
                bool importWasSuccessful = XactContentsImport.WasImportSuccessful(importStatus);

                // show the warning
                if (statusMessage != null)
                {
                    // Wait holds the background thread until the user closes the warning, so the
                    // import does not start while the message is still up.
                    ShowWarningTask(statusMessage).Wait();
                }

                // import the data into the estimate
                if (importWasSuccessful && data != null)
                {
                    // Set before ImportData runs, so the explorer is refreshed even when this step
                    // then reports failure.
                    groupingModified = true;
                    Task<Tuple<ImportStatus, SearchData, int>> task1 = worker.ImportData(data, options);
                    importStatus = task1.Result.Item1;
                    parentGrpID = task1.Result.Item3;

                    // On failure, a generic import error is shown and searches stay null, while
                    // the failed status and the returned group are still reported.
                    if (!XactContentsImport.WasImportSuccessful(importStatus))
                    {
                        ShowWarningTask(RS.EXCEL_IMPORT_ERROR_WHILE_IMPORTING).Wait();
                    }
                    else if (ShowBackgroundSearch && options.DoSearch)
                    {
                        // Search results are returned only when the view enables background search
                        // and the chosen options ask for a search.
                        searches = task1.Result.Item2;
                    }
                }

                // return the status of the import
                return new po<ImportStatus, bool, int, SearchData>(importStatus, groupingModified, parentGrpID, searches);
            }, CancellationToken.None, TaskCreationOptions.None, DefaultTaskScheduler)
            .ContinueWith(task =>
            {
                // Runs on the UI thread; an exception in the background task is observed here and
                // reported as Failed.
                if (task.IsFaulted || task.IsCanceled)
                {
                    // Exception is null for a cancelled task, hence the null check. Handle
                    // returning true for each inner exception marks them all as handled.
                    task.Exception?.Handle(e => true);
                    onComplete.RunAction(ImportStatus.Failed, false, ED.RootGrpID, null);
                    return;
                }
                // Success path: the four values produced on the pool thread are passed on
                // unchanged.
                po<ImportStatus, bool, int, SearchData> result = task.Result;

                onComplete.RunAction(result.Status, result.GroupingModified, result.ParentGrpID, result.Searches);
            }, UITaskScheduler);
        }

        /// <summary>
        /// The import task's result handed to the UI thread (no part held this class; written from its one caller).
        /// </summary>
        private class po<TStatus, TModified, TGroup, TSearches>
        {
            public po(TStatus status, TModified groupingModified, TGroup parentGrpID, TSearches searches)
            {
                Status = status;
                GroupingModified = groupingModified;
                ParentGrpID = parentGrpID;
                Searches = searches;
            }

            public TStatus Status { get; }
            public TModified GroupingModified { get; }
            public TGroup ParentGrpID { get; }
            public TSearches Searches { get; }
        }
    }

    /// <summary>
    /// Bindable grid row. Each setter stores the value and raises PropertyChanged even when the
    /// value is unchanged.
    /// </summary>
    public class FeatureGridEntry : ViewModelBase
    {
        private bool _isCompareBaseline;
        private bool _isBetterThanOriginal;
        private bool _isWorseThanOriginal;
        private string _name;
        private string _value;
        private GridRowType _rowType;

        public bool IsCompareBaseline
        {
            get { return _isCompareBaseline; }
            set
            {
                _isCompareBaseline = value;
                RaisePropertyChanged("IsCompareBaseline");
            }
        }

        public bool IsBetterThanOriginal
        {
            get { return _isBetterThanOriginal; }
            set
            {
                _isBetterThanOriginal = value;
                RaisePropertyChanged("IsBetterThanOriginal");
            }
        }

        public bool IsWorseThanOriginal
        {
            get { return _isWorseThanOriginal; }
            set
            {
                _isWorseThanOriginal = value;
                RaisePropertyChanged("IsWorseThanOriginal");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged("Value");
            }
        }

        /// <summary>
        /// A new comparer is returned on each read. Entries are equal when their Names are equal,
        /// so every compared or hashed entry needs a non-null Name.
        /// </summary>
        public static IEqualityComparer<FeatureGridEntry> EqualityComparer
        {
            get { return new FeatureGridEntryEqualityComparer(); }
        }

        public GridRowType RowType
        {
            get { return _rowType; }
            set
            {
                _rowType = value;
                RaisePropertyChanged("RowType");
            }
        }

        private class FeatureGridEntryEqualityComparer : IEqualityComparer<FeatureGridEntry>
        {
            public bool Equals(FeatureGridEntry x, FeatureGridEntry y)
            {
                return x.Name.Equals(y.Name);
            }

            public int GetHashCode(FeatureGridEntry obj)
            {
                return obj.Name.GetHashCode();
            }
        }

        public enum GridRowType
        {
            FirstRow,
            NormalRow,
            LastRow
        }
    }
}
