/*
 * Shows carpet and vinyl cut information for a document. The window holds a grid of per-material
 * totals, a tree of materials with their print pages, a canvas preview of the selected page and a
 * grid of the cuts for the selected material. ShowCarpetWindow drives setup: it initializes the
 * grids, stores the document in a static field, builds one MaterialDisplay per printable material,
 * fills the cut and material lists and then shows the window modally. When the tree loads it is
 * built from Materials, and each selection change renders one page through the print module and
 * filters the cut list. The material index ties these together: it is the tree's top-level
 * position, the print module's material number and each FlooringCut's MaterialGroup.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Core.Sys;
using Core.UI;
using Sketch.Busi;
using Sketch.Sys;
using Sketch.UI.Settings;
using Sketch.Data.Res;
using Sketch.Busi.Render2D;
using Sketch.Interface;

namespace Sketch.UI {
    /// <summary>
    /// Interaction logic for FlooringCuts.xaml
    /// </summary>
    public partial class FlooringCuts : UIWindowBase {
        /// <summary>
        /// Page length used both when counting pages per material and when rendering a page, so the
        /// page numbers in the tree match what is drawn.
        /// </summary>
        const int FEET_PER_PAGE = 90;
        IHost _iHost;
        ObservableCollection<FloorMaterial> _floorMaterials = new ObservableCollection<FloorMaterial>();
        /// <summary>
        /// Every cut for every material; the cuts grid shows only _floorCutsItems, which
        /// UpdateCutsList refills from this list.
        /// </summary>
        public List<FlooringCut> _floorCuts;
        List<MaterialDisplay> _materials = new List<MaterialDisplay>();
        ObservableCollection<FlooringCut> _floorCutsItems = new ObservableCollection<FlooringCut>();

        // because RadTreeView is stingy with how much information you can pass on the objects in the tree
        // need a central place to reference the doc to render into the print module
        static Document _pDoc;
        
        public FlooringCuts() {
            InitializeComponent();
        }

        public void Initialize(IHost iHost) {
            DataContext = this;
            // _floorCuts is recreated here, so any cuts added before Initialize are discarded.
            _iHost = iHost;
            _floorCuts = new List<FlooringCut>();
            // In metric mode column 2 is relabelled first, and then column 1 is dropped by copying
            // every other column into a new collection. The relabelled column therefore ends up at
            // index 1; e.g. columns 0,1,2,3 become 0,2,3.
            if (_iHost.HasFeature(ClientFeature.Metric)) {
                // pass on the column header information to the RadGridView
                _matInfoRgv.Columns[2].Header = RC.GetStr("SQUARE_METERS");

                // remove the garbage column - LF and it is shared for sq. yards and sq. meter
                Telerik.Windows.Controls.GridViewColumnCollection gvColumns = new Telerik.Windows.Controls.GridViewColumnCollection();
                for (int i = 0; i < _matInfoRgv.Columns.Count; i++) {
                    if (i == 1) {
                        continue;
                    } else {
                        gvColumns.Add(_matInfoRgv.Columns[i]);
                    }
                }
                _matInfoRgv.Columns.Clear();
                _matInfoRgv.Columns.AddRange(gvColumns);
            }

            // finally bind to observable objects
            _matInfoRgv.ItemsSource = _floorMaterials;
            _carpetCutsRgv.ItemsSource = _floorCutsItems;
        }

        void _closeBtn_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        void _viewReportBtn_Click(object sender, RoutedEventArgs e) {

            // Hands the report to the host with a new XwWindow and a null second argument.
            _iHost.PrintFlooringCuts(new XwWindow(), null);
        }

        /// <summary>
        /// Builds one top-level node per material, tagged with its MaterialDisplay, and gives each
        /// node page children from UpdatePages. After expanding, it selects the first page of the
        /// first material, which requires that material to have at least one page.
        /// </summary>
        void _carpetCuts_Loaded(object sender, RoutedEventArgs e) {
            if (_materials.Count == 0)
                return;
            
            for (int i = 0; i < _materials.Count; i++) {
                MaterialDisplay mat = _materials[i];
                RadTreeViewItem matNode = new RadTreeViewItem();
                matNode.Header = mat.ItemName + " " + mat.ItemSku;
                matNode.Tag = mat;
                _matPageTree.Items.Add(matNode);

                UpdatePages(mat, matNode);
            }

            _matPageTree.ExpandAll();

            // select the first material group
            _matPageTree.SelectedItem = ((RadTreeViewItem)_matPageTree.Items[0]).Items[0];
        }

        /// <summary>
        /// Picks the material and page to preview from the node kind. A material node gives its own
        /// index and page 0. A top-level node without a material tag gives its index (0 if not
        /// found) and page 0. A page node gives its int tag and its parent's index; e.g. the second
        /// page under the second material gives matIDX 1 and pageIDX 1. The drawing is 10 units
        /// smaller than the canvas in each direction.
        /// </summary>
        void _matPageTree_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            var item = (RadTreeViewItem)_matPageTree.SelectedItem;

            int matIDX, pageIDX = 0;
            if ( item.Tag as MaterialDisplay != null) {
                matIDX = _matPageTree.Items.IndexOf(item);
            } else {
                if (item.Level == 0) {
                    pageIDX = 0;
                    matIDX = _matPageTree.Items.IndexOf(item);
                    if (matIDX < 0) {
                        matIDX = 0;
                    }
                } else {
                    pageIDX = (int)item.Tag;
                    matIDX = _matPageTree.Items.IndexOf(item.Parent);
                }
            }
            FillImageHandler((int)_picBoxCanvas.Width - 10, (int)_picBoxCanvas.Height - 10, matIDX, pageIDX, _picBoxCanvas);
            UpdateCutsList(matIDX);
        }

        /// <summary>
        /// Page headers count from 1, while the tag keeps the 0-based page index used for
        /// rendering.
        /// </summary>
        private static void UpdatePages(MaterialDisplay mat, RadTreeViewItem matNode) {
            for (int i = 0; i < mat.PageCount; i++) {
                RadTreeViewItem pageNode = new RadTreeViewItem();
                pageNode.Header = string.Format(RC.GetStr("PAGE_NUM"), i + 1);
                pageNode.Tag = i;
                matNode.Items.Add(pageNode);
            }
        }

        public void AddMaterial(FloorMaterial mat, bool isMetric) {
            _floorMaterials.Add(mat);
        }
        public void AddFlooringCut(FlooringCut carpetCut) {
            _floorCuts.Add(carpetCut);
        }

        public void ClearFlooringList() {
            _floorCuts.Clear();
        }

        /// <summary>
        /// Copies into the bound collection only the cuts whose MaterialGroup equals the index; an
        /// index that no cut carries leaves the grid empty.
        /// </summary>
        private void UpdateCutsList(int index) {
            _floorCutsItems.Clear();
            foreach (var cut in _floorCuts) {
                if (cut.MaterialGroup == index) {
                    _floorCutsItems.Add(cut);
                }
            }
        }
        
        public List<MaterialDisplay> Materials {
            get { return _materials; }
        }

        /// <summary>
        /// Only carpet and vinyl groups flagged DisplayCut go into workMats, which supplies the
        /// code and SKU for material i. The printer's material count must therefore not exceed
        /// workMats.Count, and its material order is taken to match. _pDoc is set before any
        /// preview can be drawn, and ShowDialog blocks until the window closes.
        /// </summary>
        public void ShowCarpetWindow(Document pDoc) {
            CoverFloor cf = (CoverFloor)pDoc.GetFlooringEstimator();
            MaterialGroups matGroups = cf.MaterialGroups();
            MaterialGroups workMats = new MaterialGroups();

            for (var i = 0; i < matGroups.Count; i++) {
                var curMatGrp = matGroups[i];
                var mat = curMatGrp.MaterialItem.ItemDef;
                if (mat.FlooringType == ItemDef2.FlooringTypeEnum.Carpet || mat.FlooringType == ItemDef2.FlooringTypeEnum.Vinyl) {
                    if (curMatGrp.DisplayCut) {
                        workMats.Add(curMatGrp);
                    }
                }
            }
            Initialize(pDoc.Host);
            _pDoc = pDoc;
            CoverFloorDisplayPrinter cfdp = new CoverFloorDisplayPrinter();
            int numMaterials = cfdp.PrintCarpetGetNumMaterials(pDoc);
            for (var i = 0; i < numMaterials; i++) {
                MaterialDisplay matDisp = new MaterialDisplay();
                matDisp.PageCount = cfdp.PrintCarpetGetNumPagesForMaterial(pDoc, i, FEET_PER_PAGE);
                // add this MaterialDisplay to the list
                var curMatGrp = workMats[i];
                matDisp.ItemName = curMatGrp.GetItemCode();
                matDisp.ItemSku = curMatGrp.GetSKU();
                Materials.Add(matDisp);
            }

            FillFlooringCutsAndMaterial(pDoc);

            base.ShowDialog();
        }

        // Add material and associative flooring cuts
        private void FillFlooringCutsAndMaterial(Document pDoc) {

            // Non-sheet materials and groups without DisplayCut are skipped and do not advance
            // groupIndex. Each FlooringCut's MaterialGroup is therefore its material's position
            // among the displayed groups, which matches the tree's top-level index. Within a
            // group, roll cuts are labelled before fill cuts from one counter that restarts at 0
            // for each group.
            CoverFloor cf = (CoverFloor)pDoc.GetFlooringEstimator();
            MaterialGroups matGroups = cf.MaterialGroups();
            int groupIndex = 0;

            bool isMetric = pDoc.Host.HasFeature(ClientFeature.Metric);
            for (var i = 0; i < matGroups.Count; i++) {
                FloorMaterial rgvMaterial = new FloorMaterial();
                int matIDInGroup = 0;
                MaterialGroup curMatGrp = matGroups[i];
                ItemDef2 curItemDef = curMatGrp.MaterialItem.ItemDef;
                if (curItemDef.IsNonSheetMaterial()) {
                    continue;
                }
                if (curMatGrp.DisplayCut) {
                    var rolls = curMatGrp.GetRollCuts();
                    var fills = curMatGrp.GetFillCuts();
                    for (var ii = 0; ii < rolls.Count; ii++) {
                        var cut = rolls[ii];
                        AddCut(curMatGrp, ref matIDInGroup, isMetric, groupIndex, cut);
                    }
                    for (var ii = 0; ii < fills.Count; ii++) {
                        var cut = fills[ii];
                        AddCut(curMatGrp, ref matIDInGroup, isMetric, groupIndex, cut);
                    }
                    // The totals row is added only for displayed groups, after their cuts, so
                    // material rows and cut group numbers stay in step.
                    rgvMaterial.Id = curMatGrp.ReportName();
                    rgvMaterial.Percentage = curMatGrp.GetTotalWaste();
                    rgvMaterial.Sqft = curMatGrp.GetSqFeetOrSqMM(isMetric);
                    rgvMaterial.Sqyds = curMatGrp.GetSqYardsOrSqM(isMetric);
                    rgvMaterial.MaterialDimension = curMatGrp.RollDimensionOfMaterial(isMetric);
                    AddMaterial(rgvMaterial, isMetric);
                    groupIndex++;
                }
            }
        }

        /// <summary>
        /// Labels the cut with the per-group counter converted by Base26, then advances the counter
        /// through the ref parameter so the next cut in the same group gets the next label.
        /// </summary>
        private void AddCut([NotNull] MaterialGroup pMatGroup, ref int matCutCount, bool isMetric, int addedGroupID, [NotNull] CoveringCut pCut) {
            var curIndex    = Base26.ConvertFrom(matCutCount);
            var dimString   = pCut.GetCutDimensionString(isMetric);
            var roomName    = pCut.GetAssociatedRoom();
            var flooringCut = new FlooringCut(curIndex, dimString, roomName, addedGroupID, pMatGroup.GetSKU());
            AddFlooringCut(flooringCut);
            matCutCount++;
        }

        /// <summary>
        /// Static because it reads the static _pDoc, which ShowCarpetWindow must already have set.
        /// Each call clears the canvas and redraws one page scaled to fit the clip rectangle, using
        /// the same FEET_PER_PAGE as the tree's page count.
        /// </summary>
        private static void FillImageHandler(int width, int height, int matIdx, int pageIdx, Canvas canvas) {
            Sketch.Sys.Rect clipRect = new Sketch.Sys.Rect(0, 0, width, height);
            var wrap            = new WrapPrintModule();
            var wrapped         = new Rend2D();
            var scaleToFit      = true;     // default is true
            wrapped.Start(clipRect);
            canvas.Children.Clear();
            wrapped.SetCanvas(canvas);
            wrap.PrintFlooring(_pDoc, wrapped, clipRect, scaleToFit, matIdx, pageIdx, 1.0, FEET_PER_PAGE);
        }

        /// <summary>
        /// Clears the shared static document when the window closes; FillImageHandler then needs
        /// ShowCarpetWindow to set it again before it can draw.
        /// </summary>
        private void UiWindowBaseClosed(object sender, System.EventArgs e) {
            _pDoc = null;
        }
    }

    /// <summary>
    /// One tree entry: the material's page count plus the code and SKU shown in its header. The
    /// defaults remain only where ShowCarpetWindow does not overwrite them.
    /// </summary>
    public class MaterialDisplay {
        public MaterialDisplay() {
            ItemSku = "Default SKU";
            ItemName = "Default Material";
        }
        public int PageCount { get; set; }
        public string ItemName { get; set; }
        public string ItemSku { get; set; }
    }

    /// <summary>
    /// One row of the cuts grid. MaterialGroup is the displayed-material index that UpdateCutsList
    /// filters on, and the default -1 matches no index FillFlooringCutsAndMaterial assigns, since
    /// those start at 0.
    /// </summary>
    public class FlooringCut {
        public FlooringCut() {
            CutIndex = "XXXXXX";
            Dimension = "Not Dimensioned";
            RoomName = "None";
            MaterialGroup = -1;
            MaterialGroupName = "Default SKU Material";
        }
        public FlooringCut(string cutIndex, string dimension, string roomName, int materialGroup, string materialGroupName) {
            CutIndex = cutIndex;
            Dimension = dimension;
            RoomName = roomName;
            MaterialGroup = materialGroup;
            MaterialGroupName = materialGroupName;
        }

        public int MaterialGroup { get; set; }
        public string MaterialGroupName { get; set; }
        public string CutIndex { get; set; }
        public string Dimension { get; set; }
        public string RoomName { get; set; }
    }

    /// <summary>
    /// One row of the material totals grid; the numeric setters round to two decimals.
    /// </summary>
    public class FloorMaterial {
        double _sqft;
        double _sqyds;
        double _percentage;
        public FloorMaterial() {
            Id = "";
            _sqft = 0;
            _sqyds = 0;
            _percentage = 0;
        }

        public string Id { get; set; }
        /// <summary>
        /// The setter takes a fraction and stores a percentage, so 0.1234 becomes 12.34. The getter
        /// returns the stored percentage, so assigning Percentage to itself multiplies by 100
        /// again.
        /// </summary>
        public double Percentage { 
            get { return _percentage; }
            set {
                _percentage = System.Math.Round(value * 100, 2);
            }
        }
        [NotNull]
        public string PercentageString {
            get {
                return Percentage.ToString() + "%";
            }
        }
        /// <summary>
        /// In metric mode Sqyds and Sqft receive the metric results of GetSqYardsOrSqM and
        /// GetSqFeetOrSqMM. Both round to two decimals, so 10.456 becomes 10.46.
        /// </summary>
        public double Sqyds { 
            get { return _sqyds; }
            set {
                _sqyds = System.Math.Round(value, 2);
            }
        }
        public double Sqft {
            get { return _sqft; }
            set {
                _sqft = System.Math.Round(value, 2);
            }
        }
        public string MaterialDimension { get; set; }
        public string SKU { get; set; }
        public string ItemName { get; set; }
    }
}
