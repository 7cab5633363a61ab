/*
 * Builds the road-symbol flyout's five category buttons: roads, traffic signs, vehicles, arrows
 * and plants, returned in that order. For each one it resolves a localized category name and finds
 * the category data with that name in the list from SketchSymbolsData. It hands that data, an icon
 * and the shared sketch host to LoadSymbolCategory, then makes the last tool loaded the category's
 * current tool. The signs category picks its name resource from the culture preference, so the
 * data it matches depends on the user's culture.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Preferences;
using Android.Util;
using Shared;
using Shared.Res;
using Sketch.Interface;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls.Flyout;
using EldeRex.AndroidShared.Dialogs;
using SketchCore = Sketch.CoreInterface;

namespace EldeRex.Sketch.SketchTools
{
	/// <summary>
	/// Sketch Symbols Category and Tool Data is Defined in Shared.SketchSymbolsData
	/// </summary>
	public class RoadSymbolsFlyout : SymbolsFlyout
	{
		public RoadSymbolsFlyout(Context context) : base(context)
		{
		}

		public RoadSymbolsFlyout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public RoadSymbolsFlyout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		protected override List<CategoryButton> GetCategoryButtons()
		{
			// One host reference is fetched once and passed to the symbol data query and to every
			// LoadSymbolCategory call below.
			var sketchCore = ModelManager.CurrentProjectModel.WorkspaceController.IHost;
			var categories = SketchSymbolsData.GetSymbolCategories(sketchCore).ToList();


			// Roads Category
			var roadsCategory = new CategoryButton(Context);

			var roadsId = Resources.GetString(Resource.String.SYMBOLS_CATEGORY_ROADS);
			roadsCategory.Tag = roadsId;
			// Matching is by exact localized name. If no category has that name, Find returns null
			// and null is passed to LoadSymbolCategory.
			var roadsData = categories.Find(category => category.CategoryName == roadsId);
			LoadSymbolCategory(roadsCategory, Resource.Drawable.road_symbols_icon, roadsData, sketchCore, Resource.String.SYMBOLS_CATEGORY_ROADS);
			// Indexing Count - 1 selects the last tool LoadSymbolCategory added. It needs at least
			// one tool, because an empty list throws ArgumentOutOfRangeException here.
			roadsCategory.CurrentTool = roadsCategory.CategoryTools[roadsCategory.CategoryTools.Count - 1];
			roadsCategory.ContentDescriptionId = Resource.String.SYMBOLS_CATEGORY_ROADS;


			// Signs Category
			var signsCategory = new CategoryButton(Context);

			// This is a resource id, not a string. For example, CultureCode "nl-BE" gives the
			// Belgian id and "en-US" gives the USA id, so the name looked up on the next line
			// differs between them.
			var SIGNS_ID = GetSignsId();
			var signsId = Resources.GetString(SIGNS_ID);
			signsCategory.Tag = SIGNS_ID;
			var signsData = categories.Find(category => category.CategoryName == signsId);
			LoadSymbolCategory(signsCategory, Resource.Drawable.road_symbols_traffic_signs, signsData, sketchCore, SIGNS_ID);
			signsCategory.CurrentTool = signsCategory.CategoryTools[signsCategory.CategoryTools.Count - 1];
			// The accessibility description uses the same traffic-signs string whichever name
			// resource GetSignsId chose.
			signsCategory.ContentDescriptionId = Resource.String.SYMBOLS_CATEGORY_TRAFFIC_SIGNS;

			// Vehicles Category
			var vehiclesCategory = new CategoryButton(Context);

			var vehiclesId = Resources.GetString(Resource.String.SYMBOLS_CATEGORY_VEHICLES);
			vehiclesCategory.Tag = vehiclesId;
			var vehiclesData = categories.Find(category => category.CategoryName == vehiclesId);
			LoadSymbolCategory(vehiclesCategory, Resource.Drawable.road_symbols_cars, vehiclesData, sketchCore, Resource.String.SYMBOLS_CATEGORY_VEHICLES);
			vehiclesCategory.CurrentTool = vehiclesCategory.CategoryTools[vehiclesCategory.CategoryTools.Count - 1];
			vehiclesCategory.ContentDescriptionId = Resource.String.SYMBOLS_CATEGORY_VEHICLES;


			// Arrows Category
			var arrowsCategory = new CategoryButton(Context);

			var arrowsId = Resources.GetString(Resource.String.SYMBOLS_CATEGORY_ARROWS);
			// This tag is the localized name string.
			arrowsCategory.Tag = arrowsId;
			var arrowsData = categories.Find(category => category.CategoryName == arrowsId);
			LoadSymbolCategory(arrowsCategory, Resource.Drawable.road_symbols_arrow_1, arrowsData, sketchCore, Resource.String.SYMBOLS_CATEGORY_ARROWS);
			arrowsCategory.CurrentTool = arrowsCategory.CategoryTools[arrowsCategory.CategoryTools.Count - 1];
			arrowsCategory.ContentDescriptionId = Resource.String.SYMBOLS_CATEGORY_ARROWS;


			// Plants Category
			var plantsCategory = new CategoryButton(Context);

			var plantsId = Resources.GetString(Resource.String.SYMBOLS_CATEGORY_PLANTS);
			plantsCategory.Tag = plantsId;
			var plantsData = categories.Find(category => category.CategoryName == plantsId);
			LoadSymbolCategory(plantsCategory, Resource.Drawable.road_symbols_plant_1, plantsData, sketchCore, Resource.String.SYMBOLS_CATEGORY_PLANTS);
			plantsCategory.CurrentTool = plantsCategory.CategoryTools[plantsCategory.CategoryTools.Count - 1];
			plantsCategory.ContentDescriptionId = Resource.String.SYMBOLS_CATEGORY_PLANTS;

			return new List<CategoryButton> { roadsCategory, signsCategory, vehiclesCategory, arrowsCategory, plantsCategory };
		}

		private int GetSignsId()
		{
			var prefs = Preferences.Instance;
			// The comparison is exact and case-sensitive, so only these two codes select the
			// Belgian resource. Any other code, such as "fr-FR", falls through to the USA
			// resource.
			if (prefs.CultureCode == "fr-BE" || prefs.CultureCode == "nl-BE")
			{
				return Resource.String.SYMBOLS_CATEGORY_TRAFFIC_SIGNS_BELGIUM;
			}

			return Resource.String.SYMBOLS_CATEGORY_TRAFFIC_SIGNS_USA;
		}

		/// <summary>
		/// Returns the same localized roads name that GetCategoryButtons stores as the roads
		/// button's Tag.
		/// </summary>
		public override string GetDefaultSymbolCategory()
		{
			return Resources.GetString(Resource.String.SYMBOLS_CATEGORY_ROADS);
		}

		/// <summary>
		/// Tools picked from this flyout are logged under the road-symbols perspective, not the 2D
		/// one.
		/// </summary>
		protected override void LogToolSelected(SketchToolData toolData)
		{
			toolData.LogSelected(SelectionMenus.Preferences.Perspective.PerspectiveRoadSymbols);
		}
	}
}
