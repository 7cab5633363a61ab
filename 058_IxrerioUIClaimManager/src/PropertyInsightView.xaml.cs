/*
 * Shows the roof measurement report for a claim and a preview sketch of the roof. On
 * initialization the view builds a preview sketch workspace and imports the parsed `RoofDoc` into
 * it. It also renders one level as a plan image. It copies the `SUMMARY` measurements into
 * presenter properties and lays out the property attribute list as label pairs in `_propInfoGrid`.
 * The camera, stop and restart buttons drive `_sketch` and swap which animation button is visible.
 * The presenter can also stop the animation through its `StopAnimationTimer` event.
 * `CleanUpControl` detaches those handlers, and `Dispose` releases the three panels.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.UI;
using Core.UI.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.UI.Low;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ProjDoc;
using Telerik.Windows.Controls;
using Core.MP;
using Ixrerio.Busi;

namespace Ixrerio.UI.ClaimManager
{
    public partial class PropertyInsightView : PropertyInsightViewWrapper, IDisposable
    {
        #region Private Constant Variables
        /// <summary>
        /// Element tags, looked up once for the type: `SUMMARY` carries the measurements as
        /// attributes, and `PROPERTYATTRIBUTESUMMARY` holds a run of `ATTRIBUTE` children.
        /// </summary>
        private static readonly XMLTag TAG_SUMMARY = XMLTagStrings.GetTag("SUMMARY");
        private static readonly XMLTag TAG_PROPERTY_SUMMARY = XMLTagStrings.GetTag("PROPERTYATTRIBUTESUMMARY");
        private static readonly XMLTag TAG_ATTRIBUTE = XMLTagStrings.GetTag("ATTRIBUTE");

        /// <summary>
        /// Attribute names read from the `SUMMARY` element by `ReadSummary`; eave and rake feed one
        /// perimeter value, and flash and step flash feed one flashing value.
        /// </summary>
        private static readonly XMLTag ATTR_ROOF_AREA = XMLTagStrings.GetTag("roofArea");
        private static readonly XMLTag ATTR_AVE_SLOPE = XMLTagStrings.GetTag("averageSlope");
        private static readonly XMLTag ATTR_RIDGE_LENGTH = XMLTagStrings.GetTag("ridgeLength");
        private static readonly XMLTag ATTR_HIP_LENGTH = XMLTagStrings.GetTag("hipLength");
        private static readonly XMLTag ATTR_VALLEY_LENGTH = XMLTagStrings.GetTag("valleyLength");
        private static readonly XMLTag ATTR_EAVE_LENGTH = XMLTagStrings.GetTag("eaveLength");
        private static readonly XMLTag ATTR_RAKE_LENGTH = XMLTagStrings.GetTag("rakeLength");
        private static readonly XMLTag ATTR_FLASH_LENGTH = XMLTagStrings.GetTag("flashLength");
        private static readonly XMLTag ATTR_STEP_FLASH_LENGTH = XMLTagStrings.GetTag("stepFlashLength");
        private static readonly XMLTag ATTR_EXT_WALL_AREA = XMLTagStrings.GetTag("extWallArea");
        private static readonly XMLTag ATTR_EXT_WINDOWS = XMLTagStrings.GetTag("extWindows");
        private static readonly XMLTag ATTR_EXT_DOORS = XMLTagStrings.GetTag("extDoors");
        private static readonly XMLTag ATTR_EXT_GARAGE_DOORS = XMLTagStrings.GetTag("garageDoors");

        /// <summary>
        /// Attribute names read from each `ATTRIBUTE` child by `ReadPropertySummary`.
        /// </summary>
        private static readonly XMLTag ATTR_SUMMARY_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_SUMMARY_DISPLAY_NAME = XMLTagStrings.GetTag("displayName");
        private static readonly XMLTag ATTR_SUMMARY_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_SUMMARY_VALUE = XMLTagStrings.GetTag("value");
        private static readonly XMLTag ATTR_SUMMARY_GROUP_ID = XMLTagStrings.GetTag("groupID");
        private static readonly XMLTag ATTR_SUMMARY_VALUE_TYPE = XMLTagStrings.GetTag("valueType");
        #endregion

        #region Private Variables
        /// <summary>
        /// Preview workspace created in `InitializbrimeRel`; it stays null if that method returns
        /// early, and then the camera and stop methods do nothing.
        /// </summary>
        private Sketch.Interface.ISketchWorkspace _sketch;
        #endregion

        #region Class: PISummaryItem
        /// <summary>
        /// One `ATTRIBUTE` element's six attributes, kept as raw strings; only `DisplayName`,
        /// `Value` and `Group` affect what the view shows.
        /// </summary>
        private class PISummaryItem
        {
            public string Name { get; set; }
            public string DisplayName { get; set; }
            public string Type { get; set; }
            public string Value { get; set; }
            public string Group { get; set; }
            public string ValueType { get; set; }
        }
        #endregion

        public PropertyInsightView()
        {
            // `InitializeComponent` must run first, because it creates the buttons that
            // `SetButtonToolTips` reads.
            InitializeComponent();
            SetButtonToolTips();
        }

        #region Overrides
        protected override void InitializeImpl()
        {
            // Without a presenter there is nothing to bind or load, so the view stays empty and
            // the buttons keep their XAML state.
            if (Presenter == null)
                return;

            DataContext = Presenter;

            // `DataContext` is set before the roof is read, so the presenter values that
            // `ReadSummary` assigns reach any bindings on this view.
            InitializbrimeRel();

            // Starts in the "animation running" state: stop is shown and restart is hidden.
            _stopBtn.Visibility = System.Windows.Visibility.Visible;
            _restartBtn.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Builds the workspace, imports the roof and fills the summaries, in that order; the plan
        /// image needs the level ID that the import returns.
        /// </summary>
        private void InitializbrimeRel()
        {
            if (Presenter == null)
                return;

            Sketch.Interface.IDocModule dm = Sketch.Interface.Hook.GetDocModule();
            // A missing doc or UI module ends setup silently, leaving `_sketch` null and
            // `_sketchPane` empty.
            if (dm == null)
                return;

            Sketch.Interface.IUIModule uim = Sketch.Interface.Hook.GetUIModule();
            if (uim == null)
                return;

            // State with no translator, no sketch data and empty preferences, used only to host a
            // read-only preview.
            var stateVars = new Sketch.Interface.StateVariables
            {
                Translator = null,
                SketchData = null,
                ProfileCode = String.Empty,
                UserPrefs = new Dictionary<string, object>(),
            };

            Sketch.Interface.IHost host = new Sketch.Interface.SketchClientNoOp(stateVars);
            // The no-op client is put in `Preview` mode before the document and workspace are
            // created from it.
            host.SkMode = Sketch.Interface.SketchMode.Preview;

            // Subscribed before the workspace exists; `StopAnimationTimer` checks `_sketch` for
            // null, so an early event is harmless.
            Presenter.StopAnimationTimer += StopAnimationTimer;
            Document doc = null;
            Sketch.Interface.IDocument appDoc = dm.CreateAppDocument(stateVars, host);
            appDoc.OpenDocument(doc);
            _sketch = uim.CreateWorkspace(appDoc);
            _sketch.AnimationStartedEvent += AnimationStartedEventHandler;

            var roof = Presenter.RoofDoc;
            // `GetRoof` reads `Presenter.RoofDoc` again and parses its measurement buffer; this
            // outer check just skips that work when there is no roof.
            if (roof != null)
            {
                Document roofDoc;
                string roofProvider;
                GetRoof(out roofDoc, out roofProvider);
                if (roofDoc != null && roofDoc.HeadElement != null)
                {

                    // Load Levels into UIElement
                    long levelID = _sketch.ImportPIDataToPITab(roofDoc);
                    // -1 means the import produced no level, so no plan image is drawn, but the
                    // summaries are still read.
                    if (levelID != -1)
                        LoadSketchLevelImage(levelID, appDoc);

                    // Read Roof Summary Info
                    ReadRoofInfo(roofDoc);
                }

            }

            // Assigned even when there is no roof data, so the pane always shows the workspace
            // once it is created.
            _sketchPane.Content = _sketch;
        }

        /// <summary>
        /// Raised by the workspace when an animation starts, restoring the "running" button state.
        /// </summary>
        void AnimationStartedEventHandler()
        {
            _stopBtn.Visibility = System.Windows.Visibility.Visible;
            _restartBtn.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void SetButtonToolTips()
        {
            // Buttons and tooltip strings are paired by index, so reordering one list means
            // reordering the other.
            var buttonsCollection = new System.Collections.Generic.List<RadButton>
            {
                _viewAboveBtn, _viewLeftBtn, _viewRightBtn, _viewFrontBtn, _viewBackBtn, _stopBtn, _restartBtn,
            };

            var toolTipCollection = new System.Collections.Generic.List<string>
            {
                Ixrerio.Data.Res.RS.PI_VIEW_ABOVE, Ixrerio.Data.Res.RS.PI_VIEW_LEFT,
                Ixrerio.Data.Res.RS.PI_VIEW_RIGHT, Ixrerio.Data.Res.RS.PI_VIEW_FRONT,
                Ixrerio.Data.Res.RS.PI_VIEW_BACK, Ixrerio.Data.Res.RS.PI_ANIM_START,
                Ixrerio.Data.Res.RS.PI_ANIM_STOP
            };

            // If the counts ever differ, no tooltip is set at all rather than pairing buttons with
            // the wrong text.
            if (buttonsCollection.Count == toolTipCollection.Count)
            {
                for (int i = 0; i < buttonsCollection.Count; i++)
                    ToolTipService.SetToolTip(buttonsCollection[i], toolTipCollection[i]);
            }

        }
        #endregion

        #region Methods
        /// <summary>
        /// Both outputs are set to null and an empty string up front, so callers get defined values
        /// when there is no presenter or no roof document.
        /// </summary>
        private void GetRoof(out Document roof, out string providerName)
        {
            roof = null;
            providerName = "";
            if (Presenter != null)
            {
                RoofMeasurementDoc roofDoc = Presenter.RoofDoc;
                if (roofDoc != null)
                {
                    roof = new Document();
                    // The provider's measurement buffer is parsed into a fresh Document on each
                    // call. The view reads it once during InitializbrimeRel.
                    roof.ReadFromBuffer(roofDoc.RoofMeasurements);
                    providerName = roofDoc.GetProviderName(true);
                }
            }
        }

        /// <summary>
        /// Renders one level of the imported roof as a 280 by 280 image into `_planViewImg`.
        /// </summary>
        private void LoadSketchLevelImage(long levelID, Sketch.Interface.IDocument appDoc)
        {
            if (appDoc == null || levelID == -1)
                return;

            // Uses the display flags and level images of view index 0. With `loadLevelIfNecessary`
            // set to false, the level must already be loaded, as the import just did.
            uint flags = appDoc.GetSketchWorkingViewDisplayFlags(0);
            var sketchRect = new Sketch.Interface.SketchRect(0, 0, 280, 280);
            object levelUIElement = appDoc.GetLevelPrintImageUIElement(0, sketchRect, levelID, flags, loadLevelIfNecessary: false);

            // Only a `Canvas` result is shown; any other result, or null, leaves `_planViewImg`
            // unchanged.
            if (levelUIElement is Canvas)
                _planViewImg.Content = (Canvas)levelUIElement;
        }

        /// <summary>
        /// Scans only the direct children of the head element and dispatches by tag; other tags are
        /// skipped.
        /// </summary>
        private void ReadRoofInfo(Document roof)
        {
            if (roof == null)
                return;

            Element top = roof.HeadElement;
            List<PISummaryItem> psItems = new List<PISummaryItem>();
            if (top != null)
            {
                var child = top.FirstChild;
                if (child != null)
                {
                    for (; child != null; child = child.NextSib)
                    {
                        if (child.Tag == TAG_SUMMARY)
                            ReadSummary(child);
                        // Each `PROPERTYATTRIBUTESUMMARY` child replaces `psItems`, so only the
                        // last one found is displayed. With none found, the list stays empty and
                        // `PopulatePropertyInfo` adds nothing.
                        if (child.Tag == TAG_PROPERTY_SUMMARY)
                            ReadPropertySummary(child, out psItems);
                    }
                }
            }

            // Populate Property Info
            Dictionary<string, string> dictPropSummary = PreparePropInfoToDisplay(psItems);
            PopulatePropertyInfo(dictPropSummary);
        }

        /// <summary>
        /// Groups items by `Group` while keeping order, then keys them by display name. The groups
        /// appear in order of first appearance, and items within a group keep their input order.
        /// </summary>
        private Dictionary<string, string> PreparePropInfoToDisplay(List<PISummaryItem> items)
        {
            if (items == null)
                return new Dictionary<string, string>();

            List<PISummaryItem> sortedItems = new List<PISummaryItem>();

            foreach (PISummaryItem item in items)
            {
                string groupID = item.Group;
                bool placed = false;
                // Scans from the end to find the last item of the same group and inserts right
                // after it. Example: groups A1 B1 A2 C1 B2 become A1 A2 B1 B2 C1. Null groups
                // compare equal, so they cluster together too.
                for (int j = sortedItems.Count - 1; j >= 0; j--)
                {
                    if (sortedItems[j].Group == groupID)
                    {
                        sortedItems.Insert(j + 1, item);
                        placed = true;
                        break;
                    }
                }
                if (!placed)
                    sortedItems.Add(item);
            }

            // Items with a null display name are dropped, and for a duplicate display name the
            // first item in grouped order wins.
            var itemsDict = new Dictionary<string, string>();
            foreach (PISummaryItem item in sortedItems)
                if (item.DisplayName != null && !itemsDict.ContainsKey(item.DisplayName))
                    itemsDict.Add(item.DisplayName, item.Value);

            return itemsDict;
        }

        /// <summary>
        /// Never yields null for a non-null element: with no attributes the result is an empty
        /// list.
        /// </summary>
        private void ReadPropertySummary(Element elem, out List<PISummaryItem> items)
        {
            if (elem == null)
            {
                items = null;
                return;
            }

            var child = elem.FirstChild;
            items = new List<PISummaryItem>();
            // Reads only the unbroken run of `ATTRIBUTE` children starting at the first child. It
            // stops at the first other tag, so attributes after it are ignored, and a different
            // first child gives an empty list.
            if (child != null && child.Tag == TAG_ATTRIBUTE)
            {
                for (; child != null && child.Tag == TAG_ATTRIBUTE; child = child.NextSib)
                {
                    PISummaryItem item = new PISummaryItem();
                    item.Name = child.GetAttributeValue(ATTR_SUMMARY_NAME);
                    item.DisplayName = child.GetAttributeValue(ATTR_SUMMARY_DISPLAY_NAME);
                    item.Type = child.GetAttributeValue(ATTR_SUMMARY_TYPE);
                    item.Value = child.GetAttributeValue(ATTR_SUMMARY_VALUE);
                    item.Group = child.GetAttributeValue(ATTR_SUMMARY_GROUP_ID);
                    item.ValueType = child.GetAttributeValue(ATTR_SUMMARY_VALUE_TYPE);
                    items.Add(item);
                }
            }
        }


        /// <summary>
        /// Parses each measurement attribute and pushes the totals into the presenter.
        /// </summary>
        private void ReadSummary(Element summary)
        {
            if (summary == null)
                return;

            string roofAreaStr = summary.GetAttributeValue(ATTR_ROOF_AREA);
            string slopeStr = summary.GetAttributeValue(ATTR_AVE_SLOPE);
            string ridgeLenStr = summary.GetAttributeValue(ATTR_RIDGE_LENGTH);
            string hipLenStr = summary.GetAttributeValue(ATTR_HIP_LENGTH);
            string valleyStr = summary.GetAttributeValue(ATTR_VALLEY_LENGTH);
            string eaveLenStr = summary.GetAttributeValue(ATTR_EAVE_LENGTH);
            string rakeLenStr = summary.GetAttributeValue(ATTR_RAKE_LENGTH);
            string flashStr = summary.GetAttributeValue(ATTR_FLASH_LENGTH);
            string stepFlashStr = summary.GetAttributeValue(ATTR_STEP_FLASH_LENGTH);
            string extWallAreaStr = summary.GetAttributeValue(ATTR_EXT_WALL_AREA);
            string extWindowsStr = summary.GetAttributeValue(ATTR_EXT_WINDOWS);
            string extDoorsStr = summary.GetAttributeValue(ATTR_EXT_DOORS);
            string extGarageDoorsStr = summary.GetAttributeValue(ATTR_EXT_GARAGE_DOORS);

            // Defaults of 0 stand for any value that is missing or cannot be parsed.
            double roofArea = 0;
            double slope = 0;
            double ridge = 0;
            double hip = 0;
            double valley = 0;
            double perimeter = 0;
            double flash = 0;
            double wallArea = 0;
            int windows = 0;
            int extDoors = 0;
            int garageDoors = 0;

            // Empty or unparsable values leave the measurement at 0. Parsing uses the invariant
            // culture.
            if (!String.IsNullOrEmpty(roofAreaStr))
                double.TryParse(roofAreaStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out roofArea);
            if (!String.IsNullOrEmpty(slopeStr))
                double.TryParse(slopeStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out slope);
            if (!String.IsNullOrEmpty(ridgeLenStr))
                double.TryParse(ridgeLenStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ridge);
            if (!String.IsNullOrEmpty(hipLenStr))
                double.TryParse(hipLenStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out hip);
            if (!String.IsNullOrEmpty(valleyStr))
                double.TryParse(valleyStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out valley);

            // Perimeter is eave plus rake, for example `120.5` and `80` give `200.5`. A missing or
            // unparsable part adds 0, because a failed `TryParse` sets its output to 0.
            if (!String.IsNullOrEmpty(eaveLenStr))
            {
                double eaveLen;
                double.TryParse(eaveLenStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out eaveLen);
                perimeter += eaveLen;
            }

            if (!String.IsNullOrEmpty(rakeLenStr))
            {
                double rakeLen;
                double.TryParse(rakeLenStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out rakeLen);
                perimeter += rakeLen;
            }

            // Flashing is flash plus step flash, summed the same way as the perimeter.
            if (!String.IsNullOrEmpty(flashStr))
            {
                double flashLen;
                double.TryParse(flashStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out flashLen);
                flash += flashLen;
            }
            if (!String.IsNullOrEmpty(stepFlashStr))
            {
                double stepFlashLen;
                double.TryParse(stepFlashStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out stepFlashLen);
                flash += stepFlashLen;
            }

            if (!String.IsNullOrEmpty(extWallAreaStr))
                double.TryParse(extWallAreaStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out wallArea);

            // Counts use `int.TryParse` with current-culture integer rules, so values like `3.0`
            // or `1,200` fail and stay 0.
            if (!String.IsNullOrEmpty(extWindowsStr))
                int.TryParse(extWindowsStr, out windows);

            if (!String.IsNullOrEmpty(extDoorsStr))
                int.TryParse(extDoorsStr, out extDoors);

            if (!String.IsNullOrEmpty(extGarageDoorsStr))
                int.TryParse(extGarageDoorsStr, out garageDoors);

            // Presenter values are written together after all parsing, so a bad attribute only
            // zeroes its own figure.
            if (Presenter != null)
            {
                Presenter.RoofArea = roofArea;
                Presenter.AveSlope = slope;
                Presenter.FlatRidge = ridge;
                Presenter.HipRidge = hip;
                Presenter.Valley = valley;
                Presenter.Perimeter = perimeter;
                Presenter.Flash = flash;
                Presenter.WallArea = wallArea;
                Presenter.Windows = windows;
                Presenter.ExteriorDoors = extDoors;
                Presenter.GarageDoors = garageDoors;
            }
        }

        /// <summary>
        /// Lays out the pairs column-major in up to three column groups; each group puts the name
        /// in grid column `c` and the value in `c + 2`.
        /// </summary>
        private void PopulatePropertyInfo(Dictionary<string, string> propInfo)
        {
            if (propInfo == null || propInfo.Count == 0)
                return;

            // Rows needed for three groups, for example 7 items need ceil(7 / 3) = 3 rows of fixed
            // height 18. Rows are appended to whatever `_propInfoGrid` already holds.
            int rows = (int)Math.Ceiling((double)propInfo.Count / 3);

            for (int i = 0; i < rows; i++)
            {
                RowDefinition rowDef = new RowDefinition();
                rowDef.Height = new System.Windows.GridLength(18);
                _propInfoGrid.RowDefinitions.Add(rowDef);
            }

            for (int i = 0; i < propInfo.Count; i++)
            {
                // Placement follows the dictionary's enumeration order, which is the order that
                // `PreparePropInfoToDisplay` produced.
                KeyValuePair<string, string> kv = propInfo.ElementAt(i);

                Telerik.Windows.Controls.Label propNameLbl = new Telerik.Windows.Controls.Label();
                propNameLbl.Content = kv.Key;
                propNameLbl.FontStyle = FontStyles.Italic;

                Telerik.Windows.Controls.Label propValueLbl = new Telerik.Windows.Controls.Label();
                propValueLbl.Content = kv.Value;

                // For 7 items and 3 rows, items 0 to 2 go to column 0, items 3 to 5 go to column
                // 4, and item 6 goes to row 0, column 8. Integer division `i / rows` never exceeds
                // 2, so names only use columns 0, 4 and 8.
                int row = i % rows;
                int col = (int)(Math.Floor((double)(i / rows)) * 4);

                Grid.SetColumn(propNameLbl, col);
                Grid.SetRow(propNameLbl, row);

                Grid.SetColumn(propValueLbl, col + 2);
                Grid.SetRow(propValueLbl, row);

                _propInfoGrid.Children.Add(propNameLbl);
                _propInfoGrid.Children.Add(propValueLbl);
            }
        }

        /// <summary>
        /// Opens the photo in a modeless popup placed at the top-right corner of the clicked item;
        /// a null item falls back to `_listView` for positioning.
        /// </summary>
        private void ViewImage(FrameworkElement item, uint photoId)
        {
            if (item == null)
                item = _listView;

            // Converts the item's top-left corner into this view's coordinates, then moves it
            // right by the item's width.
            var t = item.TransformToVisual(this);
            Point p = t.Transform(new Point(0, 0));
            p.X += item.ActualWidth;

            var imageBytes = Presenter.GetPhotoById((int)photoId);

            // Nothing opens when the presenter returns no photo or no image bytes for the ID.
            if (imageBytes != null && imageBytes.ImageBytes != null)
                SketchImagePopupView.ModelessDisplayInit(p, imageBytes.ImageBytes);
        }

        /// <summary>
        /// Only acts while the camera tool is on, because `IsMessageOn` must return exactly true.
        /// Any running animation is stopped before the view changes, which also shows the restart
        /// button.
        /// </summary>
        private void ChangeCameraView(Sketch.Interface.MESSAGE_ID msg)
        {
            if (_sketch != null && _sketch.IsMessageOn(Sketch.Interface.MESSAGE_ID.EID_CAMERA_TOOL, null) == true)
            {
                StopAnimationTimer();
                _sketch.ChangeCameraView(msg);
            }
        }

        #region EventHandlers
        private void ViewAbove_Clicked(object sender, RoutedEventArgs e)
        {
            ChangeCameraView(Sketch.Interface.MESSAGE_ID.SM_CHANGE_TO_ABOVE);
            // The top view hides both animation buttons, even when the camera tool was off and no
            // view change happened.
            _stopBtn.Visibility = System.Windows.Visibility.Collapsed;
            _restartBtn.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void ViewLeft_Clicked(object sender, RoutedEventArgs e)
        {
            ChangeCameraView(Sketch.Interface.MESSAGE_ID.SM_CHANGE_TO_LEFT);
        }

        private void ViewRight_Clicked(object sender, RoutedEventArgs e)
        {
            ChangeCameraView(Sketch.Interface.MESSAGE_ID.SM_CHANGE_TO_RIGHT);
        }

        private void ViewFront_Clicked(object sender, RoutedEventArgs e)
        {
            ChangeCameraView(Sketch.Interface.MESSAGE_ID.SM_CHANGE_TO_FRONT);
        }

        private void ViewBack_Clicked(object sender, RoutedEventArgs e)
        {
            ChangeCameraView(Sketch.Interface.MESSAGE_ID.SM_CHANGE_TO_BACK);
        }

        /// <summary>
        /// Stops the animation and swaps stop for restart through the shared `StopAnimationTimer`.
        /// </summary>
        private void Stop_Clicked(object sender, RoutedEventArgs e)
        {
            StopAnimationTimer();
        }

        private void Restart_Clicked(object sender, RoutedEventArgs e)
        {
            // The buttons are switched here directly, so the view does not depend on
            // `AnimationStartedEvent` for this restart.
            _sketch.RestartAnimation();
            _stopBtn.Visibility = System.Windows.Visibility.Visible;
            _restartBtn.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void _imageContainer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A `ClickCount` above 1 marks a double-click; single clicks do nothing.
            bool isDoubleClick = e.ClickCount > 1;

            var photoItem = sender as StackPanel;
            if (photoItem != null)
            {
                if (isDoubleClick && photoItem.Tag != null)
                {
                    // The `Tag` must hold a boxed `uint` photo ID, because unboxing any other
                    // numeric type throws an `InvalidCastException`.
                    ViewImage(photoItem, (uint)photoItem.Tag);
                }
            }
        }

        #endregion

        /// <summary>
        /// Public because it also handles the presenter's `StopAnimationTimer` event. It does
        /// nothing before the workspace exists.
        /// </summary>
        public void StopAnimationTimer()
        {
            if (_sketch != null)
            {
                _sketch.StopAnimation();

                _stopBtn.Visibility = System.Windows.Visibility.Collapsed;
                _restartBtn.Visibility = System.Windows.Visibility.Visible;
            }
        }
        #endregion

        #region R# Generated Code
        #region Dispose
        /// <summary>
        /// Called When done with View, use to unwire up events, etc...
        /// </summary>
        public override void CleanUpControl()
        {
            // Detaches the handlers wired in InitializbrimeRel so that the presenter and workspace
            // do not keep this view alive.
            if (Presenter != null)
            {
                Presenter.StopAnimationTimer -= StopAnimationTimer;
            }

            if (_sketch != null)
                _sketch.AnimationStartedEvent -= AnimationStartedEventHandler;

            // Handlers are detached before the base cleanup runs.
            base.CleanUpControl();
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes managed resources only; there is no finalizer path that passes false.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The `Disposed` flag makes repeated calls do nothing, so the panels are disposed at
            // most once.
            if (!Disposed)
            {
                if (disposing)
                {
                    _imagePnl.Dispose();
                    _sketchPnl.Dispose();
                    _propInfoPnl.Dispose();
                }
                Disposed = true;
            }
        }

        /// <summary>
        /// Set to true by the first `Dispose(bool)` call and never reset.
        /// </summary>
        protected bool Disposed { get; private set; }

        #endregion
        #endregion
        #endregion
    }

    /// <summary>
    /// A non-generic type naming `ClaimManagerView` with `PropertyReportPresenter`,
    /// `PropertyReportModel` and `AdminFlag` as its type arguments.
    /// </summary>
    public class PropertyReportViewWrapper : Ixrerio.UI.ClaimManager.ClaimManagerView<Ixrerio.MP.ClaimManager.Presenter.PropertyReportPresenter, Ixrerio.MP.ClaimManager.Model.PropertyReportModel, AdminFlag> { }
}
