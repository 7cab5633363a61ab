/*
 * Collects a list of building levels, each with a name, a ceiling height and a joist height, and
 * then asks the workspace controller to build either exterior walls from a roof outline or rooms
 * from exterior surfaces. Initialize must run before the window is shown: it caches the host, the
 * unit converter and the level-name namespace, seeds one default level and binds the window to
 * itself. Adding and editing go through a child LevelDataDlg whose Closed event is routed through
 * ShowLevelDataDlgResult to a per-action callback. Shared fields carry the target index, the item
 * being edited and whether the child dialog was accepted. Level names stay reserved in the names
 * namespace while they are in the list, and are released on delete or while an edit is open.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Sketch.Interface;
using Core.Sys;
using Core.UI;
using Sketch.Busi;
using Sketch.Data.Res;
using Sketch.MP;
using Sketch.UI.Settings;
using Sketch.UI.Logic;

namespace Sketch.UI
{
    /// <summary>
    /// Interaction logic for ExteriorWallsDlg.xaml
    /// </summary>
    public partial class ExteriorWallsDlg : UIWindowBase
    {
        private IHost _host;
        private Sketch.Busi.Namespace _nsNames;
        private UnitConvert _converter;
        private UnitConvert.ConvertFormat _format;
        /// <summary>
        /// Defaults for the first level and for each level created by New, taken from the document
        /// preferences in Initialize.
        /// </summary>
        private double _defaultCeilingHeight;
        private double _defaultJoistHeight;
        /// <summary>
        /// Chooses which controller method the OK button calls: GenerateExteriorWalls when true,
        /// GenerateRoomFromExSurfs when false.
        /// </summary>
        private bool _polyFromRoof;
        private WorkspaceController _wc;
        private Sketch.Busi.Namespace _nsCodes;

        public ExteriorWallsDlg()
        {
            InitializeComponent();
            Levels = new ObservableCollection<LevelData>();
            Title = RC.GetStr("MENU_GENERATE_EXT_WALLS");
            // Default source; the four-argument Initialize overwrites it, and the three-argument
            // overload passes true.
            this._polyFromRoof = true;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        public void Initialize(WorkspaceController wc, Sketch.Busi.Namespace nsNames, Sketch.Busi.Namespace nsCodes)
        {
            // Delegates with the roof as the polygon source.
            Initialize(wc, nsNames, nsCodes, true);
        }

        public ObservableCollection<LevelData> Levels { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        public void Initialize(WorkspaceController wc, Sketch.Busi.Namespace nsNames, Sketch.Busi.Namespace nsCodes, bool isSourceRoof)
        {
            this._wc = wc;
            DocumentPreferences pref = _wc.DocPrefs;

            _host = _wc.IHost;
            _nsNames = nsNames;
            _nsCodes = nsCodes;
            this._polyFromRoof = isSourceRoof;

            bool isMetric   =   _host.HasFeature(ClientFeature.Metric);
            _converter      =   new UnitConvert(isMetric);
            _format         =   isMetric ? UnitConvert.ConvertFormat.Meters : UnitConvert.ConvertFormat.FtInch;

            // These are static, so every later user of SketchUnitConverter formats with this
            // dialog's metric or feet-and-inch choice.
            SketchUnitConverter.Converter = _converter;
            SketchUnitConverter.Format = _format;

            _defaultCeilingHeight = pref.CeilingHeight;
            // Joist height is the surface extension length only when the extend-surfaces-down
            // preference is on; otherwise it is 0.
            _defaultJoistHeight = pref.ExtendSurfaceDown ? pref.ExtendSurfaceDownLength : 0;

            // Builds the first name from the localized level word plus " 1". Uniquify takes it by
            // ref and may change it before it is reserved in the namespace, so later levels cannot
            // reuse it.
            var name = string.Format(RC.GetStr("LEVEL") + " 1");
            _nsNames.Uniquify(ref name);
            _nsNames.Add(name);

            var data = new LevelData(name, _defaultCeilingHeight, _defaultJoistHeight);
            AddOrChangeLevelItem(data, -1);
            SetHeightLabel();
            UpdateButtonState();

            // Exposes Levels and the other public members to the XAML bindings.
            DataContext = this;
        }

        private string GetDisplayString(double value)
        {
            return _converter.MakeString(value, _format);
        }

        /// <summary>
        /// Total stacked height, where each level adds its ceiling plus joist; e.g. two levels of 8
        /// + 1 give 18, and an empty list gives 0.
        /// </summary>
        private double GetLevelsHeight()
        {
            return Levels.Sum(data => data.CeilingHeight + data.JoistHeight);
        }

        /// <summary>
        /// A negative index appends; otherwise the item at that index is replaced, so the index
        /// must be inside the list.
        /// </summary>
        private void AddOrChangeLevelItem(LevelData data, int index)
        {
            if (index < 0)
            {
                Levels.Add(data);
                return;
            }

            Levels[index] = data;
        }

        /// <summary>
        /// OK needs at least one level. Delete also needs more than one level, so deleting can
        /// never empty the list.
        /// </summary>
        private void UpdateButtonState()
        {
            _okBtn.IsEnabled = Levels.Count > 0;
            _editBtn.IsEnabled = _dgLevels.SelectedItems.Count == 1;
            _deleteBtn.IsEnabled = _dgLevels.SelectedItems.Count == 1 && Levels.Count > 1;
        }

        private void SetHeightLabel()
        {
            _heightValueLbl.Content = GetDisplayString(GetLevelsHeight());
        }

        /// <summary>
        /// State for the single child level dialog; it is set in ShowLevelData and read when that
        /// dialog closes.
        /// </summary>
        private LevelDataDlg _showLevelDataDialog;
        private EventHandler<Telerik.Windows.Controls.WindowClosedEventArgs> _showLevelDataEventHandler;
        private bool _addedOrChanged;
        private int _showLevelDataIndex;

        /// <summary>
        /// Opens the level editor modally and remembers which callback to run and which index to
        /// write to (-1 appends). _addedOrChanged is reset here so the callback sees only this
        /// dialog's outcome.
        /// </summary>
        private void ShowLevelData(EventHandler<Telerik.Windows.Controls.WindowClosedEventArgs> eventHandler, LevelData data, int index)
        {
            _showLevelDataEventHandler = eventHandler;
            _showLevelDataIndex = index;
            _addedOrChanged = false;
            _showLevelDataDialog = new LevelDataDlg();
            _showLevelDataDialog.SetOwner(this);
            var isMetric = _host.HasFeature(ClientFeature.Metric);
            _showLevelDataDialog.Initialize(data, isMetric, _nsNames);
            _showLevelDataDialog.Closed += ShowLevelDataDlgResult;
            _showLevelDataDialog.ShowDialog();
        }

        private LevelData _tempData;

        /// <summary>
        /// Runs on the child's Closed event. On cancel it only detaches and calls the callback. On
        /// accept it first stores the dialog's LevelData at the remembered index, reserves its name
        /// and sets _addedOrChanged. Callbacks receive null event args, so they must not use them.
        /// </summary>
        private void ShowLevelDataDlgResult(object sender, EventArgs e)
        {
            if (_showLevelDataDialog == null)
                return;

            if (!_showLevelDataDialog.DlgResult)
            {
                _showLevelDataDialog.Closed -= ShowLevelDataDlgResult;
                _showLevelDataDialog = null;
                _showLevelDataEventHandler(sender, null);
                return;
            }

            _showLevelDataDialog.Closed -= ShowLevelDataDlgResult;
            AddOrChangeLevelItem(_showLevelDataDialog.LevelData, _showLevelDataIndex);
            _nsNames.Add(_showLevelDataDialog.LevelData.LevelName);
            _addedOrChanged = true;
            _showLevelDataEventHandler(sender, null);
            _showLevelDataDialog = null;
        }

        /// <summary>
        /// Releases the level's name so it can be reused, then removes the level and refreshes the
        /// total height.
        /// </summary>
        private void _btnDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var selections = _dgLevels.SelectedItems;
            if (selections.Count == 1)
            {
                var data = (LevelData)selections[0];
                _nsNames.Remove(data.LevelName);
                Levels.Remove(data);
                SetHeightLabel();
            }

            UpdateButtonState();
        }

        /// <summary>
        /// The level's name is released before the editor opens, so the namespace does not hold the
        /// name being edited while the dialog is up; _btnEdit_ClickDlgResult reserves it again if
        /// the edit is cancelled.
        /// </summary>
        private void _btnEdit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var selections = _dgLevels.SelectedItems;
            if (selections.Count == 1)
            {
                var data = (LevelData)selections[0];
                var index = Levels.IndexOf(data);
                _nsNames.Remove(data.LevelName);
                _tempData = data;
                ShowLevelData(_btnEdit_ClickDlgResult, data, index);
            }
        }

        /// <summary>
        /// On cancel the released name is reserved again. On accept ShowLevelDataDlgResult has
        /// already reserved the new name, so only the height label needs refreshing.
        /// </summary>
        private void _btnEdit_ClickDlgResult(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
            if (!_addedOrChanged)
                _nsNames.Add(_tempData.LevelName);
            else
                SetHeightLabel();

            _dgLevels.SelectedItem = _tempData;
        }

        /// <summary>
        /// Starts from an unnamed level with the default heights; index -1 makes an accepted result
        /// append.
        /// </summary>
        private void _btnNew_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var data = new LevelData(string.Empty, _defaultCeilingHeight, _defaultJoistHeight);
            _tempData = data;
            ShowLevelData(_btnNew_ClickDlgResult, data, -1);
        }

        private void _btnNew_ClickDlgResult(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
            if (_addedOrChanged)
            { 
                SetHeightLabel();
                _dgLevels.SelectedItem = _tempData;
            }
        }

        private void _dgLevels_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs selectionChangeEventArgs)
        {
            UpdateButtonState();
        }

        private void _btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// DialogResult is set before the controller call. Levels.ToList() hands the controller a
        /// separate list rather than the bound collection.
        /// </summary>
        private void _btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;

            var errors = new List<string>();

            if (_polyFromRoof)
                _wc.GenerateExteriorWalls(Levels.ToList(), _nsCodes, errors);
            else
                _wc.GenerateRoomFromExSurfs(Levels.ToList(), _nsCodes, errors);

            Close();
        }
    }
}
