/*
 * Presents the files in the recycle bin folder as a smart list and lets the user restore one entry
 * or delete several or all of them. Two background workers do the slow work: one turns each file
 * name into a row (date, project, profile), and one deletes the files behind the chosen rows. Each
 * worker reports a running file count to a progress form, which is created before the worker
 * starts and closed in its completed handler. Deleting goes through a yes/no question: the click
 * handlers store the rows and raise the question, and HandleYesNoQuestion starts the delete
 * worker. Every finished delete reloads the list through GetData.
 */
using System;
using Core.Busi;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter.UI;
using Ixrerio.Busi.DataTransfer;
using Core.MP.Model.UI;
using Core.MP.Presenter;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.IO;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Busi;
using Ixrerio.MP.Global;
using Ixrerio.MP.Low;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data.SystemDoc;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.Data.XV;


namespace Ixrerio.MP.Proj.Model {
   public class RecycleBinSLModel : SmartListModel, IDisposable {
      /// <summary>
      /// These positions match the key order in RecycleBinSLRow: 1 is the project, 3 the file name
      /// and 4 the profile code, which are the same positions _btnRestore_Click reads.
      /// </summary>
      private const int PROJECT_INDEX = 1;
      private const int PATH_INDEX = 3;
      private const int PROFILE_CODE_INDEX = 4;

      /// <summary>
      /// Raised after each load of the list that is neither cancelled nor followed by a pending
      /// reload.
      /// </summary>
      public Action GetRecycleBinCompleteNotification;

      public RecycleBinSLModel( IXm8State xm8State ) :
         base( SmartListIDEnum.XM8RecycleBinSmartListID ) {

         _validData = true;
         _showErrorIcon = Visibility.Collapsed;

         // CommonInit must run before InitSmartList, because InitSmartList calls GetData, and
         // GetData uses the load worker that CommonInit creates.
         CommonInit( xm8State );
         this.Message = "";

         InitSmartList();
      }

      private void CommonInit( IXm8State xm8State ) {
         this.Xm8State = xm8State;
         this.Title = RS.RECYCLE_BIN_TITLE;
         this.ShowMsg = false;

         DefineRecycleBinTable();

         _bgwEmptyRecycleBin = new BackgroundWorker();
         _bgwEmptyRecycleBin.DoWork += BgwEmptyRecycleBinDoWork;
         _bgwEmptyRecycleBin.RunWorkerCompleted += BgwEmptyRecycleBinRunWorkerCompleted;
         _bgwEmptyRecycleBin.ProgressChanged += BgwEmptyRecycleBinProgressChanged;
         _bgwEmptyRecycleBin.WorkerReportsProgress = true;

         _bgwGetRecycleBin = new BackgroundWorker();
         _bgwGetRecycleBin.DoWork += BgwGetRecycleBinDoWork;
         _bgwGetRecycleBin.RunWorkerCompleted += BgwGetRecycleBinRunWorkerCompleted;
         _bgwGetRecycleBin.ProgressChanged += BgwGetRecycleBinProgressChanged;
         _bgwGetRecycleBin.WorkerReportsProgress = true;
         // Only the load worker accepts cancellation, so GetData can restart a load that is
         // running; a delete that has started always runs to the end.
         _bgwGetRecycleBin.WorkerSupportsCancellation = true;
      }

      public void Dispose() {
         Dispose( true );
      }

      protected virtual void Dispose( bool disposing ) {

      }

      #region Column Properties
      public SmartListColumn NameCol { get; set; }
      public SmartListColumn ProfileCol { get; set; }
      public SmartListColumn ProjCol { get; set; }
      public SmartListColumn FileNameCol { get; set; }
      public SmartListColumn DateCol { get; set; }
      public SmartListColumn ProfileCodeCol { get; set; }
      public SmartListColumn FlagsCol { get; set; }
      #endregion

      internal IXm8State Xm8State { get; set; }

      public delegate void CloseFormDelegate( bool dialogResult );
      internal event CloseFormDelegate CloseForm;

      public delegate void RecycleBinSLClosedDelegate( bool dialogResult, string selectedPLName );
      internal event MessageDelegate WarningMessage;
      internal event MessageDelegate InfoMessage;
      internal event YesNoQuestionDelegate YesNoQuestion;
      internal event OnChangedDelegate PropertyChanged;
      public delegate void OpenRecycleBinErrorLogDelegate( RecycleBinErrorLogPresenter recycleBinErrorLogPresenter );
      internal event OpenRecycleBinErrorLogDelegate OpenRecycleBinErrorLog;
      internal event ProgressFormShowDelegate progressFormShow;
      private bool _showMsg;

      internal bool ShowMsg {
         get {
            return this._showMsg;
         }
         set {
            this._showMsg = value;
            OnChange( "ShowMsg" );
         }
      }

      private string _message;

      internal string Message {
         get {
            return this._message;
         }
         set {
            this._message = value;
            OnChange( "Message" );
         }
      }

      private string _title;

      internal string Title {
         get {
            return this._title;
         }
         set {
            this._title = value;
            OnChange( "Title" );
         }
      }

      /// <summary>
      /// The setter raises no change notification, unlike Title, Message and ShowMsg, so a view
      /// reads this value only when it next queries it.
      /// </summary>
      public bool ValidData {
         get {
            return this._validData;
         }
         private set {
            this._validData = value;
         }
      }

      public Visibility ShowErrorIcon {
         get {
            return this._showErrorIcon;
         }
         private set {
            this._showErrorIcon = value;
         }
      }

      #region Init SmartList
      private void InitSmartList() {

         InitColumn();

         this.ShowGroupPanel = false;
         this.ShowSearchPanel = true;
         this.ShowComboBox = false;
         this.ShowButtonsPanel = false;
         this.ButtonListDockingSide = ButtonListDockSide.Right;
         this.Flags |= SLFlags.SL_NONE; // ShowCustomButtonList, ShowDeleteButton, DisplayNumberInRightCorner: no SLFlags member of that meaning, and nothing reads them

         this.NoneItemText = RS.RECYCLE_BIN_NONE;

         SetContextMenu();
         GetData();
      }

      private void InitColumn() {

         // Only date, project and profile are shown as columns; the file path and profile code
         // stay on each row and are reached through its keys.
         DateCol = new SmartListColumn( RecycleBinSLRow.DATE_COL, RS.IXRERIO_DATE, typeof( XWDateTime ),
            true, false, false, true, true, true ) { Width = 150 };
         this.ColumnsList.Add( DateCol );

         ProjCol = new SmartListColumn( RecycleBinSLRow.PROJECT_COL, RS.PROJECT, typeof( string ),
            true, false, false, true, true, true ) { Width = 150 };
         this.ColumnsList.Add( ProjCol );

         ProfileCol = new SmartListColumn( RecycleBinSLRow.PROFILE_COL, RS.IXRERIO_PROFILE, typeof( string ),
            true, false, false, true, true, true ) { Width = 100 };
         this.ColumnsList.Add( ProfileCol );
      }

      private void SetContextMenu() {
         // Prevent inappropriate MenuItems from appearing in the Recycle Bin SmartList
         this.RemoveCutCopyPasteDuplicate();
         this.RemoveSeparator( SEND_TO_MENU );

      }
      #endregion

      private void OnChange( string propName ) {
         // Every notifying property setter routes through here, passing the property name to the
         // subscriber if there is one.
         this.PropertyChanged?.Invoke( propName );
      }

      internal void NoneLinkClicked() {
         this.CloseForm?.Invoke( true );
      }

      /// <summary>
      /// Stores the rows and sets the empty flag, so HandleYesNoQuestion treats a delete of the
      /// selection exactly like emptying the bin.
      /// </summary>
      internal void _btnDelete_Click( List<SmartListRow> selectedRows ) {
         if (selectedRows != null && selectedRows.Count > 0) {
            this._smartListRowsToDelete = selectedRows;
            if (this.YesNoQuestion != null) {
               this._performingRecycleBinEmpty = true;
               YesNoQuestion( RS.GLOBAL_PROJ_SL_DELETE_ITEMS );
            }
         } else {
            WarningMessage(RS.RECYCLE_BIN_SELECT_ONE_DELETE);
         }
      }

      /// <summary>
      /// Each key array follows RecycleBinSLRow's key order, so index 1 is the project name, 3 the
      /// file path and 4 the profile code.
      /// </summary>
      internal void _btnRestore_Click([NotNull] List<object[]> selectedKeys ) {
         bool assignmentRenamed = false;
         bool result = false;

         if (selectedKeys.Count != 1) {
            WarningMessage( RS.RECYCLE_BIN_SELECT_ONE_RESTORE );
            return;
         }

         string restoreName = (string)selectedKeys[0][1];
         string restoreDate = restoreName;
         string profileDir = (string)selectedKeys[0][4];
         // Picks a free project name by adding a counter, for example "Proj" becomes "Proj1", then
         // "Proj2", until Exists reports no estimate of that name in the profile.
         int i = 1;
         while ( Xm8State.Xm8Tables.Estimate.Exists( profileDir, restoreDate ) ) {
            restoreDate = ((string)selectedKeys[0][1]) + i++;
            assignmentRenamed = true;
         }

         if ( Xm8State != null ) {
            EstData data = new EstData( Xm8State );
            // Loads the estimate from the recycle bin file; ResetExternalLinks and the rename are
            // applied to the loaded data before it is added back.
            result = data.Load( (string)selectedKeys[0][3], true, true );
            if ( result ) {
               if ( data.XNetInfo.TransactionID.Length > 0 ) {
                  data.ResetExternalLinks();
                  InfoMessage( RS.RECYCLE_BIN_RESTORE_ASSIGNMENT( restoreName ) );
               }
               if ( assignmentRenamed ) {
                  data.Info.ProjCode = restoreDate;
               }
            }
            // Add runs only when Load succeeded, because the && stops as soon as result is false.
            result = result && Xm8State.Xm8Tables.Estimate.Add( Xm8State, data );
         }
         if ( result ) {
            if ( assignmentRenamed ) {
               InfoMessage( RS.RECYCLE_BIN_RESTORE_NAME_CHANGED( restoreDate ) );
            } else {
               InfoMessage( RS.RECYCLE_BIN_RESTORE_SUCCESS( restoreDate ) );
            }

         } else {
            WarningMessage( RS.RECYCLE_BIN_RESTORE_FAILED );
         }
      }

      /// <summary>
      /// Returns without a prompt or message when no recycle bin document can be found; otherwise
      /// it marks every row for deletion.
      /// </summary>
      internal void _btnEmpty_Click(List<SmartListRow> allRows ) {
         RecycleBinDoc doc;
         if ( !Utils.GetRecycleBinDoc(  Xm8State.CoreTables, out doc ) ) {
            return;
         }
         this._smartListRowsToDelete = allRows;

         if ( this.YesNoQuestion != null ) {
            this._performingRecycleBinEmpty = true;
            YesNoQuestion( RS.RECYCLE_BIN_EMPTY_WARNING );
         }

      }

      /// <summary>
      /// The delete starts only on a "yes" answer and only when a delete or empty request has
      /// stored rows; a "no" leaves the stored rows and the flag unchanged.
      /// </summary>
      internal void HandleYesNoQuestion(bool result) {
         if (result) {
            if (this._performingRecycleBinEmpty && this._smartListRowsToDelete != null) {
               // The progress form is sized by row count, which matches the count the delete
               // worker reports.
               this._progressFormModel = GetProgressFormModel( this._smartListRowsToDelete.Count );
               this._bgwEmptyRecycleBin.RunWorkerAsync( this._smartListRowsToDelete );
            }
         }
      }

      private void BgwEmptyRecycleBinRunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e ) {
         if ( _progressFormModel != null ) {
            _progressFormModel.ProgressFormClose();
         }

         // reload the list
         GetData();

         this._performingRecycleBinEmpty = false;
      }

      private void BgwEmptyRecycleBinProgressChanged( object sender, ProgressChangedEventArgs e ) {
         if ( _progressFormModel != null && e != null) {
            // ProgressPercentage carries a running row count, not a percentage; it is paired with
            // the total passed to GetProgressFormModel.
            _progressFormModel.StepTo( e.ProgressPercentage );
         }
      }

      /// <summary>
      /// Runs on the worker thread and touches no instance state, only the rows it is passed.
      /// </summary>
      private static void BgwEmptyRecycleBinDoWork( object sender, DoWorkEventArgs e ) {
         if ( sender is BackgroundWorker worker ) {
            if ( e != null ) {
               List<SmartListRow> rows = e.Argument as List<SmartListRow>;
               RecycleBinSLRow recycleBinRow;
               if ( rows != null && worker != null) {
                  int deletedCount = 0;
                  foreach ( var Row in rows ) {
                     recycleBinRow = Row as RecycleBinSLRow;
                     if ( recycleBinRow != null ) {
                        if ( recycleBinRow.FileName != null ) {
                           SysFile.SafeDeleteFile( recycleBinRow.FileName );
                        }
                        // The count also goes up for rows with no file name, so progress can reach
                        // the total even when some files were not deleted.
                        deletedCount++;
                        worker.ReportProgress( deletedCount );
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// The form is shown through the progressFormShow subscriber; the returned model is kept so
      /// the worker handlers can step and close it.
      /// </summary>
      private ProgressFormModel GetProgressFormModel( int totalFiles ) {
         ProgressFormModel fRoller = new ProgressFormModel( RS.RECYCLE_BIN_EMPTY, totalFiles );
         ProgressFormPresenter pfPresenter = new ProgressFormPresenter( fRoller );
         this.progressFormShow?.Invoke( pfPresenter );
         return fRoller;
      }

      internal void GetData() {
         RecycleBinDoc doc;
         if ( !Utils.GetRecycleBinDoc( Xm8State.CoreTables, out doc ) ) {
            return;
         }

         // When the document has no path, the empty array still goes through the worker, so the
         // list is refreshed to empty.
         string[] allFiles = new string[0];
         if ( doc.Path != null ) {
            // validate the existence of the recycle bin directory
            if ( !System.IO.Directory.Exists( doc.Path ) ) {
               // A missing folder only sets the error state and leaves the current rows as they
               // are; no load is started.
               this.ValidData = false;
               this.ShowErrorIcon = Visibility.Visible;
               return;
            } else {
               allFiles = System.IO.Directory.GetFiles( doc.Path );
            }
         }

         // A running load is cancelled and the load is started again once it has completed.
         if ( _bgwGetRecycleBin.IsBusy ) {
            // The progress form of the running load stays open; the completed handler closes it
            // and calls GetData again.
            _reloadPending = true;
            _bgwGetRecycleBin.CancelAsync();
            return;
         }

         _progressFormModel = GetProgressFormModel( allFiles.Length );

         _bgwGetRecycleBin.RunWorkerAsync( allFiles );
      }

      private void BgwGetRecycleBinRunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e ) {
         if ( _progressFormModel != null ) {
            _progressFormModel.ProgressFormClose();
         }

         // A pending reload skips both the refresh and the notification for this load, because the
         // new load will raise them when it completes.
         if ( _reloadPending ) {
            _reloadPending = false;
            GetData();
            return;
         }

         // A cancelled load leaves the list unchanged.
         if ( e != null && !e.Cancelled ) {
            IEnumerable<SmartListRow> rows = e.Result as IEnumerable<SmartListRow>;
               this.RefreshList<SmartListRow>( rows );
         }

         GetRecycleBinCompleteNotification?.Invoke();
      }

      private void BgwGetRecycleBinProgressChanged( object sender, ProgressChangedEventArgs e ) {
         if ( _progressFormModel != null && e != null ) {
            _progressFormModel.StepTo( e.ProgressPercentage );
         }
      }

      private void BgwGetRecycleBinDoWork( object sender, DoWorkEventArgs e ) {
         BackgroundWorker worker = sender as BackgroundWorker;
         if ( e != null ) {
            string[] allFiles = e.Argument as string[];
            if ( allFiles != null ) {
               List<SmartListRow> rows = new List<SmartListRow>();

               // Without a worker the rows stay empty and that empty list becomes the result.
               if ( worker != null ) {
                  // get list of files in the data path directory
                  GetRecycleBinFileList( allFiles, worker, rows );
                  // This is checked after the loop, so a load cancelled part way through returns
                  // no partial rows.
                  if ( worker.CancellationPending ) {
                     e.Cancel = true;
                     return;
                  }
               }

               e.Result = rows;
            }
         }
      }


      internal void GetRecycleBinFileList( [NotNull]string[] allFiles, BackgroundWorker worker, [NotNull] List<SmartListRow> recycleBinRows ) {
         // skip path info to capture just filename and extension
         int processedFileCount = 0;
         foreach (var file in allFiles) {
            if ( worker != null && worker.CancellationPending ) {
               return;
            }
            try {
               // The last backslash marks where the file name starts; if there is none,
               // LastIndexOf gives -1 and the whole string is used.
               int start = file.LastIndexOf( '\\' );
               var fileName = file.Substring( start + 1 );

               ParseRecycleBinFileName( file, fileName, 0, -1, recycleBinRows );

               // The count rises only after a successful parse, so a file that throws is neither
               // listed nor counted in progress.
               processedFileCount++;
               if ( worker != null ) {
                  worker.ReportProgress( processedFileCount );
               }
            } catch {
               // just skip the processing of the file
            }
         }
      }

      /// <summary>
      /// Expects a name shaped like year_month_day_hour_minute_second_type.profile.project.ext,
      /// with six '_' pieces followed by three '.' pieces; the caller passes prevIndex 0 and
      /// curIndex -1 so the first piece starts at 0.
      /// </summary>
      private void ParseRecycleBinFileName( string filePath, [NotNull] string fileName, int prevIndex, int curIndex, [NotNull] List<SmartListRow> recycleBinRows ) {
         int year;
         int month;
         int day;
         int hour;
         int minute;
         int second;

         // A piece that is not a number leaves its value at 0 and does not throw.
         int.TryParse( GetNextNamePiece( fileName, '_', ref prevIndex, ref curIndex ), out year );
         int.TryParse( GetNextNamePiece( fileName, '_', ref prevIndex, ref curIndex ), out month );
         int.TryParse( GetNextNamePiece( fileName, '_', ref prevIndex, ref curIndex ), out day );
         int.TryParse( GetNextNamePiece( fileName, '_', ref prevIndex, ref curIndex ), out hour );
         int.TryParse( GetNextNamePiece( fileName, '_', ref prevIndex, ref curIndex ), out minute );
         int.TryParse( GetNextNamePiece( fileName, '_', ref prevIndex, ref curIndex ), out second );

         GetNextNamePiece( fileName, '.', ref prevIndex, ref curIndex ); // no need to assign the projectType
         var profileCode = GetNextNamePiece( fileName, '.', ref prevIndex, ref curIndex );
         var profileName = Xm8State.CoreTables.ProfileMethods.GetProfileName( profileCode );
         // The project piece needs a following '.', so a name with no extension makes
         // GetNextNamePiece throw and the file is skipped.
         var projectName = GetNextNamePiece( fileName, '.', ref prevIndex, ref curIndex );

         var recycleBinDate = new XWDateTime( year, month, day, hour, minute, second );
         recycleBinRows.Add( new RecycleBinSLRow(recycleBinDate, projectName, profileName, filePath, profileCode ) );
      }

      /// <summary>
      /// Returns the text from just after curIndex up to the next delim and moves both indexes
      /// forward. With "12_3" and '_', the first call returns "12" with curIndex 2. The next call
      /// searches from 3, finds no '_', so IndexOf gives -1 and Substring(3, -4) throws
      /// ArgumentOutOfRangeException.
      /// </summary>
      private static string GetNextNamePiece( [NotNull] string fileName, char delim, ref int prevIndex, ref int curIndex) {
         prevIndex = curIndex + 1;
         curIndex = fileName.IndexOf( delim, prevIndex );
         return fileName.Substring( prevIndex, curIndex - prevIndex );
      }

      private void DefineRecycleBinTable() {

      }

      /// <summary>
      /// An empty code or a null state returns false. The last used profile is written to the user
      /// document before ChangeProfile runs, and the result is ChangeProfile's.
      /// </summary>
      private static bool SwitchProfile( string profileCode, IXm8State xm8State ) {
         if ( string.IsNullOrEmpty( profileCode ) ) {
            return false;
         }

         if ( xm8State != null ) {
            xm8State.UserRecord.UserDoc.SetLastUsedProfile( xm8State.Application, profileCode );
         }
         return xm8State != null && xm8State.ChangeProfile(profileCode, out string msg );
      }

      /// <summary>
      /// Creates a new error log model and presenter on each click and passes them to the
      /// subscriber to open.
      /// </summary>
      public void _btnShowErrors_Click() {
         RecycleBinErrorLogModel recycleBinErrorLogModel = new RecycleBinErrorLogModel();
         RecycleBinErrorLogPresenter recycleBinErrorLogPresenter = new RecycleBinErrorLogPresenter( recycleBinErrorLogModel );

         OpenRecycleBinErrorLog?.Invoke( recycleBinErrorLogPresenter );
      }

      /// <summary>
      /// Set by the delete and empty requests, checked in HandleYesNoQuestion, and cleared only
      /// when the delete worker completes.
      /// </summary>
      private bool _performingRecycleBinEmpty;
      /// <summary>
      /// Set when GetData finds a load already running; the load's completed handler clears it and
      /// starts a new load.
      /// </summary>
      private bool _reloadPending;
      /// <summary>
      /// Shared by both workers: each load or delete replaces it with a new progress form before
      /// its worker starts.
      /// </summary>
      private ProgressFormModel _progressFormModel;
      private BackgroundWorker _bgwEmptyRecycleBin;
      private BackgroundWorker _bgwGetRecycleBin;
      private bool _validData;
      private Visibility _showErrorIcon;
      private List<SmartListRow> _smartListRowsToDelete;
   }
}
