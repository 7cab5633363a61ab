/*
 * Builds the home symbols flyout's category buttons, in this order: furniture, appliances, arrows,
 * electrical and plumbing. Each button is tagged with its category's resource string, and that
 * same string finds the matching entry among the symbol categories loaded for the current
 * workspace host. The inherited LoadSymbolCategory fills the button's tools from that entry. The
 * button's current tool is then set to the last tool in that list. The furniture string is also
 * the default category, and tool selections are logged with the home symbols perspective, for
 * which DimensionedTool and DoorTool log nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls.Flyout;
using EldeRex.Sketch.SelectionMenus.Preferences;
using Sketch.Interface;
using Shared.Res;
using Shared.Logging.AnalyticsStrings;

namespace EldeRex.Sketch.SketchTools
{
    public class HomeSymbolsFlyout : SymbolsFlyout
    {
        private const string SketchSymbolFilePrefix = "sketch_symbol_";
        private const string ResourcTypeDrawable = "drawable";

        public HomeSymbolsFlyout(Context context) : base(context) { }
        public HomeSymbolsFlyout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public HomeSymbolsFlyout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected override List<CategoryButton> GetCategoryButtons()
        {
            var host = ModelManager.CurrentProjectModel.WorkspaceController.IHost;
            // ToList is called so that List.Find can be used for each lookup below; the host comes
            // from the current project's workspace controller.
            var symbolCategories = Shared.SketchSymbolsData.GetSymbolCategories(host).ToList();

            var furnitureCategoryButton = new CategoryButton(Context);
            // This string is both the button's Tag and the key compared with CategoryName;
            // GetDefaultSymbolCategory returns the same string, so the default names this button's
            // tag.
            var furnitureId = this.Resources.GetString(Resource.String.CODENAME_SKETCH_SYMBOLS_CATEGORY_FURNITURE);
            furnitureCategoryButton.Tag = furnitureId;
            // List.Find returns null when no category's name equals the string; that null is
            // passed on to LoadSymbolCategory as it is.
            var furnitureCategory = symbolCategories.Find((SymbolCategoryData category) => { return category.CategoryName == furnitureId; });

            LoadSymbolCategory(furnitureCategoryButton, Resource.Drawable.house_with_sofa, furnitureCategory, host, Resource.String.CODENAME_SKETCH_SYMBOLS_CATEGORY_FURNITURE);
            // CategoryTools must not be empty here: with zero tools the index is -1, and the List
            // indexer throws ArgumentOutOfRangeException. For example, with 4 tools, index 3 is
            // chosen.
            furnitureCategoryButton.CurrentTool = furnitureCategoryButton.CategoryTools[furnitureCategoryButton.CategoryTools.Count - 1];
            furnitureCategoryButton.ContentDescriptionId = Resource.String.sketch_symbols_furniture;

            var appliancesCategoryButton = new CategoryButton(Context);
            var appliancesId = this.Resources.GetString(Resource.String.CODENAME_SKETCH_SYMBOLS_CATEGORY_APPLIANCES);
            appliancesCategoryButton.Tag = appliancesId;
            var appliancesCategory = symbolCategories.Find((SymbolCategoryData category) => { return category.CategoryName == appliancesId; });

            LoadSymbolCategory(appliancesCategoryButton, Resource.Drawable.washing_machine, appliancesCategory, host, Resource.String.CODENAME_SKETCH_SYMBOLS_CATEGORY_APPLIANCES);
            appliancesCategoryButton.CurrentTool = appliancesCategoryButton.CategoryTools[appliancesCategoryButton.CategoryTools.Count - 1];
            appliancesCategoryButton.ContentDescriptionId = Resource.String.sketch_symbols_appliances;

            var arrowsCategoryButton = new CategoryButton(Context);
            var arrowsId = this.Resources.GetString(Resource.String.CODENAME_SKETCH_SYMBOLS_CATEGORY_ARROWS);
            arrowsCategoryButton.Tag = arrowsId;
            var arrowsCategory = symbolCategories.Find((SymbolCategoryData category) => { return category.CategoryName == arrowsId; });

            LoadSymbolCategory(arrowsCategoryButton, Resource.Drawable.arrows, arrowsCategory, host, Resource.String.CODENAME_SKETCH_SYMBOLS_CATEGORY_ARROWS);
            arrowsCategoryButton.CurrentTool = arrowsCategoryButton.CategoryTools[arrowsCategoryButton.CategoryTools.Count - 1];
            arrowsCategoryButton.ContentDescriptionId = Resource.String.sketch_symbols_arrows;

            var electricalCategoryButton = new CategoryButton(Context);
            var electricalId = this.Resources.GetString(Resource.String.CODENAME_SKETCH_SYMBOLS_CATEGORY_ELECTRICAL);
            electricalCategoryButton.Tag = electricalId;
            var electricalCategory = symbolCategories.Find((SymbolCategoryData category) => { return category.CategoryName == electricalId; });

            LoadSymbolCategory(electricalCategoryButton, Resource.Drawable.regular_switch, electricalCategory, host, Resource.String.CODENAME_SKETCH_SYMBOLS_CATEGORY_ELECTRICAL);
            electricalCategoryButton.CurrentTool = electricalCategoryButton.CategoryTools[electricalCategoryButton.CategoryTools.Count - 1];
            electricalCategoryButton.ContentDescriptionId = Resource.String.sketch_symbols_electrical;

            var plumbingCategoryButton = new CategoryButton(Context);
            var plumbingId = this.Resources.GetString(Resource.String.CODENAME_SKETCH_SYMBOLS_CATEGORY_PLUMBING);
            plumbingCategoryButton.Tag = plumbingId;
            var plumbingCategory = symbolCategories.Find((SymbolCategoryData category) => { return category.CategoryName == plumbingId; });

            LoadSymbolCategory(plumbingCategoryButton, Resource.Drawable.sink, plumbingCategory, host, Resource.String.CODENAME_SKETCH_SYMBOLS_CATEGORY_PLUMBING);
            plumbingCategoryButton.CurrentTool = plumbingCategoryButton.CategoryTools[plumbingCategoryButton.CategoryTools.Count - 1];
            plumbingCategoryButton.ContentDescriptionId = Resource.String.sketch_symbols_plumbing;

            // The list order here is the order in which the flyout receives the buttons.
            var categoryButtons = new List<CategoryButton>()
            {
                furnitureCategoryButton,
                appliancesCategoryButton,
                arrowsCategoryButton,
                electricalCategoryButton,
                plumbingCategoryButton
            };

            return categoryButtons;
        }

        /// <summary>
        /// The value matches the furniture button's Tag and its category name key.
        /// </summary>
        public override string GetDefaultSymbolCategory()
        {
            return this.Resources.GetString(Resource.String.CODENAME_SKETCH_SYMBOLS_CATEGORY_FURNITURE);
        }

        protected override void LogToolSelected(SketchToolData toolData)
        {
            // The selection is logged with the home symbols perspective; DimensionedTool and
            // DoorTool return without logging for it.
            toolData.LogSelected(Perspective.PerspectiveHomeSymbols);
        }
    }
}
