using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
	public static class ItemDef2Constants
	{
		#region ROOFING EXTENSION ATTRIBUTES
		//ATTRIBUTES TO ACCOMMODATE SKETCH 15's ROOFING LINE ITEMS.
		public const string WASTE_OPTION_NAME = "Waste";
		public const string CUSTOM_WASTE_OPTION_NAME = "CustomWaste";
		public const string ROOF_CLASS_OPTION_NAME = "RoofClass";
		public const string ROOF_ADDON_OPTION_NAME = "RoofAddon";
		public const string BUNDLE_OPTION_NAME = "Bundles";
		public const string RIDGE_HIP_CAP_OPTION_NAME = "RidgeHipCap";
		public const string EAVE_STARTER_OPTION_NAME = "EaveStarter";
		public const string RAKE_STARTER_OPTION_NAME = "RakeStarter";
        public const string VALLEYS_OPTION_NAME = "Valleys";

		public const string RIDGE_HIP_CAP_OPTION_NO = "0";
		public const string RIDGE_HIP_CAP_OPTION_YES = "1";

		public const string EAVE_STARTER_OPTION_NO = "0";
		public const string EAVE_STARTER_OPTION_YES = "1";

		public const string ROLL_BUNDLE_OPTION_COUNT_0 = "0"; // none
		public const string ROLL_BUNDLE_OPTION_COUNT_1 = "1"; // ONE_PER_POWER_BUCK - used for things like 8ft Rolls
		public const string ROLL_BUNDLE_OPTION_NAME = "RollBundles";

        //Roofing Extensions for 30 Line Items
        public const string ROOF_MATERIAL_OPTION_NAME = "RoofMaterial";

        public const string ROOF_EXPOSURE_OPTION_NAME = "RoofExposure";
        public const string ATTACH_TO_ALL = "*";
        #endregion

        #region OTHERS
        public const string RAKE_STARTER_OPTION_NO = "0";
		public const string RAKE_STARTER_OPTION_YES = "1";

		/// <summary>
		/// These are option indexes and not percentages: "1" selects 5% and "4" selects 20%.
		/// </summary>
		public const string WASTE_OPTION_PERCENT_5 = "1";
		public const string WASTE_OPTION_PERCENT_10 = "2";
		public const string WASTE_OPTION_PERCENT_15 = "3";
		public const string WASTE_OPTION_PERCENT_20 = "4";
		public const string WASTE_OPTION_PERCENT_NONE = "0";
		/// <summary>
		/// The values 999 and 998 sit well above the fixed choices so that automatic and custom
		/// waste never collide with a fixed index.
		/// </summary>
		public const string WASTE_OPTION_AUTO = "999";
		public const string WASTE_OPTION_CUSTOM = "998";

		/// <summary>
		/// The index is offset from the count: "0" means three bundles, and "6" means the bundle
		/// option does not apply.
		/// </summary>
		public const string BUNDLE_OPTION_COUNT_3 = "0";
		public const string BUNDLE_OPTION_COUNT_4 = "1";
		public const string BUNDLE_OPTION_COUNT_5 = "2";
		public const string BUNDLE_OPTION_COUNT_6 = "3";
		public const string BUNDLE_OPTION_COUNT_7 = "4";
		public const string BUNDLE_OPTION_COUNT_8 = "5";
		public const string BUNDLE_OPTION_COUNT_DO_NOT_APPLY = "6";

		public const string IN_SKETCH = "InSketch";

		// This attribute's sole purpose it to display the waste note below the SQ LF line
		// It behaves just like other "marker" attributes in that it has it's own template
		// file to be able to hide/show as necessary.
		public const string IS_ROOF_WASTE_NOTE = "IsRoofWasteNote";

		//This is a "hidden" attribute that we use to keep track of the hip/bonus factor that we apply
		//to estimate perimeter, this needs to be done because we can choose a custom waste factor
		public const string HIP_FACTOR = "HipFactor";

		//This is used for roofing labor calculations.
		public const string CREW_FACTOR = "CrewFactor";

		//For use in material markup directly on a Rake Edge line item.
		public const string RAKE_EDGE_FACTOR = "RakeEdge";

		public const string IN_SKETCH_OPTION_NO = "0";
		public const string IN_SKETCH_OPTION_YES = "1";

		public const string IS_ROOF_WASTE_NOTE_OPTION_NO = "0";
		public const string IS_ROOF_WASTE_NOTE_OPTION_YES = "1";

		/// <summary>
		/// Roof waste counts as valid when the value parses as either a roof addon or a roof class,
		/// and both accept only 1 to 3.
		/// </summary>
		public static bool IsValidRoofWaste(string val)
		{
			return (IsValidRoofAddon(val, out _) || IsValidRoofClass(val, out _));
		}

		public static bool IsValidRoofClass(string val, out RoofClass roofClassEnum)
		{
			// The out value is reset first, so it reads NONE whenever this returns false.
			roofClassEnum = RoofClass.None;

			if (int.TryParse(val, out int roofClassVal))
			{
				// Only 1, 2 and 3 are accepted, and zero, negative values and text that will not
				// parse are rejected.
				if (roofClassVal > 0 &&
					roofClassVal < 4)
				{
					roofClassEnum = (RoofClass)roofClassVal;
					return true;
				}
			}

			return false;
		}

		public static bool IsValidRoofAddon(string val, out RoofAddon roofAddonEnum)
		{
			// The out value is reset first, so it reads NONE on any false return.
			roofAddonEnum = RoofAddon.None;

			if (int.TryParse(val, out int roofAddonVal))
			{
				// The range check matches IsValidRoofClass and accepts only 1 to 3.
				if (roofAddonVal > 0 &&
					roofAddonVal < 4)
				{
					roofAddonEnum = (RoofAddon)roofAddonVal;
					return true;
				}
			}

			return false;
		}

        public const string VALLEYS_OPTION_OPEN = "0";
        public const string VALLEYS_OPTION_CLOSED_CUT = "1";
        public const string VALLEYS_OPTION_WOVEN = "2";
        #endregion
    }
}
