/*
 * Builds and runs a property page for a sketch View, with its controls made in code rather than
 * markup. Initialize creates the check boxes and a CheckMap table that ties each box to a display
 * flag, then FormInit builds the layout and loads the view's current state into the controls.
 * FormValidate checks the name and font size before the host dialog commits, and FormExit writes
 * the controls back to the View, its display flags and the document's grid preference. The
 * CheckMap table is read in both directions, so loading and saving apply the same reverse and
 * extended rules. Initialize must run before any other member, because they all use _pView and the
 * controls it creates.
 */
namespace Sketch.UI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Collections.Generic;
    using Telerik.Windows.Controls;
    using System.Windows.Media;

    using Sketch.Sys;
    using Sketch.Busi;
    using Core.UI;
    using Core.Sys;
    using Sketch.Interface;
    using Sketch.Data.Res;
    using static Core.MP.Model.MessageBoxModel;

    using Label = System.Windows.Controls.Label;
    using TextBox = System.Windows.Controls.TextBox;
    using CheckBox = System.Windows.Controls.CheckBox;
    using Canvas = System.Windows.Controls.Canvas;
    using GroupBox = Telerik.Windows.Controls.GroupBox;

    /// <summary>
    /// Interaction logic for ViewGenPage.xaml
    /// </summary>
    public partial class ViewGenPage : BasePropPage 
    {
        #region Constructor

        /// <summary>
        /// InitializeComponent loads the markup part of the page, which must supply LayoutRoot;
        /// every other control is added to it later by CreateUI.
        /// </summary>
        public ViewGenPage()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets up all state for the page. The dialog must be a ViewPropDlg whose object is a View,
        /// otherwise _pView stays null and FormInit fails on its first use of it. The check boxes
        /// must exist before the table is built, and the table must exist before FormInit runs.
        /// </summary>
        public void Initialize(BasePropDlg propDlg, bool hideRoofAnnotations, bool useMetric, bool outsidbrimeRel)
        {
            this.Initialize(propDlg);
            _useMetric = useMetric;
            _outsidbrimeRel = outsidbrimeRel;
            _viewPropDlg = propDlg as ViewPropDlg;
            if (_viewPropDlg != null)
            {
                _pView = _viewPropDlg.GetObj() as View;
            }

            // The check boxes are made here rather than in CreateUI because _checkMap needs the
            // instances first; CreateUI only gives them text and margins.
            _measurementsChk = new CheckBox();

            _labelsChk = new CheckBox();
            _annotationsChk = new CheckBox();
            _floorCoveringChk = new CheckBox();
            _ceilingSurfacesChk = new CheckBox();
            _bearingWallsChk = new CheckBox();
            _legendChk = new CheckBox();
            _footingsChk = new CheckBox();
            _framingChk = new CheckBox();
            _importedUnderlayChk = new CheckBox();
            _underStairsChk = new CheckBox();
            _roofAnnotationsChk = new CheckBox();
            _locksChk = new CheckBox();
            _gridChk = new CheckBox();
            _tipBoxChk = new CheckBox();

            // Each entry is (box, flag, reverse, extended). Reverse means the box shows the
            // opposite of the flag: for annotations, kNotes off shows a ticked box. Extended
            // entries use the extended flag set. The grid box is left out because its value lives
            // in the document preferences instead.
            _checkMap = new CheckMap[]
            {
                new CheckMap(_measurementsChk, (uint)ObjectDisplayFlags.kMeasurements, false, false),
                new CheckMap(_ceilingSurfacesChk, (uint)ObjectDisplayFlags.kSurfaces, false, false),
                new CheckMap(_annotationsChk, (uint)ObjectDisplayFlags.kNotes, true, false),
                new CheckMap(_roofAnnotationsChk, (uint)ObjectDisplayFlags.kRoofAnnotation, false, false),
                new CheckMap(_locksChk, (uint)ObjectDisplayFlags.kRoofMeasurementLocks, false, true),
                new CheckMap(_labelsChk, (uint)ObjectDisplayFlags.kLabels, false, false),
                new CheckMap(_legendChk, (uint)ObjectDisplayFlags.kLegend, false, false),
                new CheckMap(_footingsChk, (uint)ObjectDisplayFlags.kFootings, false, false),
                new CheckMap(_framingChk, (uint)ObjectDisplayFlags.kFraming, false, false),
                new CheckMap(_floorCoveringChk, (uint)ObjectDisplayFlags.kFloorCoverings, false, false),
                new CheckMap(_importedUnderlayChk, (uint)ObjectDisplayFlags.kImportedUnderlayImage, false, false),
                new CheckMap(_underStairsChk, (uint)ObjectDisplayFlags.kRoomsUnderStairs, false, false),
                new CheckMap(_bearingWallsChk, (uint)ObjectDisplayFlags.kShowRoofBearingWall, false, true),
                new CheckMap(_tipBoxChk, (uint)ObjectDisplayFlags.kShowTipBox, false, true),
            };

            // Builds the controls and loads the view's values into them; it reads _checkMap, so it
            // must follow the table.
            FormInit();

            // A hidden roof-annotations box still keeps the value FormInit loaded, so FormExit
            // writes that flag back unchanged.
            if (hideRoofAnnotations)
            {
                _roofAnnotationsChk.Visibility = Visibility.Collapsed;
            }
            else
            {
                _roofAnnotationsChk.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Working views hide the name box (see FormInit), so focus is set only when it is shown.
        /// </summary>
        public override void SetFocusToFirstField()
        {
            if (_nameTbx.Visibility == Visibility.Visible)
                _nameTbx.Focus();
        }

        /// <summary>
        /// Returns false at the first failed check, after warning the user and moving focus to the
        /// bad field; true lets the dialog commit.
        /// </summary>
        public override bool FormValidate(bool complain)
        {
            // A working view's name cannot be edited, so the empty and duplicate name checks apply
            // only to other views.
            if (!_pView.IsWorkingView)
            {
                if (_nameTbx.Text.Trim().Length == 0)
                {
                    MessageBoxNew.Warning(_viewPropDlg, RS.SKT_RESULT_MSG_NAME_CANT_BE_EMPTY);
                    _nameTbx.Focus();
                    return false;
                }

                // The lookup uses the trimmed name. A match that is this same view, by ID, passes,
                // so keeping the current name is allowed.
                View v = _pView.Document.GetView(_nameTbx.Text.Trim());
                if (v != null && v.ID != _pView.ID)
                {
                    MessageBoxNew.Warning(_viewPropDlg, RS.NAME_ALREADY_USED);
                    _nameTbx.Focus();
                    return false;
                }
            }

            // Plan and elevation views are the only ones that show font sizes. The 6 to 48 range
            // matches the spinner limits set in FormInit; for example 5 or 49 is rejected.
            bool roomView = (_pView.Type == View.ViewType.Plan || _pView.Type == View.ViewType.Elevation);
            if (roomView)
            {
                // If the spinner holds no value, Convert.ToInt32 gives 0, which fails the range
                // test.
                int size = Convert.ToInt32(_labelFontSizeSpn.Value);
                if (size < 6 || size > 48)
                {
                    MessageBoxNew.Warning(_viewPropDlg, RS.FONT_SIZE_WRONG);
                    _labelFontSizeSpn.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// On cancel the view is left untouched. On commit the order is: name and user-view flags,
        /// detail level, mapped flags, grid, text settings, then rounding.
        /// </summary>
        public override void FormExit(bool commit)
        {
            if (!commit)
            {
                return;
            }

            // Here roomView includes elevation views, unlike the roomView variable in FormInit,
            // which means plan only.
            bool userView = _pView.IsUserView;
            bool roomView = (_pView.Type == View.ViewType.Plan || _pView.Type == View.ViewType.Elevation);

            if (userView)
            {
                if (!_pView.IsWorkingView)
                {
                    // Only non-working user views take the edited name; FormValidate has already
                    // made sure it is non-empty and unique.
                    _pView.Code = _nameTbx.Text.Trim();
                }
                _pView.SetDisplayFlag((uint)ObjectDisplayFlags.kMoldmiteInfo, false);
                _pView.SetDisplayFlag((uint)ObjectDisplayFlags.kMoldmiteInfo, true);

                if (_pView.Type == View.ViewType.Camera)
                {
                    _pView.InitCamera(false);
                }
            }
            // Maps the combo index onto three exclusive flags: 0 sets outline, 2 high detail, 3
            // super detail, and 1 (normal) clears all three. An index of -1, with nothing
            // selected, also clears all three.
            int iSel = _detailsCbx.SelectedIndex;
            _pView.SetDisplayFlag((uint)ObjectDisplayFlags.kOutline, iSel == 0);
            _pView.SetDisplayFlag((uint)ObjectDisplayFlags.kHighDetail, iSel == 2);
            _pView.SetDisplayFlag((uint)ObjectDisplayFlags.kSuperDetail, iSel == 3);

            for (int i = 0; i < _checkMap.Length; i++)
            {
                bool isOn;
                // An unset (indeterminate) box counts as off before reversal, so for the reversed
                // annotations entry it would turn kNotes on.
                isOn = _checkMap[i].checkBox.IsChecked.HasValue ? _checkMap[i].checkBox.IsChecked.Value : false;
                if (_checkMap[i].reverse)
                    isOn = !isOn;

                // Extended entries go to the separate extended flag set and standard entries to
                // the ordinary one, matching how FormInit read them.
                if (!_checkMap[i].extended)
                {
                    _pView.SetDisplayFlag(_checkMap[i].viewFlag, isOn);
                }
                else
                {
                    _pView.SetExtDisplayFlag(_checkMap[i].viewFlag, isOn);
                }
            }

            // Until display flags pushed to document dialog, store grid here
            if (_pView.Document != null && _pView.Document.DocPrefs != null)
                _pView.Document.DocPrefs.Grid = _gridChk.IsChecked.HasValue ? _gridChk.IsChecked.Value : false;

            // The combo index is cast straight to the enum, which works because InitSubLabelOpt
            // adds items in enum order. Name sets only kSubroomLabels, Number only kSubroomShape,
            // Both sets both, and any other index clears both.
            if (roomView)
            {
                SubroomLabelOption labeling = (SubroomLabelOption)_labelingCbx.SelectedIndex;
                _pView.SetDisplayFlag((uint)ObjectDisplayFlags.kSubroomLabels, (labeling == SubroomLabelOption.Name || labeling == SubroomLabelOption.Both));
                _pView.SetDisplayFlag((uint)ObjectDisplayFlags.kSubroomShape, (labeling == SubroomLabelOption.Number || labeling == SubroomLabelOption.Both));

                // The values were range-checked in FormValidate, so they are written as whole
                // points.
                _pView.BaseFontPoints = Convert.ToInt32(_labelFontSizeSpn.Value);
                _pView.MsrFontPoints = Convert.ToInt32(_measrFontSizeSpn.Value);
            }
            // Rounding is written for every view type. The getters read the combos' selected
            // items, so each combo needs a selection, which FormInit provides when the stored
            // increment matches an option.
            _pView.MsrRounding = MsrRounding;
            _pView.RoofMsrRounding = RoofMsrRounding;
        }

        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// Builds the controls, then copies the view's name, type, detail level, flags, font sizes
        /// and rounding into them, and finally enables or disables controls by view type.
        /// </summary>
        private void FormInit()
        {
            // Create all user interface controls
            CreateUI();

            bool userView = _pView.IsUserView;
            // roomView means plan only here, while isElevationView is tracked separately; several
            // controls below are enabled for one type but not the other.
            bool roomView = _pView.Type == View.ViewType.Plan;
            bool isElevationView = _pView.Type == View.ViewType.Elevation;

            string nameStr;

            // The name text box and the name value label sit at the same place; exactly one of
            // them is hidden, depending on whether this is the working view.
            if (_pView.IsWorkingView)
            {
                _nameTbx.Visibility = Visibility.Hidden;
                _nameValueLbl.Content = RS.IDS_WORKING_VIEW;
            }
            else
            {
                _nameValueLbl.Visibility = Visibility.Hidden;
                nameStr = _pView.Code;
                // The stored built-in names are matched without regard to case and shown with
                // localized text, for example "default print view". On commit, FormExit writes
                // whatever the box shows back as Code.
                if (string.Compare("Default Print View", nameStr, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    nameStr = RS.SKT_VIEW_DEFAULT_PRINT_VIEW;
                }
                else if (string.Compare("Thumbnail Print View", nameStr, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    nameStr = RS.SKT_VIEW_THUMBNAIL_PRINT_VIEW;
                }
                _nameTbx.Text = nameStr;
            }

            // Set the type
            string viewTypeString = "";
            // View types outside the three listed leave the type label blank.
            switch (_pView.Type)
            {
                case View.ViewType.Plan:
                    viewTypeString = RS.IDS_TIP_PLAN_VIEW;
                    break;

                case View.ViewType.Elevation:
                    viewTypeString = RS.IDS_TIP_ELEVATION_VIEW;
                    break;

                case View.ViewType.Camera:
                    viewTypeString = RS.IDS_TIP_CAMERA_VIEW;
                    break;

                default:
                    break;
            }
            _typeValueLbl.Content = viewTypeString;

            // Add items to combo boxes
            _detailsCbx.Items.Add(RS.DETAIL_OUTLINE);
            _detailsCbx.Items.Add(RS.DETAIL_NORMAL);
            _detailsCbx.Items.Add(RS.HIGH_DETAIL);
            _detailsCbx.Items.Add(RS.DETAIL_SUPER);
            // Checks run in the order outline, high, super, so if several flags are on the first
            // one wins; if none is on, index 1 (normal) is chosen. This is the inverse of
            // FormExit's mapping.
            if (_pView.IsDisplayFlagOn((uint)ObjectDisplayFlags.kOutline))
            {
                _detailsCbx.SelectedIndex = 0;
            }
            else if (_pView.IsDisplayFlagOn((uint)ObjectDisplayFlags.kHighDetail))
            {
                _detailsCbx.SelectedIndex = 2;
            }
            else if (_pView.IsDisplayFlagOn((uint)ObjectDisplayFlags.kSuperDetail))
            {
                _detailsCbx.SelectedIndex = 3;
            }
            else
            {
                _detailsCbx.SelectedIndex = 1;
            }

            // Set Checkboxes based on View Flags
            for (int i = 0; i < _checkMap.Length; i++)
            {
                bool isOn;
                if (!_checkMap[i].extended)
                {
                    isOn = _pView.IsDisplayFlagOn(_checkMap[i].viewFlag);
                }
                else // extended
                {
                    isOn = _pView.IsExtDisplayFlagOn(_checkMap[i].viewFlag);
                }

                if (_checkMap[i].reverse)
                    isOn = !isOn;

                _checkMap[i].checkBox.IsChecked = isOn;
            }

            // Without a document or preferences the grid box keeps its default unticked state, and
            // FormExit then skips writing it.
            if (_pView.Document != null && _pView.Document.DocPrefs != null)
                _gridChk.IsChecked = _pView.Document.DocPrefs.Grid;

            // Other view types keep the spinners at the 6 set in CreateUI and leave the labelling
            // combo empty, with those controls disabled below.
            if (roomView || isElevationView)
            {
                InitSubLabelOpt();

                _labelFontSizeSpn.Minimum = 6;
                _labelFontSizeSpn.Maximum = 48;

                // Clamps stored sizes into the spinner range: 72 becomes 48 and 4 becomes 6. The
                // uint cast turns a negative size into a very large value, so -1 also becomes 48.
                uint fontSize = (uint)_pView.BaseFontPoints;

                if (fontSize < 6)
                    fontSize = 6;
                else if (fontSize > 48)
                    fontSize = 48;
                _labelFontSizeSpn.Value = fontSize;

                _measrFontSizeSpn.Minimum = 6;
                _measrFontSizeSpn.Maximum = 48;

                fontSize = (uint)_pView.MsrFontPoints;

                if (fontSize < 6)
                    fontSize = 6;
                else if (fontSize > 48)
                    fontSize = 48;
                _measrFontSizeSpn.Value = fontSize;
            }

            // Measurement rounding
            List<RoundingOpt> roundingOpts = UserPreferences.GetMeasurementRoundingOptions(_useMetric, false);
            foreach (RoundingOpt roundingOpt in roundingOpts)
            {
                _measrRoundingCbx.Items.Add(roundingOpt);
                _roofMeasrRoundingCbx.Items.Add(roundingOpt);
            }
            MsrRounding = _pView.MsrRounding;
            RoofMsrRounding = _pView.RoofMsrRounding;

            // Disabled if not a user View
            _nameTbx.IsEnabled = userView;
            _nameLbl.IsEnabled = userView;

            // Ceiling surfaces are enabled only when the view is neither plan nor elevation, which
            // is the opposite of measurements, labels and annotations.
            _measurementsChk.IsEnabled = roomView || isElevationView;
            _ceilingSurfacesChk.IsEnabled = !(roomView || isElevationView);
            _labelsChk.IsEnabled = roomView || isElevationView;
            _labelingLbl.IsEnabled = roomView || isElevationView;
            _labelingCbx.IsEnabled = roomView || isElevationView;
            _annotationsChk.IsEnabled = roomView || isElevationView;
            _roofAnnotationsChk.IsEnabled = roomView || isElevationView;
            // The locks box is hidden rather than disabled when _outsidbrimeRel is set.
            _locksChk.Visibility = _outsidbrimeRel ? Visibility.Collapsed : Visibility.Visible;
            _labelFontSizeLbl.IsEnabled = roomView || isElevationView;
            _labelFontSizeSpn.IsEnabled = roomView || isElevationView;
            // Footings stay available for plan and camera views; the items from legend to bearing
            // walls are available for plan views only.
            _footingsChk.IsEnabled = !isElevationView;
            _legendChk.IsEnabled = roomView;
            _floorCoveringChk.IsEnabled = roomView;
            _importedUnderlayChk.IsEnabled = roomView;
            _underStairsChk.IsEnabled = roomView;
            _bearingWallsChk.IsEnabled = roomView;
            _importedUnderlayChk.IsChecked = _pView.IsDisplayFlagOn((uint)ObjectDisplayFlags.kImportedUnderlayImage);
        }

        // Create user interface controls
        // Do not include standard controls (OK, Cancel, Help, etc)
        private void CreateUI()
        {
            // Create Labels
            _nameLbl = new Label();
            // The name label is at x=2 and its value at x=104, where the name text box also sits.
            // Type follows the same pattern 25 pixels lower.
            _nameLbl.Content = RS.NAME + ":";
            _nameLbl.HorizontalAlignment = HorizontalAlignment.Left;
            _nameLbl.VerticalAlignment = VerticalAlignment.Top;
            _nameLbl.Margin = new Thickness(2, 0, 0, 0);

            _nameValueLbl = new Label();
            _nameValueLbl.Content = RS.LOWER_CASE_NAME;
            _nameValueLbl.HorizontalAlignment = HorizontalAlignment.Left;
            _nameValueLbl.VerticalAlignment = VerticalAlignment.Top;
            _nameValueLbl.Margin = new Thickness(104, 0, 0, 0);

            _typeLbl = new Label();
            _typeLbl.Content = RS.TYPEID_INITIAL_CAP;
            _typeLbl.HorizontalAlignment = HorizontalAlignment.Left;
            _typeLbl.VerticalAlignment = VerticalAlignment.Top;
            _typeLbl.Margin = new Thickness(2, 25, 0, 0);

            _typeValueLbl = new Label();
            _typeValueLbl.Content = RS.TYPEID_LOWER_CASE;
            _typeValueLbl.HorizontalAlignment = HorizontalAlignment.Left;
            _typeValueLbl.VerticalAlignment = VerticalAlignment.Top;
            _typeValueLbl.Margin = new Thickness(104, 25, 0, 0);

            _detailsLbl = new Label();
            _detailsLbl.Content = RS.DETAILS + ":";
            _detailsLbl.HorizontalAlignment = HorizontalAlignment.Left;
            _detailsLbl.VerticalAlignment = VerticalAlignment.Top;
            _detailsLbl.Margin = new Thickness(300, 10, 0, 0);

            _labelFontSizeLbl = new Label();
            _labelFontSizeLbl.Content = RS.LABEL_FONT_SIZE + ":";
            _labelFontSizeLbl.HorizontalAlignment = HorizontalAlignment.Left;
            _labelFontSizeLbl.VerticalAlignment = VerticalAlignment.Top;
            _labelFontSizeLbl.Margin = new Thickness(10, 5, 0, 0);

            _measrFontSizeLbl = new Label();
            _measrFontSizeLbl.Content = RS.MEASUREMENT_FONT_SIZE + ":";
            _measrFontSizeLbl.HorizontalAlignment = HorizontalAlignment.Left;
            _measrFontSizeLbl.VerticalAlignment = VerticalAlignment.Top;
            _measrFontSizeLbl.Margin = new Thickness(10, 28, 0, 0);

            _measrRoundingLbl = new Label();
            _measrRoundingLbl.Content = RS.MEASUREMENT_ROUNDING + ":";
            _measrRoundingLbl.HorizontalAlignment = HorizontalAlignment.Left;
            _measrRoundingLbl.VerticalAlignment = VerticalAlignment.Top;
            _measrRoundingLbl.Margin = new Thickness(10, 55, 0, 0);

            _roofMeasrRoundingLbl = new Label();
            _roofMeasrRoundingLbl.Content = RS.ROOF_MEASUREMENT_ROUNDING + ":";
            _roofMeasrRoundingLbl.HorizontalAlignment = HorizontalAlignment.Left;
            _roofMeasrRoundingLbl.VerticalAlignment = VerticalAlignment.Top;
            _roofMeasrRoundingLbl.Margin = new Thickness(10, 81, 0, 0);

            _labelingLbl = new Label();
            _labelingLbl.Content = RS.LABELING + ":";
            _labelingLbl.HorizontalAlignment = HorizontalAlignment.Left;
            _labelingLbl.VerticalAlignment = VerticalAlignment.Top;
            _labelingLbl.Margin = new Thickness(300, 5, 0, 0);

            // Text box
            _nameTbx = new TextBox();
            _nameTbx.HorizontalAlignment = HorizontalAlignment.Left;
            _nameTbx.VerticalAlignment = VerticalAlignment.Top;
            _nameTbx.Width = 156;
            _nameTbx.Height = 21;
            _nameTbx.Margin = new Thickness(104, 0, 0, 0);

            // Create GroupBoxes
            _groupBox1 = new GroupBox();
            _groupBox1.Width = 413;
            _groupBox1.Height = 180;
            _groupBox1.HorizontalAlignment = HorizontalAlignment.Left;
            _groupBox1.VerticalAlignment = VerticalAlignment.Top;
            _groupBox1.Margin = new Thickness(0, 50, 0, 0);
            _groupBox1.Header = "";

            //Line around the first GroupBox
            Border b = new Border();
            b.Width = 411;
            b.Height = 171;
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            b.Margin = new Thickness(1, 58, 0, 0);
            b.CornerRadius = new CornerRadius(4);
            b.BorderThickness = new Thickness(1);
            b.BorderBrush = new SolidColorBrush(Colors.Gray);

            _groupBox2 = new GroupBox();
            _groupBox2.Width = 413;
            _groupBox2.Height = 130;
            _groupBox2.HorizontalAlignment = HorizontalAlignment.Left;
            _groupBox2.VerticalAlignment = VerticalAlignment.Top;
            _groupBox2.Margin = new Thickness(0, 230, 0, 0);
            _groupBox2.Header = RS.TEXT;

            // Canvases inside group boxes              
            _canvas1 = new Canvas();
            // A negative margin pulls each canvas out to the group box's edges, so the child
            // margins below are measured close to the box corner.
            _canvas1.Margin = new Thickness(-6);
            _canvas1.VerticalAlignment = VerticalAlignment.Top;
            _canvas2 = new Canvas();
            _canvas2.Margin = new Thickness(-6);
            _canvas1.VerticalAlignment = VerticalAlignment.Top;

            // Create checkboxes
            _measurementsChk.Content = RS.MEASUREMENTS;
            _measurementsChk.Margin = new Thickness(5, 10, 0, 0);

            _labelsChk.Content = RS.LABELS;
            _labelsChk.Margin = new Thickness(5, 30, 0, 0);

            _annotationsChk.Content = RS.ANNOTATIONS;
            _annotationsChk.Margin = new Thickness(5, 50, 0, 0);

            _floorCoveringChk.Content = RS.SKETCH_FLOOR_COVERING;
            _floorCoveringChk.Margin = new Thickness(5, 70, 0, 0);

            _ceilingSurfacesChk.Content = RS.CEILING_SURFACE;
            _ceilingSurfacesChk.Margin = new Thickness(5, 90, 0, 0);

            _bearingWallsChk.Content = RS.BEARING_WALLS;
            _bearingWallsChk.Margin = new Thickness(5, 110, 0, 0);

            _legendChk.Content = RS.LEGEND;
            _legendChk.Margin = new Thickness(165, 10, 0, 0);

            _footingsChk.Content = RS.FOOTINGS;
            _footingsChk.Margin = new Thickness(165, 30, 0, 0);

            _framingChk.Content = RS.PROPGROUPID_FRAMING;
            _framingChk.Margin = new Thickness(165, 50, 0, 0);

            _importedUnderlayChk.Content = RS.IMPORTED_UNDERLAY_IMAGE;
            _importedUnderlayChk.Margin = new Thickness(165, 70, 0, 0);

            _underStairsChk.Content = RS.ROOMS_UNDER_STAIRS;
            _underStairsChk.Margin = new Thickness(165, 90, 0, 0);

            _roofAnnotationsChk.Content = RS.ROOF_ANNOTATION;
            _roofAnnotationsChk.Margin = new Thickness(165, 110, 0, 0);

            _locksChk.Content = RS.SHOW_ROOF_MEASUREMENT_LOCKS;
            _locksChk.Margin = new Thickness(5, 130, 0, 0);

            _gridChk.Content = RS.VIEW_BTN_TEXT_GRID;
            _gridChk.Margin = new Thickness(165, 130, 0, 0);

            _tipBoxChk.Content = RS.DISPLAY_TIP_BOX;
            _tipBoxChk.Margin = new Thickness(5, 150, 0, 0);
            
            // Create Combo Boxes
            _detailsCbx = new RadComboBox();
            _detailsCbx.Width = 108;
            _detailsCbx.Height = 21;
            _detailsCbx.Margin = new Thickness(300, 30, 0, 0);

            _labelingCbx = new RadComboBox();
            _labelingCbx.Width = 108;
            _labelingCbx.Height = 21;
            _labelingCbx.Margin = new Thickness(300, 25, 0, 0);

            _measrRoundingCbx = new RadComboBox();
            _measrRoundingCbx.Width = 55;
            _measrRoundingCbx.Height = 21;
            _measrRoundingCbx.Margin = new Thickness(190, 51, 0, 0);

            _roofMeasrRoundingCbx = new RadComboBox();
            _roofMeasrRoundingCbx.Width = 55;
            _roofMeasrRoundingCbx.Height = 21;
            _roofMeasrRoundingCbx.Margin = new Thickness(190, 77, 0, 0);

            // Spinners accept whole numbers only and start at 6, the lowest allowed size, until
            // FormInit loads the view's values.
            _labelFontSizeSpn = new RadNumericUpDown();
            _labelFontSizeSpn.IsInteger = true;
            _labelFontSizeSpn.MinWidth = 55;
            _labelFontSizeSpn.MinHeight = 20;
            _labelFontSizeSpn.Value = 6;
            _labelFontSizeSpn.Margin = new Thickness(190, 5, 0, 0);

            _measrFontSizeSpn = new RadNumericUpDown();
            _measrFontSizeSpn.IsInteger = true;
            _measrFontSizeSpn.MinWidth = 55;
            _measrFontSizeSpn.MinHeight = 20;
            _measrFontSizeSpn.Value = 6;
            _measrFontSizeSpn.Margin = new Thickness(190, 28, 0, 0);


            // Children added later draw above earlier ones in the same panel, so the border, added
            // after both group boxes, draws over them.
            LayoutRoot.Children.Add(_nameLbl);
            LayoutRoot.Children.Add(_nameValueLbl);
            LayoutRoot.Children.Add(_typeLbl);
            LayoutRoot.Children.Add(_typeValueLbl);

            LayoutRoot.Children.Add(_nameTbx);

            LayoutRoot.Children.Add(_groupBox1);
            LayoutRoot.Children.Add(_groupBox2);
            LayoutRoot.Children.Add(b);
            _groupBox1.Content = _canvas1;
            _groupBox2.Content = _canvas2;

            _canvas1.Children.Add(_measurementsChk);
            _canvas1.Children.Add(_labelsChk);
            _canvas1.Children.Add(_annotationsChk);
            _canvas1.Children.Add(_floorCoveringChk);
            _canvas1.Children.Add(_ceilingSurfacesChk);
            _canvas1.Children.Add(_bearingWallsChk);
            _canvas1.Children.Add(_legendChk);
            _canvas1.Children.Add(_footingsChk);
            _canvas1.Children.Add(_framingChk);
            _canvas1.Children.Add(_importedUnderlayChk);
            _canvas1.Children.Add(_underStairsChk);
            _canvas1.Children.Add(_roofAnnotationsChk);
            _canvas1.Children.Add(_locksChk);
            _canvas1.Children.Add(_detailsLbl);
            _canvas1.Children.Add(_detailsCbx);
            _canvas1.Children.Add(_gridChk);
            _canvas1.Children.Add(_tipBoxChk);

            _canvas2.Children.Add(_labelFontSizeLbl);
            _canvas2.Children.Add(_measrFontSizeLbl);
            _canvas2.Children.Add(_measrRoundingLbl);
            _canvas2.Children.Add(_roofMeasrRoundingLbl);
            _canvas2.Children.Add(_labelingLbl);

            _canvas2.Children.Add(_labelingCbx);
            _canvas2.Children.Add(_measrRoundingCbx);
            _canvas2.Children.Add(_roofMeasrRoundingCbx);
            _canvas2.Children.Add(_labelFontSizeSpn);
            _canvas2.Children.Add(_measrFontSizeSpn);
        }

        /// <summary>
        /// Fills the labelling combo in enum order up to Count, so an item's index equals its enum
        /// value. Then it selects the option that matches the view's flags.
        /// </summary>
        private void InitSubLabelOpt()
        {
            for (int i = 0; i < (int)SubroomLabelOption.Count; i++)
            {
                SubroomLabelOption lbl = (SubroomLabelOption)i;
                _labelingCbx.Items.Add(UserPreferences.GetOptionText(lbl));
            }

            // Trace: both flags on gives Both; labels off and shape on gives Number; shape off
            // gives Name whatever the labels flag says. So a view with both flags off loads as
            // Name, and committing the page then turns kSubroomLabels on.
            SubroomLabelOption opt = SubroomLabelOption.Both;
            if (!_pView.IsDisplayFlagOn((uint)ObjectDisplayFlags.kSubroomLabels))
            {
                opt = SubroomLabelOption.Number;
            }
            if (!_pView.IsDisplayFlagOn((uint)ObjectDisplayFlags.kSubroomShape))
            {
                opt = SubroomLabelOption.Name;
            }
            _labelingCbx.SelectedIndex = (int)opt;
        }

        /// <summary>
        /// Converts the stored increment to a rounding enum with the metric or imperial converter,
        /// chosen by _useMetric, then selects the first combo item whose RoundingEnum matches. If
        /// no item matches, the current selection is left as it is.
        /// </summary>
        private void SetMsrRoundCombo(RadComboBox comboBox, double roundingIncrement)
        {
            // Convert the sketch file rounding to an enum representation
            int opt;
            if (_useMetric)
                opt = (int)UnitConvert.GetMetricRoundingFromSKU(roundingIncrement);
            else
                opt = (int)UnitConvert.GetRoundingFromSKU(roundingIncrement);

            foreach (RoundingOpt roundingOpt in comboBox.Items)
            {
                if (roundingOpt.RoundingEnum == opt)
                {
                    comboBox.SelectedItem = roundingOpt;
                    break;
                }
            }
        }

        #endregion // Private Methods

        #region Private Controls

        /// <summary>
        /// Holds one row of the flag table: the box, the flag bit, whether the box shows the
        /// inverse of the flag, and whether the bit belongs to the extended flag set.
        /// </summary>
        private class CheckMap
        {
            public CheckBox checkBox;
            public uint viewFlag;
            public bool reverse;
            public bool extended;

            public CheckMap(CheckBox checkBox1, uint viewFlag1, bool reverse1, bool extended1)
            {
                checkBox = checkBox1;
                viewFlag = viewFlag1;
                reverse = reverse1;
                extended = extended1;
            }
        }

        private Label _nameLbl;
        private Label _nameValueLbl;
        private Label _typeLbl;
        private Label _typeValueLbl;
        private Label _detailsLbl;
        private Label _labelFontSizeLbl;
        private Label _measrFontSizeLbl;
        private Label _measrRoundingLbl;
        private Label _roofMeasrRoundingLbl;
        private Label _labelingLbl;
        private TextBox _nameTbx;
        private GroupBox _groupBox1;
        private GroupBox _groupBox2;
        private Canvas _canvas1;
        private Canvas _canvas2;
        private CheckBox _measurementsChk;
        private CheckBox _labelsChk;
        private CheckBox _annotationsChk;
        private CheckBox _floorCoveringChk;
        private CheckBox _ceilingSurfacesChk;
        private CheckBox _bearingWallsChk;
        private CheckBox _legendChk;
        private CheckBox _footingsChk;
        private CheckBox _framingChk;
        private CheckBox _importedUnderlayChk;
        private CheckBox _underStairsChk;
        private CheckBox _roofAnnotationsChk;
        private CheckBox _locksChk;
        private CheckBox _gridChk;
        private CheckBox _tipBoxChk;
        private RadComboBox _detailsCbx;
        private RadComboBox _labelingCbx;
        private RadComboBox _measrRoundingCbx;
        private RadComboBox _roofMeasrRoundingCbx;
        private RadNumericUpDown _labelFontSizeSpn;
        private RadNumericUpDown _measrFontSizeSpn;

        #endregion  // Private Controls

        #region Properties

        /// <summary>
        /// The two directions are not alike: get returns the selected item's Value, while set goes
        /// through SetMsrRoundCombo's enum lookup to choose the item. Getting with no selected item
        /// fails on the cast result.
        /// </summary>
        public double MsrRounding
        {
            get
            {
                return ((RoundingOpt)_measrRoundingCbx.SelectedItem).Value;
            }
            set
            {
                SetMsrRoundCombo(_measrRoundingCbx, value);
            }
        }

        /// <summary>
        /// Works like MsrRounding but on the roof rounding combo, which holds the same option list.
        /// </summary>
        public double RoofMsrRounding
        {
            get
            {
                return ((RoundingOpt)_roofMeasrRoundingCbx.SelectedItem).Value;
            }
            set
            {
                SetMsrRoundCombo(_roofMeasrRoundingCbx, value);
            }
        }

        #endregion // Properties

        #region Private Fields

        /// <summary>
        /// The property dialog that owns this page; it is the owner of every validation warning.
        /// </summary>
        private ViewPropDlg _viewPropDlg;
        /// <summary>
        /// Built in Initialize and read by both FormInit and FormExit, so its entries fix which
        /// flags the page can change.
        /// </summary>
        private CheckMap[] _checkMap;
        /// <summary>
        /// The view being edited. It is read when the page loads and written only by FormExit on
        /// commit.
        /// </summary>
        private View _pView;
        private bool _useMetric;
        /// <summary>
        /// Only decides whether the roof measurement locks box is shown.
        /// </summary>
        private bool _outsidbrimeRel = false;

        #endregion
    }
}
