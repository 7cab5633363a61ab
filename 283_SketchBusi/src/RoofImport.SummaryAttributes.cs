/*
 * Merges the summary data of a secondary roof XML element into a primary one, which is then
 * returned. Each combine method reads matching children from both elements and adds, averages, ORs
 * or unions their values. The results are written back onto the primary element's existing nodes.
 * Where only the secondary element has an attribute node, that node is appended into the primary
 * summary. The secondary element is only read, and each method returns the same primary instance
 * it was given. Property-level values go through a PropertySummary built by GetPropSummaryValues,
 * whose parsing rules fit the formats that SetAttributeValue writes.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using System;
using System.Collections.Generic;
using Sketch.Sys;
using System.Linq;
using System.Globalization;

namespace Sketch.Busi
{
	public static partial class RoofImport
	{
		/// <summary>
		/// Adds the secondary roof's STRUCTURES/SUMMARY measurements into the primary roof's
		/// summary in place. Counts and lengths are summed, the average slope is the plain mean of
		/// the two, and the sloped flag is an OR.
		/// </summary>
		private static Sketch.CoreInterface.ISketchXMLElement CombineStructSummary(ISketchXMLElement mainRoof, ISketchXMLElement subRoof)
		{
			// A missing secondary roof leaves nothing to merge, so the primary is returned
			// unchanged; a null primary is returned as null.
			if (mainRoof == null || subRoof == null) return mainRoof;

			var mainStruct = mainRoof.GetFirstChildByName(TAG_STRUCTURES);
			var subStruct = subRoof.GetFirstChildByName(TAG_STRUCTURES);
			// If either roof has no STRUCTURES child, the method returns without merging and
			// without the exception below, so only a missing SUMMARY inside existing STRUCTURES
			// counts as an error.
			if (subStruct == null || mainStruct == null) return mainRoof;

			var mainSummary = mainStruct.GetFirstChildByName(TAG_SUMMARY);
			var subSummary = subStruct.GetFirstChildByName(TAG_SUMMARY);
			// All eighteen attributes are read from both summaries before any is written, so each
			// sum uses the primary's original values.
			if (mainSummary != null && subSummary != null)
			{
				var mainCornice = mainSummary.GetAttributeValue(ATTR_CORNICE_ENDS);
				var mainStepFlash = mainSummary.GetAttributeValue(ATTR_STEP_FLASH_LENGTH);
				var mainRake = mainSummary.GetAttributeValue(ATTR_RAKE_LENGTH);
				var mainStrip = mainSummary.GetAttributeValue(ATTR_CORNICE_STRIP_LENGTH);
				var mainWallArea = mainSummary.GetAttributeValue(ATTR_EXT_WALL_AREA);
				var mainTransform = mainSummary.GetAttributeValue(ATTR_EXT_TRANSFORM);
				var mainRoofArea = mainSummary.GetAttributeValue(ATTR_ROOF_AREA);
				var mainRidge = mainSummary.GetAttributeValue(ATTR_RIDGE_LENGTH);
				var mainFlash = mainSummary.GetAttributeValue(ATTR_FLASH_LENGTH);
				var mainGarageDoors = mainSummary.GetAttributeValue(ATTR_GARAGE_DOORS);
				var mainFaces = mainSummary.GetAttributeValue(ATTR_ROOF_FACE_COUNT);
				var mainEave = mainSummary.GetAttributeValue(ATTR_EAVE_LENGTH);
				var mainAverageSlope = mainSummary.GetAttributeValue(ATTR_AVERAGE_SLOPE);
				var mainValley = mainSummary.GetAttributeValue(ATTR_VALLEY_LENGTH);
				var mainDoors = mainSummary.GetAttributeValue(ATTR_EXT_DOORS);
				var mainHip = mainSummary.GetAttributeValue(ATTR_HIP_LENGTH);
				var mainExtWindows = mainSummary.GetAttributeValue(ATTR_EXT_WINDOW);
				var mainSloped = mainSummary.GetAttributeValue(ATTR_SLOPED);

				var subCornice = subSummary.GetAttributeValue(ATTR_CORNICE_ENDS);
				var subStepFlash = subSummary.GetAttributeValue(ATTR_STEP_FLASH_LENGTH);
				var subRake = subSummary.GetAttributeValue(ATTR_RAKE_LENGTH);
				var subStrip = subSummary.GetAttributeValue(ATTR_CORNICE_STRIP_LENGTH);
				var subWallArea = subSummary.GetAttributeValue(ATTR_EXT_WALL_AREA);
				var subTransform = subSummary.GetAttributeValue(ATTR_EXT_TRANSFORM);
				var subRoofArea = subSummary.GetAttributeValue(ATTR_ROOF_AREA);
				var subRidge = subSummary.GetAttributeValue(ATTR_RIDGE_LENGTH);
				var subFlash = subSummary.GetAttributeValue(ATTR_FLASH_LENGTH);
				var subGarageDoors = subSummary.GetAttributeValue(ATTR_GARAGE_DOORS);
				var subFaces = subSummary.GetAttributeValue(ATTR_ROOF_FACE_COUNT);
				var subEave = subSummary.GetAttributeValue(ATTR_EAVE_LENGTH);
				var subAverageSlope = subSummary.GetAttributeValue(ATTR_AVERAGE_SLOPE);
				var subValley = subSummary.GetAttributeValue(ATTR_VALLEY_LENGTH);
				var subDoors = subSummary.GetAttributeValue(ATTR_EXT_DOORS);
				var subHip = subSummary.GetAttributeValue(ATTR_HIP_LENGTH);
				var subExtWindows = subSummary.GetAttributeValue(ATTR_EXT_WINDOW);
				var subSloped = subSummary.GetAttributeValue(ATTR_SLOPED);


				// Count attributes are parsed as integers and summed. For example, corniceEnds "2"
				// and "3" gives 5, written back as "5". A value such as "2.5" makes
				// Convert.ToInt32 throw a FormatException, which aborts the whole merge before
				// anything is written.
				int cornice = Convert.ToInt32(mainCornice) + Convert.ToInt32(subCornice);
				int faces = Convert.ToInt32(mainFaces) + Convert.ToInt32(subFaces);
				int garageDoors = Convert.ToInt32(mainGarageDoors) + Convert.ToInt32(subGarageDoors);
				int doors = Convert.ToInt32(mainDoors) + Convert.ToInt32(subDoors);
				int extWindows = Convert.ToInt32(mainExtWindows) + Convert.ToInt32(subExtWindows);
				int transform = Convert.ToInt32(mainTransform) + Convert.ToInt32(subTransform);

				// Lengths and areas are parsed and written with the invariant culture, so "12.5"
				// keeps a dot as its decimal separator on any machine locale. For example,
				// rakeLength "12.5" plus "7.25" gives "19.75".
				double stepFlash = Convert.ToDouble(mainStepFlash, CultureInfo.InvariantCulture) + Convert.ToDouble(subStepFlash, CultureInfo.InvariantCulture);
				double rake = Convert.ToDouble(mainRake, CultureInfo.InvariantCulture) + Convert.ToDouble(subRake, CultureInfo.InvariantCulture);
				double strip = Convert.ToDouble(mainStrip, CultureInfo.InvariantCulture) + Convert.ToDouble(subStrip, CultureInfo.InvariantCulture);
				double wallArea = Convert.ToDouble(mainWallArea, CultureInfo.InvariantCulture) + Convert.ToDouble(subWallArea, CultureInfo.InvariantCulture);
				double roofArea = Convert.ToDouble(mainRoofArea, CultureInfo.InvariantCulture) + Convert.ToDouble(subRoofArea, CultureInfo.InvariantCulture);
				double ridge = Convert.ToDouble(mainRidge, CultureInfo.InvariantCulture) + Convert.ToDouble(subRidge, CultureInfo.InvariantCulture);
				double flash = Convert.ToDouble(mainFlash, CultureInfo.InvariantCulture) + Convert.ToDouble(subFlash, CultureInfo.InvariantCulture);
				double eave = Convert.ToDouble(mainEave, CultureInfo.InvariantCulture) + Convert.ToDouble(subEave, CultureInfo.InvariantCulture);
				double valley = Convert.ToDouble(mainValley, CultureInfo.InvariantCulture) + Convert.ToDouble(subValley, CultureInfo.InvariantCulture);
				double hip = Convert.ToDouble(mainHip, CultureInfo.InvariantCulture) + Convert.ToDouble(subHip, CultureInfo.InvariantCulture);
				// The two slopes are averaged unweighted, whatever the roof areas. For example, 4
				// and 8 gives 6 even if one roof is much larger. A third merge into the same
				// primary would weight the earlier pair as one value.
				double avgSlope = (Convert.ToDouble(mainAverageSlope, CultureInfo.InvariantCulture) + Convert.ToDouble(subAverageSlope, CultureInfo.InvariantCulture)) * 0.5;
				// Convert.ToBoolean accepts only "True" or "False" in any letter case. Any other
				// text, "Yes" for example, throws a FormatException.
				bool sloped = Convert.ToBoolean(mainSloped) || Convert.ToBoolean(subSloped);

				// The setters run only after every parse has succeeded, so a bad value leaves the
				// primary summary unmodified.
				mainSummary.SetAttributeValue(ATTR_CORNICE_ENDS, cornice.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_STEP_FLASH_LENGTH, stepFlash.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_RAKE_LENGTH, rake.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_CORNICE_STRIP_LENGTH, strip.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_EXT_WALL_AREA, wallArea.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_EXT_TRANSFORM, transform.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_ROOF_AREA, roofArea.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_RIDGE_LENGTH, ridge.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_FLASH_LENGTH, flash.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_GARAGE_DOORS, garageDoors.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_ROOF_FACE_COUNT, faces.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_EAVE_LENGTH, eave.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_AVERAGE_SLOPE, avgSlope.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_VALLEY_LENGTH, valley.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_EXT_DOORS, doors.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_HIP_LENGTH, hip.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_EXT_WINDOW, extWindows.ToString(CultureInfo.InvariantCulture));
				mainSummary.SetAttributeValue(ATTR_SLOPED, sloped.ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				// Reached when both STRUCTURES exist but either lacks SUMMARY. The primary is not
				// modified on this path.
				throw new Exception("Invalid Pif file, summary section is missing from Structures");
			}

			return mainRoof;
		}

		/// <summary>
		/// Merges the PROPERTYATTRIBUTESUMMARY children of the two roofs. Both roofs are parsed
		/// into PropertySummary objects, and then each known property name is merged into the
		/// primary summary.
		/// </summary>
		private static Sketch.CoreInterface.ISketchXMLElement CombinePropSummary(ISketchXMLElement mainRoof, ISketchXMLElement subRoof)
		{
			if (mainRoof == null || subRoof == null) return mainRoof;

			// Both roofs are parsed before the primary summary is checked, so a malformed value in
			// either roof throws even when the primary has no summary to update. A roof without a
			// summary yields a PropertySummary with no element references, and its properties are
			// then skipped or left as the primary has them.
			var mainProp = GetPropSummaryValues(mainRoof);
			var subProp = GetPropSummaryValues(subRoof);

			// Without a primary summary node there is nowhere to write or append, so the roof is
			// returned unchanged.
			ISketchXMLElement mainSummary = mainRoof.GetFirstChildByName(TAG_PROPERTY_SUMMARY);
			if (mainSummary == null) return mainRoof;

			// This list decides which properties are merged; a name missing here is never touched,
			// even if GetPropSummaryValues parses it. Each name must also have a matching case in
			// SetAttributeValue, or the call does nothing for it.
			string[] propNames =
			{
				FLOORS,
				GROUND_AC,
				CHIMNEYS,
				CARS,
				LIVING_SPACE,
				NON_LIVING_SPACE,
				DETACHED_SPACE,
				PORCHES,
				RAIN_GUTTER,
				ROOF_MATERIAL,
				ROOF_VENTS,
				SATELLITE_DISHES,
				WALL_MATERIAL,
				ROOF_AC,
				BASEMENT,
				AREA,
				PARAPETS,
				PERGOLAS,
				SKYLIGHTS,
				SPORT_COURTS,
				POOLS,
				TERRACES,
				TRAMPOLINES,
				POOL_ENCLOSED
			};

			// Each key is handled independently, so appends made for earlier keys do not affect
			// later ones; both PropertySummary objects were captured beforehand.
			foreach (string key in propNames)
			{
				SetAttributeValue(key, mainProp, subProp, mainSummary);
			}

			return mainRoof;
		}

		/// <summary>
		/// Merges one named property from the two parsed summaries into the primary summary
		/// element. Numeric properties are summed onto the primary's node. Material and enclosure
		/// lists are unioned, and the basement flag is ORed. A node present only in the secondary
		/// roof is appended under propSummaryEle.
		/// </summary>
		private static void SetAttributeValue(string name, PropertySummary mainProp, PropertySummary subProp, ISketchXMLElement propSummaryEle)
		{
			ISketchXMLElement mainAttrEle = null;
			ISketchXMLElement subAttrEle = null;
			int iMainValue = 0;
			int iSubValue = 0;
			double dMainValue = 0;
			double dSubValue = 0;
			bool isInt = false;
			// The first switch only selects the element pair and numeric values for the numeric
			// properties and sets isInt. WALL_MATERIAL, ROOF_MATERIAL, POOL_ENCLOSED and BASEMENT
			// fall through with isInt false and are handled by the second switch.
			switch (name)
			{
				// Floors is the one numeric property held as a double, so it fills the d-values
				// while the i-values stay 0; isInt here only routes it to the summing branch.
				case FLOORS:
					mainAttrEle = mainProp.FloorsEle;
					subAttrEle = subProp.FloorsEle;
					dMainValue = mainProp.Floors;
					dSubValue = subProp.Floors;
					isInt = true;
					break;
				case GROUND_AC:
					mainAttrEle = mainProp.GroundACEle;
					subAttrEle = subProp.GroundACEle;
					iMainValue = mainProp.GroundAC;
					iSubValue = subProp.GroundAC;
					isInt = true;
					break;
				case CHIMNEYS:
					mainAttrEle = mainProp.ChimneysEle;
					subAttrEle = subProp.ChimneysEle;
					iMainValue = mainProp.Chimneys;
					iSubValue = subProp.Chimneys;
					isInt = true;
					break;
				case CARS:
					mainAttrEle = mainProp.CarsEle;
					subAttrEle = subProp.CarsEle;
					iMainValue = mainProp.Cars;
					iSubValue = subProp.Cars;
					isInt = true;
					break;
				case LIVING_SPACE:
					mainAttrEle = mainProp.LivingSpaceEle;
					subAttrEle = subProp.LivingSpaceEle;
					iMainValue = mainProp.LivingSpace;
					iSubValue = subProp.LivingSpace;
					isInt = true;
					break;
				case NON_LIVING_SPACE:
					mainAttrEle = mainProp.NonLivingSpaceEle;
					subAttrEle = subProp.NonLivingSpaceEle;
					iMainValue = mainProp.NonLivingSpace;
					iSubValue = subProp.NonLivingSpace;
					isInt = true;
					break;
				case DETACHED_SPACE:
					mainAttrEle = mainProp.DetachedSpaceEle;
					subAttrEle = subProp.DetachedSpaceEle;
					iMainValue = mainProp.DetachedSpace;
					iSubValue = subProp.DetachedSpace;
					isInt = true;
					break;
				case PORCHES:
					mainAttrEle = mainProp.PorchesEle;
					subAttrEle = subProp.PorchesEle;
					iMainValue = mainProp.Porches;
					iSubValue = subProp.Porches;
					isInt = true;
					break;
				case RAIN_GUTTER:
					mainAttrEle = mainProp.RainGutterEle;
					subAttrEle = subProp.RainGutterEle;
					iMainValue = mainProp.RainGutter;
					iSubValue = subProp.RainGutter;
					isInt = true;
					break;
				case ROOF_VENTS:
					mainAttrEle = mainProp.RoofVentsEle;
					subAttrEle = subProp.RoofVentsEle;
					iMainValue = mainProp.RoofVents;
					iSubValue = subProp.RoofVents;
					isInt = true;
					break;
				case SATELLITE_DISHES:
					mainAttrEle = mainProp.SatelliteDishesEle;
					subAttrEle = subProp.SatelliteDishesEle;
					iMainValue = mainProp.SatelliteDishes;
					iSubValue = subProp.SatelliteDishes;
					isInt = true;
					break;
				case ROOF_AC:
					mainAttrEle = mainProp.RoofACEle;
					subAttrEle = subProp.RoofACEle;
					iMainValue = mainProp.RoofAC;
					iSubValue = subProp.RoofAC;
					isInt = true;
					break;
				case AREA:
					mainAttrEle = mainProp.AreaEle;
					subAttrEle = subProp.AreaEle;
					iMainValue = mainProp.Area;
					iSubValue = subProp.Area;
					isInt = true;
					break;
				case PARAPETS:
					mainAttrEle = mainProp.ParapetsEle;
					subAttrEle = subProp.ParapetsEle;
					iMainValue = mainProp.Parapets;
					iSubValue = subProp.Parapets;
					isInt = true;
					break;
				case PERGOLAS:
					mainAttrEle = mainProp.PergolasEle;
					subAttrEle = subProp.PergolasEle;
					iMainValue = mainProp.Pergolas;
					iSubValue = subProp.Pergolas;
					isInt = true;
					break;
				case SKYLIGHTS:
					mainAttrEle = mainProp.SkylightsEle;
					subAttrEle = subProp.SkylightsEle;
					iMainValue = mainProp.Skylights;
					iSubValue = subProp.Skylights;
					isInt = true;
					break;
				case SPORT_COURTS:
					mainAttrEle = mainProp.SportsCourtsEle;
					subAttrEle = subProp.SportsCourtsEle;
					iMainValue = mainProp.SportsCourts;
					iSubValue = subProp.SportsCourts;
					isInt = true;
					break;
				case POOLS:
					mainAttrEle = mainProp.PoolsEle;
					subAttrEle = subProp.PoolsEle;
					iMainValue = mainProp.Pools;
					iSubValue = subProp.Pools;
					isInt = true;
					break;
				case TERRACES:
					mainAttrEle = mainProp.TerracesEle;
					subAttrEle = subProp.TerracesEle;
					iMainValue = mainProp.Terraces;
					iSubValue = subProp.Terraces;
					isInt = true;
					break;
				case TRAMPOLINES:
					mainAttrEle = mainProp.TrampolinesEle;
					subAttrEle = subProp.TrampolinesEle;
					iMainValue = mainProp.Trampolines;
					iSubValue = subProp.Trampolines;
					isInt = true;
					break;
			}

			// A numeric value is written only when both roofs have the node. If only the primary
			// has it, the primary keeps its value. If only the secondary has it, the secondary's
			// node is copied across as it stands.
			if (isInt)
			{
				if (mainAttrEle != null && subAttrEle != null)
				{
					// Floors is summed as a double and formatted with the current culture and no
					// grouping. For example, 1.5 and 2 gives "3.5", or "3,5" under a comma-decimal
					// culture.
					if (name == FLOORS)
					{
						mainAttrEle.SetAttributeValue(ATTR_VALUE, (dMainValue + dSubValue).ToString());
					}
					else
					{
						// Other counts are written with thousands separators in invariant form;
						// for example, 1200 + 350 gives "1,550". GetPropSummaryValues strips
						// commas before parsing, so such values can be read back and merged again.
						mainAttrEle.SetAttributeValue(ATTR_VALUE, (iMainValue + iSubValue).ToString("#,##0", CultureInfo.InvariantCulture));
					}
				}

				// The secondary node is brought into the primary document through
				// AppendChildFromOtherDoc, since it belongs to a different XML tree.
				if (subAttrEle != null && mainAttrEle == null)
				{
					propSummaryEle.AppendChildFromOtherDoc(subAttrEle);
				}
			}
			else
			{
				// For these properties the primary node is rewritten whenever it exists, even if
				// the secondary lacks the property. Appending from the secondary happens only when
				// the primary has no node.
				switch (name)
				{
					case WALL_MATERIAL:
						mainAttrEle = mainProp.WallMaterialEle;
						subAttrEle = subProp.WallMaterialEle;
						if (mainAttrEle != null)
						{
							string wallMat = GetAttributesNoDuplicate(mainProp.WallMaterial, subProp.WallMaterial);
							mainAttrEle.SetAttributeValue(ATTR_VALUE, wallMat);
						}
						else if (subAttrEle != null)
						{
							propSummaryEle.AppendChildFromOtherDoc(subAttrEle);
						}

						break;
					case ROOF_MATERIAL:
						mainAttrEle = mainProp.RoofMaterialEle;
						subAttrEle = subProp.RoofMaterialEle;
						if (mainAttrEle != null)
						{
							string roofMat = GetAttributesNoDuplicate(mainProp.RoofMaterial, subProp.RoofMaterial);
							mainAttrEle.SetAttributeValue(ATTR_VALUE, roofMat);
						}
						else if (subAttrEle != null)
						{
							propSummaryEle.AppendChildFromOtherDoc(subAttrEle);
						}

						break;
					case POOL_ENCLOSED:
						mainAttrEle = mainProp.PoolEnclosedEle;
						subAttrEle = subProp.PoolEnclosedEle;
						if (mainAttrEle != null)
						{
							string poolEncl = GetAttributesNoDuplicate(mainProp.PoolEnclosed, subProp.PoolEnclosed);
							mainAttrEle.SetAttributeValue(ATTR_VALUE, poolEncl);
						}
						else if (subAttrEle != null)
						{
							propSummaryEle.AppendChildFromOtherDoc(subAttrEle);
						}

						break;
					case BASEMENT:
						mainAttrEle = mainProp.BasementEle;
						subAttrEle = subProp.BasementEle;
						if (mainAttrEle != null)
						{
							// The basement flag is written as "True" or "False", so a primary that
							// read "Yes" or "No" ends up as "True" or "False" after the merge.
							mainAttrEle.SetAttributeValue(ATTR_VALUE, (mainProp.Basement || subProp.Basement).ToString());
						}
						else if (subAttrEle != null)
						{
							propSummaryEle.AppendChildFromOtherDoc(subAttrEle);
						}

						break;
				}
			}
		}

		/// <summary>
		/// Unions two comma-separated lists, keeping the first occurrence of each entry. For
		/// example, "Shingle,Tile" and "Tile,Metal" gives "Shingle,Tile,Metal". If one side is
		/// null, the other is returned as it is; if both are null, the result is null.
		/// </summary>
		private static string GetAttributesNoDuplicate(string str1, string str2)
		{
			if (str1 == null && str2 == null)
			{
				return null;
			}

			if (str1 == null && str2 != null)
			{
				return str2;
			}

			if (str1 != null && str2 == null)
			{
				return str1;
			}

			// Entries are compared exactly, with no trimming or case folding. "Tile" and " Tile"
			// both survive, and an empty input string adds an empty entry that shows up as a stray
			// comma.
			string newStr = "";
			string[] split1 = str1.Split(',');
			string[] split2 = str2.Split(',');
			string[] newSplit = new string[split1.Length + split2.Length];
			split1.CopyTo(newSplit, 0);
			split2.CopyTo(newSplit, split1.Length);
			// Distinct keeps the order of first appearance, so the primary's entries come first,
			// followed by new entries from the secondary.
			string[] noDup = newSplit.Distinct().ToArray();
			for (int i = 0; i < noDup.Length; i++)
			{
				newStr += noDup[i];
				if (i != noDup.Length - 1)
				{
					newStr += ",";
				}
			}

			return newStr;
		}

		/// <summary>
		/// Names the properties whose values are free text. Their commas separate list items and
		/// must be kept, while every other property has its commas removed as thousands separators
		/// before parsing.
		/// </summary>
		private static bool IsStringAttribute(string attrName)
		{
			return attrName == ROOF_MATERIAL ||
			       attrName == WALL_MATERIAL ||
			       attrName == POOL_ENCLOSED;
		}
		/// <summary>
		/// Builds a PropertySummary from a roof's PROPERTYATTRIBUTESUMMARY by walking its ATTRIBUTE
		/// children. For each recognised name it stores the node and its parsed value. A null roof
		/// gives null, and a roof without a summary gives a summary with nothing set.
		/// </summary>
		private static PropertySummary GetPropSummaryValues(ISketchXMLElement roofEle)
		{
			if (roofEle == null) return null;

			PropertySummary propSummary = new PropertySummary();
			var summary = roofEle.GetFirstChildByName(TAG_PROPERTY_SUMMARY);

			if (summary != null)
			{
				// Only ATTRIBUTE siblings are visited. If a name appears twice, the later node
				// overwrites the earlier one's element reference and value.
				var prop = summary.GetFirstChildByName(TAG_ATTRIBUTE);
				while (prop != null)
				{
					string attrName = prop.GetAttributeValue(ATTR_NAME);
					string attrVal = prop.GetAttributeValue(ATTR_VALUE);
					// Grouping commas are removed, so "1,550" parses as 1550. The numeric parses
					// that follow use the current culture.
					if (!IsStringAttribute(attrName))
					{
						attrVal = attrVal.Replace(",", "");
					}

					// Names not listed here are skipped, but their values have still gone through
					// the comma removal above. Integer fields throw a FormatException on decimal
					// text such as "12.5".
					switch (attrName)
					{
						case FLOORS:
							propSummary.FloorsEle = prop;
							propSummary.Floors = Convert.ToDouble(attrVal);
							break;
						case GROUND_AC:
							propSummary.GroundACEle = prop;
							propSummary.GroundAC = Convert.ToInt32(attrVal);
							break;
						case CHIMNEYS:
							propSummary.ChimneysEle = prop;
							propSummary.Chimneys = Convert.ToInt32(attrVal);
							break;
						case CARS:
							propSummary.CarsEle = prop;
							propSummary.Cars = Convert.ToInt32(attrVal);
							break;
						case LIVING_SPACE:
							propSummary.LivingSpaceEle = prop;
							propSummary.LivingSpace = Convert.ToInt32(attrVal);
							break;
						case NON_LIVING_SPACE:
							propSummary.NonLivingSpaceEle = prop;
							propSummary.NonLivingSpace = Convert.ToInt32(attrVal);
							break;
						case DETACHED_SPACE:
							propSummary.DetachedSpaceEle = prop;
							propSummary.DetachedSpace = Convert.ToInt32(attrVal);
							break;
						case PORCHES:
							propSummary.PorchesEle = prop;
							propSummary.Porches = Convert.ToInt32(attrVal);
							break;
						case RAIN_GUTTER:
							propSummary.RainGutterEle = prop;
							propSummary.RainGutter = Convert.ToInt32(attrVal);
							break;
						case ROOF_MATERIAL:
							propSummary.RoofMaterialEle = prop;
							propSummary.RoofMaterial = attrVal;
							break;
						case ROOF_VENTS:
							propSummary.RoofVentsEle = prop;
							propSummary.RoofVents = Convert.ToInt32(attrVal);
							break;
						case SATELLITE_DISHES:
							propSummary.SatelliteDishesEle = prop;
							propSummary.SatelliteDishes = Convert.ToInt32(attrVal);
							break;
						case WALL_MATERIAL:
							propSummary.WallMaterialEle = prop;
							propSummary.WallMaterial = attrVal;
							break;
						case ROOF_AC:
							propSummary.RoofACEle = prop;
							propSummary.RoofAC = Convert.ToInt32(attrVal);
							break;
						case BASEMENT:
							propSummary.BasementEle = prop;
							// Yes/No values are mapped to True/False, because Convert.ToBoolean
							// only understands the latter. Any other text, for example "yes",
							// still throws.
							if (attrVal == "Yes")
							{
								attrVal = "True";
							}
							else if (attrVal == "No")
							{
								attrVal = "False";
							}

							propSummary.Basement = Convert.ToBoolean(attrVal);
							break;
						case AREA:
							propSummary.AreaEle = prop;
							propSummary.Area = Convert.ToInt32(attrVal);
							break;
						case PARAPETS:
							propSummary.ParapetsEle = prop;
							propSummary.Parapets = Convert.ToInt32(attrVal);
							break;
						case PERGOLAS:
							propSummary.PergolasEle = prop;
							propSummary.Pergolas = Convert.ToInt32(attrVal);
							break;
						case SKYLIGHTS:
							propSummary.SkylightsEle = prop;
							propSummary.Skylights = Convert.ToInt32(attrVal);
							break;
						case SPORT_COURTS:
							propSummary.SportsCourtsEle = prop;
							propSummary.SportsCourts = Convert.ToInt32(attrVal);
							break;
						case POOLS:
							propSummary.PoolsEle = prop;
							propSummary.Pools = Convert.ToInt32(attrVal);
							break;
						case TERRACES:
							propSummary.TerracesEle = prop;
							propSummary.Terraces = Convert.ToInt32(attrVal);
							break;
						case TRAMPOLINES:
							propSummary.TrampolinesEle = prop;
							propSummary.Trampolines = Convert.ToInt32(attrVal);
							break;
						case POOL_ENCLOSED:
							propSummary.PoolEnclosedEle = prop;
							propSummary.PoolEnclosed = attrVal;
							break;
					}

					// Advances to the next ATTRIBUTE sibling; the loop ends when none remains.
					prop = prop.GetNextSibByTag(TAG_ATTRIBUTE);
				}
			}

			return propSummary;
		}

		/// <summary>
		/// Merges two values from the roofs' ATTRIBUTES lists: the basement flag is ORed and the
		/// non-living space is summed. Only nodes that already exist in the primary are updated.
		/// Nothing is appended from the secondary, and all other attributes are left alone.
		/// </summary>
		private static Sketch.CoreInterface.ISketchXMLElement CombineAttributes(ISketchXMLElement mainRoof, ISketchXMLElement subRoof)
		{
			if (mainRoof == null || subRoof == null) return mainRoof;

			var mainAttribTag = mainRoof.GetFirstChildByName(TAG_ATTRIBUTES);
			// If the primary has no ATTRIBUTES child, nothing is merged at all, even if the
			// secondary has values.
			if (mainAttribTag != null)
			{
				ISketchXMLElement mainBsmtTag = null;
				ISketchXMLElement mainNonLivingSpaceTag = null;
				bool mainHasBasementVal = false;
				double mainNonlivValue = 0;

				// The last matching node of each name in the primary is the one that gets
				// rewritten. Unparsable values are read through TryParse and become false or 0
				// rather than throwing.
				var prop = mainAttribTag.GetFirstChildByName(TAG_ATTRIBUTE);
				while (prop != null)
				{
					string attrName = prop.GetAttributeValue(ATTR_NAME);
					if (attrName == HAS_BASEMENT)
					{
						mainBsmtTag = prop;
						bool.TryParse(prop.GetAttributeValue(ATTR_VALUE), out mainHasBasementVal);
					}
					else if (attrName == NON_LIVING_SPACE)
					{
						mainNonLivingSpaceTag = prop;
						double res;
						double.TryParse(prop.GetAttributeValue(ATTR_VALUE), out res);
						mainNonlivValue = res;
					}

					prop = prop.GetNextSibByTag(TAG_ATTRIBUTE);
				}

				// If the secondary has no ATTRIBUTES, its flag stays false and its space stays 0.
				// The primary's nodes are still rewritten, with the same flag and the same number
				// in invariant formatting.
				var subAttribTag = subRoof.GetFirstChildByName(TAG_ATTRIBUTES);
				bool subHasBasementVal = false;
				double subNonlivValue = 0;
				if (subAttribTag != null)
				{
					prop = subAttribTag.GetFirstChildByName(TAG_ATTRIBUTE);
					while (prop != null)
					{
						string attrName = prop.GetAttributeValue(ATTR_NAME);
						if (attrName == HAS_BASEMENT)
						{
							bool.TryParse(prop.GetAttributeValue(ATTR_VALUE), out subHasBasementVal);
						}
						else if (attrName == NON_LIVING_SPACE)
						{
							double res;
							double.TryParse(prop.GetAttributeValue(ATTR_VALUE), out res);
							subNonlivValue = res;
						}

						prop = prop.GetNextSibByTag(TAG_ATTRIBUTE);
					}
				}

				// bool.TryParse accepts only "True" or "False", so a "Yes" on either side is read
				// as false here. Unlike GetPropSummaryValues, this method does not map Yes/No.
				if (mainBsmtTag != null)
				{
					mainHasBasementVal = mainHasBasementVal || subHasBasementVal;
					mainBsmtTag.SetAttributeValue(ATTR_VALUE, mainHasBasementVal.ToString());
				}

				// Sums the two spaces; for example, 1200.5 and 300 gives "1500.5". Input is parsed
				// with the current culture and output is written with the invariant culture.
				if (mainNonLivingSpaceTag != null)
				{
					mainNonLivingSpaceTag.SetAttributeValue(ATTR_VALUE, (mainNonlivValue + subNonlivValue).ToString(CultureInfo.InvariantCulture));
				}
			}

			return mainRoof;
		}


		/// <summary>
		/// XML element names looked up by tag in the roof import documents. The methods above use
		/// ATTRIBUTES, ATTRIBUTE, STRUCTURES, SUMMARY and PROPERTYATTRIBUTESUMMARY.
		/// </summary>
		public static readonly String TAG_SKETCH_IMPORT = "SKETCH_IMPORT";
		public static readonly String TAG_PROPERTY = "PROPERTY";
		public static readonly String TAG_ATTRIBUTES = "ATTRIBUTES";
		public static readonly String TAG_ATTRIBUTE = "ATTRIBUTE";
		public static readonly String TAG_STRUCTURES = "STRUCTURES";
		public static readonly String TAG_STRUCTURE = "STRUCTURE";
		public static readonly String TAG_ELEMENTS = "ELEMENTS";
		public static readonly String TAG_ELEMENT = "ELEMENT";
		public static readonly String TAG_WALLSECITONS = "WALLSECTIONS";
		public static readonly String TAG_WALLSECITON = "WALLSECTION";
		public static readonly String TAG_HOLES = "HOLES";
		public static readonly String TAG_LINES = "LINES";
		public static readonly String TAG_LINE = "LINE";
		public static readonly String TAG_POINTS = "POINTS";
		public static readonly String TAG_POINT = "POINT";
		public static readonly String TAG_POLYGON = "POLYGON";
		public static readonly String TAG_EXTERIOR = "EXTERIOR";
		public static readonly String TAG_WALLS = "WALLS";
		public static readonly String TAG_WALL = "WALL";
		public static readonly String TAG_IMAGE_MAP = "IMAGE_MAP";
		public static readonly String TAG_VALBENIX_ITEMS = "VALBENIX_ITEMS";
		public static readonly String TAG_LOCATION = "LOCATION";
		public static readonly String TAG_ROOF = "ROOF";
		public static readonly String TAG_FACES = "FACES";
		public static readonly String TAG_FACE = "FACE";
		public static readonly String TAG_ELEVATION = "ELEVATION";
		public static readonly String TAG_METADATA = "METADATA";
		private static readonly String TAG_TURRET = "TURRET";
		private static readonly String TAG_DUTCH = "DUTCH";
		private static readonly String TAG_GAMBREL = "GAMBREL";
		private static readonly String TAG_BARREL = "BARREL";
		private static readonly String TAG_DEF_ITEMS = "DEFAULT_ITEMS";
		private static readonly String TAG_SUMMARY = "SUMMARY";
		private static readonly String TAG_PRIMITIVES = "PRIMITIVES";
		private static readonly String TAG_PROPERTY_SUMMARY = "PROPERTYATTRIBUTESUMMARY";

		/// <summary>
		/// XML attribute names read from and written to those elements. The name/value pair of each
		/// ATTRIBUTE node is accessed through ATTR_NAME and ATTR_VALUE.
		/// </summary>
		public static readonly String ATTR_REPORT_TYPE = "reportType";
		public static readonly String ATTR_ID = "id";
		public static readonly String ATTR_PATH = "path";
		public static readonly String ATTR_TYPE = "type";
		public static readonly String ATTR_COLOR = "color";
		public static readonly String ATTR_DATA = "data";
		public static readonly String ATTR_MATERIAL = "material";
		public static readonly String ATTR_MATERIAL_CODE = "materialCode";
		public static readonly String ATTR_IMPORT_IN_CURRENT_DOC = "importInCurrentDoc";
		public static readonly String ATTR_ADD_DATA = "additionalData";
		public static readonly String ATTR_NAME = "name";
		public static readonly String ATTR_OBJECT_REF = "objectRef";
		public static readonly String ATTR_POINT_REF = "pointRef";
		public static readonly String ATTR_LINE_REF = "lineRef";
		public static readonly String ATTR_SHAPE = "shapeType";
		public static readonly String ATTR_DISPLAY_NAME = "displayName";
		public static readonly String ATTR_REF_HEIGHT = "height";
		public static readonly String ATTR_IMPORT = "dontImport";
		public static readonly String ATTR_HIDE_LABEL = "hideLabel";
		public static readonly String ATTR_VALUE = "value";
		public static readonly String ATTR_SCRIPT = "script";
		public static readonly String ATTR_PROFILE_DEFAULTS = "profileDefaults";
		public static readonly String ATTR_IMAGE = "image";
		public static readonly String ATTR_MAP = "map";
		public static readonly String ATTR_CORNICE = "corniceEnd";
		public static readonly String ATTR_ORIENTATION = "orientation";
		public static readonly String ATTR_CUSTOMGROUPS = "customGroups";
		public static readonly String ATTR_ALLOW_IMG_INSP_EXT_MODE = "imgInspExtMode";
		public static readonly String ATTR_GROUP = "group";
		private static readonly String ATTR_SLOPE = "slope";
		private static readonly String ATTR_DESIGNATOR = "designator";
		public static readonly String ATTR_IMPORT_AS_WIREFRAME = "importAsWireFrame";
		private static readonly String ATTR_SUBTYPE = "subtype";
		private static readonly String ATTR_SUBTYPE2 = "subtype2";
		private static readonly String ATTR_STRUCTID_TRANSFER = "structureTransferId";
		private static readonly String ATTR_GEO_REF_POINT = "geoRefPoint";
		private static readonly String ATTR_OVERHANG = "overhang";
		private static readonly String ATTR_FACES = "faces";
		private static readonly String ATTR_ENDS = "ends";
		private static readonly String ATTR_AREA = "area";
		/// <summary>
		/// Attribute keys of the STRUCTURES summary that CombineStructSummary reads from both roofs
		/// and writes back. A key added here is merged only if it is also added to that method.
		/// </summary>
		private static readonly String ATTR_CORNICE_ENDS = "corniceEnds";
		private static readonly String ATTR_STEP_FLASH_LENGTH = "stepFlashLength";
		private static readonly String ATTR_RAKE_LENGTH = "rakeLength";
		private static readonly String ATTR_CORNICE_STRIP_LENGTH = "corniceStripLength";
		private static readonly String ATTR_EXT_WALL_AREA = "extWallArea";
		private static readonly String ATTR_EXT_TRANSFORM = "extTransom";
		private static readonly String ATTR_ROOF_AREA = "roofArea";
		private static readonly String ATTR_RIDGE_LENGTH = "ridgeLength";
		private static readonly String ATTR_FLASH_LENGTH = "flashLength";
		private static readonly String ATTR_GARAGE_DOORS = "garageDoors";
		private static readonly String ATTR_ROOF_FACE_COUNT = "roofFaceCount";
		private static readonly String ATTR_EAVE_LENGTH = "eaveLength";
		private static readonly String ATTR_AVERAGE_SLOPE = "averageSlope";
		private static readonly String ATTR_VALLEY_LENGTH = "valleyLength";
		private static readonly String ATTR_EXT_DOORS = "extDoors";
		private static readonly String ATTR_HIP_LENGTH = "hipLength";
		private static readonly String ATTR_EXT_WINDOW = "extWindows";
		private static readonly String ATTR_SLOPED = "sloped";

		public static readonly String NORTH_VEC = "degreesFromNorth";
	}
}
