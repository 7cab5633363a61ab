/*
 * Runs an import options dialog. It gathers search and highlight settings into an
 * XactContentsImportOptions object and, when importing from a file, lets the user pick one first.
 * Saved UI state is loaded through the model in the constructor and written back in DialogClosed.
 * The view supplies ShowOpenFileDialog, which ChooseFileCommand uses to get the file.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ImportOptionsPresenter : PresenterDialog<ImportOptionsModel>
    {
        public ImportOptionsPresenter(ImportOptionsModel model, int helpId)
            : base(model)
        {
            // Must be created before GetUIState below, because the property setters it triggers
            // write into this object.
            _importOptions = new XactContentsImportOptions();
            OKText = RS.GENERIC_OK_BUTTON;
            ShowBackgroundSearch = true;
            _helpId = helpId;
            OKCommand = new RelayCommand(() =>
                {
                    DialogResult = true;
                    CloseWindow();
                }) { IsEnabled = !_model.IsFileImport };
            CancelCommand = new RelayCommand(() =>
            {
                DialogResult = false;
                CloseWindow();
            });
            ChooseFileCommand = new RelayCommand(GoOpenFileDialog);

            // The callback assigns through the public setters, so the restored values also raise
            // change notifications and set EnableLimit.
            _model.GetUIState((doSearch, doHighlight, threshhold) =>
                {
                    DoBackgroundSearch = doSearch;
                    HighlightItems = doHighlight;
                    HighlightThreshold = threshhold;
                });
        }

        [CanBeNull]
        public Action<FileDialogArgs, Action<FileInfo>> ShowOpenFileDialog;

        XactContentsImportOptions _importOptions;

        [NotNull]
        public RelayCommand OKCommand { get; private set; }
        [NotNull]
        public ICommand CancelCommand { get; private set; }
        [NotNull]
        public ICommand ChooseFileCommand { get; private set; }

        [CanBeNull]
        public string Title { get; set; }
        [NotNull]
        public string OKText { get; set; }
        [CanBeNull]
        public FileInfo FI { get; private set; }

        public bool EnableLimit { get; private set; }

        /// <summary>
        /// Read from the model on every access, so it reflects the model's current value.
        /// </summary>
        public bool IsFileImport
        {
            get { return _model.IsFileImport; }
        }

        public XactContentsImportOptions ImportOptions
        {
            get { return _importOptions; }
        }


        public bool ShowBackgroundSearch { get; set; }

        public bool DoBackgroundSearch
        {
            get { return _importOptions.DoSearch; }
            set
            {
                _importOptions.DoSearch = value;
                OnChange(() => DoBackgroundSearch);
            }
        }

        public bool HighlightItems
        {
            get { return _importOptions.HighlightItems; }
            set
            {
                _importOptions.HighlightItems = value;
                // The limit control is enabled exactly when highlighting is on. Both notifications
                // are raised so the view refreshes the two bindings together.
                EnableLimit = value;
                OnChange(() => HighlightItems);
                OnChange(() => EnableLimit);
            }
        }

        public double HighlightThreshold
        {
            get { return _importOptions.HighlightItemsAbove; }
            set
            {
                _importOptions.HighlightItemsAbove = value;
                OnChange(() => HighlightThreshold);
            }
        }

        [NotNull]
        public string SelectedFileText 
        {
            get { return _selectedFileText; }
            set
            {
                // Notifies only on an actual change of text.
                if (_selectedFileText != value)
                {
                    _selectedFileText = value;
                    OnChange(() => SelectedFileText);
                }
            }
        }
        [NotNull]
        private string _selectedFileText = RS.NO_FILE_SELECTED_LOWER;

        public override void DialogClosed()
        {
            // Persists the current choices before base cleanup, so the next dialog can restore
            // them through GetUIState.
            _model.SaveUIState(DoBackgroundSearch, HighlightItems, HighlightThreshold);
            base.DialogClosed();
        }

        public override void Initialized()
        {
        }

        private void GoOpenFileDialog()
        {
            FileDialogArgs args = new FileDialogArgs { CheckPathExists = true, 
                                                DialogTitle = RS.EWD2_EXCEL_NAME_OF_FILE,
                                                DefaultExt = RS.EWD2_EXCEL_FILTER };

            // The callback handles both outcomes. A null file resets the text to the no-file label
            // and disables OK. A file shows its Name and enables OK.
            SysAction.RunAction(ShowOpenFileDialog, args, fi =>
                {
                    FI = fi;
                    SelectedFileText = FI != null ? FI.Name : RS.NO_FILE_SELECTED_LOWER;
                    OKCommand.IsEnabled = !(FI == null);
                });
        }

    }

}
