/*
 * Connects an ExcelImportViewModel to WPF dialogs for the span of one import. ImportFromExcel
 * stores the owner control, installs the view model's yes/no, warning, file-picker and
 * import-options callbacks, and starts the import. When the view model reports completion, the
 * callbacks are cleared again before onComplete receives the status, parent group ID and searches.
 * Every dialog is parented to Owner, which may be null.
 */
using System;
using System.IO;
using System.Windows;
using Core.Sys;
using Microsoft.Win32;
using Core.MP.Model;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Busi;
using Ixrerio.Busi.Search;

namespace Ixrerio.UI.EWD.XactContents
{
    public class ExcelImportManager
    {
        [NotNull]
        public ExcelImportViewModel VM { get; private set; }
    
        [CanBeNull]
        public ControlBase Owner { get; private set; }
    
        public ExcelImportManager([NotNull]ExcelImportViewModel vm)
        {
            VM = vm;
        }
    
        /// <summary>
        /// Hook up all of the actions on the view model to be executed on this view
        /// </summary>
        private void HookUpDelegates()
        {
            VM.ShowYesNo = (string message, Action<bool> onAnswered) => MessageBoxNew.YesNoQuestion(Owner, message, (result, dlg) =>
            {
                // The answer is true only when a dialog came back and its result is Yes; anything
                // else answers false.
                onAnswered.RunAction(dlg != null && dlg.Result == Result.Yes);
            });
    
            VM.ShowWarning = (string message, Action onClosed) => MessageBoxNew.Warning(Owner, message, 
                string.Empty, (result, dlg) => onClosed.RunAction());
    
            VM.ShowOpenFileDialog = GetExcelFileInfo;
    
            VM.ShowImportOptions = (presenter, onClosed) =>
                {
                    // Declared as null first so the handler can refer to itself and unsubscribe.
                    // It therefore fires once per shown dialog and does not pile up over repeated
                    // imports.
                    Presenter<ImportOptionsModel>.ClosedAction closeEvent = null;
                    closeEvent = model =>
                                     {
                                         presenter.WindowClosedEvent -= closeEvent;
                                         onClosed.RunAction(presenter);
                                     };
                    presenter.WindowClosedEvent += closeEvent;
                    
                    var dlg = new ImportInventory();
                    dlg.SetOwnerControl(Owner);
                    dlg.ShowDialog(presenter);
                };
        }
    
        private void UnHookDelegates()
        {
            VM.ShowYesNo = null;
            VM.ShowWarning = null;
            VM.ShowOpenFileDialog = null;
            VM.ShowImportOptions = null;
        }
    
        public void ImportFromExcel([CanBeNull] ControlBase owner, [CanBeNull]Action<ImportStatus, int, SearchData> onComplete)
        {
            Owner = owner;
            HookUpDelegates();
            VM.ImportFromExcel((status, parentGrpID, searches) =>
                {
                    // Callbacks are removed before onComplete runs, so the view model holds no
                    // delegates into this manager once the import ends.
                    UnHookDelegates();
                    onComplete.RunAction(status, parentGrpID, searches);
                });
        }
    
        private static void GetExcelFileInfo([CanBeNull] FileDialogArgs args, [CanBeNull] Action<FileInfo> onPathObtained)
        {
            // With no dialog arguments, the caller still gets its callback, with a null file.
            if (args == null)
            {
                onPathObtained.RunAction(null);
                return;
            }
    
            var dig = new OpenFileDialog()
            {
                Title = args.DialogTitle,
                CheckFileExists = args.CheckPathExists
            };
    
            // DefaultExt is used as the whole filter string, and FilterIndex 1 selects its first
            // entry.
            dig.Filter = args.DefaultExt;
    
            dig.FilterIndex = 1;
            dig.Multiselect = false;
            var result = dig.ShowDialog();
            FileInfo path = null;
            // Cancel or close yields false, so the callback receives null.
            if (result.HasValue && result.Value)
            {
                path = dig.FileName == null ? null : new FileInfo(dig.FileName);
            }
    
            onPathObtained.RunAction(path);
        }
    }
}
