/*
 * Drives the sketch print options tab: it exposes model-backed check boxes and a tree of sketch
 * views for binding, and copies the user's choices back into the estimate's sketch option
 * settings. A report change or a CanPrint change runs Refresh, which shows either the
 * not-available message or the option groups, then reloads check box state from the sketch
 * document and saved settings and rebuilds the view tree. Root tree nodes raise
 * IsCheckedChangedEvent, which recomputes whether PrintWithoutDimensions is enabled. SaveSettings
 * writes everything back unless the message is showing, and CleanUp detaches the tree handlers
 * before cleaning the model.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Collections;
using Jalterel.Core.Report;
using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Print.Model;
using Jalterel.Core.Project;

namespace Ixrerio.MP.Print.Presenter
{
    public class SketchOptionsPresenter : EstimateTabPresenter<SketchOptionsModel>
    {
        public RelayCommand EditDefaultViewCommand { get; private set; }
        public RelayCommand SelectAllCommand { get; private set; }
        public RelayCommand DeselectAllCommand { get; private set; }

        /// <summary>
        /// Setting this runs a full Refresh rather than a single change notice, because the value
        /// decides between the message and the option groups and the check boxes are reloaded too.
        /// </summary>
        public bool CanPrint
        {
            get { return _model.CanPrint; }
            set
            {
                _model.CanPrint = value;
                Refresh();
            }
        }

        public override object Header
        {
            get { return RS.PRINT_UI_SKETCH_OPTIONS_NAVIGATION_MENU_BAR_CONTENT; }
        }

        public override EstimateReportTab Tab
        {
            get { return EstimateReportTab.Sketch; }
        }

        /// <summary>
        /// The visibility and message properties keep their values in the model; each setter raises
        /// OnChange with a property expression so bindings update.
        /// </summary>
        public bool IsDetailsGroupBoxVisible
        {
            get { return _model.IsDetailsGroupBoxVisible; }
            set
            {
                _model.IsDetailsGroupBoxVisible = value;
                OnChange(() => IsDetailsGroupBoxVisible);
            }
        }

        public bool IsViewsGroupBoxVisible
        {
            get { return _model.IsViewsGroupBoxVisible; }
            set
            {
                _model.IsViewsGroupBoxVisible = value;
                OnChange(() => IsViewsGroupBoxVisible);
            }
        }

        public bool IsNotAvailableMessageVisible
        {
            get { return _model.IsNotAvailableMessageVisible; }
            set
            {
                _model.IsNotAvailableMessageVisible = value;
                OnChange(() => IsNotAvailableMessageVisible);
            }
        }

        public string NotAvailableMessage
        {
            get { return _model.NotAvailableMessage; }
            set
            {
                _model.NotAvailableMessage = value;
                OnChange(() => NotAvailableMessage);
            }
        }

        public bool IsPrintExistingVisible
        {
            get { return _model.IsPrintExistingVisible; }
            set
            {
                _model.IsPrintExistingVisible = value;
                OnChange(() => IsPrintExistingVisible);
            }
        }

        public SketchOptionsCheckBoxOptions PrintDeckTakeOff
        {
            get { return _model.PrintDeckTakeOff; }
        }

        public SketchOptionsCheckBoxOptions PrintFloorFramingTakeOff
        {
            get { return _model.PrintFloorFramingTakeOff; }
        }

        public SketchOptionsCheckBoxOptions PrintFlooringTakeOff
        {
            get { return _model.PrintFlooringTakeOff; }
        }

        public SketchOptionsCheckBoxOptions PrintFootingsFoundationTakeOff
        {
            get { return _model.PrintFootingsFoundationTakeOff; }
        }

        public SketchOptionsCheckBoxOptions PrintRoofFramingTakeOff
        {
            get { return _model.PrintRoofFramingTakeOff; }
        }

        public SketchOptionsCheckBoxOptions PrintStaircaseFramingTakeOff
        {
            get { return _model.PrintStaircaseFramingTakeOff; }
        }

        public SketchOptionsCheckBoxOptions PrintWallFramingTakeOff
        {
            get { return _model.PrintWallFramingTakeOff; }
        }

        public SketchOptionsCheckBoxOptions PrintWallFramingImages
        {
            get { return _model.PrintWallFramingImages; }
        }

        public SketchOptionsCheckBoxOptions PrintFlooringCutDiagrams
        {
            get { return _model.PrintFlooringCutDiagrams; }
        }
        
        public SketchOptionsCheckBoxOptions PrintRoofAnnotations
        {
            get { return _model.PrintRoofAnnotations; }
        }

        public SketchOptionsCheckBoxOptions PrintExisting
        {
            get { return _model.PrintExisting; }
        }

        public SketchOptionsCheckBoxOptions PrintProposed
        {
            get { return _model.PrintProposed; }
        }

        [NotNull] public ObservableCollection<SketchOptionsTreeNode> Views
        {
            get { return _model.Views; }
        }

        public SketchOptionsCheckBoxOptions PrintWithoutDimensions
        {
            get { return _model.PrintWithoutDimensions; }
        }

        /// <summary>
        /// True when any of the seven takeoff boxes is checked; wall framing images, flooring cut
        /// diagrams and roof annotations do not count here.
        /// </summary>
        internal bool PrintTakeoff
        {
            get
            {
                return PrintDeckTakeOff.IsChecked ||
                    PrintFloorFramingTakeOff.IsChecked ||
                    PrintFlooringTakeOff.IsChecked ||
                    PrintFootingsFoundationTakeOff.IsChecked ||
                    PrintRoofFramingTakeOff.IsChecked ||
                    PrintStaircaseFramingTakeOff.IsChecked ||
                    PrintWallFramingTakeOff.IsChecked;
            }
        }

        /// <summary>
        /// True when any of proposed, existing, wall framing images or flooring cut diagrams is
        /// checked; takeoffs and roof annotations do not count here.
        /// </summary>
        internal bool PrintSketch
        {
            get
            {
                return PrintProposed.IsChecked ||
                    PrintExisting.IsChecked ||
                    PrintWallFramingImages.IsChecked ||
                    PrintFlooringCutDiagrams.IsChecked;
            }
        }

        /// <summary>
        /// The commands are built once here; the IsEnabled state of Select All and Deselect All is
        /// set later by RefreshViewTree.
        /// </summary>
        public SketchOptionsPresenter(SketchOptionsModel model)
            : base(model)
        {
            EditDefaultViewCommand = new RelayCommand(OnEditDefaultViewCommand);
            SelectAllCommand = new RelayCommand(OnSelectAllCommand);
            DeselectAllCommand = new RelayCommand(OnDeselectAllCommand);
        }

        private void OnEditDefaultViewCommand()
        {
            // The null-conditional chain makes the command do nothing when any link from model to
            // workspace is missing; WindowHandle must be set beforehand for the dialog to get a
            // real owner.
            _model?.EstData?.SketchHost?.Workspace?.DisplayViewProperties(WindowHandle, -1, true);
        }

        /// <summary>
        /// Assigned from outside the presenter; until then it holds IntPtr.Zero.
        /// </summary>
        public IntPtr WindowHandle
        {
            get; set;
        }

        private void OnSelectAllCommand()
        {
            CheckAll(true);
        }

        private void OnDeselectAllCommand()
        {
            CheckAll(false);
        }

        /// <summary>
        /// Nothing loads here; data appears only once ReportChanged or the CanPrint setter calls
        /// Refresh.
        /// </summary>
        public override void Initialized()
        {
        }

        public override void ReportChanged(ReportDocExt newReport)
        {
            // The report is stored before Refresh because Refresh reads it back from the model.
            _model.ReportDocExt = newReport;
            Refresh();
        }

        public override void Refresh()
        {
            var reportDocExt = _model.ReportDocExt;

            // A report with no document, or one that does not include sketches, sets this flag to
            // false; the private Refresh then shows the not-available message.
            bool reportCanIncludbrimeReles = reportDocExt != null && reportDocExt.Doc.IncludbrimeRel();

            Refresh(reportCanIncludbrimeReles, _model.CanPrint);
        }

        /// <summary>
        /// Returns before any visibility change when there is no estimate data. Otherwise it picks
        /// message or option groups, then always reloads check boxes and views.
        /// </summary>
        private void Refresh(bool reportCanIncludbrimeReles, bool canPrintSketches)
        {
            var estData = _model.EstData;
            if (estData == null)
            {
                return;
            }
            // The check boxes and views are still loaded while hidden, so printing reads the saved
            // sketch options even when this tab was never shown.
            if (!reportCanIncludbrimeReles || !canPrintSketches)
            {
                // The second part of the message depends on which condition failed: when the
                // report flag is true, only canPrintSketches was false, so the suffix differs from
                // the one used when the report itself rules sketches out.
                DisplayNotAvailableMessage(RS.PRINT_UI_NOT_AVAIL + (reportCanIncludbrimeReles ? RS.PRINT_UI_CHECK_SK_PR_SEL : RS.PRINT_UI_INCLUDE_SK_REPORT));
            }
            else
            {
                IsDetailsGroupBoxVisible = true;
                IsViewsGroupBoxVisible = true;
                IsNotAvailableMessageVisible = false;
            }
            UpdateCheckBoxes(estData);
            RefreshViewTree(estData);
        }

        private void DisplayNotAvailableMessage(string message)
        {
            IsDetailsGroupBoxVisible = false;
            IsViewsGroupBoxVisible = false;
            NotAvailableMessage = message;
            IsNotAvailableMessageVisible = true;
        }

        /// <summary>
        /// Each takeoff box is enabled when GetTakeOff returns true for its kind and checked only
        /// when it is enabled and the saved option is set, so a disabled takeoff box always ends up
        /// unchecked.
        /// </summary>
        private void UpdateCheckBoxes([NotNull] EstData estData)
            //enables check boxes depending on what level sections are available and what LI's are in the estimate.
        {
            var sktDoc = estData.SketchDocument;
            if (sktDoc == null)
            {
                return;
            }

            // UpdateTakeOff runs first so the following GetTakeOff calls read current takeoff
            // data.
            sktDoc.UpdateTakeOff();
            var sktOpts = estData.EstimateDoc.Setting.SktOpts;
            // One collection is passed by ref to every GetTakeOff call; only the returned bool is
            // used here, not the collection's contents.
            var takeOffItemCollection = new Sketch.CoreInterface.TakeOffItemCollection();

            PrintDeckTakeOff.IsEnabled = sktDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.Deck, ref takeOffItemCollection);
            PrintDeckTakeOff.IsChecked = PrintDeckTakeOff.IsEnabled && sktOpts.PrintDeckFramingTakeoff;

            PrintFloorFramingTakeOff.IsEnabled = sktDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.Floor, ref takeOffItemCollection);
            PrintFloorFramingTakeOff.IsChecked = PrintFloorFramingTakeOff.IsEnabled && sktOpts.PrintFloorFramingTakeoff;

            PrintFlooringTakeOff.IsEnabled = sktDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.Flooring, ref takeOffItemCollection);
            PrintFlooringTakeOff.IsChecked = PrintFlooringTakeOff.IsEnabled && sktOpts.PrintFlooringTakeoff;

            PrintFootingsFoundationTakeOff.IsEnabled = sktDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.Foundation, ref takeOffItemCollection);
            PrintFootingsFoundationTakeOff.IsChecked = PrintFootingsFoundationTakeOff.IsEnabled && sktOpts.PrintFtgsFoundationTakeoff;

            PrintRoofFramingTakeOff.IsEnabled = sktDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.FramingRoof, ref takeOffItemCollection);
            PrintRoofFramingTakeOff.IsChecked = PrintRoofFramingTakeOff.IsEnabled && sktOpts.PrintRoofFramingTakeoff;

            PrintStaircaseFramingTakeOff.IsEnabled = sktDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.Staircase, ref takeOffItemCollection);
            PrintStaircaseFramingTakeOff.IsChecked = PrintStaircaseFramingTakeOff.IsEnabled && sktOpts.PrintStaircaseFramingTakeoff;

            PrintWallFramingTakeOff.IsEnabled = sktDoc.GetTakeOff(Sketch.CoreEnumerations.TakeOff.Wall, ref takeOffItemCollection);
            PrintWallFramingTakeOff.IsChecked = PrintWallFramingTakeOff.IsEnabled && sktOpts.PrintWallFramingTakeoff;

            // Wall framing images follow the wall framing takeoff's enabled state, and flooring
            // cut diagrams follow the flooring takeoff's, so they cannot be picked without the
            // matching takeoff data.
            PrintWallFramingImages.IsEnabled = PrintWallFramingTakeOff.IsEnabled;
            PrintWallFramingImages.IsChecked = PrintWallFramingImages.IsEnabled && sktOpts.PrintWFImgs;

            PrintFlooringCutDiagrams.IsEnabled = PrintFlooringTakeOff.IsEnabled;
            PrintFlooringCutDiagrams.IsChecked = PrintFlooringCutDiagrams.IsEnabled && sktOpts.PrintCarpetRollCut;

            // Roof annotations depend only on whether the sketch has a roof, not on any takeoff
            // result.
            PrintRoofAnnotations.IsEnabled = sktDoc.HasRoof();
            PrintRoofAnnotations.IsChecked = PrintRoofAnnotations.IsEnabled && sktOpts.PrintRoofAnnotations;

            // The loop stops at the first sketch index for which IsSketchUsingExistingProposed is
            // true; with a DocCount of zero the flag stays false.
            bool existingProposedExists = false;
            for (int i = 0, count = sktDoc.DocCount; i < count; i++)
            {
                existingProposedExists = estData.IsSketchUsingExistingProposed(i);
                if (existingProposedExists)
                {
                    break;
                }
            }
            // When the flag is false the box is disabled but its IsChecked is not touched, so it
            // keeps whatever value it had before.
            PrintExisting.IsEnabled = existingProposedExists;
            if (existingProposedExists)
            {
                PrintExisting.IsChecked = sktOpts.PrintExistLevImgs;
            }
            // PrintProposed has no enable rule here; its check state comes straight from the saved
            // setting.
            PrintProposed.IsChecked = sktOpts.PrintProposedLevImgs;

            PrintWithoutDimensions.IsChecked = sktOpts.PrintWithoutDimensions;
        }

        /// <summary>
        /// Rebuilds Views from scratch: one root per sketch index, with a child for each name
        /// GetSketchNthView returns until it returns null. For example, sketch 0 with views "A" and
        /// "B" and sketch 1 with none yields one root holding two children, viewCount 2, and both
        /// commands enabled.
        /// </summary>
        private void RefreshViewTree([NotNull] EstData estData)
        {
            var sktDoc = estData.SketchDocument;
            var sktOpts = estData.EstimateDoc.Setting.SktOpts;

            Views.Clear();
            int viewCount = 0;
            // A null sketch document gives a count of zero, so the loop never runs, Views stays
            // empty and both commands are disabled.
            for (int i = 0, count = sktDoc == null ? 0 : sktDoc.DocCount; i < count; i++)
            {
                int viewIndex = 0;
                var rootNode = new SketchOptionsTreeNode()
                {
                    Content = sktDoc.GetName(i),
                    IsChecked = false
                };
                // Only root nodes subscribe to the handler; CleanUp unsubscribes them.
                rootNode.IsCheckedChangedEvent += TreeNodeIsCheckedChanged;
                string viewName;
                while ((viewName = estData.GetSketchNthView(i, viewIndex)) != null)
                {
                    var node = new SketchOptionsTreeNode()
                    {
                        Content = viewName,
                        Index = i,
                        Parent = rootNode,
                        IsChecked = false
                    };
                    rootNode.Children.Add(node);
                    // Scans the saved view settings with GetFirst and GetNext until one returns
                    // false; the first entry with the same document index and view name checks
                    // this node.
                    for (var found = sktOpts.GetFirst(out SketchOptSetting setting); found; found = sktOpts.GetNext(ref setting))
                    {
                        if (setting.DocIndex == i && viewName == setting.Name)
                        {
                            node.IsChecked = true;
                            break;
                        }
                    }
                    viewIndex++;
                }
                // Roots without any views are left out of the tree, though their views still count
                // toward viewCount as zero.
                if (viewIndex > 0)
                {
                    Views.Add(rootNode);
                }
                viewCount += viewIndex;
            }

            bool viewsExist = 0 < viewCount;
            SelectAllCommand.IsEnabled = viewsExist;
            DeselectAllCommand.IsEnabled = viewsExist;

            // Called with null to set PrintWithoutDimensions for the new tree; the handler does
            // not use its argument.
            TreeNodeIsCheckedChanged(null);
        }

        private void TreeNodeIsCheckedChanged(SketchOptionsTreeNode node)
        {
            // IsChecked is nullable, so a root may be true, false or null. The box is enabled
            // unless every root is exactly false: roots [false, null] make All return false and
            // enable it, while an empty Views makes All return true and disables it.
            PrintWithoutDimensions.IsEnabled = !Views.Select(rootNode => rootNode.IsChecked).All(isChecked => isChecked != null && !((bool)isChecked));
        }

        /// <summary>
        /// Sets only each root's IsChecked; the view loop in SaveSettings reads the children's
        /// values.
        /// </summary>
        private void CheckAll(bool check)
        {
            foreach (var rootNode in Views)
            {
                rootNode.IsChecked = check;
            }
        }

        public override void SaveSettings()
        {
            // When the message is showing, the saved options are left as they were, so a tab whose
            // options were hidden never overwrites them.
            if (IsNotAvailableMessageVisible)
            {
                return;
            }

            SketchOptSettings opts = _model.EstData.EstimateDoc.Setting.SktOpts;
            opts.TemplateName = "";
            opts.PrintDeckFramingTakeoff = PrintDeckTakeOff.IsChecked;
            opts.PrintFloorFramingTakeoff = PrintFloorFramingTakeOff.IsChecked;
            opts.PrintFlooringTakeoff = PrintFlooringTakeOff.IsChecked;
            opts.PrintFtgsFoundationTakeoff = PrintFootingsFoundationTakeOff.IsChecked;
            opts.PrintRoofFramingTakeoff = PrintRoofFramingTakeOff.IsChecked;
            opts.PrintStaircaseFramingTakeoff = PrintStaircaseFramingTakeOff.IsChecked;
            opts.PrintWallFramingTakeoff = PrintWallFramingTakeOff.IsChecked;
            opts.PrintExistLevImgs = PrintExisting.IsChecked;
            opts.PrintProposedLevImgs = PrintProposed.IsChecked;
            opts.PrintWFImgs = PrintWallFramingImages.IsChecked;
            opts.PrintCarpetRollCut = PrintFlooringCutDiagrams.IsChecked;
            opts.PrintWithoutDimensions = PrintWithoutDimensions.IsChecked;
            opts.PrintRoofAnnotations = PrintRoofAnnotations.IsChecked;

            // The saved view list is emptied and rebuilt from children whose IsChecked is true;
            // false and null children are skipped. Name and DocIndex come from Content and Index,
            // the same pair RefreshViewTree compares when restoring checks.
            opts.ClearSketchViews();
            var allViews = Views.SelectMany(node => node.Children.Where(child => child.IsChecked != null && (bool)child.IsChecked).Select(child => new SketchOptSetting() { Name = child.Content.ToString(), DocIndex = child.Index }));
            foreach (var setting in allViews)
            {
                opts.Add(setting);
            }
            // Assigns the options object back to the setting it was read from.
            _model.EstData.EstimateDoc.Setting.SktOpts = opts;
        }

        public void CleanUp()
        {
            // Null roots are skipped before detaching handlers; the model is cleaned up only after
            // every root has been unsubscribed.
            foreach (var view in Views.Where(root => root != null))
            {
                view.IsCheckedChangedEvent -= TreeNodeIsCheckedChanged;
            }
            _model.CleanUp();
        }
    }
}
