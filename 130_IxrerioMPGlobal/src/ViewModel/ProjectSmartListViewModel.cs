/*
 * Declares the state and surface of a project list view model: the events it raises to its view,
 * its row and context-menu commands, and the fields that hold selection, drag-and-drop, menu and
 * batch-send state. It implements INotifyPropertyChanged and IDataSelectionProvider. Listeners
 * subscribe to the events. The view assigns the public Action fields so the view model can open
 * dialogs and run work on the UI thread without referring to view types. The constants hold
 * registry subkey paths and executable names for the two mapping applications.
 */
#region using

using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Microsoft.Win32;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.PLData;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.PL;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.MergeWizard;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Data.ProjPLShared;
using static Ixrerio.Data.Access;

#endregion

namespace Ixrerio.MP.Global.ViewModel
{
    /// <summary>
    /// Hold Project list UI data and implementation method
    /// </summary>
    public partial class ProjectSmartListViewModel : INotifyPropertyChanged, IDataSelectionProvider
    {
        #region Event

        public event Action ResetColumns;
        
        #region PropertyChanged

        /// <summary>
        /// A field-like event stays null until a handler subscribes, so every raise of this or any
        /// event below needs a null check or the ?. operator.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region DropDraggedFile

        public event Core.MP.Model.SmartListModel.DropDraggedFilesDelegate DropDraggedFile;

        #endregion

        #region Decrypt

        /// <summary>
        /// Each of these events uses a delegate type named after the dialog or action it asks for,
        /// so a subscriber supplies the behaviour and its return value, if any, comes back to the
        /// raiser.
        /// </summary>
        public event DecryptDelegate Decrypt;
        public event EncryptDelegate Encrypt;
        public event OpenProjectFilterSLDelegate OpenProjectFilterSL;
        public event DisplayProjectInfoDelegate DisplayProjectInfo;
        public event InfoMessageDelegate InfoMessage;
        public event MessageDelegate DisplayWarning;
        public event MessageDelegate DisplaySeriousError;
        public event YesNoQuestionDelegate DisplayYesNoQuestion;

        public event EventHandler PrintMenuClick;
        public event EventHandler PrintPreviewMenuClick;
        public event EventHandler ExcelMenuClick;

        #endregion

        public event Action SelectedRowsChanged;

        public event Action<object, ProjectSLSelectionChangedEventArgs> SelectionChanged;
        public event ShowPropertyMapSaveFormDelegate ShowPropertyMapSaveForm;
        public event AskMappingQuestionDelegate AskMappingQuestion;
        public event RefreshXactNetDelegate RefreshXactNet;
        public event Action<ObservableCollection<Core.Data.SmartListRow>, string> ShowNotes;

        #endregion

        #region Properties

        /// <summary>
        /// Being readonly, this handler can be assigned only in an initializer or constructor, so
        /// it keeps one instance for the view model's lifetime.
        /// </summary>
        private readonly ProjectSmartListDataHandler _projectSmartListDataHandler;

        /// <summary>
        /// Command to handle row activated event
        /// </summary>
        public ICommand RowActivatedCommand { get; private set; }

        /// <summary>
        /// The private setter lets only this class assign the command, so bindings read a command
        /// that outside code cannot swap.
        /// </summary>
        public RelayCommand DuplicateCommand
        {
            get;
            private set;
        }
        public RelayCommand OpenCommand
        {
            get;
            private set;
        }
        public RelayCommand AddCommand
        {
            get;
            private set;
        }
        #endregion

        #region Fields

        /// <summary>
        /// As a public const, 5 is copied into every assembly that reads it, so changing it
        /// requires rebuilding those callers too.
        /// </summary>
        public const int MAX_OPEN = 5;
        public const String NOTES_REPORT = "PROJECT_NOTES";
        /// <summary>
        /// The @ prefix keeps the backslashes literal, so each one is a single registry path
        /// separator.
        /// </summary>
        private const string ATLAS_USA_BASE = @"Software\DeLorme";
        private const string ATLAS_USA_NAME_NEW = ("SA");
        private const string FIELD_VAL = "FLD";
        private const int MAP_TYPE_STREETS = 1;
        private const int MAP_TYPE_ATLAS_USA = 2;
        private const string ATLAS_USA_LOCATION = "Path";
        /// <summary>
        /// The DeLorme and SA text is repeated literally rather than built from ATLAS_USA_BASE and
        /// ATLAS_USA_NAME_NEW, so editing those constants does not change this pattern.
        /// </summary>
        private const string ATLAS_USA_PATTERN_NEW = @"Software\DeLorme\SA{0}\SysPaths\App\0";
        /// <summary>
        /// This is a format pattern with one {0} slot; formatting it with 12 yields sa12.exe.
        /// </summary>
        private const string ATLAS_USA_EXE_PATTERN = "sa{0}.exe";
        /// <summary>
        /// Unlike the pattern above, this value has no {0} slot, so formatting leaves it as
        /// streets.exe, the same text as STREETS_EXE.
        /// </summary>
        private const string ATLAS_USA_2012_EXE_PATTERN = "streets.exe";
        private const string STREETS_EXE = "streets.exe";

        private const string CONT_PROPERTY = @"Property";
        private const string STREETS_BASE = @"Software\Microsoft\AutoMap";
        /// <summary>
        /// This literal also repeats the text of STREETS_BASE, and its {0} names one subkey level
        /// between AutoMap and USA.
        /// </summary>
        private const string STREETS_PATTERN = @"Software\Microsoft\AutoMap\{0}\USA";

        /// <summary>
        /// Readonly fixes only which list the field refers to; the list's contents can still
        /// change, while _profilesAllowingClaimManager can also be reassigned.
        /// </summary>
        private readonly List<string> _profilesAllowingEagleView;
        private readonly List<string> _profilesAllowingGeoCodePictometry;
        private bool EditCommandShouldBeEnabled;
        private List<string> _profilesAllowingClaimManager;
        private bool _showThirdSeparator;
        private bool _isBusy;
        /// <summary>
        /// The field starts as an empty collection rather than null, so code that reads it right
        /// after construction can enumerate it.
        /// </summary>
        private ObservableCollection<IPagedSmartListRow> _selectedRows = new ObservableCollection<IPagedSmartListRow>();
        private int _projectCount;
        private bool _roofMeasurementEnabled;
        private bool _propertyMeasurementEnabled;
        private Ixrerio.MP.Global.Model.ProjFilterSLModel _projFilterSlModel;
        private string _selectedFilterCode;
        private bool _isRemote;
        
        private ProjectSLRow _selectedProject;
        private List<ProjectsDragContainer> _dragContainer;
        private object _payload;
        private object _dataFiles;
        private bool _isDroppingPossible;
        private string _dragActionContent;
        private RoofRequestNotePresenter _notePresenter;
        private RoofMeasurementRequestAsync _roofRequest;
        private SelectionMode _selectionMode;
        private bool _allowValuationAssignment;
        private bool _resetQualityReviewEnabled;
        private bool _resetQualityReviewVisible;
        private bool _activityReportVisible;
        private bool _breakCheckedOutStatusVisible;
        private bool _is360Valuation;

        /// <summary>
        /// This and the Action fields below are public delegate fields rather than events, so any
        /// caller can replace or invoke them, and each stays null until the view assigns it.
        /// </summary>
        public Action<Action> SetFilterOnUIThread;

        public Action<Ixrerio.MP.Global.Presenter.MergeWizard.MergeWizardPresenter> ShowMergeWizardView;

        public Action<RoofRequestNotePresenter> ShowNoteDialog;

        public Action<MultAdmDLImportLogPresenter> ShowResultDialog;

        #endregion

        #region Documents Data

        #region Menu Items

        private ContextMenuController _createValuationAssignment;

        private ContextMenuController _decryptMenuItem;

        private ContextMenuController _encryptMenuItem;

        private ContextMenuController _roofMeasurementsMenuItemOptions;

        private ContextMenuController _propertyMeasurementsMenuItemOptions;

        private ContextMenuController _removePaymentTrackerMenuItem;

        private ContextMenuController _archiveMenuItem;

        private ContextMenuController _microsoftMappingMenuItem;

        private ContextMenuController _deLORMEMappingMenuItem;

        private ContextMenuController _duplicateMenuItem;

        private ContextMenuController _openInLordeVex;

        private ContextMenuController _printMenu;
        private ContextMenuController _mergeProjectsMenuItem;

        private ContextMenuController _activityReportMenuItem;

        private ContextMenuController _sendToOnlineMenuItem;

        private ContextMenuController _ViewProjectMenuItem;

        private ContextMenuController _DeleteProjectMenuItem;

        private ContextMenuController _resetQualityReviewMenuItem;

        private ContextMenuController _markAsOpenedMenuItem;

        private ContextMenuController _markAsUnopenedMenuItem;

        private ContextMenuController _breakCheckedOutMenuItem;
        
        private ContextMenuController _sendToPSAMenuItem;

        #endregion Menu Items

        #endregion Documents Data

        #region Dialogs

        /// <summary>
        /// The caller passes a callback that the dialog code invokes with a bool and a string, so
        /// the result arrives asynchronously instead of as a return value.
        /// </summary>
        public Action<Action<bool, string>> LaunchPasswordDialog;

        #endregion Dialogs

        private bool _showRequestRoofMeasurements;
        private bool _showRequestPropertyMeasurements;

        /// <summary>Run complete number counters.</summary>
        private int _psaSuccessCnt;

        /// <summary>Run total number counter.</summary>
        private int _psaTotalCnt;

        /// <summary>Temporary list of remaining claims to send as a batch</summary>
        private List<ProjItem> _psaRemainingItemsToSend;

        /// <summary>Temporary existing IXRERIO Connection State</summary>
        private IXm8State _psaTempXm8State;
    }
}
