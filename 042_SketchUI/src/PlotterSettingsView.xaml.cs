/*
 * A print-to-scale settings window. Initialize fills the scale list according to the host's
 * features and then loads the paper sizes. The user picks levels, a scale, a paper size and an
 * orientation. The Preview button packs these into PrintToScaleEventArgs and raises PrintToScale,
 * then leaves the busy indicator on for the handler to clear through SetBusyIndicator. Levels is a
 * dependency property. PageSizesList, CurrentLevelID and the two combo item classes feed the XAML
 * bindings.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Core.Busi;
using Core.Sys;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;
using Telerik.Windows.Controls;

namespace Sketch.UI
{
    public partial class PlotterSettingsView : Core.UI.UIWindowBase, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only from the Preview button. The handler does the printing and should call
        /// SetBusyIndicator(false) when it is done.
        /// </summary>
        public event PrintToScaleEventHandler PrintToScale;

        public PlotterSettingsView()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        /// <summary>
        /// The loops cast ints back to PlotScaleEnum, so they rely on the enum values between each
        /// pair of bounds being contiguous.
        /// </summary>
        public void Initialize([NotNull] IHost iHost)
        {
            // If the host is a plugin, we use the plug-in provided scale options,
            //  otherwise we use ones suitable for our own printouts.
            if (iHost.HasFeature(ClientFeature.PlotWindowUseExpandedScales))
            {
                // Defaults to index 1 and is replaced by the position of s1_32 if that value falls
                // within the loop.
                int idx = 1;
                int itemscnt = 0;
                for (int i = (int)PlotScaleEnum.s1_1; i <= (int)PlotScaleEnum.s1_128; ++i)
                {
                    string sResID = SketchResIDAttribute.GetSketchResID((PlotScaleEnum)i);
                    string uiName = Data.Res.RC.GetStr(sResID);
                    _scaleCbx.Items.Add(new ScaleCbxItem((PlotScaleEnum)i, uiName));
                    if (i == (int)PlotScaleEnum.s1_32) idx = itemscnt;
                    ++itemscnt;
                }

                // In the expanded range, the s1_32 entry starts out selected.
                _scaleCbx.SelectedIndex = idx;
            }
            else
            {
                for (int i = (int)PlotScaleEnum.s1_2; i <= (int)PlotScaleEnum.s1_16; ++i)
                {
                    string sResID = SketchResIDAttribute.GetSketchResID((PlotScaleEnum)i);
                    string uiName = Data.Res.RC.GetStr(sResID);
                    _scaleCbx.Items.Add(new ScaleCbxItem((PlotScaleEnum)i, uiName));
                }

                // Index 1 is the second entry, which is the value after s1_2 in enum order.
                _scaleCbx.SelectedIndex = 1;
            }

            LoadPageSizes();
        }

        /// <summary>
        /// Adds one entry for every PaperSizes value, in enum order, to a new collection, and
        /// selects the first entry.
        /// </summary>
        public void LoadPageSizes()
        {
            PageSizesList = new ObservableCollection<PageSizeCbxItem>();
            var sizesArr = Enum.GetValues(typeof(PaperSizes));
            foreach (PaperSizes size in sizesArr)
            {
                PageSizesList.Add(new PageSizeCbxItem(size, size.GetUiName()));
            }

            _paperSizeCbx.SelectedIndex = 0;
        }

        public void SetBusyIndicator(bool busy)
        {
            _busyIndicator.IsBusy = busy;
        }

        [NotNull]
        public ObservableCollection<LevelPropData> Levels
        {
            get { return (ObservableCollection<LevelPropData>)GetValue(LevelsProperty); }
            set { SetValue(LevelsProperty, value); }
        }

        public static readonly DependencyProperty LevelsProperty =
            DependencyProperty.Register("Levels", typeof(ObservableCollection<LevelPropData>),
            typeof(PlotterSettingsView), new PropertyMetadata((PropertyChangedCallback)(null)));

        /// <summary>
        /// Reads 0 when no level is selected. Setting it does nothing if the value is already
        /// selected, is 0 or below, or matches no ID in Levels.
        /// </summary>
        public Int64 CurrentLevelID
        {
            get
            {
                LevelPropData lpd = _levelsCbx.SelectedItem as LevelPropData;
                if (lpd == null) return 0;
                return lpd.ID;
            }
            set
            {
                // Reading CurrentLevelID here compares against the current selection, so setting
                // the same ID again causes no reselection.
                if (_levelsCbx.Items == null) return;
                if (CurrentLevelID == value) return;

                if (value > 0)
                {
                    for (int i = 0; i < Levels.Count; ++i)
                    {
                        if (Levels[i].ID == value)
                        {
                            _levelsCbx.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        [NotNull]
        public ObservableCollection<PageSizeCbxItem> PageSizesList { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged([NotNull] String propName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
            }
        }

        private void _cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Nothing happens when PrintToScale has no subscribers, so the busy indicator is never
        /// turned on in that case.
        /// </summary>
        private void _previewBtn_Click(object sender, RoutedEventArgs e)
        {
            // Delegates need to be checked for null
            var evt = PrintToScale;
            if (evt != null)
            {
                // Show something to tell the user something is happening
                _busyIndicator.IsBusy = true;

                IDs levIDs = new IDs();
                if (_allLevelsChk.IsChecked == true)
                {
                    foreach (LevelPropData lpd in this.Levels) levIDs.Add(lpd.ID);
                }
                else
                {
                    LevelPropData lpd = _levelsCbx.SelectedItem as LevelPropData;
                    // Without a selected level there is nothing to print, so the indicator is
                    // turned off again and no event is raised.
                    if (lpd == null) { _busyIndicator.IsBusy = false; return; }
                    levIDs.Add(lpd.ID);
                }

                ScaleCbxItem si = _scaleCbx.SelectedItem as ScaleCbxItem;
                // If no scale is selected, 1:2 is used.
                PlotScaleEnum eScale = (si == null) ? PlotScaleEnum.s1_2 : si.ID;
                double scaleFactor = eScale.GetScaleFactor();

                // A direct cast is used here, unlike the level and scale combos, so an empty
                // selection would yield null.
                PageSizeCbxItem papSizeItem = (PageSizeCbxItem)_paperSizeCbx.SelectedItem;

                bool isLandscape = _landscapeRcbi.IsSelected;

                // The level IDs are converted to SktID for the event arguments.
                evt.Invoke(this, new PrintToScaleEventArgs(levIDs.Select(id => (SktID)id).ToArray(), scaleFactor, papSizeItem.PaperSize, isLandscape));
            }
        }

        /// <summary>
        /// When all levels are printed, the single-level picker and the scale picker are both
        /// disabled.
        /// </summary>
        private void _allLevelsChk_Clicked(object sender, RoutedEventArgs e)
        {
            _levelsCbx.IsEnabled = _allLevelsChk.IsChecked == false;
            _scaleCbx.IsEnabled = _allLevelsChk.IsChecked == false;
        }
    }

    /// <summary>
    /// Pairs a scale value with its display text. ToString returns the text, so the combo box shows
    /// it without a template.
    /// </summary>
    public class ScaleCbxItem
    {
        public PlotScaleEnum ID;
        public String UIName;

        public ScaleCbxItem(PlotScaleEnum id, String uiName)
        {
            ID = id;
            UIName = uiName;
        }

        public override string ToString()
        {
            return UIName;
        }
    }

    /// <summary>
    /// Pairs a paper size with its display text, shown by the combo box through ToString.
    /// </summary>
    public class PageSizeCbxItem
    {
        public PaperSizes PaperSize;
        public String UIName;

        public PageSizeCbxItem(PaperSizes paperSize, String uiName)
        {
            PaperSize = paperSize;
            UIName = uiName;
        }

        public override string ToString()
        {
            return UIName;
        }
    }
}
