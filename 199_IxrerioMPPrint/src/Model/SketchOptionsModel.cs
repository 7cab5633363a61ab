/*
 * Gathers what the sketch options form shows: the estimate data, visibility flags and message text
 * for its group boxes, one check box state object per print option, and a tree of view nodes. The
 * constructor builds every check box object, so each option property is non-null from the start.
 * All options begin unchecked, and all begin disabled except PrintProposed. Views starts empty and
 * is filled by other code. CleanUp walks its top-level nodes, and each node cleans up its own
 * subtree.
 */
using Core.Sys.Windows;
using System.Windows.Controls;
using Ixrerio.Data.Res;
using Core.Rpt.Print;
using Jalterel.Core.Report;
using Ixrerio.Rpt.DataParse;
using Ixrerio.MP.Global.Model;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Pricelist;
using Core.Sys.NoRes;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.Print.Model {
/// <summary>
/// Provides information to the XML Sketch Options child form
/// </summary>
public class SketchOptionsModel : IModel {
    /// <summary>
    /// Set from outside; nothing in this model derives it from the check box states.
    /// </summary>
    public bool CanPrint { get; set; }

    #region Properties

    public EstData EstData { get; private set; }
    public ReportDocExt ReportDocExt { get; set; }

    public bool IsDetailsGroupBoxVisible { get; set; }
    public bool IsViewsGroupBoxVisible { get; set; }
    public bool IsNotAvailableMessageVisible { get; set; }
    public string NotAvailableMessage { get; set; }

    public SketchOptionsCheckBoxOptions PrintDeckTakeOff { get; private set; }
    public SketchOptionsCheckBoxOptions PrintFloorFramingTakeOff { get; private set; }
    public SketchOptionsCheckBoxOptions PrintFlooringTakeOff { get; private set; }
    public SketchOptionsCheckBoxOptions PrintFootingsFoundationTakeOff { get; private set; }
    public SketchOptionsCheckBoxOptions PrintRoofFramingTakeOff { get; private set; }
    public SketchOptionsCheckBoxOptions PrintStaircaseFramingTakeOff { get; private set; }
    public SketchOptionsCheckBoxOptions PrintWallFramingTakeOff { get; private set; }
    public SketchOptionsCheckBoxOptions PrintWallFramingImages { get; private set; }
    public SketchOptionsCheckBoxOptions PrintFlooringCutDiagrams { get; private set; }
    public SketchOptionsCheckBoxOptions PrintRoofAnnotations { get; private set; }
    public SketchOptionsCheckBoxOptions PrintExisting { get; private set; }
    public bool IsPrintExistingVisible {get; set; }
    public SketchOptionsCheckBoxOptions PrintProposed { get; private set; }
    [NotNull]
    public ObservableCollection<SketchOptionsTreeNode> Views { get; private set; }
    public SketchOptionsCheckBoxOptions PrintWithoutDimensions { get; private set; }
    #endregion

    /// <summary>
    /// The estimate is only stored here; no option state is read from it.
    /// </summary>
    public SketchOptionsModel(EstData estData) {
        EstData = estData;
        PrintDeckTakeOff = new SketchOptionsCheckBoxOptions();
        PrintFloorFramingTakeOff = new SketchOptionsCheckBoxOptions();
        PrintFlooringTakeOff = new SketchOptionsCheckBoxOptions();
        PrintFootingsFoundationTakeOff = new SketchOptionsCheckBoxOptions();
        PrintRoofFramingTakeOff = new SketchOptionsCheckBoxOptions();
        PrintStaircaseFramingTakeOff = new SketchOptionsCheckBoxOptions();
        PrintWallFramingTakeOff = new SketchOptionsCheckBoxOptions();
        PrintWallFramingImages = new SketchOptionsCheckBoxOptions();
        PrintFlooringCutDiagrams = new SketchOptionsCheckBoxOptions();
        PrintRoofAnnotations = new SketchOptionsCheckBoxOptions();
        PrintExisting = new SketchOptionsCheckBoxOptions();
        // PrintProposed is the only option enabled at construction, and its IsChecked still
        // defaults to false.
        PrintProposed = new SketchOptionsCheckBoxOptions{IsEnabled = true};
        Views = new ObservableCollection<SketchOptionsTreeNode>();
        PrintWithoutDimensions = new SketchOptionsCheckBoxOptions();
        }

    /// <summary>
    /// Only the top-level nodes are visited here; each node's CleanUp recurses into its own
    /// Children.
    /// </summary>
    public void CleanUp() {
        if (Views != null) {
            foreach (SketchOptionsTreeNode node in Views) {
                node.CleanUp();
                }
            }
        }
    }
}
