/*
 * Lays out unfolded exterior-surface elements on pages and builds the text tables that summarize
 * doors, windows and wall and roof materials for those pages. GetPageBreaks runs the
 * structure-group pipeline that fills Pages. The layout helpers shift elements with translation
 * matrices so that a page or line starts at the origin and elements that overlap in X stay
 * together. The comparers order lists of unfold elements by cycle data, height and area.
 * GetSummary walks every element on the pages, including stacked children, to collect openings,
 * groups them by matching text fields and emits count and total rows, while GetExtWallInfo answers
 * one cell of a two-block wall table addressed by slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi {
	public partial class GraphExteriorSurface {

		/// <summary>
		/// Places the first unfold alone on a new page. unfolds and stats must both be non-empty,
		/// because index 0 and the last stats entry are read without checks.
		/// </summary>
		private static void GetPage1(List<GraphExteriorSurface.UnfoldElementPage> answer, List<List<GraphExteriorSurface.UnfoldElement>> unfolds, List<GraphExteriorSurface.UnfoldStats> stats, GraphExteriorSurface.GraphParams gp) {
			List<GraphExteriorSurface.UnfoldElement> list = unfolds[0];
			// The last stats entry supplies TotalBounds, and its minimum corner becomes the offset
			// that moves the whole unfold so it starts at the origin.
			GraphExteriorSurface.UnfoldStats unfoldStats = stats[stats.Count - 1];
			double xmin = unfoldStats.TotalBounds.Xmin;
			double ymin = unfoldStats.TotalBounds.Ymin;
			Mat4 mat4 = new Mat4();
			mat4.Translate(new PointD(-xmin, -ymin, 0.0));
			GraphExteriorSurface.UnfoldElementPage unfoldElementPage = new GraphExteriorSurface.UnfoldElementPage();
			GraphExteriorSurface.UnfoldElementLine unfoldElementLine = new GraphExteriorSurface.UnfoldElementLine();
			// Each element, together with its children, takes the same shift so their relative
			// positions are kept.
			foreach (GraphExteriorSurface.UnfoldElement unfoldElement in list)
				unfoldElement.MyChildrenAndITransformToTotalTransformAndApplyAndUpdatePagePolys(mat4);
			unfoldElementLine.AddRange((IEnumerable<GraphExteriorSurface.UnfoldElement>)list);
			unfoldElementPage.Add(unfoldElementLine);
			answer.Add(unfoldElementPage);
			// Removing the placed unfold lets the caller keep working on the rest of the list; a
			// second call places what was the second unfold.
			unfolds.RemoveAt(0);
		}

		/// <summary>
		/// Scores a candidate section by adding or subtracting one for each rule that fires. If
		/// Lower values do not exceed Upper values, the result lies between -4 and +2. For example,
		/// a wall count below LowerWallCount (+1) combined with xTotal above MaxPageWidth (-1)
		/// gives 0, because the two rules cancel.
		/// </summary>
		private static int GetVerdict(GraphExteriorSurface.GraphParams gp, int wallCount, double ratio, double xTotal, double heightOfSectionToAdd, double heightSoFar) {
			int verdict = 0;
			// The height rule applies only once some height has accumulated, so the first section
			// is never penalized for height. For example, adding 10000 to 1000 gives a difference
			// of 9000, which is above 7620 and costs one point.
			if (heightSoFar > 0.0) {
				double heightDifference = heightOfSectionToAdd - heightSoFar;
				double absHeightDifference = Math.Abs(heightDifference);
				if (absHeightDifference > 7620.0)
					--verdict;
			}
			if (wallCount < gp.LowerWallCount)
				++verdict;
			if (wallCount > gp.UpperWallCount)
				--verdict;
			if (ratio < gp.LowerRatio)
				++verdict;
			if (ratio > gp.UpperRatio)
				--verdict;
			if (xTotal > gp.MaxPageWidth)
				--verdict;
			return verdict;
		}

		/// <summary>
		/// Closes the horizontal gaps in a line: the first X group is moved to the origin, and each
		/// later group is pulled left until its gap to the previous group equals
		/// SpacingBetweenUELineWithinUEPage.
		/// </summary>
		private static void CleanupDeadSpaceAndAlignForPage(GraphExteriorSurface.UnfoldElementLine uel, GraphExteriorSurface.GraphParams gp) {
			List<GraphExteriorSurface.UnfoldStats> unfoldStats = GraphExteriorSurface.GetUnfoldStats(uel);
			Mat4 mat4 = new Mat4();
			List<GraphExteriorSurface.UnfoldElementGroup> groups = GraphExteriorSurface.GetGroups(uel, unfoldStats, gp);
			// GetGroups returns groups sorted by X, so groups[index - 1] is the group immediately
			// to the left.
			for (int index = 0; index < groups.Count; ++index) {
				GraphExteriorSurface.UnfoldElementGroup unfoldElementGroup = groups[index];
				GraphExteriorSurface.UnfoldBounds bounds1 = unfoldElementGroup.Bounds;
				// Only the first group sets the Y offset (its Ymin); later groups reuse it, so
				// groups shift sideways but not vertically relative to each other.
				if (index == 0) {
					double xmin = bounds1.Xmin;
					double ymin = bounds1.Ymin;
					mat4.Translate(new PointD(-xmin, -ymin, 0.0));
				} else {
					GraphExteriorSurface.UnfoldBounds bounds2 = groups[index - 1].Bounds;
					// The bounds are the positions from before this method ran. Because the same
					// matrix keeps being translated, a later group carries the earlier offsets
					// plus its own correction. Example with spacing 10: group 0 spans 100..200 and
					// group 1 spans 250..300. Group 0 is moved by -100, extraGap = 250 - 200 - 10
					// = 40, so group 1 moves by -140 to start at 110, which is 10 past group 0's
					// new right edge at 100.
					double extraGap = bounds1.Xmin - bounds2.Xmax - gp.SpacingBetweenUELineWithinUEPage;
					mat4.Translate(new PointD(-extraGap, 0.0, 0.0));
				}
				foreach (GraphExteriorSurface.UnfoldElement unfoldElement in unfoldElementGroup.List)
					unfoldElement.MyChildrenAndITransformToTotalTransformAndApplyAndUpdatePagePolys(mat4);
			}
		}

		/// <summary>
		/// Splits a line into groups whose X extents overlap within the spacing tolerance. stats
		/// must be parallel to uel, entry for entry.
		/// </summary>
		private static List<GraphExteriorSurface.UnfoldElementGroup> GetGroups(GraphExteriorSurface.UnfoldElementLine uel, List<GraphExteriorSurface.UnfoldStats> stats, GraphExteriorSurface.GraphParams gp) {
			List<GraphExteriorSurface.UnfoldElementGroup> unfoldElementGroupList = new List<GraphExteriorSurface.UnfoldElementGroup>();
			for (int index1 = 0; index1 < uel.Count; ++index1) {
				GraphExteriorSurface.UnfoldBounds singleBounds = stats[index1].SingleBounds;
				bool addedToGroup = false;
				// An element joins only the first group it overlaps, so it may also touch later
				// groups; the merge pass below handles that case.
				foreach (GraphExteriorSurface.UnfoldElementGroup unfoldElementGroup in unfoldElementGroupList) {
					if (unfoldElementGroup.DoesOverlapXThisGroup(singleBounds, gp.SpacingBetweenUELineWithinUEPage)) {
						unfoldElementGroup.Add(singleBounds, uel[index1]);
						addedToGroup = true;
						break;
					}
				}
				if (!addedToGroup)
					unfoldElementGroupList.Add(new GraphExteriorSurface.UnfoldElementGroup(singleBounds, uel[index1]));
			}
			// The merge is repeated until nothing changes, because adding one group to another
			// widens its bounds, and the wider bounds may now overlap a group that was checked
			// earlier.
			bool merged = true;
			while (merged) {
				merged = false;
				for (int index1 = 0; index1 < unfoldElementGroupList.Count; ++index1) {
					// index2 runs downward, so RemoveAt only shifts entries that have already been
					// visited.
					for (int index2 = unfoldElementGroupList.Count - 1; index2 > index1; --index2) {
						if (unfoldElementGroupList[index1].DoesOverlapXThisGroup(unfoldElementGroupList[index2], gp.SpacingBetweenUELineWithinUEPage)) {
							merged = true;
							unfoldElementGroupList[index1].Add(unfoldElementGroupList[index2]);
							unfoldElementGroupList.RemoveAt(index2);
						}
					}
				}
			}
			// The X sort is what CleanupDeadSpaceAndAlignForPage relies on when it treats the
			// previous group as the left neighbour.
			unfoldElementGroupList.Sort(new Comparison<GraphExteriorSurface.UnfoldElementGroup>(GraphExteriorSurface.UnfoldElementGroup.CompareX));
			return unfoldElementGroupList;
		}

		/// <summary>
		/// Puts larger lists first. A null b sorts after a, and a null a with a non-null b also
		/// sorts last.
		/// </summary>
		private static int CompareByCountThenSize(List<GraphExteriorSurface.UnfoldElement> a, List<GraphExteriorSurface.UnfoldElement> b) {
			if (b == null)
				return -1;
			return a == null ? 1 : b.Count.CompareTo(a.Count);
		}

		/// <summary>
		/// Each list is represented by its first element, so both lists must be non-empty. Ties are
		/// broken by cycle, then by the side in the node's CycleSides, then by total area, largest
		/// first (b is compared against a).
		/// </summary>
		private static int CompareByCycleSideArea(List<GraphExteriorSurface.UnfoldElement> a, List<GraphExteriorSurface.UnfoldElement> b) {
			int cycle1 = a[0].Cycle;
			int cycle2 = b[0].Cycle;
			int cycleComparison = cycle1.CompareTo(cycle2);
			if (cycleComparison != 0)
				return cycleComparison;
			int sideA;
			// When the cycle has no entry in CycleSides, int.MaxValue is used, so such lists sort
			// after every list that has a recorded side.
			if (!a[0].Node.CycleSides.TryGetValue(cycle1, out sideA))
				sideA = int.MaxValue;
			int sideB;
			if (!b[0].Node.CycleSides.TryGetValue(cycle2, out sideB))
				sideB = int.MaxValue;
			int sideComparison = sideA.CompareTo(sideB);
			if (sideComparison != 0)
				return sideComparison;
			double area1 = GraphExteriorSurface.GetArea(a);
			return GraphExteriorSurface.GetArea(b).CompareTo(area1);
		}

		/// <summary>
		/// Same ordering as CompareByCycleSideArea, with SmallestCycleParent checked before the
		/// cycle.
		/// </summary>
		private static int CompareByCycleparentCycleSideArea(List<GraphExteriorSurface.UnfoldElement> a, List<GraphExteriorSurface.UnfoldElement> b) {
			int parent1 = a[0].SmallestCycleParent;
			int parent2 = b[0].SmallestCycleParent;
			int parentComparison = parent1.CompareTo(parent2);
			if (parentComparison != 0)
				return parentComparison;
			int cycle1 = a[0].Cycle;
			int cycle2 = b[0].Cycle;
			int cycleComparison = cycle1.CompareTo(cycle2);
			if (cycleComparison != 0)
				return cycleComparison;
			int sideA;
			if (!a[0].Node.CycleSides.TryGetValue(cycle1, out sideA))
				sideA = int.MaxValue;
			int sideB;
			if (!b[0].Node.CycleSides.TryGetValue(cycle2, out sideB))
				sideB = int.MaxValue;
			int sideComparison = sideA.CompareTo(sideB);
			if (sideComparison != 0)
				return sideComparison;
			double area1 = GraphExteriorSurface.GetArea(a);
			return GraphExteriorSurface.GetArea(b).CompareTo(area1);
		}

		/// <summary>
		/// Puts taller lists first using the YTotal of the last stats entry. Heights within 3048 of
		/// each other count as equal and fall through to parent, cycle, side and area.
		/// </summary>
		private static int CompareByHeightCycleparentCycleSideArea(List<GraphExteriorSurface.UnfoldElement> a, List<GraphExteriorSurface.UnfoldElement> b) {
			List<GraphExteriorSurface.UnfoldStats> unfoldStats1 = GraphExteriorSurface.GetUnfoldStats(a);
			List<GraphExteriorSurface.UnfoldStats> unfoldStats2 = GraphExteriorSurface.GetUnfoldStats(b);
			double yTotal1 = unfoldStats1[unfoldStats1.Count - 1].YTotal;
			double yTotal2 = unfoldStats2[unfoldStats2.Count - 1].YTotal;
			// Example: YTotal values of 10000 and 8000 differ by 2000, which is under 3048, so the
			// result is 0. Values of 10000 and 5000 return -1, so a sorts first.
			int heightComparison = Math.Abs(yTotal1 - yTotal2) < 3048.0 ? 0 : yTotal2.CompareTo(yTotal1);
			if (heightComparison != 0)
				return heightComparison;
			int parent1 = a[0].SmallestCycleParent;
			int parent2 = b[0].SmallestCycleParent;
			int parentComparison = parent1.CompareTo(parent2);
			if (parentComparison != 0)
				return parentComparison;
			int cycle1 = a[0].Cycle;
			int cycle2 = b[0].Cycle;
			int cycleComparison = cycle1.CompareTo(cycle2);
			if (cycleComparison != 0)
				return cycleComparison;
			int sideA;
			if (!a[0].Node.CycleSides.TryGetValue(cycle1, out sideA))
				sideA = int.MaxValue;
			int sideB;
			if (!b[0].Node.CycleSides.TryGetValue(cycle2, out sideB))
				sideB = int.MaxValue;
			int sideComparison = sideA.CompareTo(sideB);
			if (sideComparison != 0)
				return sideComparison;
			double area1 = GraphExteriorSurface.GetArea(a);
			return GraphExteriorSurface.GetArea(b).CompareTo(area1);
		}

		/// <summary>
		/// Same keys as CompareByHeightCycleparentCycleSideArea, but height with the 3048 tolerance
		/// is compared only after parent and cycle match. Stats are computed only when those two
		/// keys tie.
		/// </summary>
		private static int CompareByCycleparentCycleHeightSideArea(List<GraphExteriorSurface.UnfoldElement> a, List<GraphExteriorSurface.UnfoldElement> b) {
			int parent1 = a[0].SmallestCycleParent;
			int parent2 = b[0].SmallestCycleParent;
			int parentComparison = parent1.CompareTo(parent2);
			if (parentComparison != 0)
				return parentComparison;
			int cycle1 = a[0].Cycle;
			int cycle2 = b[0].Cycle;
			int cycleComparison = cycle1.CompareTo(cycle2);
			if (cycleComparison != 0)
				return cycleComparison;
			List<GraphExteriorSurface.UnfoldStats> unfoldStats1 = GraphExteriorSurface.GetUnfoldStats(a);
			List<GraphExteriorSurface.UnfoldStats> unfoldStats2 = GraphExteriorSurface.GetUnfoldStats(b);
			double yTotal1 = unfoldStats1[unfoldStats1.Count - 1].YTotal;
			double yTotal2 = unfoldStats2[unfoldStats2.Count - 1].YTotal;
			int heightComparison = Math.Abs(yTotal1 - yTotal2) < 3048.0 ? 0 : yTotal2.CompareTo(yTotal1);
			if (heightComparison != 0)
				return heightComparison;
			int sideA;
			if (!a[0].Node.CycleSides.TryGetValue(cycle1, out sideA))
				sideA = int.MaxValue;
			int sideB;
			if (!b[0].Node.CycleSides.TryGetValue(cycle2, out sideB))
				sideB = int.MaxValue;
			int sideComparison = sideA.CompareTo(sideB);
			if (sideComparison != 0)
				return sideComparison;
			double area1 = GraphExteriorSurface.GetArea(a);
			return GraphExteriorSurface.GetArea(b).CompareTo(area1);
		}

		/// <summary>
		/// Sums MyChildrenAndIArea3D over each element's node; an empty list gives 0.
		/// </summary>
		private static double GetArea(List<GraphExteriorSurface.UnfoldElement> list) {
			double totalArea = 0.0;
			foreach (GraphExteriorSurface.UnfoldElement unfoldElement in list)
				totalArea += unfoldElement.Node.MyChildrenAndIArea3D();
			return totalArea;
		}

		/// <summary>
		/// The four Populate calls must run in this order, each building on the data filled by the
		/// previous one: roots, then structures, then unfolds, then pages. The resulting groups
		/// object and its page list are both kept on the instance.
		/// </summary>
		private void GetPageBreaks(GraphExteriorSurface.GraphParams gp) {
			GraphExteriorSurface.StructureGroups structureGroups = new GraphExteriorSurface.StructureGroups(this);
			structureGroups.PopulateRoots(this.Nodes);
			structureGroups.PopulateStructuresFromRoots();
			structureGroups.PopulateUnfoldsFromStructures(gp);
			structureGroups.PopulatePagesFromUnfolds(gp);
			this.StructureGroupsData = structureGroups;
			this.Pages = structureGroups.Pages;
		}

		/// <summary>
		/// Data receives three blocks in a fixed order: door rows, window rows, then the
		/// miscellaneous rows. Any reader of PISummaryInfo that indexes Data depends on that order.
		/// </summary>
		private static GraphExteriorSurface.PISummaryInfo GetSummary(Level level, IHost host, List<GraphExteriorSurface.UnfoldElementPage> pages, List<ExteriorSurface> surfaces, GraphExteriorSurface.GraphParams gp) {
			List<Tuple<string, WallOpening>> doors;
			List<Tuple<string, WallOpening>> windows;
			GraphExteriorSurface.GetDoorWindowData(pages, gp, out doors, out windows);
			List<GraphExteriorSurface.PISummaryDoorInfo> doorsInfos = GraphExteriorSurface.GetDoorsInfos(doors, gp);
			List<GraphExteriorSurface.PISummaryWindowInfo> windowsInfos = GraphExteriorSurface.GetWindowsInfos(windows, gp);
			GraphExteriorSurface.PISummaryInfo piSummaryInfo = new GraphExteriorSurface.PISummaryInfo();
			List<List<string>> doorInfoStrings = GraphExteriorSurface.GetDoorInfoStrings(doorsInfos, gp);
			List<List<string>> windowInfoStrings = GraphExteriorSurface.GetWindowInfoStrings(windowsInfos, gp);
			List<List<string>> miscInfoString = GraphExteriorSurface.GetMiscInfoString(host, surfaces);
			List<List<string>> stringForRoofWireFrame = GraphExteriorSurface.GetMiscInfoStringForRoofWireFrame(level);
			// Roof rows are appended after the wall and PI summary rows, inside the third block.
			miscInfoString.AddRange((IEnumerable<List<string>>)stringForRoofWireFrame);
			piSummaryInfo.Data.Add(doorInfoStrings);
			piSummaryInfo.Data.Add(windowInfoStrings);
			piSummaryInfo.Data.Add(miscInfoString);
			return piSummaryInfo;
		}

		/// <summary>
		/// Every row has four columns: value, unit, display name and code. PI summary items come
		/// first, followed by one row for each material and item code pair of the wall surfaces.
		/// </summary>
		private static List<List<string>> GetMiscInfoString(IHost host, List<ExteriorSurface> surfaces) {
			List<List<string>> stringList = new List<List<string>>();
			// A null result from GetPISumaryItems only skips these rows; the surface rows are
			// still added.
			List<PIData.PISummaryItem> piSumaryItems = PIData.GetPISumaryItems(host, true);
			if (piSumaryItems != null) {
				foreach (PIData.PISummaryItem piSummaryItem in piSumaryItems) {
					List<string> row = new List<string>();
					row.Add(piSummaryItem.Value);
					row.Add(piSummaryItem.DisplayUnit);
					row.Add(piSummaryItem.DisplayName);
					row.Add(piSummaryItem.MaterialCode);
					stringList.Add(row);
				}
			}
			Dictionary<Tuple<string, string>, double> dictionary = new Dictionary<Tuple<string, string>, double>();
			foreach (ExteriorSurface surface in surfaces) {
				Tuple<string, string> key = new Tuple<string, string>(surface.PIMaterial, surface.PIItemCode);
				double output;
				// A surface counts only if it has a non-blank item code and its SF variable can be
				// read. Surfaces with equal material and code strings share a single row.
				if (!string.IsNullOrWhiteSpace(key.Item2) && surface.GetVariable("SF", out output, null, false)) {
					double previousTotal = 0.0;
					// For a missing key, TryGetValue leaves previousTotal at 0, so the first
					// surface starts the sum. Each value goes through Round2Dec before it is
					// added, so the total is a sum of rounded values.
					dictionary.TryGetValue(key, out previousTotal);
					dictionary[key] = GraphExteriorSurface.Round2Dec(output) + previousTotal;
				}
			}
			foreach (KeyValuePair<Tuple<string, string>, double> keyValuePair in dictionary) {
				List<string> row = new List<string>();
				row.Add(GraphExteriorSurface.Round2DecString2Dec(keyValuePair.Value));
				row.Add("SF");
				row.Add("Wall - " + keyValuePair.Key.Item1);
				row.Add(keyValuePair.Key.Item2);
				stringList.Add(row);
			}
			return stringList;
		}

		/// <summary>
		/// Builds the same four-column rows from the faces of the level's roof wire frames,
		/// labelled with "Roof - ". A null level gives an empty list.
		/// </summary>
		private static List<List<string>> GetMiscInfoStringForRoofWireFrame(Level level) {
			List<List<string>> stringList = new List<List<string>>();
			if (level == null)
				return stringList;
			Dictionary<Tuple<string, string>, double> dictionary = new Dictionary<Tuple<string, string>, double>();
			foreach (RoofWireFrame2 roofWireFrame2 in level.GetRoofWireFrame2s()) {
				foreach (RoofWireFace face in roofWireFrame2.GetFaces()) {
					Tuple<string, string> key = new Tuple<string, string>(face.PIMaterial, face.PIItemCode);
					double output;
					if (!string.IsNullOrWhiteSpace(key.Item2) && face.GetVariable("SF", out output, null, false)) {
						double previousTotal = 0.0;
						dictionary.TryGetValue(key, out previousTotal);
						dictionary[key] = GraphExteriorSurface.Round2Dec(output) + previousTotal;
					}
				}
			}
			foreach (KeyValuePair<Tuple<string, string>, double> keyValuePair in dictionary) {
				List<string> row = new List<string>();
				row.Add(GraphExteriorSurface.Round2DecString2Dec(keyValuePair.Value));
				row.Add("SF");
				row.Add("Roof - " + keyValuePair.Key.Item1);
				row.Add(keyValuePair.Key.Item2);
				stringList.Add(row);
			}
			return stringList;
		}

		/// <summary>
		/// Gathers every door and window on every line of every page, paired with its full label
		/// text, keeping the order in which they are met.
		/// </summary>
		private static void GetDoorWindowData(List<GraphExteriorSurface.UnfoldElementPage> pages, GraphExteriorSurface.GraphParams gp, out List<Tuple<string, WallOpening>> doors, out List<Tuple<string, WallOpening>> windows) {
			doors = new List<Tuple<string, WallOpening>>();
			windows = new List<Tuple<string, WallOpening>>();
			foreach (GraphExteriorSurface.UnfoldElementPage unfoldElementPage in pages) {
				foreach (GraphExteriorSurface.UnfoldElementLine unfoldElementLine in unfoldElementPage) {
					foreach (GraphExteriorSurface.UnfoldElement unfoldElement in unfoldElementLine)
						GraphExteriorSurface.GetDoorWindowData(unfoldElement, doors, windows, gp);
				}
			}
		}

		/// <summary>
		/// Openings whose type is neither window nor door are ignored. After the element's own
		/// openings, each stack child is searched recursively, so openings on stacked elements are
		/// included.
		/// </summary>
		private static void GetDoorWindowData(GraphExteriorSurface.UnfoldElement ue, List<Tuple<string, WallOpening>> doors, List<Tuple<string, WallOpening>> windows, GraphExteriorSurface.GraphParams gp) {
			for (int openingIndex = 0; openingIndex < ue.Openings.Count; ++openingIndex) {
				// The label is fetched by index, which is why the loop counts instead of using
				// foreach.
				string fullLabelText = ue.GetOpeningFullLabelText(openingIndex);
				WallOpening opening = ue.Openings[openingIndex];
				switch (opening.OpeningType) {
					case WOPTypeID.SKT_WOP_WINDOW:
						windows.Add(new Tuple<string, WallOpening>(fullLabelText, opening));
						break;
					case WOPTypeID.SKT_WOP_DOOR:
						doors.Add(new Tuple<string, WallOpening>(fullLabelText, opening));
						break;
				}
			}
			foreach (KeyValuePair<int, GraphExteriorSurface.UnfoldElement> stackChild in ue.StackChildren)
				GraphExteriorSurface.GetDoorWindowData(stackChild.Value, doors, windows, gp);
		}

		/// <summary>
		/// Emits one row per group of identical doors (count, item, width, height, perimeter, area,
		/// joined labels, item code), then a total row with the same eight columns.
		/// </summary>
		private static List<List<string>> GetDoorInfoStrings(List<GraphExteriorSurface.PISummaryDoorInfo> doors, GraphExteriorSurface.GraphParams gp) {
			List<List<string>> stringList = new List<List<string>>();
			List<List<GraphExteriorSurface.PISummaryDoorInfo>> doorInfosByGroup = GraphExteriorSurface.GetDoorInfosByGroup(doors, gp);
			foreach (List<GraphExteriorSurface.PISummaryDoorInfo> piSummaryDoorInfoList in doorInfosByGroup) {
				if (piSummaryDoorInfoList.Count != 0) {
					GraphExteriorSurface.PISummaryDoorInfo summaryDoorInfo = piSummaryDoorInfoList[0];
					string countText = piSummaryDoorInfoList.Count.ToString();
					string labels = summaryDoorInfo.Label;
					// Labels are joined with ", " in the order the doors were collected; for
					// example, three doors labelled A, B and C give "A, B, C".
					for (int index = 1; index < piSummaryDoorInfoList.Count; ++index)
						labels = labels + ", " + piSummaryDoorInfoList[index].Label;
					List<string> groupRow = new List<string>() {
						countText,
						summaryDoorInfo.Item,
						summaryDoorInfo.Width,
						summaryDoorInfo.Height,
						summaryDoorInfo.Perimeter,
						summaryDoorInfo.Area,
						labels,
						summaryDoorInfo.ItemCode
					};
					stringList.Add(groupRow);
				}
			}
			// The total count is taken from the ungrouped list, so it equals the sum of the group
			// counts.
			string totalCountText = doors.Count.ToString();
			double totalPerimeter = 0.0;
			double totalArea = 0.0;
			// Each group is never empty, because GetDoorInfosByGroup creates a group with its
			// first member, so index 0 is always present.
			foreach (List<GraphExteriorSurface.PISummaryDoorInfo> piSummaryDoorInfoList in doorInfosByGroup) {
				GraphExteriorSurface.PISummaryDoorInfo summaryDoorInfo = piSummaryDoorInfoList[0];
				// The first member's value stands for every member of its group. For example, a
				// group of 3 with a rounded perimeter of 20.5 adds 61.5.
				totalPerimeter += GraphExteriorSurface.Round2Dec(summaryDoorInfo.PerimeterValue) * (double)piSummaryDoorInfoList.Count;
				totalArea += GraphExteriorSurface.Round2Dec(summaryDoorInfo.AreaValue) * (double)piSummaryDoorInfoList.Count;
			}
			string totalPerimeterText = GraphExteriorSurface.Round2DecString2Dec(totalPerimeter);
			string totalAreaText = GraphExteriorSurface.Round2DecString2Dec(totalArea);
			// Perimeter and area sit in the fifth and sixth columns, under the matching columns of
			// the group rows.
			List<string> totalRow = new List<string>() {
				totalCountText,
				"",
				"",
				"",
				totalPerimeterText,
				totalAreaText,
				"",
				""
			};
			stringList.Add(totalRow);
			return stringList;
		}

		/// <summary>
		/// Works like GetDoorInfoStrings for windows, but the columns are count, width, height,
		/// perimeter, area, shape, labels and item code, with no item column.
		/// </summary>
		private static List<List<string>> GetWindowInfoStrings(List<GraphExteriorSurface.PISummaryWindowInfo> windows, GraphExteriorSurface.GraphParams gp) {
			List<List<string>> stringList = new List<List<string>>();
			List<List<GraphExteriorSurface.PISummaryWindowInfo>> windowInfosByGroup = GraphExteriorSurface.GetWindowInfosByGroup(windows, gp);
			foreach (List<GraphExteriorSurface.PISummaryWindowInfo> piSummaryWindowInfoList in windowInfosByGroup) {
				if (piSummaryWindowInfoList.Count != 0) {
					GraphExteriorSurface.PISummaryWindowInfo windowInfo = piSummaryWindowInfoList[0];
					string countText = piSummaryWindowInfoList.Count.ToString();
					string labels = windowInfo.Label;
					for (int index = 1; index < piSummaryWindowInfoList.Count; ++index)
						labels = labels + ", " + piSummaryWindowInfoList[index].Label;
					List<string> row = new List<string>() {
						countText,
						windowInfo.Width,
						windowInfo.Height,
						windowInfo.Perimeter,
						windowInfo.Area,
						windowInfo.Shape,
						labels,
						windowInfo.ItemCode
					};
					stringList.Add(row);
				}
			}
			string totalCountText = windows.Count.ToString();
			double totalPerimeter = 0.0;
			double totalArea = 0.0;
			foreach (List<GraphExteriorSurface.PISummaryWindowInfo> piSummaryWindowInfoList in windowInfosByGroup) {
				GraphExteriorSurface.PISummaryWindowInfo windowInfo = piSummaryWindowInfoList[0];
				totalPerimeter += GraphExteriorSurface.Round2Dec(windowInfo.PerimeterValue) * (double)piSummaryWindowInfoList.Count;
				totalArea += GraphExteriorSurface.Round2Dec(windowInfo.AreaValue) * (double)piSummaryWindowInfoList.Count;
			}
			string totalPerimeterText = GraphExteriorSurface.Round2DecString2Dec(totalPerimeter);
			string totalAreaText = GraphExteriorSurface.Round2DecString2Dec(totalArea);
			// The totals sit in the fourth and fifth columns here, because windows have no item
			// column.
			List<string> totalRow = new List<string>() {
				totalCountText,
				"",
				"",
				totalPerimeterText,
				totalAreaText,
				"",
				"",
				""
			};
			stringList.Add(totalRow);
			return stringList;
		}

		/// <summary>
		/// Groups by first fit: each door is compared only with the first member of each existing
		/// group. Groups keep the order in which they were first seen.
		/// </summary>
		private static List<List<GraphExteriorSurface.PISummaryDoorInfo>> GetDoorInfosByGroup(List<GraphExteriorSurface.PISummaryDoorInfo> doors, GraphExteriorSurface.GraphParams gp) {
			List<List<GraphExteriorSurface.PISummaryDoorInfo>> doorInfoListList = new List<List<GraphExteriorSurface.PISummaryDoorInfo>>();
			foreach (GraphExteriorSurface.PISummaryDoorInfo door in doors) {
				bool addedToGroup = false;
				foreach (List<GraphExteriorSurface.PISummaryDoorInfo> doorInfoList in doorInfoListList) {
					if (GraphExteriorSurface.AreTheyInSameGroup(door, doorInfoList[0])) {
						doorInfoList.Add(door);
						addedToGroup = true;
						break;
					}
				}
				if (!addedToGroup)
					doorInfoListList.Add(new List<GraphExteriorSurface.PISummaryDoorInfo>() {
						door
					});
			}
			return doorInfoListList;
		}

		/// <summary>
		/// The same first-fit grouping, using the window overload of AreTheyInSameGroup.
		/// </summary>
		private static List<List<GraphExteriorSurface.PISummaryWindowInfo>> GetWindowInfosByGroup(List<GraphExteriorSurface.PISummaryWindowInfo> windows, GraphExteriorSurface.GraphParams gp) {
			List<List<GraphExteriorSurface.PISummaryWindowInfo>> windowInfoListList = new List<List<GraphExteriorSurface.PISummaryWindowInfo>>();
			foreach (GraphExteriorSurface.PISummaryWindowInfo window in windows) {
				bool addedToGroup = false;
				foreach (List<GraphExteriorSurface.PISummaryWindowInfo> windowInfoList in windowInfoListList) {
					if (GraphExteriorSurface.AreTheyInSameGroup(window, windowInfoList[0])) {
						windowInfoList.Add(window);
						addedToGroup = true;
						break;
					}
				}
				if (!addedToGroup)
					windowInfoListList.Add(new List<GraphExteriorSurface.PISummaryWindowInfo>() {
						window
					});
			}
			return windowInfoListList;
		}

		private static List<GraphExteriorSurface.PISummaryDoorInfo> GetDoorsInfos(List<Tuple<string, WallOpening>> doors, GraphExteriorSurface.GraphParams gp) {
			List<GraphExteriorSurface.PISummaryDoorInfo> summaryDoorInfoList = new List<GraphExteriorSurface.PISummaryDoorInfo>();
			foreach (Tuple<string, WallOpening> door in doors) {
				GraphExteriorSurface.PISummaryDoorInfo doorInfo = GraphExteriorSurface.GetDoorInfo(door, gp);
				summaryDoorInfoList.Add(doorInfo);
			}
			return summaryDoorInfoList;
		}

		private static List<GraphExteriorSurface.PISummaryWindowInfo> GetWindowsInfos(List<Tuple<string, WallOpening>> windows, GraphExteriorSurface.GraphParams gp) {
			List<GraphExteriorSurface.PISummaryWindowInfo> summaryWindowInfoList = new List<GraphExteriorSurface.PISummaryWindowInfo>();
			foreach (Tuple<string, WallOpening> window in windows) {
				GraphExteriorSurface.PISummaryWindowInfo windowInfo = GraphExteriorSurface.GetWindowInfo(window, gp);
				summaryWindowInfoList.Add(windowInfo);
			}
			return summaryWindowInfoList;
		}

		/// <summary>
		/// Converts one collected door into formatted summary text. The raw perimeter and area are
		/// kept alongside their text so that totals can be computed from numbers.
		/// </summary>
		private static GraphExteriorSurface.PISummaryDoorInfo GetDoorInfo(Tuple<string, WallOpening> door, GraphExteriorSurface.GraphParams gp) {
			double perimeter = GraphExteriorSurface.GetPerimeter(door.Item2);
			double area = GraphExteriorSurface.GetArea(door.Item2);
			double width = door.Item2.Width;
			double doorHeight = door.Item2.Height;
			// Width and height are scaled by this constant before being formatted as feet and
			// inches.
			double inches1 = width * 0.0006561679790026247;
			double d = doorHeight * 0.0006561679790026247;
			string curvedName = door.Item2.PIDisplayName;
			string widthText = SktUnitConvert.MakeEnglishString(inches1, SktConvertFormat.FtInch, SktDimensionUnit.Inch, SktInchRoundingEnum.Foot);
			string heightText = SktUnitConvert.MakeEnglishString(d, SktConvertFormat.FtInch, SktDimensionUnit.Inch, SktInchRoundingEnum.Foot);
			string perimeterText = GraphExteriorSurface.Round2DecString2Dec(perimeter);
			string areaText = GraphExteriorSurface.Round2DecString2Dec(area);
			string label = door.Item1;
			string pIitemCode = door.Item2.PIItemCode;
			double perimeterValue = perimeter;
			double areaValue = area;
			return new GraphExteriorSurface.PISummaryDoorInfo(door.Item2, curvedName, widthText, heightText, perimeterText, areaText, label, pIitemCode, perimeterValue, areaValue);
		}

		/// <summary>
		/// Does the same for a window and adds the display name of its shape, which window grouping
		/// uses.
		/// </summary>
		private static GraphExteriorSurface.PISummaryWindowInfo GetWindowInfo(Tuple<string, WallOpening> window, GraphExteriorSurface.GraphParams gp) {
			double perimeter = GraphExteriorSurface.GetPerimeter(window.Item2);
			double area = GraphExteriorSurface.GetArea(window.Item2);
			double width = window.Item2.Width;
			double height = window.Item2.Height;
			double inches1 = width * 0.0006561679790026247;
			double heightInches = height * 0.0006561679790026247;
			string widthText = SktUnitConvert.MakeEnglishString(inches1, SktConvertFormat.FtInch, SktDimensionUnit.Inch, SktInchRoundingEnum.Foot);
			string heightText = SktUnitConvert.MakeEnglishString(heightInches, SktConvertFormat.FtInch, SktDimensionUnit.Inch, SktInchRoundingEnum.Foot);
			string perimeterText = GraphExteriorSurface.Round2DecString2Dec(perimeter);
			string areaText = GraphExteriorSurface.Round2DecString2Dec(area);
			string shapeUiName = window.Item2.GetShapeUIName(window.Item2.Shape);
			string label = window.Item1;
			string pIitemCode = window.Item2.PIItemCode;
			double perimeterValue = perimeter;
			double areaValue = area;
			return new GraphExteriorSurface.PISummaryWindowInfo(window.Item2, widthText, heightText, perimeterText, areaText, shapeUiName, label, pIitemCode, perimeterValue, areaValue);
		}

		/// <summary>
		/// Compares the formatted strings, so two doors match when their item and their width and
		/// height text are equal, even if the raw sizes differ slightly.
		/// </summary>
		private static bool AreTheyInSameGroup(GraphExteriorSurface.PISummaryDoorInfo a, GraphExteriorSurface.PISummaryDoorInfo b) {
			return a.Item == b.Item && a.Width == b.Width && a.Height == b.Height;
		}

		/// <summary>
		/// Windows match on shape name and width and height text; the item code is not compared.
		/// </summary>
		private static bool AreTheyInSameGroup(GraphExteriorSurface.PISummaryWindowInfo a, GraphExteriorSurface.PISummaryWindowInfo b) {
			return a.Shape == b.Shape && a.Width == b.Width && a.Height == b.Height;
		}

		/// <summary>
		/// Reads the opening's WOP variable and returns its magnitude. The success flag from
		/// GetVariable is not checked.
		/// </summary>
		private static double GetPerimeter(WallOpening opening) {
			double output;
			opening.GetVariable("WOP", out output, null, false);
			return Math.Abs(output);
		}

		/// <summary>
		/// Reads the opening's WOSF variable the same way, returning its absolute value.
		/// </summary>
		private static double GetArea(WallOpening opening) {
			double output;
			opening.GetVariable("WOSF", out output, null, false);
			return Math.Abs(output);
		}

		/// <summary>
		/// Answers one cell of a table laid out as two blocks side by side with up to 12 slots,
		/// filled row by row. It returns false for any negative index, a page out of range, a block
		/// other than 0 or 1, or a slot past the data.
		/// </summary>
		public bool GetExtWallInfo(int pageIndex, int blockIndex, int rowIndex, int colIndex, out string strValue, out bool isTotal) {
			strValue = "";
			isTotal = false;
			if (pageIndex < 0 || blockIndex < 0 || rowIndex < 0 || colIndex < 0)
				return false;
			if (this.Pages == null || pageIndex >= this.Pages.Count || blockIndex >= 2)
				return false;
			// Slots alternate between blocks, so row 3 in block 1 is slot 7.
			int slotIndex = rowIndex * 2 + blockIndex;
			if (slotIndex >= 12)
				return false;
			GraphExteriorSurface.UnfoldElementPage page = this.Pages[pageIndex];
			if (page == null)
				return false;
			GraphExteriorSurface.UnfoldElements unfoldElements = page.GetListOfAllUnfoldElements();
			int materialCount = unfoldElements.GetMaterialCount();
			// When there are fewer than 11 materials and the count is even, a blank cell is placed
			// at that slot and the later slots move down one. This keeps the total in block 1. For
			// example, with 4 materials, slot 4 is blank and slot 5 becomes 4, which is the total.
			// With 3 materials, slot 3 is the total directly.
			if (materialCount < 11 && materialCount % 2 == 0) {
				if (slotIndex == materialCount) {
					strValue = " ";
					return true;
				}
				if (slotIndex > materialCount)
					--slotIndex;
			}
			// Slots past the total get nothing; with 4 materials, slot 6 becomes 5 and is
			// rejected.
			if (slotIndex > materialCount)
				return false;
			// Reorders the elements before the slot is resolved, so the slot-to-element mapping
			// depends on this call.
			GraphExteriorSurface.SortWallList(unfoldElements, 12);
			// The total takes the slot right after the last material, or the last slot (11) when
			// materials overflow the table.
			if (slotIndex == materialCount || slotIndex == 11)
				return GraphExteriorSurface.GetExtWallInfoTotal(unfoldElements, colIndex, out strValue, out isTotal);
			// With 12 or more materials, slot 10 combines everything that does not fit in slots 0
			// through 9.
			if (materialCount >= 12 && slotIndex == 10)
				return GraphExteriorSurface.GetExtWallInfoCombined(unfoldElements, 10, colIndex, out strValue, out isTotal);
			GraphExteriorSurface.UnfoldElement output1;
			int output2;
			// Other slots resolve to an element and an integer index, which are passed on to
			// produce the cell text.
			unfoldElements.GetWallAndMaterialIndex(slotIndex, out output1, out output2);
			return GraphExteriorSurface.GetExtWallInfo(output1, colIndex, output2, out strValue, out isTotal);
		}

		/// <summary>
		/// If there are at least totalRowCount elements, moves the totalRowCount - 2 elements that
		/// come first under CompareByArea to the front of the list. Everything else keeps its
		/// original relative order, and so do the moved elements. Shorter lists are left unchanged.
		/// </summary>
		private static void SortWallList(GraphExteriorSurface.UnfoldElements wallList, int totalRowCount) {
			if (wallList.Count < totalRowCount)
				return;
			// Two rows are held back for the combined and total lines, so with 12 rows, 10
			// elements are picked.
			int individualCount = totalRowCount - 2;
			List<GraphExteriorSurface.UnfoldElement> sortedByArea = new List<GraphExteriorSurface.UnfoldElement>((IEnumerable<GraphExteriorSurface.UnfoldElement>)wallList);
			sortedByArea.Sort(new Comparison<GraphExteriorSurface.UnfoldElement>(GraphExteriorSurface.UnfoldElement.CompareByArea));
			List<GraphExteriorSurface.UnfoldElement> largestWalls = new List<GraphExteriorSurface.UnfoldElement>();
			for (int index = 0; index < individualCount; ++index)
				largestWalls.Add(sortedByArea[index]);
			List<GraphExteriorSurface.UnfoldElement> collection = new List<GraphExteriorSurface.UnfoldElement>();
			List<GraphExteriorSurface.UnfoldElement> unfoldElementList = new List<GraphExteriorSurface.UnfoldElement>();
			for (int index = 0; index < wallList.Count; ++index) {
				GraphExteriorSurface.UnfoldElement unfoldElement = wallList[index];
				// Membership is checked against the list of picked elements, so the split follows
				// the original order rather than the area order.
				if (largestWalls.Contains(unfoldElement))
					collection.Add(unfoldElement);
				else
					unfoldElementList.Add(unfoldElement);
			}
			// The list is refilled in place, so the caller's object sees the new order.
			wallList.Clear();
			wallList.AddRange((IEnumerable<GraphExteriorSurface.UnfoldElement>)collection);
			wallList.AddRange((IEnumerable<GraphExteriorSurface.UnfoldElement>)unfoldElementList);
		}
	}
}
