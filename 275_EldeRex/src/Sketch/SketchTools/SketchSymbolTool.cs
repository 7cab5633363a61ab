/*
 * A tool that inserts one symbol into the workspace. Performing it first runs the callback given
 * at construction, then loads the symbol's image data on a worker thread, and only after that load
 * completes asks the workspace to insert the symbol. Selection logging depends on the perspective.
 * The home and road symbol perspectives each map the stored category resource id to their own
 * analytics category and send it with the symbol name; other perspectives log nothing.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Shared;
using AnalyticsLogging = Shared.Logging.AnalyticsLogging;
using AnalyticsStrings = Shared.Logging.AnalyticsStrings;
using static EldeRex.AndroidShared.ModelManager;
using EldeRex.Sketch.SelectionMenus.Preferences;

namespace EldeRex.Sketch.SketchTools
{
  public class SketchSymbolTool : SketchToolData
  {
    private readonly int _symbolId;
    private readonly Action _onPerformTool;
    private readonly int _categoryId;
    private readonly string _symbolName;

    /// <summary>
    /// Symbol tools never use done mode, and they pass their own colour values to the base instead
    /// of the defaults.
    /// </summary>
    public SketchSymbolTool(string contentDescription, int imageId, int categoryImageId, string label, int symbolId, Action onPerformTool, int categoryId, string symbolName) :
      base(contentDescription, imageId, imageId, categoryImageId, label, false, Resource.Color.activated_tool, 2131034347)
    {
      _symbolId = symbolId;
      _onPerformTool = onPerformTool;
      _categoryId = categoryId;
      _symbolName = symbolName;
    }

    public override bool UsesActiveState => true;

    /// <summary>
    /// Because this is async void, the caller returns as soon as the load starts, and InsertSymbol
    /// runs only after the background load finishes.
    /// </summary>
    public override async void PerformTool()
    {
      _onPerformTool?.Invoke();
      // The load result is discarded; the await only makes sure the load finishes before
      // InsertSymbol.
      await Task.Run(() =>
      {
        return SketchSymbolsData.LoadSymbolImageData(_symbolId,
          CurrentProjectModel.WorkspaceController.IHost);
      });
      CurrentProjectModel.WorkspaceModel.Workspace.InsertSymbol(_symbolId);
    }

    internal override void LogSelected(Perspective perspective)
    {
      if (perspective == Perspective.PerspectiveHomeSymbols)
      {
        LogHomeSymbolSelected();
      }
      else if (perspective == Perspective.PerspectiveRoadSymbols)
      {
        LogRoadSymbolSelected();
      }
    }

    private void LogHomeSymbolSelected()
    {
      var categoryEnum = AnalyticsStrings.SketchHomeSymbolCategory.Unknown;
      // A category id that matches no case stays Unknown but is still logged with the symbol name.
      switch (_categoryId)
      {
        case Resource.Integer.sketchSymbolCategoryFurniture:
          categoryEnum = AnalyticsStrings.SketchHomeSymbolCategory.Furniture;
          break;
        case Resource.Integer.sketchSymbolCategoryAppliances:
          categoryEnum = AnalyticsStrings.SketchHomeSymbolCategory.Appliances;
          break;
        case Resource.Integer.sketchSymbolCategoryPadUncertainty:
          categoryEnum = AnalyticsStrings.SketchHomeSymbolCategory.Arrows;
          break;
        case Resource.Integer.sketchSymbolCategoryElectrical:
          categoryEnum = AnalyticsStrings.SketchHomeSymbolCategory.Electrical;
          break;
        case Resource.Integer.sketchSymbolCategoryPlumbing:
          categoryEnum = AnalyticsStrings.SketchHomeSymbolCategory.Plumbing;
          break;
        default:
          break;
      }

      AnalyticsLogging.FeatureLogging.SketchLogger.NewHomeSymbolSelected(categoryEnum, _symbolName);
    }

    private void LogRoadSymbolSelected()
    {
      var roadSymbolCategoryEnum = AnalyticsStrings.SketchRoadSymbolCategory.Unknown;
      switch (_categoryId)
      {
        case Resource.Integer.sketchSymbolCategoryRoad:
          roadSymbolCategoryEnum = AnalyticsStrings.SketchRoadSymbolCategory.Roads;
          break;
        case Resource.Integer.sketchSymbolCategoryRegulatorySigns:
        // The regulatory and caution sign categories both report as Signs.
        case Resource.Integer.sketchSymbolCategoryCautionSigns:
          roadSymbolCategoryEnum = AnalyticsStrings.SketchRoadSymbolCategory.Signs;
          break;
        case Resource.Integer.sketchSymbolCategoryVehicles:
          roadSymbolCategoryEnum = AnalyticsStrings.SketchRoadSymbolCategory.Vehicles;
          break;
        // The same category id maps to Arrows here as it does in the home symbol mapping.
        case Resource.Integer.sketchSymbolCategoryPadUncertainty:
          roadSymbolCategoryEnum = AnalyticsStrings.SketchRoadSymbolCategory.Arrows;
          break;
        case Resource.Integer.sketchSymbolCategoryPlants:
          roadSymbolCategoryEnum = AnalyticsStrings.SketchRoadSymbolCategory.Plants;
          break;
        default:
          break;
      }

      AnalyticsLogging.FeatureLogging.SketchLogger.NewRoadSymbolSelected(roadSymbolCategoryEnum, _symbolName);
    }
  }
}
