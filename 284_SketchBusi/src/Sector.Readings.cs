/*
 * Keeps a sector's drying readings: equipment, climate and saturation rows, plus the saturation
 * and climate settings, all held in the shared _readings field. For the property grid, each row is
 * flattened into a run of entry IDs. Dividing an ID's offset by a row type's PropertyEntryCount
 * gives the row index, and the remainder picks the field. The Get and Set helpers use that scheme
 * to read or write one field. On save, each row list becomes per-day dictionaries keyed by Day; on
 * load, those dictionaries are rebuilt into rows, in the same climate, saturation, equipment
 * order. The file also holds a static excavation table and a helper that marks or clears the
 * sector as the engine's current object.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Sketch;
using Sketch.Sys;
using Sketch.CoreEnumerations;


using Res = Sketch.Data.Res;

namespace Sketch.Busi
{
	public partial class Sector : Room, ICanMarkReplace
	{
		#region readings
		/// <summary>
		/// Holds one sector's readings. The type, material, location, wall height and climate type
		/// are settings shared by the whole sector; the three lists hold the dated rows.
		/// </summary>
		public class Readings
		{
			public Readingtype ReadingType;

			// for saturation
			public string SaturationMaterial;
			public ReadingSaturation.Location SaturationLocation;
			public double SaturationWallHeight;

			// for climate
			public ReadingClimate.Type ClimateType;

			/// <summary>
			/// The lists start empty but never null, so the copy constructor and
			/// SetupBlankReadingEntries can use them without null checks.
			/// </summary>
			public List<ReadingEquipment> ReadingsForEquipment = new List<ReadingEquipment>();
			public List<ReadingClimate> ReadingsForClimate = new List<ReadingClimate>();
			public List<ReadingSaturation> ReadingsForSaturation = new List<ReadingSaturation>();

			public Readings()
			{

			}
			/// <summary>
			/// Makes a deep copy: every row is cloned through its own copy constructor, so editing
			/// the copy leaves the source lists untouched. A null source gives the same result as
			/// the default constructor.
			/// </summary>
			public Readings(Readings copy)
			{
				if (copy == null)
					return;

				this.ReadingType = copy.ReadingType;

				this.SaturationMaterial = copy.SaturationMaterial;
				this.SaturationLocation = copy.SaturationLocation;
				this.SaturationWallHeight = copy.SaturationWallHeight;

				this.ClimateType = copy.ClimateType;

				foreach (var r in copy.ReadingsForEquipment)
					ReadingsForEquipment.Add(new ReadingEquipment(r));

				foreach (var r in copy.ReadingsForClimate)
					ReadingsForClimate.Add(new ReadingClimate(r));

				foreach (var r in copy.ReadingsForSaturation)
					ReadingsForSaturation.Add(new ReadingSaturation(r));
			}

			/// <summary>
			/// An empty list gets one blank row. The IsEmpty test after that sees the blank row and
			/// adds nothing more, so each list ends with exactly one editable blank row.
			/// </summary>
			public void SetupBlankReadingEntries()
			{
				// within a days, the assumption is: if the last entry is filled, there needs a empty entry added.
				// think of it as adding a blank row in min rows <prior how ever many rows(entry) exists>.

				if (ReadingsForClimate.Count < 1)
					ReadingsForClimate.Add(new ReadingClimate());

				if (ReadingsForEquipment.Count < 1)
					ReadingsForEquipment.Add(new ReadingEquipment());

				if (ReadingsForSaturation.Count < 1)
					ReadingsForSaturation.Add(new ReadingSaturation());

				// Only Day and the measured values count toward IsEmpty; a row holding nothing but
				// a note still counts as empty here, so no new row is added after it.
				if (!ReadingsForClimate.Last().IsEmpty())
					ReadingsForClimate.Add(new ReadingClimate());

				if (!ReadingsForEquipment.Last().IsEmpty())
					ReadingsForEquipment.Add(new ReadingEquipment());

				if (!ReadingsForSaturation.Last().IsEmpty())
					ReadingsForSaturation.Add(new ReadingSaturation());

			}
		}

		public class ReadingEquipment
		{
			/// <summary>
			/// Number of consecutive property entry IDs one equipment row takes. A row index times
			/// this, plus a field number from 0 to 4, gives the row's offset from
			/// PropID.ReadingEntryBegin.
			/// </summary>
			public const int PropertyEntryCount = 5;

			/// <summary>
			/// Field order of one row's properties in Sector.GetPropertiesForReadings (the order its
			/// cases take); Count is the number of fields, equal to PropertyEntryCount.
			/// </summary>
			public enum Iterationtype
			{
				Note,
				Day,
				Iapm3,
				HoursOfOperation,
				Rowno,
				Count
			}

			public int Day;
			public double Extracted;
			public string Note;
			/// <summary>
			/// New rows default to 24 hours, so a blank row already shows a full day of operation.
			/// </summary>
			public double HoursOfOperation = 24.0;

			public ReadingEquipment()
			{

			}
			public ReadingEquipment(ReadingEquipment copy)
			{
				if (copy == null)
					return;

				this.Day = copy.Day;
				this.HoursOfOperation = copy.HoursOfOperation;
				this.Extracted = copy.Extracted;
				this.Note = copy.Note;
			}

			/// <summary>
			/// Ignores HoursOfOperation and Note, so the default 24-hour blank row still counts as
			/// empty.
			/// </summary>
			public bool IsEmpty()
			{
				return Day == 0 && Extracted == 0.0;
			}
		}

		public class ReadingClimate
		{
			/// <summary>
			/// Number of consecutive entry IDs one climate row takes. SetPropertyForReadingsCli
			/// accepts field numbers 0 to 5, with 4 rejected.
			/// </summary>
			public const int PropertyEntryCount = 6;

			/// <summary>
			/// Field order of one row's properties in Sector.GetPropertiesForReadings (the order its
			/// cases take); Count is the number of fields, equal to PropertyEntryCount.
			/// </summary>
			public enum Iterationtype
			{
				Note,
				Day,
				Temperature,
				Humidity,
				Gpp,
				Rowno,
				Count
			}

			public int Day;
			public double Temperature;
			public double Humidity;
			public string Note;

			public ReadingClimate()
			{

			}
			public ReadingClimate(ReadingClimate copy)
			{
				if (copy == null)
					return;

				this.Day = copy.Day;
				this.Temperature = copy.Temperature;
				this.Humidity = copy.Humidity;
				this.Note = copy.Note;
			}

			/// <summary>
			/// Note is ignored, and GPP is derived rather than stored, so it is not checked.
			/// </summary>
			public bool IsEmpty()
			{
				return Day == 0 && Temperature == 0.0 && Humidity == 0.0;
			}

			/// <summary>
			/// Derived on each call from the current Temperature and Humidity; nothing is cached,
			/// and nothing writes it back.
			/// </summary>
			public double GetGPPDerived()
			{
				return CalculateGPP(Temperature, Humidity);
			}

			/// <summary>
			/// grains of moisture per pound of dry air, from temperature (F) and relative humidity (%)
			/// </summary>
			private double CalculateGPP(double tempF, double percentRH)
			{
				// Humidity is divided by ReadingSaturationMaxValue, and the result scales the
				// pressure from the exponential term below.
				var ratio = percentRH / ReadingSaturationMaxValue;
				// The exponential works on absolute temperature, so Fahrenheit is shifted by
				// 459.67 to Rankine first.
				var rankine = tempF + 459.67;

				const double k1 = -0.027022355;
				const double k2 = 1.289036e-05;
				const double k3 = -2.478068e-09;

				// Worked example: at 70 F, rankine is 529.67 and the exponent adds up to about
				// -1.013, so the exponential is about 0.363. With a ratio of 0.5, vaporPressure
				// comes to about 0.181.
				var vaporPressure = ratio * Math.Exp(-10443.0 / rankine - 11.29
					+ k1 * rankine
					+ k2 * Math.Pow(rankine, 2.0)
					+ k3 * Math.Pow(rankine, 3.0)
					+ 6.5459673 * Math.Log(rankine));

				// Continuing the example: 0.181 / (14.696 - 0.181) ≈ 0.0125, then times 0.62198 ≈
				// 0.00778, then times 7000 gives about 54.4.
				return 7000.0 * (0.62198 * (vaporPressure / (14.696 - vaporPressure)));
			}

			public enum Type
			{
				AffectedArea = 0,
				NonAffectedArea = 1,
				Outside = 2,
			}
		}

		public class ReadingSaturation
		{
			/// <summary>
			/// Number of consecutive entry IDs one saturation row takes. The Get and Set helpers
			/// use field numbers 0 to 3.
			/// </summary>
			public const int PropertyEntryCount = 4;

			/// <summary>
			/// Field order of one row's properties in Sector.GetPropertiesForReadings (the order its
			/// cases take); Count is the number of fields, equal to PropertyEntryCount.
			/// </summary>
			public enum Iterationtype
			{
				Note,
				Day,
				Moisture,
				Rowno,
				Count
			}

			public int Day;
			public double Saturation;
			public string Note;

			public ReadingSaturation()
			{

			}
			public ReadingSaturation(ReadingSaturation copy)
			{
				this.Day = copy.Day;
				this.Saturation = copy.Saturation;
				this.Note = copy.Note;
			}

			/// <summary>
			/// Day and Saturation decide emptiness; Note is not checked.
			/// </summary>
			public bool IsEmpty()
			{
				return Day == 0 && Saturation == 0.0;
			}

			public enum Location
			{
				None = 0,
				Floor = 1,
				Ceiling = 2,
				Wall = 3,
			}
		}

		/// <summary>
		/// Picks which row list SetPropertyForReadings edits; None, or any value not listed in its
		/// switch, makes entry edits return false.
		/// </summary>
		public enum Readingtype
		{
			None,
			Equipment,
			Climate,
			Saturation
		}

		/// <summary>
		/// Fills prop with one field of one equipment row. diff is the offset of the entry ID from
		/// the first entry ID. A row index outside the list returns false and leaves prop
		/// untouched.
		/// </summary>
		private bool GetPropertyForReadingsEqu(Property prop, int diff)
		{
			// Worked example: diff 12 gives i = 12 / 5 = 2 and j = 12 % 5 = 2, which is the
			// HoursOfOperation field of the third row.
			var i = diff / ReadingEquipment.PropertyEntryCount;
			var j = diff % ReadingEquipment.PropertyEntryCount; // equipment property sub id 

			if (i < 0 || i >= _readings.ReadingsForEquipment.Count)
				return false;

			var reading = _readings.ReadingsForEquipment[i];

			switch (j)
			{
				case 0:
					prop.ValueType = typeof(string);
					prop.PropType = PROP_TYPE.TEXT;
					// A read-only summary of the row, for example "Day 3,24hr,1.5pts". An empty
					// row shows an empty string, so a blank row has no heading text.
					prop.Value = reading.IsEmpty() ? "" : string.Format("Day {0},{1}hr,{2}pts", reading.Day, reading.HoursOfOperation, reading.Extracted);
					prop.UIName = Res.RS.SKPROPDEF_SECTOR_READING_DAY_GROUP;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					prop.ReadOnly = true; // can not set directly.
					break;
				case 1:
					prop.ValueType = typeof(int);
					prop.PropType = PROP_TYPE.INTEGER;
					prop.SetRange(0, 99, 1);
					prop.Value = reading.Day;
					prop.UIName = Res.RS.SKPROPDEF_SECTOR_READING_DAY;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					break;
				case 2:
					prop.ValueType = typeof(double);
					prop.PropType = PROP_TYPE.DECIMAL;
					prop.Value = reading.HoursOfOperation;
					// Hours are capped at ReadingHoursOfOperationMaxValue, in steps of 0.1.
					prop.SetRange(0, ReadingHoursOfOperationMaxValue, 0.1);
					prop.DecimalPlaces = 1;
					prop.UIName = Res.RS.SKPROPDEF_SECTOR_READING_EQUIP_HOURS;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					break;
				case 3:
					prop.ValueType = typeof(double);
					prop.PropType = PROP_TYPE.DECIMAL;
					prop.Value = reading.Extracted;
					prop.SetRange(0, 99.0, 0.1);
					prop.DecimalPlaces = 1;
					prop.UIName = Res.RS.SKPROPDEF_SECTOR_READING_EQUIP_VALUE;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					break;
				case 4:
					prop.ValueType = typeof(string);
					prop.PropType = PROP_TYPE.TEXT;
					prop.Value = reading.Note;
					prop.UIName = Res.RS.SKPROPDEF_SECTOR_READING_NOTE;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					break;
			}

			// Every field of row i shares one subgroup, offset from ReadingDayBegin by the row
			// index, so the UI groups each row's fields together.
			prop.UseIncrementForEqualityCheck = true;
			prop.SubGroup = (PropSubGroupID)((int)PropSubGroupID.ReadingDayBegin + i);

			return true;
		}

		/// <summary>
		/// Same flattening as the equipment version, with 4 entries per row. Worked example: diff 9
		/// gives i = 2 and j = 1, which is the Day field of the third row.
		/// </summary>
		private bool GetPropertyForReadingsSat(Property prop, int diff)
		{
			var i = diff / ReadingSaturation.PropertyEntryCount;
			var j = diff % ReadingSaturation.PropertyEntryCount; // saturation property sub id

			if (i < 0 || i >= _readings.ReadingsForSaturation.Count)
				return false;

			var reading = _readings.ReadingsForSaturation[i];

			switch (j)
			{
				case 0:
					prop.ValueType = typeof(string);
					prop.PropType = PROP_TYPE.TEXT;
					// A read-only summary, for example "Day 2,40" for day 2 with saturation 40; an
					// empty row shows an empty string.
					prop.Value = reading.IsEmpty() ? "" : string.Format("Day {0},{1}", reading.Day, reading.Saturation);
					prop.UIName = Res.RS.SKPROPDEF_SECTOR_READING_DAY_GROUP;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					prop.ReadOnly = true; // can not set directly.
					break;
				case 1:
					prop.ValueType = typeof(int);
					prop.PropType = PROP_TYPE.INTEGER;
					prop.SetRange(0, 99, 1);
					prop.Value = reading.Day;
					prop.UIName = Res.RS.SKPROPDEF_SECTOR_READING_DAY;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					break;
				case 2:
					prop.ValueType = typeof(double);
					prop.PropType = PROP_TYPE.DECIMAL;
					prop.Value = reading.Saturation;
					// Saturation runs from 0 to ReadingSaturationMaxValue in whole steps, the same
					// bound CalculateGPP divides humidity by.
					prop.SetRange(0, ReadingSaturationMaxValue, 1);
					prop.UIName = Res.RS.SKPROPDEF_SECTOR_READING_SATURATION;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					break;
				case 3:
					prop.ValueType = typeof(string);
					prop.PropType = PROP_TYPE.TEXT;
					prop.Value = reading.Note;
					prop.UIName = Res.RS.SKPROPDEF_SECTOR_READING_NOTE;
					prop.Category = PROP_GROUP_ID.READINGS;
					prop.Mergable = true;
					break;
			}

			prop.UseIncrementForEqualityCheck = true;
			prop.SubGroup = (PropSubGroupID)((int)PropSubGroupID.ReadingDayBegin + i);

			return true;
		}

		/// <summary>
		/// Writes a property edit back into _readings. It returns true when the value was stored
		/// and false when the ID is not one this method handles. The casts unbox prop.Value, so it
		/// must hold exactly the field's type, or the cast throws.
		/// </summary>
		private bool SetPropertyForReadings(Property prop, ref UpdateType updateFlags, Properties dependentProps, Result result)
		{
			switch (prop.ID)
			{
				// The reading type is not changed through this path, so this returns false.
				case PropID.ReadingType:
					return false;
				case PropID.ReadingSaturationMaterial:
					_readings.SaturationMaterial = (string)prop.Value;
					return true;

				case PropID.ReadingSaturationLocation:
					_readings.SaturationLocation = (ReadingSaturation.Location)prop.Value;
					return true;

				case PropID.ReadingSaturationHeight:
					_readings.SaturationWallHeight = (double)prop.Value;
					return true;

				case PropID.ReadingClimateType:
					_readings.ClimateType = (ReadingClimate.Type)prop.Value;
					return true;

				default:
					// Entry IDs are decoded against the Sector's ReadingType, so the same offset
					// means a different row and field for each reading kind.
					if (IsInReadingEntryRange(prop.ID))
					{
						// This offset is what the per-kind helpers split into a row index and a
						// field number.
						var diff = (int)prop.ID - (int)PropID.ReadingEntryBegin;

						switch (ReadingType)
						{
							case Readingtype.Climate:
								return SetPropertyForReadingsCli(prop, ref updateFlags, dependentProps, result, diff);
							case Readingtype.Equipment:
								return SetPropertyForReadingsEqu(prop, ref updateFlags, dependentProps, result, diff);
							case Readingtype.Saturation:
								return SetPropertyForReadingsSat(prop, ref updateFlags, dependentProps, result, diff); ;
							default:
								return false;
						}
					}

					return false;
			}
		}

		/// <summary>
		/// Climate rows use 6 entries each. Worked example: diff 13 gives i = 2 and j = 1, so it
		/// sets Day on the third row. Out-of-range rows return false.
		/// </summary>
		private bool SetPropertyForReadingsCli(Property prop, ref UpdateType updateFlags, Properties dependentProps, Result result, int diff)
		{
			var i = diff / ReadingClimate.PropertyEntryCount;
			var j = diff % ReadingClimate.PropertyEntryCount; // climate property sub id

			if (i < 0 || i >= _readings.ReadingsForClimate.Count)
				return false;

			var reading = _readings.ReadingsForClimate[i];

			switch (j)
			{
				// The summary field is accepted but ignores the value, so the method still returns
				// true.
				case 0: break; // readonly
				case 1:
					reading.Day = (int)prop.Value;
					break;
				case 2:
					// Temperature
					reading.Temperature = (double)prop.Value;
					break;
				case 3:
					// Humidity
					reading.Humidity = (double)prop.Value;
					break;

				case 4:
					return false; // GPP 只读

				case 5:
					reading.Note = (string)prop.Value;
					break;

				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Same row and field split as the equipment getter, so an ID maps to the same field when
		/// read and when written.
		/// </summary>
		private bool SetPropertyForReadingsEqu(Property prop, ref UpdateType updateFlags, Properties dependentProps, Result result, int diff)
		{
			var i = diff / ReadingEquipment.PropertyEntryCount;
			var j = diff % ReadingEquipment.PropertyEntryCount; // equipment property sub id 

			if (i < 0 || i >= _readings.ReadingsForEquipment.Count)
				return false;

			var reading = _readings.ReadingsForEquipment[i];

			switch (j)
			{
				case 0:
					break; // readonly
				case 1:
					reading.Day = (int)prop.Value;
					break;

				case 2:
					reading.HoursOfOperation = (double)prop.Value;
					break;
				case 3:
					reading.Extracted = (double)prop.Value;
					break;
				case 4:
					reading.Note = (string)prop.Value;
					break;
				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// The saturation setter uses the same 4-per-row split as GetPropertyForReadingsSat.
		/// </summary>
		private bool SetPropertyForReadingsSat(Property prop, ref UpdateType updateFlags, Properties dependentProps, Result result, int diff)
		{
			var i = diff / ReadingSaturation.PropertyEntryCount;
			var j = diff % ReadingSaturation.PropertyEntryCount; // saturation property sub id 

			if (i < 0 || i >= _readings.ReadingsForSaturation.Count)
				return false;

			var reading = _readings.ReadingsForSaturation[i];

			switch (j)
			{
				// The read-only summary is accepted without storing anything.
				case 0:
					break; // readonly
				case 1:
					reading.Day = (int)prop.Value;
					break;

				case 2:
					// Saturation
					reading.Saturation = (double)prop.Value;
					break;

				case 3:
					reading.Note = (string)prop.Value;
					break;
				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// 读取 干燥数据
		/// </summary>
		/// <param name="stream"></param>
		private void ReadForReadings(InStream stream)
		{
			// Creates the container when the sector has none yet. Rows are then appended to any
			// rows the lists already hold; nothing is cleared first.
			if (_readings == null)
				_readings = new Readings();

			// Enum fields go through int locals because the stream reads them by ref as int. The
			// current value is passed in, and the result is cast back afterwards.
			var cm = (int)_readings.ClimateType;
			stream.ReadField(SketchTag.ATTR_READINGS_CLIMATE_TYPE, ref cm);
			_readings.ClimateType = (ReadingClimate.Type)cm;

			stream.ReadField(SketchTag.ATTR_READINGS_SAT_MATERIAL, ref _readings.SaturationMaterial);
			
			var sl = (int)_readings.SaturationLocation;
			stream.ReadField(SketchTag.ATTR_READINGS_SAT_LOCATION, ref sl);	
			_readings.SaturationLocation = (ReadingSaturation.Location)sl;

			stream.ReadField(SketchTag.ATTR_READINGS_SAT_HEIGHT, ref _readings.SaturationWallHeight);

			// Row data is read after the settings, in the same order WriteForReadings writes it.
			ReadForReadingsCli(stream);

			ReadForReadingsSat(stream);

			ReadForReadingsEqu(stream);
		}

		/// <summary>
		/// Rebuilds climate rows from per-day dictionaries. Humidity and temperature must both be
		/// present, non-empty and the same size, or no rows are added. A day missing from the
		/// temperatures is skipped.
		/// </summary>
		private void ReadForReadingsCli(InStream stream)
		{
			var humidity = stream.ReadDictionary<int, double>(SketchTag.ATTR_READINGS_HUMIDITY);
			if (humidity == null || humidity.Count < 1)
				return;

			var temps = stream.ReadDictionary<int, double>(SketchTag.ATTR_READINGS_TEMPERATURE);
			if (temps == null || temps.Count < 1)
				return;

			var notes = stream.ReadDictionary<int, string>(SketchTag.ATTR_READINGS_CLIMATE_NOTE);

			if (temps.Count != humidity.Count)
				return;

			// Each row takes its Day from the dictionary key; a note is attached only when the
			// notes dictionary has that day.
			foreach (var hu in humidity)
			{
				double t;
				if (temps.TryGetValue(hu.Key, out t))
				{
					string note = null;
					if (notes != null)
						notes.TryGetValue(hu.Key, out note);

					_readings.ReadingsForClimate.Add(new ReadingClimate()
					{
						Day = hu.Key,
						Humidity = hu.Value,
						Temperature = t,
						Note = note,
					});
				}
			}
		}

		/// <summary>
		/// Saturation rows need only the saturation dictionary; notes are optional and matched by
		/// day.
		/// </summary>
		private void ReadForReadingsSat(InStream stream)
		{
			var saturations = stream.ReadDictionary<int, double>(SketchTag.ATTR_READINGS_SATURATION);
			if (saturations == null || saturations.Count < 1)
				return;

			var notes = stream.ReadDictionary<int, string>(SketchTag.ATTR_READINGS_SATURATION_NOTE);

			foreach (var s in saturations)
			{
				string note = null;
				if (notes != null)
					notes.TryGetValue(s.Key, out note);

				_readings.ReadingsForSaturation.Add(new ReadingSaturation()
				{
					Day = s.Key,
					Saturation = s.Value,
					Note = note,
				});
			}
		}

		/// <summary>
		/// Like the climate reader: values and hours must both be non-empty and the same size. The
		/// loop walks the hour keys, and a day with no value is skipped.
		/// </summary>
		private void ReadForReadingsEqu(InStream stream)
		{
			var values = stream.ReadDictionary<int, double>(SketchTag.ATTR_READINGS_EQUIPMENT_VALUE);
			if (values == null || values.Count < 1)
				return;

			var hours = stream.ReadDictionary<int, double>(SketchTag.ATTR_READINGS_EQUIPMENT_HOURS);
			if (hours == null || hours.Count < 1)
				return;

			if (values.Count != hours.Count)
				return;

			var notes = stream.ReadDictionary<int, string>(SketchTag.ATTR_READINGS_EQUIPMENT_NOTE);

			foreach (var hu in hours)
			{
				double v;
				if (values.TryGetValue(hu.Key, out v))
				{
					string note = null;
					if (notes != null)
						notes.TryGetValue(hu.Key, out note);

					_readings.ReadingsForEquipment.Add(new ReadingEquipment()
					{
						Day = hu.Key,
						HoursOfOperation = hu.Value,
						Extracted = v,
						Note = note,
					});
				}
			}
		}

		/// <summary>
		/// 保存 干燥信息
		/// </summary>
		/// <param name="stream"></param>
		private void WriteForReadings(OutStream stream)
		{
			// With no readings container, nothing at all is written, including the settings.
			if (_readings == null)
				return;

			stream.WriteField(SketchTag.ATTR_READINGS_CLIMATE_TYPE, (int)_readings.ClimateType, false);

			stream.WriteField(SketchTag.ATTR_READINGS_SAT_MATERIAL, _readings.SaturationMaterial, false);
			
			stream.WriteField(SketchTag.ATTR_READINGS_SAT_LOCATION, (int)_readings.SaturationLocation, false);

			stream.WriteField(SketchTag.ATTR_READINGS_SAT_HEIGHT, _readings.SaturationWallHeight, false);

			WriteForReadingsCli(stream);

			WriteForReadingsSat(stream);

			WriteForReadingsEqu(stream);
		}

		/// <summary>
		/// Rows are keyed by Day. If two rows share a day, the later row overwrites the earlier
		/// one; for example, two rows on day 3 are saved as one. A blank row is saved under day 0.
		/// </summary>
		private void WriteForReadingsCli(OutStream stream)
		{
			if (_readings.ReadingsForClimate != null && _readings.ReadingsForClimate.Count > 0)
			{
				var humidity = new Dictionary<int, double>();
				var temps = new Dictionary<int, double>();
				var notes = new Dictionary<int, string>();

				foreach (ReadingClimate reading in _readings.ReadingsForClimate)
				{
					humidity[reading.Day] = reading.Humidity;
					temps[reading.Day] = reading.Temperature;
					// Empty notes are left out, so on reload those rows get a null Note.
					if (!string.IsNullOrEmpty(reading.Note))
						notes[reading.Day] = reading.Note;
				}

				stream.WriteDictionary<int, double>(SketchTag.ATTR_READINGS_TEMPERATURE, temps);
				stream.WriteDictionary<int, double>(SketchTag.ATTR_READINGS_HUMIDITY, humidity);

				stream.WriteDictionary<int, string>(SketchTag.ATTR_READINGS_CLIMATE_NOTE, notes);
			}
		}

		/// <summary>
		/// Saturation rows are keyed by Day in the same way, so a later row on the same day
		/// replaces an earlier one.
		/// </summary>
		private void WriteForReadingsSat(OutStream stream)
		{
			if (_readings.ReadingsForSaturation != null && _readings.ReadingsForSaturation.Count > 0)
			{
				var saturations = new Dictionary<int, double>();
				var notes = new Dictionary<int, string>();

				foreach (ReadingSaturation reading in _readings.ReadingsForSaturation)
				{
					saturations[reading.Day] = reading.Saturation;
					if (!string.IsNullOrEmpty(reading.Note))
						notes[reading.Day] = reading.Note;
				}
				stream.WriteDictionary<int, double>(SketchTag.ATTR_READINGS_SATURATION, saturations);

				stream.WriteDictionary<int, string>(SketchTag.ATTR_READINGS_SATURATION_NOTE, notes);
			}
		}

		/// <summary>
		/// Values and hours are filled from the same rows, so both dictionaries always have the
		/// same keys. That keeps ReadForReadingsEqu's equal-count check satisfied on reload.
		/// </summary>
		private void WriteForReadingsEqu(OutStream stream)
		{
			if (_readings.ReadingsForEquipment != null && _readings.ReadingsForEquipment.Count > 0)
			{
				var values = new Dictionary<int, double>();
				var hours = new Dictionary<int, double>();
				var notes = new Dictionary<int, string>();

				foreach (ReadingEquipment reading in _readings.ReadingsForEquipment)
				{
					values[reading.Day] = reading.Extracted;
					hours[reading.Day] = reading.HoursOfOperation;
					if (!string.IsNullOrEmpty(reading.Note))
						notes[reading.Day] = reading.Note;
				}

				stream.WriteDictionary<int, double>(SketchTag.ATTR_READINGS_EQUIPMENT_VALUE, values);
				stream.WriteDictionary<int, double>(SketchTag.ATTR_READINGS_EQUIPMENT_HOURS, hours);

				stream.WriteDictionary<int, string>(SketchTag.ATTR_READINGS_EQUIPMENT_NOTE, notes);
			}
		}
		#endregion

		/// <summary>
		/// Static table pairing each code with a height. The constructor scales each given height
		/// by 5000, so 0.5 is stored as 2500 and 2.0 as 10000.
		/// </summary>
		private static Excavate[] _glbExcavation = new Excavate[]
		{
			new Excavate("EXCEXCHM1", 1.0),
			new Excavate("EXCEXCHM2", 2.0),
			new Excavate("SBSEXCHM1", 1.0),
			new Excavate("SBSEXCHM2", 2.0),
			new Excavate("EXCEXCH1", 0.5),
			new Excavate("EXCEXCH2", 1.0),
			new Excavate("SBSEXCH1", 0.5),
			new Excavate("SBSEXCH2", 1.0),
			new Excavate("SBSEXCHB1", 1.0),
			new Excavate("SBSEXCHB2", 2.0),
		};

		/// <summary>
		/// Built once by InitTypeIDs when the Sector type is first initialised, then shared by all
		/// sectors.
		/// </summary>
		private static readonly TypeIDs _typeIDs = InitTypeIDs();

		[Serializable]
		private struct Excavate
		{
			public readonly string Code;
			public readonly double Height;

			internal Excavate(string c, double h)
			{
				// Height is stored already scaled, so callers read the 5000-times value, not the
				// figure passed in.
				Code = c; Height = h * 5000.0;
			}
		}

		/// <summary>
		/// Both dp and sector must be set before either method is called; each method dereferences
		/// its field.
		/// </summary>
		private sealed class ObjectIdMarker
		{
					public DisplayParams dp;
					public Sector sector;

					internal void SetCurrent( )
					{
						// Marks this sector as the engine's current object, passing its ID as a
						// long with the tag "sector".
						dp.engine.SetCurrentObjectID((long) (sector).ID, "sector");
					}

					internal void ClearCurrent( )
					{
						// Resets the engine's current object to ID 0 with an empty tag; call this
						// after SetCurrent to undo it.
						dp.engine.SetCurrentObjectID(0L, "");
					}
				}
	}
}
