/*
 * Sorts a sector into drying-equipment families (air movers, dehumidifiers, air scrubbers),
 * reading kinds (climate, saturation) or interior fixtures, going only by its PIElementType
 * string, and supplies property-grid support for its readings. The family predicates feed
 * ReadingType, and ReadingType decides which reading properties are listed, which count as valid
 * and how their values are filled. Reading entries share one flat block of property IDs starting
 * at PropID.ReadingEntryBegin: each row of the Readings object takes Count consecutive IDs, and
 * the same offset-to-row-and-field arithmetic is used both when listing properties and when
 * filling them. GetPropertiesForReadings calls SetupBlankReadingEntry before it counts rows, so
 * _readings exists and holds its blank entries by then.
 */
using System;
using System.Collections.Generic;
using Sketch.Geometry;
using Sketch.Utils;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using static Sketch.Data.Res.RS;

namespace Sketch.Busi
{
	/// <summary>
	/// A Sector is any area or division of space within buildings—commonly referred to as rooms (in buildings),
	/// sectors (in this application), or spaces (NIST and ASTM). They are enclosed entirely or partially
	/// by Walls, which together form a Perimeter. The space enclosed by the perimeter is called a Sector.
	/// </summary>
	public partial class Sector : Room, ICanMarkReplace
	{
		/// <summary>
		/// The result is cached on the first call. If PIElementType changes afterwards, the cached
		/// value goes stale unless _isValbenixInteriorItem is cleared.
		/// </summary>
		public bool IsValbenixInteriorItem()
		{
			// A cached result, true or false, is returned without comparing again, so the long
			// comparison chain runs at most once per cached state.
			if (_isValbenixInteriorItem.HasValue)
			{
				return _isValbenixInteriorItem.Value;
			}

			// Each comparison is ordinal and ignores case, so "sink" and "SINK" both match; a null
			// PIElementType compares unequal to every non-null constant and caches false.
			_isValbenixInteriorItem =
				String.Compare(PIElementType, PI_TYPE_SINK, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_BATHTUB, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_SHOWER, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_CABINET_UPPER, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_CABINET_LOWER, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_CABINET_FULL, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_VANITY_LOWER, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_TOILET, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_CABINET_ISLAND, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_SINK_DOUBLE, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_FRIDGE, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_RANGE_GAS, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_RANGE_ELECTRIC, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_DISHWASHER, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_WASHER, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_DRYER_GAS, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_DRYER_ELECTRIC, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_URINAL, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_CEILING_FAN, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_CEILING_LIGHT, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_WALL_LIGHT, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_SMOKE_CO2_DETECTOR, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_CEILING_VENT, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_MICROWAVE, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_RANGE_HOOD, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_COOKTOP, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_BUILT_IN_OVEN, StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(PIElementType, PI_TYPE_ICE_MAKER, StringComparison.OrdinalIgnoreCase) == 0;

			return _isValbenixInteriorItem.Value;
		}

		/// <summary>
		/// These equipment and reading predicates use ==, which is ordinal and case-sensitive,
		/// unlike the ignore-case match in IsValbenixInteriorItem.
		/// </summary>
		public bool IsAirMover => PIElementType == PI_TYPE_AIR_MOVER;
		public bool IsMiniAirMover => PIElementType == PI_TYPE_AIR_MOVER_MINI;
		public bool IsAxialFan => PIElementType == PI_TYPE_AIR_MOVER_AXIAL;
		public bool IsLargeAxialFan => PIElementType == PI_TYPE_AIR_MOVER_AXIAL_LARGE;
		public bool IsWallCavityAirMover => PIElementType == PI_TYPE_AIR_MOVER_WALL_CAVITY;
		/// <summary>
		/// True when the type equals any of the five air-mover constants; ReadingType,
		/// HasEquipmentDays and the name maps all branch on this family test.
		/// </summary>
		public bool IsAirMoverType => IsAirMover || IsMiniAirMover || IsAxialFan || IsLargeAxialFan || IsWallCavityAirMover;

		public bool IsDehumidifier => PIElementType == PI_TYPE_DEHUMIDIFIER;
		public bool IsDehumidifierBooster => PIElementType == PI_TYPE_DEHUMIDIFIER_BOOSTER;
		public bool IsDehumidifierEnvControl => PIElementType == PI_TYPE_DEHUMIDIFIER_ENV_CONTROL;
		public bool IsDehumidifierLarge => PIElementType == PI_TYPE_DEHUMIDIFIER_LARGE;
		public bool IsDehumidifierXLarge => PIElementType == PI_TYPE_DEHUMIDIFIER_XLARGE;
		
		public bool IsDehumidifierXXLarge => PIElementType == PI_TYPE_DEHUMIDIFIER_XXLARGE;
		public bool IsDehumidifierDesiccant => PIElementType == PI_TYPE_DEHUMIDIFIER_DESICCANT;
		public bool IsDehumidifierDesiccantSmall => PIElementType == PI_TYPE_DEHUMIDIFIER_DESICCANT_SMALL;
		public bool IsDehumidifierDesiccantLarge => PIElementType == PI_TYPE_DEHUMIDIFIER_DESICCANT_LARGE;
		public bool IsDehumidifierDesiccant2K => PIElementType == PI_TYPE_DEHUMIDIFIER_DESICCANT_2K;
		public bool IsDehumidifierDesiccant3K => PIElementType == PI_TYPE_DEHUMIDIFIER_DESICCANT_3K;
		public bool IsDehumidifierDesiccant5K => PIElementType == PI_TYPE_DEHUMIDIFIER_DESICCANT_5K;
		public bool IsDehumidifierDesiccant9K => PIElementType == PI_TYPE_DEHUMIDIFIER_DESICCANT_9K;

		/// <summary>
		/// Any one of the thirteen dehumidifier constants, standard and desiccant sizes alike, puts
		/// the sector in the dehumidifier family.
		/// </summary>
		public bool IsDehumidifierType => IsDehumidifier || IsDehumidifierBooster || IsDehumidifierEnvControl || IsDehumidifierLarge || IsDehumidifierXLarge || IsDehumidifierXXLarge || IsDehumidifierDesiccant || IsDehumidifierDesiccantSmall || IsDehumidifierDesiccantLarge || IsDehumidifierDesiccant2K
																															|| IsDehumidifierDesiccant3K || IsDehumidifierDesiccant5K || IsDehumidifierDesiccant9K;

		public bool IsAirScrubber => PIElementType == PI_TYPE_AIR_SCRUBBER;
		public bool IsAirScrubberLarge => PIElementType == PI_TYPE_AIR_SCRUBBER_LARGE;
		public bool IsAirScrubberXLarge => PIElementType == PI_TYPE_AIR_SCRUBBER_XLARGE;
		
		/// <summary>
		/// Any of the three scrubber sizes counts; ReadingType and GetEquipmentType_Value test this
		/// family before the dehumidifier and mover families.
		/// </summary>
		public bool IsAirScrubberType => IsAirScrubber || IsAirScrubberLarge || IsAirScrubberXLarge;
		public bool IsReadingClimate => PIElementType == PI_TYPE_READING_CLIMATE;
		public bool IsReadingSaturation => PIElementType == PI_TYPE_READING_SATURATION;
		/// <summary>
		/// Climate and saturation are the two reading kinds; they get their own Readingtype values
		/// instead of Equipment.
		/// </summary>
		public bool IsReadingType => IsReadingClimate || IsReadingSaturation;

		/// <summary>
		/// Keys are the base constant of each family plus "NONE", which maps to itself;
		/// GetEquipmentType_Value only ever returns one of these four keys.
		/// </summary>
		public Dictionary<string, string> GetEquipmentType_Map()
		{
			return new Dictionary<string, string>
			{
				{ "NONE", "NONE" },
				{ PI_TYPE_AIR_SCRUBBER , "VALBENIX_ITEMS_TOOLBAR_AIR_SCRUBBER_ADD" },
				{ PI_TYPE_DEHUMIDIFIER , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_ADD" },
				{ PI_TYPE_AIR_MOVER , "VALBENIX_ITEMS_TOOLBAR_AIR_MOVER_ADD" },
            };
		}

		/// <summary>
		/// Collapses every size variant to its family's base constant, e.g. a large axial fan
		/// yields PI_TYPE_AIR_MOVER; readings and interior items yield "NONE".
		/// </summary>
		private string GetEquipmentType_Value()
		{
			if (IsAirScrubberType) return PI_TYPE_AIR_SCRUBBER;
			if (IsDehumidifierType) return PI_TYPE_DEHUMIDIFIER;
			if (IsAirMoverType) return PI_TYPE_AIR_MOVER;

			return "NONE";
		}

		/// <summary>
		/// Picks the family map whose keys are the exact variant constants, so the current
		/// PIElementType can be looked up in it; outside the three families an empty map comes
		/// back.
		/// </summary>
		private Dictionary<string, string> GetEquipmentName_Map()
		{
			string type = GetEquipmentType_Value();

			if (type == PI_TYPE_AIR_SCRUBBER) return GetEquipmentNameScrubber_Map();
			if (type == PI_TYPE_DEHUMIDIFIER) return GetEquipmentNameDehumidifier_Map();
			if (type == PI_TYPE_AIR_MOVER) return GetEquipmentNameMover_Map();

			return new Dictionary<string, string>();
		}

		private Dictionary<string, string> GetEquipmentNameScrubber_Map()
		{
			return new Dictionary<string, string>
			{
				{ PI_TYPE_AIR_SCRUBBER , "VALBENIX_ITEMS_TOOLBAR_AIR_SCRUBBER" },
				{ PI_TYPE_AIR_SCRUBBER_LARGE , "VALBENIX_ITEMS_TOOLBAR_AIR_SCRUBBER_LARGE" },
				{ PI_TYPE_AIR_SCRUBBER_XLARGE , "VALBENIX_ITEMS_TOOLBAR_AIR_SCRUBBER_XLARGE" },
			};
		}

		/// <summary>
		/// Holds one entry per dehumidifier variant, matching the thirteen constants tested by
		/// IsDehumidifierType.
		/// </summary>
		private Dictionary<string, string> GetEquipmentNameDehumidifier_Map()
		{
			return new Dictionary<string, string>
			{
				{ PI_TYPE_DEHUMIDIFIER , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER" },
				{ PI_TYPE_DEHUMIDIFIER_BOOSTER , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_BOOSTER" },
				{ PI_TYPE_DEHUMIDIFIER_ENV_CONTROL , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_ENV_CONTROL" },
				{ PI_TYPE_DEHUMIDIFIER_LARGE , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_LARGE" },
				{ PI_TYPE_DEHUMIDIFIER_XLARGE , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_XLARGE" },
				{ PI_TYPE_DEHUMIDIFIER_XXLARGE , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_XXLARGE" },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_DESICCANT" },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_SMALL , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_DESICCANT_SMALL" },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_LARGE , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_DESICCANT_LARGE" },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_2K , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_DESICCANT_2K" },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_3K , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_DESICCANT_3K" },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_5K , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_DESICCANT_5K" },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_9K , "VALBENIX_ITEMS_TOOLBAR_DEHUMIDIFIER_DESICCANT_9K" },
			};
		}

		/// <summary>
		/// Holds one entry per air-mover variant, matching the five constants tested by
		/// IsAirMoverType.
		/// </summary>
		private Dictionary<string, string> GetEquipmentNameMover_Map()
		{
			return new Dictionary<string, string>
			{
				{ PI_TYPE_AIR_MOVER , "VALBENIX_ITEMS_TOOLBAR_AIR_MOVER" },
				{ PI_TYPE_AIR_MOVER_MINI , "VALBENIX_ITEMS_TOOLBAR_AIR_MOVER_MINI" },
				{ PI_TYPE_AIR_MOVER_AXIAL, "VALBENIX_ITEMS_TOOLBAR_AIR_MOVER_AXIAL" },
				{ PI_TYPE_AIR_MOVER_AXIAL_LARGE, "VALBENIX_ITEMS_TOOLBAR_AIR_MOVER_AXIAL_LARGE" },
				{ PI_TYPE_AIR_MOVER_WALL_CAVITY, "VALBENIX_ITEMS_TOOLBAR_AIR_MOVER_WALL_CAVITY" },
			};
		}

		/// <summary>
		/// Covers every equipment variant and both reading kinds; interior fixture types have no
		/// entry, so a lookup for them finds nothing.
		/// </summary>
		private Dictionary<string, int> GetMapPiElementToSymbol()
		{
			return new Dictionary<string, int>
			{
				// Air Scrubbers
				{ PI_TYPE_AIR_SCRUBBER, 442 },
				{ PI_TYPE_AIR_SCRUBBER_LARGE, 452 },
				{ PI_TYPE_AIR_SCRUBBER_XLARGE, 453 },

				// Dehumidifiers
				{ PI_TYPE_DEHUMIDIFIER, 438 },
				{ PI_TYPE_DEHUMIDIFIER_BOOSTER, 439 },
				{ PI_TYPE_DEHUMIDIFIER_ENV_CONTROL, 446 },
				{ PI_TYPE_DEHUMIDIFIER_LARGE, 443 },
				{ PI_TYPE_DEHUMIDIFIER_XLARGE, 444 },
				{ PI_TYPE_DEHUMIDIFIER_XXLARGE, 445 },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT, 441 },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_SMALL, 440 },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_LARGE, 447 },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_2K, 448 },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_3K, 449 },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_5K, 450 },
				{ PI_TYPE_DEHUMIDIFIER_DESICCANT_9K, 451 },

				// Movers
				{ PI_TYPE_AIR_MOVER, 433 },
				{ PI_TYPE_AIR_MOVER_MINI, 436 },
				{ PI_TYPE_AIR_MOVER_AXIAL, 434 },
				{ PI_TYPE_AIR_MOVER_AXIAL_LARGE, 435 },
				{ PI_TYPE_AIR_MOVER_WALL_CAVITY, 437 },

				// Readings
				{ PI_TYPE_READING_CLIMATE, 455 },
				{ PI_TYPE_READING_SATURATION, 457 }
			};
		}

		/// <summary>
		/// HasEquipmentDays is true only when PIElementType matched a family constant exactly, so
		/// the returned string is then a key of the map GetEquipmentName_Map builds for that
		/// family.
		/// </summary>
		private string GetEquipmentName_Value()
		{
			if (HasEquipmentDays) return PIElementType;

			return "NONE";
		}

		/// <summary>
		/// Readings and interior items are left out; only the three equipment families qualify.
		/// </summary>
		public bool HasEquipmentDays => IsDehumidifierType || IsAirMoverType || IsAirScrubberType;

		/// <summary>
		/// Plain stored value; GetDaysOfOperation derives its figure from the readings and neither
		/// reads nor writes this field.
		/// </summary>
		public double EquipmentDays
		{
			get => _equipmentDays;
			set => _equipmentDays = value;
		}

		/// <summary>
		/// Equipment families and interior fixtures qualify, while climate and saturation readings
		/// do not.
		/// </summary>
		public bool IsValidObjOnRoomValbenixItems()
		{
			return IsAirMoverType || IsAirScrubberType || IsDehumidifierType || IsValbenixInteriorItem();
		}

		/// <summary>
		/// Stamps the type derived from PIElementType onto the shared Readings object on every
		/// read, so callers see the current type even after PIElementType changes.
		/// </summary>
		public Readings ReadingsData
		{
			get
			{
				_readings.ReadingType = ReadingType;

				return _readings;
			}
		}

		/// <summary>
		/// Reading kinds are tested first, then the three equipment families, which all map to
		/// Equipment; anything else is None.
		/// </summary>
		public Readingtype ReadingType
		{
			get
			{
				if (IsReadingClimate) return Readingtype.Climate;
				if (IsReadingSaturation) return Readingtype.Saturation;
				if (IsAirScrubberType) return Readingtype.Equipment;
				if (IsDehumidifierType) return Readingtype.Equipment;
				if (IsAirMoverType) return Readingtype.Equipment;

				return Readingtype.None;
			}
		}

		/// <summary>
		/// Non-equipment sectors give 0 without touching _readings.
		/// </summary>
		public double GetDaysOfOperation()
		{
			if (ReadingType != Readingtype.Equipment)
			{
				return 0;
			}
			double totalHours = 0;
			// Sums HoursOfOperation over all equipment rows; with no rows the total stays 0.
			foreach (ReadingEquipment ele in _readings.ReadingsForEquipment)
			{
				totalHours = totalHours + ele.HoursOfOperation;
			}

			// Divides total hours by the per-day maximum, e.g. rows of 10 and 14 hours give 24
			// hours in total, which is then divided by ReadingHoursOfOperationMaxValue.
			return totalHours / ReadingHoursOfOperationMaxValue;
		}

		/// <summary>
		/// Creates the Readings object on first use, then asks it to set up its blank entries on
		/// every call, so the row lists can be counted right after.
		/// </summary>
		private void SetupBlankReadingEntry()
		{
			if (_readings == null)
			{
				_readings = new Readings();
			}
			_readings.SetupBlankReadingEntries();
		}

		/// <summary>
		/// Reading entry IDs occupy a window of 1000 values, e.g. ReadingEntryBegin + 999 is inside
		/// and ReadingEntryBegin + 1000 is not.
		/// </summary>
		private bool IsInReadingEntryRange(PropID id)
		{
			return (int) id >= (int) PropID.ReadingEntryBegin && (int) id < (int) PropID.ReadingEntryBegin + 1000;
		}

		/// <summary>
		/// The return value says whether this method decided the property at all; isValid says
		/// whether the property applies to the current reading type.
		/// </summary>
		private bool IsValidPropertyForReadings(Property prop, out bool isValid)
		{
			// Sectors with no reading type decide nothing here and mark the property invalid.
			if (ReadingType == Readingtype.None)
			{
				isValid = false;
				return false;
			}

			// Every dynamic row field is decided here, before the named reading properties are
			// checked.
			if (IsInReadingEntryRange(prop.ID))
			{
				isValid = ReadingType != Readingtype.None;
				return true;
			}

			// Climate-only and saturation-only properties are reported as decided but invalid for
			// the other types, so they stay listed without applying.
			switch (prop.ID)
			{
				case PropID.ReadingType:
					return isValid = true;
				case PropID.ReadingSaturationMaterial:
					isValid = ReadingType == Readingtype.Saturation;
					return true;
				case PropID.ReadingSaturationLocation:
					isValid = ReadingType == Readingtype.Saturation;
					return true;
				case PropID.ReadingSaturationHeight:
					// Height applies only to saturation readings taken on a wall, so choosing
					// Floor or Ceiling makes it invalid.
					isValid = ReadingType == Readingtype.Saturation && _readings.SaturationLocation == ReadingSaturation.Location.Wall;
					return true;
				case PropID.ReadingClimateType:
					isValid = ReadingType == Readingtype.Climate;
					return true;
				default:
					return isValid = false;
			}
		}

		/// <summary>
		/// Lists the header properties and one property per row field; values are filled later by
		/// GetPropertyForReadings.
		/// </summary>
		private void GetPropertiesForReadings(Properties props)
		{
			if (ReadingType == Readingtype.None)
			{
				return;
			}

			// All five header properties are added for every reading type;
			// IsValidPropertyForReadings then decides which apply, e.g. ReadingClimateType only
			// for Climate.
			AddProperty(PropID.Name, props);
			Property p = AddProperty(PropID.ReadingType, props);
			p.ReadOnly = true;
			p.SortIndex = 0;
			AddProperty(PropID.ReadingSaturationMaterial, props).SortIndex = 1;
			AddProperty(PropID.ReadingSaturationLocation, props).SortIndex = 2;
			AddProperty(PropID.ReadingSaturationHeight, props).SortIndex = 3;
			AddProperty(PropID.ReadingClimateType, props).SortIndex = 4;

			switch (ReadingType)
			{
				case Readingtype.Climate:
					// Must run before the row count is read, so _readings is not null and its
					// blank entries are counted.
					SetupBlankReadingEntry();
					// Each row takes Count consecutive IDs, e.g. 3 rows with a Count of 6 give
					// offsets 0 to 17.
					int CLevCount = _readings.ReadingsForClimate.Count * (int)ReadingClimate.Iterationtype.Count;
					for (int i = 0; i < CLevCount; i++)
					{
						// The field index repeats every Count IDs, e.g. with a Count of 6 offset
						// 14 is row 2, field 2.
						int j = i % (int)ReadingClimate.Iterationtype.Count;
						// The ID is ReadingEntryBegin plus the offset, the same mapping
						// GetPropertyForReadings reverses with the diff it computes.
						Property pClim = AddProperty((PropID)(PropID.ReadingEntryBegin + i), props);
						switch (j)
						{
							case (int)ReadingClimate.Iterationtype.Note:
								pClim.Category = PROP_GROUP_ID.READINGS;
								pClim.ValueType = typeof(string);
								pClim.PropType = PROP_TYPE.TEXT;
								break;
							case (int)ReadingClimate.Iterationtype.Day:
								pClim.Category = PROP_GROUP_ID.READINGS;
								pClim.SortIndex = 0;
								pClim.ValueType = typeof(int);
								pClim.PropType = PROP_TYPE.INTEGER;
								break;
							case (int)ReadingClimate.Iterationtype.Temperature:
								pClim.Category = PROP_GROUP_ID.READINGS;
								pClim.SortIndex = 1;
								pClim.ValueType = typeof(double);
								pClim.PropType = PROP_TYPE.DECIMAL;
								break;
							case (int)ReadingClimate.Iterationtype.Humidity:
								pClim.Category = PROP_GROUP_ID.READINGS;
								pClim.SortIndex = 2;
								pClim.ValueType = typeof(double);
								pClim.PropType = PROP_TYPE.DECIMAL;
								break;
							case (int)ReadingClimate.Iterationtype.Gpp:
								pClim.Category = PROP_GROUP_ID.READINGS;
								pClim.SortIndex = 3;
								pClim.ValueType = typeof(string);
								pClim.PropType = PROP_TYPE.TEXT;
								// Gpp is derived from the other climate fields and is shown as
								// text, so it is marked read-only here.
								pClim.ReadOnly = true;
								break;
							case (int)ReadingClimate.Iterationtype.Rowno:
								pClim.Category = PROP_GROUP_ID.READINGS;
								pClim.SortIndex = 4;
								pClim.ValueType = typeof(string);
								pClim.PropType = PROP_TYPE.TEXT;
								break;
						}
					}

					break;
				// Equipment rows use the same ID layout as climate rows but leave SortIndex unset.
				case Readingtype.Equipment:
					SetupBlankReadingEntry();
					int EquLevCount = _readings.ReadingsForEquipment.Count * (int)ReadingEquipment.Iterationtype.Count;
					for (int i = 0; i < EquLevCount; i++)
					{
						int j = i % (int)ReadingEquipment.Iterationtype.Count;
						Property pEqu = AddProperty((PropID)(PropID.ReadingEntryBegin + i), props);
						switch (j)
						{
							case (int)ReadingEquipment.Iterationtype.Note:
								pEqu.Category = PROP_GROUP_ID.READINGS;
								pEqu.ValueType = typeof(string);
								pEqu.PropType = PROP_TYPE.TEXT;
								break;

							case (int)ReadingEquipment.Iterationtype.Day:
								pEqu.Category = PROP_GROUP_ID.READINGS;
								pEqu.ValueType = typeof(int);
								pEqu.PropType = PROP_TYPE.INTEGER;
								break;
							case (int)ReadingEquipment.Iterationtype.Iapm3:
								pEqu.Category = PROP_GROUP_ID.READINGS;
								pEqu.ValueType = typeof(double);
								pEqu.PropType = PROP_TYPE.DECIMAL;
								break;
							case (int)ReadingEquipment.Iterationtype.HoursOfOperation:
								pEqu.Category = PROP_GROUP_ID.READINGS;
								pEqu.ValueType = typeof(double);
								pEqu.PropType = PROP_TYPE.DECIMAL;
								break;
							case (int)ReadingEquipment.Iterationtype.Rowno:
								pEqu.Category = PROP_GROUP_ID.READINGS;
								pEqu.ValueType = typeof(string);
								pEqu.PropType = PROP_TYPE.TEXT;
								break;
						}
					}
					break;

				// Saturation rows follow the same layout, with Day, Moisture and Rowno ordered 0,
				// 1 and 2.
				case Readingtype.Saturation:
					SetupBlankReadingEntry();
					int SatLevCount = _readings.ReadingsForSaturation.Count * (int)ReadingSaturation.Iterationtype.Count;
					for (int i = 0; i < SatLevCount; i++)
					{
						int j = i % (int)ReadingSaturation.Iterationtype.Count;
						Property pSat = AddProperty((PropID)(PropID.ReadingEntryBegin + i), props);
						switch (j)
						{
							case (int)ReadingSaturation.Iterationtype.Note:
								pSat.Category = PROP_GROUP_ID.READINGS;
								pSat.ValueType = typeof(string);
								pSat.PropType = PROP_TYPE.TEXT;
								break;

							case (int)ReadingSaturation.Iterationtype.Day:
								pSat.Category = PROP_GROUP_ID.READINGS;
								pSat.ValueType = typeof(int);
								pSat.PropType = PROP_TYPE.INTEGER;
								pSat.SortIndex = 0;
								break;
							case (int)ReadingSaturation.Iterationtype.Moisture:
								pSat.Category = PROP_GROUP_ID.READINGS;
								pSat.ValueType = typeof(double);
								pSat.PropType = PROP_TYPE.DECIMAL;
								pSat.SortIndex = 1;
								break;
							case (int)ReadingSaturation.Iterationtype.Rowno:
								pSat.Category = PROP_GROUP_ID.READINGS;
								pSat.ValueType = typeof(string);
								pSat.PropType = PROP_TYPE.TEXT;
								pSat.SortIndex = 2;
								break;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Returns true when the ID belongs to the reading properties and the value was filled,
		/// false so that other handlers can try it.
		/// </summary>
		private bool GetPropertyForReadings(PropID id, Property prop)
		{
			int diff;

			switch (id)
			{
				// The type is shown but never edited, since it follows from PIElementType.
				case PropID.ReadingType:
					prop.Value = ReadingType;
					prop.ReadOnly = true;
					prop.Mergable = true;
					prop.SortIndex = 0;
					return true;

				case PropID.ReadingSaturationMaterial:
					prop.Value = _readings.SaturationMaterial;
					prop.Mergable = true;
					prop.SortIndex = 1;
					return true;

				case PropID.ReadingSaturationLocation:
					prop.Value = _readings.SaturationLocation;
					// Every one of the four Location values is offered, including None.
					prop.AddOption(ReadingSaturation.Location.None, ReadingSaturation.Location.None.ToString());
					prop.AddOption(ReadingSaturation.Location.Floor, ReadingSaturation.Location.Floor.ToString());
					prop.AddOption(ReadingSaturation.Location.Ceiling, ReadingSaturation.Location.Ceiling.ToString());
					prop.AddOption(ReadingSaturation.Location.Wall, ReadingSaturation.Location.Wall.ToString());
					prop.Mergable = true;
					prop.SortIndex = 2;
					return true;

				case PropID.ReadingSaturationHeight:
					prop.Value = _readings.SaturationWallHeight;
					// Height runs from 0 to the maximum floor height, stepping by
					// MIN_3D_FLOOR_OFFSET.
					prop.SetRange(0, DimDefs.MaxFloorHeight, MIN_3D_FLOOR_OFFSET);
					prop.Mergable = true;
					prop.SortIndex = 3;

					return true;

				case PropID.ReadingClimateType:
					// Three climate areas are offered; this property shares SortIndex 0 with
					// ReadingType.
					prop.Value = _readings.ClimateType;
					prop.AddOption(ReadingClimate.Type.AffectedArea, ReadingClimate.Type.AffectedArea.ToString());
					prop.AddOption(ReadingClimate.Type.NonAffectedArea, ReadingClimate.Type.NonAffectedArea.ToString());
					prop.AddOption(ReadingClimate.Type.Outside, ReadingClimate.Type.Outside.ToString());
					prop.Mergable = true;
					prop.SortIndex = 0;
					return true;

				default:
					// IDs outside the reading window are left for other handlers by returning
					// false.
					if (!IsInReadingEntryRange(id))
					{
						return false;
					}

					// Subtracting the enum values gives the offset into the row block, e.g.
					// ReadingEntryBegin + 14 gives 14.
					diff = id - PropID.ReadingEntryBegin;
					// The offset is decoded by the handler for the current reading type, and None
					// decides nothing.
					switch (ReadingType)
					{
						case Readingtype.Climate:
							return GetPropertyForReadingsCli(prop, diff);

						case Readingtype.Equipment:
							return GetPropertyForReadingsEqu(prop, diff);

						case Readingtype.Saturation:
							return GetPropertyForReadingsSat(prop, diff);

						default:
							return false;
					}
			}
		}

		/// <summary>
		/// Turns an offset into a climate row and field, fills the value with its type, range and
		/// label, and tags the property with a per-row subgroup.
		/// </summary>
		private bool GetPropertyForReadingsCli(Property prop, int diff)
		{
			// Row and field come from division and remainder by Count, e.g. offset 14 with a Count
			// of 6 is row 2, field 2.
			int row = diff / (int)ReadingClimate.Iterationtype.Count;
			int itemtype = diff % (int)ReadingClimate.Iterationtype.Count;

			// Offsets past the current row count, such as IDs from a longer earlier list, are
			// rejected instead of indexing out of range.
			if (row < 0 || row >= _readings.ReadingsForClimate.Count)
			{
				return false;
			}

			ReadingClimate lev = _readings.ReadingsForClimate[row];
			switch (itemtype)
			{
				case (int)ReadingClimate.Iterationtype.Note:
					prop.ValueType = typeof(string);
					prop.PropType = PROP_TYPE.TEXT;
					// Shows a read-only summary of the row, e.g. Day 3, humidity 45.5 and
					// temperature 21 give "Day 3,45.5%,21°"; an empty row shows an empty string.
					prop.Value = lev.IsEmpty() ? string.Empty : string.Format("Day {0},{1}%,{2}°", lev.Day, lev.Humidity, lev.Temperature);
					prop.UIName = SKPROPDEF_SECTOR_READING_DAY_GROUP;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					prop.ReadOnly = true;
					break;

				case (int)ReadingClimate.Iterationtype.Day:
					prop.ValueType = typeof(int);
					prop.PropType = PROP_TYPE.INTEGER;
					// Day is limited to 0 through 99 in steps of 1.
					prop.SetRange(0, 99, 1);
					prop.Value = lev.Day;
					prop.UIName = SKPROPDEF_SECTOR_READING_DAY;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					break;
				case (int)ReadingClimate.Iterationtype.Temperature:
					prop.ValueType = typeof(double);
					prop.PropType = PROP_TYPE.DECIMAL;
					prop.Value = lev.Temperature;
					// Temperature is edited in steps of 0.1 with one decimal place, between the
					// configured minimum and maximum.
					prop.SetRange(ReadingTemperatureMinValue, ReadingTemperatureMaxValue, 0.1);
					prop.DecimalPlaces = 1;
					prop.UIName = SKPROPDEF_SECTOR_READING_TEMPERATURE;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					break;
				case (int)ReadingClimate.Iterationtype.Humidity:
					prop.ValueType = typeof(double);
					prop.PropType = PROP_TYPE.DECIMAL;
					prop.Value = lev.Humidity;
					prop.SetRange(0, ReadingHumidityMaxValue, 0.1);
					prop.DecimalPlaces = 1;
					prop.UIName = SKPROPDEF_SECTOR_READING_HUMIDITY;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					break;
				case (int)ReadingClimate.Iterationtype.Gpp:
					prop.ValueType = typeof(string);
					prop.PropType = PROP_TYPE.TEXT;
					// The derived value is formatted to one decimal, e.g. 52.345 becomes "52.3",
					// and is read-only because it comes from the other fields.
					prop.Value = lev.GetGPPDerived().ToString("f1");
					prop.SetRange(0, ReadingGPPMaxValue, 0.1);
					prop.DecimalPlaces = 1;
					prop.UIName = SKPROPDEF_SECTOR_READING_GPP;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					prop.ReadOnly = true;
					break;
				case (int)ReadingClimate.Iterationtype.Rowno:
					prop.ValueType = typeof(string);
					prop.PropType = PROP_TYPE.TEXT;
					// This slot holds the row's free-text note, labelled with the note name.
					prop.Value = lev.Note;
					prop.UIName = SKPROPDEF_SECTOR_READING_NOTE;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					break;
			}
			// Set for every field of the row, after the field-specific values.
			prop.UseIncrementForEqualityCheck = true;
			// Each row gets its own subgroup counted from ReadingDayBegin, e.g. row 2 falls in
			// ReadingDayBegin + 2, so a row's fields are grouped together.
			prop.SubGroup = (PropSubGroupID) ((int)PropSubGroupID.ReadingDayBegin + row);

			return true;
		}
	}
}
