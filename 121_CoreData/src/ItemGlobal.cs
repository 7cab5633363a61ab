using System;

using Core.Data.Res;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Describes a data item used on an estimate.
	/// </summary>
	/// <remarks>
	/// CATEGORY is the category that the item belongs to.
	/// CHAINSAW, for example, belongs to the category <i>TRE</i>.
	/// 
	/// SELECTOR is the unique identifier for the item, within a category.
	/// Therefore, the category/selector pair uniquely identifies an item.
	/// For CHAINSAW, the selector would be <i>CHAIN</i>.
	/// 
	/// ACTION is a secondary unique identifier for the item, within the
	/// category/selector pair.  CHAINSAW may have multiple entries in the 
	/// database, each dependent on another condition.
	/// 
	/// For CHAINSAW, for example, we have TRE:CHAIN:-, TRE:CHAIN:-M and
	/// TRE:CHAIN:-X as actual database entries.
	/// </remarks>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class Item
	{
        // When the unit is EA, hide it.
        public const string UNITS_EACH = "EA";
        public const string UNITS_HOURS = "HR";
        public const string UNITS_DAYS = "DA";
		public const string MiscSelector = "MISC";
		public const string MiscUnit = "EA";
		public const string DefaultMiscCalc = "1";
		public const string FeeCategoryCode = "FEE";

		public static readonly decimal MISC_GROUP_ID = -1;
		public static readonly decimal MISC_STORE_ID = -1;
		public static readonly decimal MISC_ITEM_ID = -1;

		#region item code utility methods
		public static string DefaultUnit { get { return "EA"; } }

        /// <summary>
        /// Global builds match DEW extraction items in M2 or SM; other builds match WTR extraction
        /// in SF only.
        /// </summary>
        public static bool IsWaterExtractionItem(string cat, [NotNull] string sel, string unit)
        {
            if (BuildType.Product == BuildProductEnum.Global)
            {
                if (cat == "DEW" && sel.StartsWith("EXT") && (unit == "M2" || unit == "SM"))
                    return true;
            }
            else
            {
                if (cat == "WTR" && sel.StartsWith("EXT") && unit == "SF")
                    return true;
            }
            return false;
        }

		/// <summary>
		/// Door item codes are remapped only for Global builds or Global documents. Any other code
		/// comes back unchanged.
		/// </summary>
		public static string GetInspXprtSpecialCase(string item, BuildProductEnum instancePolicy)
		{
			// In US, and in any Global doc in NA
			if (BuildType.Product == BuildProductEnum.Global || instancePolicy == BuildProductEnum.Global)
			{
				switch (item)
				{
					case "DORAV" :		return "DORAV";	// NA
					case "FNHDORH" :	return "IRMDORH";// US=FNH, GBP=IRM
					case "DORX" :		return "DORXC";
					case "FNHDORHX" :	return "IRMDORHX";// US=FNH, GBP=IRM
				};
			};

			return item;
		}

		/// <summary>
		/// Given a five-character category code (from BuildCode(), below), return whether it represents a doorset
		/// hardware category (ignoring sub-total processing flags in bit 0.)  Helix 3028
		/// </summary>
		public static bool IsDoorHardwareCat(string cat)
		{
			if (BuildType.Product == BuildProductEnum.Global)
			{
				if (cat == "IRM")
					return true;
			}
			else
			{
				if (cat == "FNH")
					return true;
			}
			return false;
		}

		/// <summary>
		/// Not a precise definition of ITELs, but good enough for now.
		/// </summary>
		public static bool IsLANNERA(string cat, [NotNull] string sel, string act)
		{
			if (sel.StartsWith("NFCP")) // flooring
				return act != "-";

			return Item.IsLANNERASiding(cat, sel, act);
		}

		public static bool IsLANNERASiding(string cat, [NotNull] string sel, string act)
		{
			// Global doesn't have descriptions with this beginning, but best to future-proof
			return cat == "SDG" && sel.StartsWith("NSP")
				&& act != "-";
		}

		// FC#6953 Flooring stain to account for wallcovering when common waste factor is set "Yes" in EFU
		public enum FloorWasteType
		{
			REGULAR,
			WOOD
		}
		private static readonly string[] FLOORING_WASTE_ITEMS = { "FCCAV*", "FCCCP*", "FCCGD*", "FCCI/O*", "FCCLP*", "FCCNFCP", "FCCNFCPGD", "FCCWOOL*", "FCVAV*", "FCVNFCP" };
		private static readonly string[] FLOORING_WOOD_WASTE_ITEMS = { "FCWAV*", "FCWBAM*", "FCWBIR*", "FCWCHE", "FCWCK*", "FCWFIR*", "FCWHIK*", "FCWLAM*", "FCWM", "FCWM+", "FCWM++", "FCWOPL", "FCWPQ*", "FCWSOFT*", "FCWWPQ*" };
		/// <summary>
		/// Transition and reducer strips (FCCAVB…) are excluded before the pattern lists are
		/// checked. Otherwise FCCAV* would match them as waste items.
		/// </summary>
		public static bool IsItemInListForWaste([NotNull] string catSel, FloorWasteType type = FloorWasteType.REGULAR)
		{
			if (catSel.StartsWith("FCCAVB")) // reducer/transition strips are not to be waste treated
			{
				return false;
			}
			return Item.IsFloorWasteItem(catSel, type);
		}

		/// <summary>
		/// catSel is category plus selector, as built by the two-argument BuildCode. Codes ending
		/// in RS are never waste items, whatever the type.
		/// </summary>
		public static bool IsFloorWasteItem([NotNull] string catSel, FloorWasteType type = FloorWasteType.REGULAR)
		{
			 //vinyl floor sheet base does not have waste quantity
			 //never match both base and sheet case at the same time
			if (catSel.EndsWith("RS")) // These are regular, but have no quantities
			{
				return false;
			}

			//selecting type
			switch (type)
			{
				case FloorWasteType.REGULAR:
					for (var i = 0; i < FLOORING_WASTE_ITEMS.Length; i++)
					{
						if (SysString.WildcardMatch(catSel, FLOORING_WASTE_ITEMS[i]))
							return true;
					}
					break;
				case FloorWasteType.WOOD:
					for (var i = 0; i < FLOORING_WOOD_WASTE_ITEMS.Length; i++)
					{
						if (SysString.WildcardMatch(catSel, FLOORING_WOOD_WASTE_ITEMS[i]))
							return true;
					}
					break;
				default:
					break;
			}
			return false;
		}

		/// <summary>
		/// Any colon in the calc string marks it as an expression rather than a plain quantity.
		/// </summary>
		public static bool IsCalcXpert([NotNull] string calc)
		{
			return (calc.IndexOf(':') >= 0);
		}

		public static bool IsRoofing(string cat)
		{
			return cat == "RFG";
		}

		/// <remarks>
		/// Pads and concatenates category and selector into standard 13 character code for
		/// either ExtType or db. Null input is tolerated and padded to empty string.
		/// </remarks>
		[NotNull]
		public static string BuildCode(string cat, string sel)
		{
			if (cat == null)
				cat = string.Empty;
			if (sel == null)
				sel = string.Empty;

			return cat.PadRight(3) + sel;
		}

		/// <summary>
		/// Pads and concatenates category, selector and activity
		/// into standard 13 character code.  Set act to "" if
		/// you are constructing the code for ExtType natural siding.
		/// </summary>
		[NotNull]
		public static string BuildCode([NotNull] string cat, [NotNull] string sel, string act)
		{
			return cat.PadRight(3) + sel.PadRight(10) + act;
		}

		/// <summary>
		/// Reads chars 0–2 as the category and chars 3–12 as the selector, trimming trailing
		/// spaces. Codes shorter than that give shorter or empty pieces, never an exception.
		/// </summary>
		public static void ExtractCodePieces([NotNull] string itemCode, [NotNull] out string cat, [NotNull] out string sel)
		{
			cat = string.Empty;
			sel = string.Empty;

			// category
			var pos = 0;
			if (pos <= itemCode.Length)
			{
				cat = new string(itemCode.ToCharArray(), pos, Math.Min(itemCode.Length - pos, 3));
				cat = cat.TrimEnd();
			}

			// selector
			pos += 3;
			if (pos <= itemCode.Length)
			{
				sel = new string(itemCode.ToCharArray(), pos, Math.Min(itemCode.Length - pos, 10));
				sel = sel.TrimEnd();
			}
		}

		/// <summary>
		/// Please EFC#6026: Correct precision problem on IC>LE calc.
		/// </summary>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public static double GetCorrectedLifeExpectancy(double annualDeprePercent, bool additionalZeroDecimalTest)
		{
			var depreciationTemp = 0.0;
			var intDepre = (int)(annualDeprePercent * 100);	// truncate .xx % to x.
			// Expand result to 0.0 decimal in percent
			switch (intDepre)
			{
				case 50:
					depreciationTemp = 200;
					break;
				case 57:
					depreciationTemp = 175;
					break;
				case 67:
					depreciationTemp = 150;
					break;

				case 83:
					depreciationTemp = 120;
					break;
				case 91:
					depreciationTemp = 110;
					break;
				case 100:
					depreciationTemp = 100;
					break;

				case 105:
					depreciationTemp = 95;
					break;
				case 111:
					depreciationTemp = 90;
					break;
				case 118:
					depreciationTemp = 85;
					break;
				case 125:
					depreciationTemp = 80;
					break;

				case 133:
					depreciationTemp = 75;
					break;
				case 143:
					depreciationTemp = 70;
					break;
				case 154:
					depreciationTemp = 65;
					break;

				case 167:
					depreciationTemp = 60;
					break;
				case 182:
					depreciationTemp = 55;
					break;
				case 200:
					depreciationTemp = 50;
					break;

				case 222:
					depreciationTemp = 45;
					break;
				case 250:
					depreciationTemp = 40;
					break;
				case 256:
					depreciationTemp = 39;
					break;

				case 263:
					depreciationTemp = 38;
					break;
				case 270:
					depreciationTemp = 37;
					break;
				case 278:
					depreciationTemp = 36;
					break;

				case 286:
					depreciationTemp = 35;
					break;
				case 294:
					depreciationTemp = 34;
					break;
				case 303:
					depreciationTemp = 33;
					break;

				case 313:
					depreciationTemp = 32;
					break;
				case 323:
					depreciationTemp = 31;
					break;
				case 333:
					depreciationTemp = 30;
					break;
				case 345:
					depreciationTemp = 29;
					break;

				case 357:
					depreciationTemp = 28;
					break;
				case 370:
					depreciationTemp = 27;
					break;
				case 385:
					depreciationTemp = 26;
					break;

				case 400:
					depreciationTemp = 25;
					break;
				case 417:
					depreciationTemp = 24;
					break;
				case 435:
					depreciationTemp = 23;
					break;
				case 455:
					depreciationTemp = 22;
					break;

				case 476:
					depreciationTemp = 21;
					break;
				case 500:
					depreciationTemp = 20;
					break;
				case 526:
					depreciationTemp = 19;
					break;

				case 556:
					depreciationTemp = 18;
					break;
				case 588:
					depreciationTemp = 17;
					break;
				case 625:
					depreciationTemp = 16;
					break;

				case 667:
					depreciationTemp = 15;
					break;
				case 714:
					depreciationTemp = 14;
					break;
				case 769:
					depreciationTemp = 13;
					break;
				case 833:
					depreciationTemp = 12;
					break;

				case 909:
					depreciationTemp = 11;
					break;
				case 1000:
					depreciationTemp = 10;
					break;

				case 1111:
					depreciationTemp = 9;
					break;
				case 1250:
					depreciationTemp = 8;
					break;
				case 1429:
					depreciationTemp = 7;
					break;
				case 1667:
					depreciationTemp = 6;
					break;
				case 2000:
					depreciationTemp = 5;
					break;
				case 2500:
					depreciationTemp = 4;
					break;
				case 3333:
					depreciationTemp = 3;
					break;
				case 5000:
					depreciationTemp = 2;
					break;
				case 10000:
					depreciationTemp = 1;
					break;

				default:
					// These extra entries only apply when the caller asks for them. They map whole
					// percents such as 7.00 to 15 years, which differs from 100/7.
					if (additionalZeroDecimalTest)
					{
						switch (intDepre)
						{
							case 700:
								depreciationTemp = 15;
								break;
							case 800:
								depreciationTemp = 12;
								break;

							case 1200:
							case 1300:
								depreciationTemp = 8;
								break;
							case 1400:
							case 1500:
								depreciationTemp = 7;
								break;

							case 3300:
								depreciationTemp = 3;
								break;
						}
					}
					break;
			}
			// Codes that match nothing fall back to 100 / percent, so 4.0 gives 25. A zero or
			// negative percent returns 0.
			if (SysMath.CompareDoubles(depreciationTemp, 0.0) == 0 && SysMath.CompareDoubles(annualDeprePercent, 0.0) > 0)
				depreciationTemp = 1 / annualDeprePercent * 100;

			return depreciationTemp;
		}
		#endregion
	}

	/// <summary>
	/// Specifies the designated (as with LabelColor for Palette) color system data
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public static class LabelColor
	{
		public enum ColorEnum
		{
			None = 0,
			Green = 1,
			Blue,
			Yellow,
			Purple,
			Brown,
			Red,
			// Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
			Violet = Purple,
			NoColor = None,
		};

		// XCEL-5914 and FC#5575 - This class is used in all products to get the
		// display string.  The caller needs to call GetLabelColor() to get the number.

		public class ColorEnumItem
		{
			private int _colorName;
			public int ColorName { get { return _colorName; } set { _colorName = value; } }

			public ColorEnumItem(int colorName)
			{
				ColorName = colorName;
			}
		}

		public static string ColorEnumToEnglishString(ColorEnum color)
		{
			switch (color)
			{
				case ColorEnum.Green:
					return "Green";

				case ColorEnum.Blue:
					return "Blue";

				case ColorEnum.Yellow:
					return "Yellow";

				case ColorEnum.Purple:
					return "Purple";

				case ColorEnum.Brown:
					return "Brown";

				case ColorEnum.Red:
					return "Red";

				case ColorEnum.None:
				default:
					return "None";
			}
		}

		public static string ColorEnumToDisplay(ColorEnum color)
		{
			switch (color)
			{
				case ColorEnum.Green:
					return RS.COLOR_PALETTE_GREEN;

				case ColorEnum.Blue:
					return RS.COLOR_PALETTE_BLUE;

				case ColorEnum.Yellow:
					return RS.COLOR_PALETTE_YELLOW;

				case ColorEnum.Purple:
					return RS.COLOR_PALETTE_PURPLE;

				case ColorEnum.Brown:
					return RS.COLOR_PALETTE_BROWN;

				case ColorEnum.Red:
					return RS.COLOR_PALETTE_RED;

				case ColorEnum.None:
				default:
					return RS.COLOR_PALETTE_NONE;
				
			}
		}

		/// <summary>
		/// This is an ugly mapping from the ColorEnum to the .Net Color enum.  Unfortunately this enum
		/// value of a specific color is used elsewhere in the code.  This shim will allow the use of the
		/// new ColorEnum type
		/// These are the ranges from LabelColor.h
		/// 0				COLORREF(0)		Black
		/// 1				COLORREF(1)		Custom cell fill
		/// 2-10				COLORREF(2+i)
		/// 11-21			COLORREF(11+i)
		/// </summary>
		/// <returns>the value of the given color that .Net uses (system.color enum)</returns>
		public static int ColorEnumToSystemColor(ColorEnum color)
		{
			const int Green	= unchecked((int)0xFF008000);
			const int Blue	= unchecked((int)0xFF0000FF);
			const int Yellow = unchecked((int)0xFFFFFF00);
			const int Purple = unchecked((int)0xFF800080);
			const int Brown = unchecked((int)0xFFA52A2A);
			const int Red =  unchecked((int)0xFFFF0000);

			switch (color)
			{
				case ColorEnum.Green:
					return Green;

				case ColorEnum.Blue:
					return Blue;

				case ColorEnum.Yellow:
					return Yellow;

				case ColorEnum.Purple:
					return Purple;

				case ColorEnum.Brown:
					return Brown;

				case ColorEnum.Red:
					return Red;

				case ColorEnum.None:
				default:	// fall-through case
					return unchecked(0);
			}
		}

		/// <summary>
		/// Return a collection of ColorEnumItm that is bound to the Color Palette data grid
		/// </summary> 
		public static System.Collections.ObjectModel.ObservableCollection<ColorEnumItem> GetColorDataTable()
		{
			var table = new System.Collections.ObjectModel.ObservableCollection<ColorEnumItem>();
			// The table holds the numeric values of ColorEnum, None included, in the order SysEnum
			// returns them.
			var vals = SysEnum<ColorEnum>.GetValues(typeof(ColorEnum));

			foreach (int val in vals)
			{
				table.Add(new ColorEnumItem(val));
			}
			return table;
		}

		/// <summary>
		/// Given a string which represents a four byte check list label color, return the
		/// corresponding ColorEnum
		/// </summary>
		/// <param name="color">a "byte" as it was hacked into Vector4</param>
		/// <returns>a color from the color enum</returns>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public static ColorEnum StringToColorEnum(string color)
		{
			if ( color != null )
			{
				// Accepts either the enum number as text or a colour name in several languages, in
				// any case. Null, "7" and anything unknown give None.
				switch ( color.ToLower() )
				{
					case ("2"):
					case ("blue"):			//English
					case ("azul"):			//Spanish 
					case ("bleu"):			//French
					case ("blauw"):			//Dutch
						return ColorEnum.Blue;

					case ("5"):
					case ("brown"):			//English
					case ("café"):			//Spanish
					case ("brun"):			//French
					case ("bruin"):			//Dutch
					case ("marron"):		//Italian
						return ColorEnum.Brown;

					case ("1"):
					case ("green"):			//English
					case ("verde"):			//Spanish
					case ("vert"):			//French
					case ("groen"):			//Dutch
						return ColorEnum.Green;

					case ("0"):
					case ("none"):			//English
					case ("ninguno"):		//Spanish
					case ("aucun"):			//French (Canada)
						return ColorEnum.None;

					case ("4"):
					case ("violet"):		//French 
					case ("purple"):		//English
					case ("morado"):		//Spanish
					case ("paars"):			//Dutch
						return ColorEnum.Purple;

					case ("6"):
					case ("red"):			//English
					case ("rojo"):			//Spanish
					case ("rouge"):			//French
					case ("rood"):			//Dutch
						return ColorEnum.Red;

					case ("3"):
					case ("yellow"):		//English
					case ("amarillo"):		//Spanish
					case ("jaune"):			//French
					case ("geel"):			//Dutch
						return ColorEnum.Yellow;

					case ("7"):
					default:
						break;
				}
			}

			// OK, either we didn't find the color we're looking for, or the string was null.  Since we don't
			// want to crash on bad data, return something...
			return ColorEnum.None;
		}
	}
}
