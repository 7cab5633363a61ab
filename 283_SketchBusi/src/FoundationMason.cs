/*
 * Turns footing walls, concrete and CMU foundation walls, and slab rooms into takeoff materials
 * for one level: concrete volume, JBar counts, block and masonry finish areas, and rebar lengths.
 * The Set* methods fill the four input collections. Execute then runs footings, foundation walls
 * and slabs in that order. Each pass builds a private results object, turns it into TakeOffItem
 * entries described through the host's price list, and appends them to the shared _materials list.
 * Rebar is summed in internal units, padded with waste by CalculateRebar, and only then converted
 * to linear units.
 */
using System;
using System.Collections.Generic;

using Sketch.Utils;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Data.Res;

namespace Sketch.Busi {
	/// <summary>
	/// This object controls the calculation of Foundation Mason quantities.
	/// </summary>
	[Serializable]
	public class FoundationMason : FrameBase, IFoundationMason {
		#region Private Fields

		/// <summary>
		/// Inputs for Execute. They are readonly, so the Set* methods clear and refill them rather
		/// than reassign them, and they keep their contents across Execute calls until set again.
		/// </summary>
		private readonly Walls _footingWalls = new Walls();
		private readonly Walls _concreteFoundationWalls = new Walls();
		private readonly Walls _cmuFoundationWalls = new Walls();
		private readonly Rooms _slabs = new Rooms();

		#endregion

		#region Constructors
		public FoundationMason(IHost host, bool isMetric) : base(host, isMetric) { }
		#endregion

		#region Public Properties

		/// <summary>
		/// Stock bar length that CalculateRebar uses to count whole bars. At the 1524 units per
		/// foot used below, 30480 is 20 ft; the metric branch uses 30000.
		/// </summary>
		public double REBAR_LENGTH => _isMetric ? 30000.0 : 30480.0;

		/// <summary>
		/// Waste added once per whole bar counted. At 1524 units per foot, 2286 is 1.5 ft; metric
		/// mode uses 2500.
		/// </summary>
		public double REBAR_WASTE => _isMetric ? 2500.0 : 2286.0;

		private void DoFootings() {
			if (_footingWalls.Count == 0) return;
			FOOTING_RESULTS results = new FOOTING_RESULTS();
			CalculateFootings(results);
			IPriceList iPriceList = _iHost.GetIPriceList(false);
			// Concrete needs both a positive volume and a price list. The JBar and rebar loops
			// below still run without a price list and then leave descriptions empty.
			if (results.Concrete.DoubleGT(0.0) && iPriceList != null) {
				SKDDItem skddItem = iPriceList.GetTaggedPLSingleItem("SKDDCF", ProfileCode, Translator);
				if (skddItem != null) {
					TakeOffItem toi = new TakeOffItem(_isMetric) {
						Desc = skddItem.DisplayName,
						UsePlDesc = false,
						Code = skddItem.ItemCode,
						Qty = results.Concrete,
						Unit = TakeOffItemUnit.CY,
						Ext = {["location"] = RC.GetStr("FOOTINGS")},
						LinIDs = ""
					};
					_materials.Add(toi);
				}
			}
			string laborDesc = "";
			string location = "";
			foreach (KeyValuePair<string, int> kvp in results.JBars) {
				if (kvp.Value > 0) {
					// The labor description and location are looked up once, on the first JBar
					// type with a positive count, and reused for the rest.
					if (laborDesc.Length == 0) {
						laborDesc = RC.GetStr("SKFM_JBAR_LABORDESC");
						location = RC.GetStr("FOOTINGS");
					}
					string jbarType = kvp.Key;
					IPLItem plitem = iPriceList?.GetPLItem(kvp.Key);
					string desc = plitem?.Description ?? string.Empty;
					TakeOffItem toi = new TakeOffItem(_isMetric) {
						Desc = desc,
						LaborDesc = laborDesc,
						Code = jbarType,
						Qty = kvp.Value,
						Unit = TakeOffItemUnit.EA,
						Ext = {["location"] = location},
						LinIDs = string.Empty
					};
					_materials.Add(toi);
				}
			}
			foreach (KeyValuePair<string, double> kvp in results.Rebar) {
				string rebar = kvp.Key;
				IPLItem plitem = iPriceList?.GetPLItem(rebar);
				string desc = plitem?.Description ?? string.Empty;
				if (kvp.Value > 0) {
					TakeOffItem toi = new TakeOffItem(_isMetric) {
						Desc = desc,
						Code = rebar
					};
					// Totals here are in internal units with waste already added. Dividing by 1524
					// gives feet, so 50292 becomes 33 LF; metric mode divides by 5000.
					if (!_isMetric) {
						toi.Qty = kvp.Value / 1524;
					} else {
						toi.Qty = kvp.Value / 5000;
					}
					toi.Unit = TakeOffItemUnit.LF;
					toi.Ext["location"] = RC.GetStr("FOOTINGS");
					toi.LinIDs = string.Empty;
					_materials.Add(toi);
				}
			}
		}

		/// <summary>
		/// Unlike DoFootings, this returns before adding anything when no price list exists, so
		/// wall concrete, blocks, finishes and rebar all depend on it.
		/// </summary>
		private void DoFoundationWalls() {
			if (_concreteFoundationWalls.Count == 0 && _cmuFoundationWalls.Count == 0) return;
			FOUNDATION_RESULTS results = new FOUNDATION_RESULTS();
			CalculateFoundationWalls(results);

			IPriceList iPriceList = _iHost.GetIPriceList(false);
			if (iPriceList == null) return;

			if (results.Concrete.DoubleGT(0.0)) {
				SKDDItem skddItem = iPriceList.GetTaggedPLSingleItem("SKDDCFD", ProfileCode, Translator);
				if (skddItem != null) {
					TakeOffItem toi = new TakeOffItem(_isMetric) {
						Desc = skddItem.DisplayName,
						UsePlDesc = false,
						Code = skddItem.ItemCode,
						Qty = results.Concrete,
						Unit = TakeOffItemUnit.CY,
						Ext = {["location"] = RC.GetStr("SKFM_FOUNDATION_WALLS")},
						LinIDs = string.Empty
					};
					_materials.Add(toi);
				}
			}

			// Block and finish quantities are added as SF without unit conversion, one line per
			// block size or finish key.
			foreach (KeyValuePair<string, double> kvp in results.Blocks) {
				string block = kvp.Key;
				IPLItem plitem = iPriceList.GetPLItem(block);
				string desc = plitem?.Description ?? string.Empty;
				if (kvp.Value.DoubleGT(0.0)) {
					TakeOffItem toi = new TakeOffItem(_isMetric) {
						Desc = desc,
						UsePlDesc = false,
						Code = block,
						Qty = kvp.Value,
						Unit = TakeOffItemUnit.SF,
						Ext = {["location"] = RC.GetStr("SKFM_FOUNDATION_WALLS")},
						LinIDs = string.Empty
					};
					_materials.Add(toi);
				}
			}

			foreach (KeyValuePair<string, double> kvp in results.MasonryFinishs) {
				string masonryFinish = kvp.Key;
				IPLItem plitem = iPriceList.GetPLItem(masonryFinish);
				string desc = plitem?.Description ?? string.Empty;
				if (kvp.Value.DoubleGT(0.0)) {
					TakeOffItem toi = new TakeOffItem(_isMetric) {
						Desc = desc,
						UsePlDesc = false,
						Code = masonryFinish,
						Qty = kvp.Value,
						Unit = TakeOffItemUnit.SF,
						Ext = {["location"] = RC.GetStr("SKFM_FOUNDATION_WALLS")},
						LinIDs = string.Empty
					};
					_materials.Add(toi);
				}
			}

			foreach (KeyValuePair<string, double> kvp in results.Rebar) {
				string rebar = kvp.Key;
				IPLItem plitem = iPriceList.GetPLItem(rebar);
				string desc = plitem?.Description ?? string.Empty;
				if (kvp.Value > 0) {
					TakeOffItem toi = new TakeOffItem(_isMetric) {
						Desc = desc,
						Code = rebar
					};
					if (!_isMetric) {
						toi.Qty = kvp.Value / 1524;
					} else {
						toi.Qty = kvp.Value / 5000;
					}
					toi.Unit = TakeOffItemUnit.LF;
					toi.Ext["location"] = RC.GetStr("SKFM_FOUNDATION_WALLS");
					toi.LinIDs = string.Empty;
					_materials.Add(toi);
				}
			}

		}

		/// <summary>
		/// Like DoFoundationWalls, slab concrete and rebar are emitted only when a price list
		/// exists.
		/// </summary>
		private void DoSlabs() {
			if (_slabs.Count == 0) return;
			SLAB_RESULTS results = new SLAB_RESULTS();
			CalculateSlabs(results);

			IPriceList iPriceList = _iHost.GetIPriceList(false);
			if (iPriceList == null) return;

			if (results.Concrete.DoubleGT(0.0)) {
				SKDDItem skddItem = iPriceList.GetTaggedPLSingleItem("SKDDCS", ProfileCode, Translator);
				if (skddItem != null) {
					TakeOffItem toi = new TakeOffItem(_isMetric);
					toi.Code = skddItem.ItemCode;
					toi.Desc = skddItem.DisplayName;
					toi.UsePlDesc = false;
					toi.Qty = results.Concrete;
					toi.Unit = TakeOffItemUnit.CY;
					toi.Ext["location"] = RC.GetStr("SKFM_SLAB");
					toi.LinIDs = string.Empty;
					_materials.Add(toi);
				}
			}
			foreach (KeyValuePair<string, double> kvp in results.Rebar) {
				string rebar = kvp.Key;
				IPLItem plitem = iPriceList.GetPLItem(rebar);
				string desc = plitem?.Description ?? string.Empty;
				if (kvp.Value > 0) {
					TakeOffItem toi = new TakeOffItem(_isMetric);
					toi.Desc = desc;
					toi.Code = rebar;
					if (!_isMetric) {
						toi.Qty = kvp.Value / 1524;
					} else {
						toi.Qty = kvp.Value / 5000;
					}
					toi.Unit = TakeOffItemUnit.LF;
					toi.Ext["location"] = RC.GetStr("SKFM_SLAB");
					toi.LinIDs = string.Empty;
					_materials.Add(toi);
				}
			}
		}

		/// <summary>
		/// _pLevel is set first because CalculateSlabs reads its build number. _materials is
		/// cleared so earlier runs are not collated in. Always returns true, and items reach the
		/// estimate only when generateItems is set.
		/// </summary>
		public override bool Execute(Level pLevel, bool generateItems) {
			_pLevel = pLevel;
			_materials.Clear();
			DoFootings();
			DoFoundationWalls();
			DoSlabs();
			_materials.Collate();
			if (generateItems) {
				AddItemsToEstimate(AlgorithmType.Masonry, _pLevel.GrpID);
			}
			return true;
		}


		/// <summary>
		/// Concrete accumulates across walls. JBars holds whole counts per type, and Rebar holds
		/// internal-unit length per size until CalculateRebar adds waste.
		/// </summary>
		private class FOOTING_RESULTS {
			public double Concrete;
			public readonly Dictionary<string, int> JBars; // this will be # of jbars
			public readonly Dictionary<string, double> Rebar; // this is linear length of the rebar
			public FOOTING_RESULTS() {
				Concrete = 0.0;
				JBars = new Dictionary<string, int>();
				Rebar = new Dictionary<string, double>();
			}
		}

		/// <summary>
		/// Blocks and MasonryFinishs hold area per key; only Rebar is padded by CalculateRebar.
		/// </summary>
		private class FOUNDATION_RESULTS {
			public double Concrete;
			public readonly Dictionary<string, double> Rebar;
			public readonly Dictionary<string, double> Blocks;
			public readonly Dictionary<string, double> MasonryFinishs;
			public FOUNDATION_RESULTS() {
				Concrete = 0.0;
				Rebar = new Dictionary<string, double>();
				Blocks = new Dictionary<string, double>();
				MasonryFinishs = new Dictionary<string, double>();
			}
		}

		private class SLAB_RESULTS {
			public double Concrete;
			public readonly Dictionary<string, double> Rebar;
			public SLAB_RESULTS() {
				Concrete = 0.0;
				Rebar = new Dictionary<string, double>();
			}
		}

		private void CalculateFootings(FOOTING_RESULTS results) {
			for (int i = 0; i < _footingWalls.Count; i++) {
				Wall wall = _footingWalls[i];
				// Volume is the footing polygon's plan area times footing height. A wall with no
				// footing polygon adds no concrete but still adds JBars and rebar.
				double volume = wall.GetFootingPoly()?.AreaXY() ?? 0;
				volume *= wall.FootingHeight;
				if (!_isMetric) {
					// Three divisions by 1524 give cubic feet, then /27 gives cubic yards, so a 1
					// by 1 by 27 ft footing adds 1 CY. The metric branch divides each axis by 5000
					// and stops.
					volume /= 1524;
					volume /= 1524;
					volume /= 1524;    // volume in cubic feet
					volume /= 27;
				} else {
					volume /= 5000;
					volume /= 5000;
					volume /= 5000;
				}
				results.Concrete += volume;
				double wallLength;
				// Arced walls use their arc length, and straight walls use the distance between
				// their baseline end points.
				if (wall.IsArcedWall) {
					wallLength = wall.GetArcInfo().Length;
				} else {
					PointD pt0 = wall.GetBaseLineEndPoint(0);
					PointD pt1 = wall.GetBaseLineEndPoint(1);
					wallLength = pt0.Distance(pt1);
				}
				if (!string.IsNullOrEmpty(wall.JBarType)) {
					if (!results.JBars.ContainsKey(wall.JBarType)) {
						results.JBars.Add(wall.JBarType, 0);
					}
					// Each wall's count is truncated before summing, so a 10 ft wall at 4 ft
					// spacing adds 2.
					results.JBars[wall.JBarType] += (int)(wallLength / wall.JBarSpacing);
				}
				// we need to add full lengths of rebars, they can't be cut
				if (!string.IsNullOrEmpty(wall.FootingRebarSize)) {
					if (!results.Rebar.ContainsKey(wall.FootingRebarSize)) {
						results.Rebar.Add(wall.FootingRebarSize, 0.0);
					}
					// get length of rebar
					int rebarRows = wall.RebarNumber;
					// Every row runs the full wall length, so 3 rows on a 20 ft wall add 60 ft
					// before waste.
					results.Rebar[wall.FootingRebarSize] += wallLength * rebarRows;
				}

			}
			CalculateRebar(results.Rebar);
		}

		private void CalculateFoundationWalls(FOUNDATION_RESULTS results) {
			for (int i = 0; i < _concreteFoundationWalls.Count; i++) {
				Wall wall = _concreteFoundationWalls[i];
				double volume = wall.CalculateVolumeQty();
				if (!_isMetric) {
					volume /= 1524;
					volume /= 1524;
					volume /= 1524;    // volume in cubic feet
					volume /= 27;
				} else {
					volume /= 5000;
					volume /= 5000;
					volume /= 5000;
				}
				results.Concrete += volume;
				// Uses the taller of the wall's two surface heights.
				double wallHeight = Math.Max(wall.GetSurfaceHeight(0), wall.GetSurfaceHeight(1));
				double wallLength = wall.GetLength();
				// Counts are rounded up here, unlike the truncation used for slabs and JBars.
				double verticalRebarNumber = Math.Ceiling(wallLength / wall.WallRebarVertSpacing);
				double horizontalRebarNumber = Math.Ceiling(wallHeight / wall.WallRebarHorzSpacing);
				if (!string.IsNullOrEmpty(wall.WallRebarSize)) {
					if (!results.Rebar.ContainsKey(wall.WallRebarSize)) {
						results.Rebar.Add(wall.WallRebarSize, 0.0);
					}
					// Vertical bars span the height and horizontal bars the length. A 10 by 8 ft
					// wall at 2 ft spacing gives 5 x 8 + 4 x 10 = 80 ft.
					double qty = (verticalRebarNumber * wallHeight) + (horizontalRebarNumber * wallLength);
					// get length of rebar
					results.Rebar[wall.WallRebarSize] += qty;
				}
			}

			// CMU walls add only to Blocks and MasonryFinishs, never to Rebar.
			for (int i = 0; i < _cmuFoundationWalls.Count; i++) {
				Wall wall = _cmuFoundationWalls[i];
				string funcCode;
				// Free-standing walls read the SF variable, and the others read W.
				if (wall.IsFreeStanding()) funcCode = "SF"; else funcCode = "W";
				double qty;
				// If IDMethods.IsNone holds for Room0, only Room0 is read; else, if it holds for
				// Room1, only Room1. When it holds for neither, both sides are read and the larger
				// value is kept, so the wall is counted once.
				if (IDMethods.IsNone(wall.Room0)) {
					wall.GetVariable(funcCode, wall.Room0, out qty, false);
				} else if (IDMethods.IsNone(wall.Room1)) {
					wall.GetVariable(funcCode, wall.Room1, out qty, false);
				} else {
					wall.GetVariable(funcCode, wall.Room0, out double r1qty, false);
					wall.GetVariable(funcCode, wall.Room1, out double r2qty, false);
					qty = Math.Max(r1qty, r2qty);
				}
				string block = wall.BlockSize;
				// The first time a block size appears, a zero entry is seeded so the += below has
				// a key.
				if (!results.Blocks.TryGetValue(block, out double blockqty)) {
					results.Blocks.Add(block, 0.0);
				}
				results.Blocks[block] += qty;
				// The finish area repeats the same side choice with the EW variable.
				if (IDMethods.IsNone(wall.Room0)) {
					wall.GetVariable("EW", wall.Room0, out qty, false);
				} else if (IDMethods.IsNone(wall.Room1)) {
					wall.GetVariable("EW", wall.Room1, out qty, false);
				} else {
					wall.GetVariable("EW", wall.Room0, out double r1qty, false);
					wall.GetVariable("EW", wall.Room1, out double r2qty, false);
					qty = Math.Max(r1qty, r2qty);
				}
				
				string masonryFinish = wall.MasonryFinish;
				if (!results.MasonryFinishs.TryGetValue(masonryFinish, out blockqty)) {
					results.MasonryFinishs.Add(masonryFinish, 0.0);
				}
				results.MasonryFinishs[masonryFinish] += qty;

			}

			CalculateRebar(results.Rebar);
		}

		private void CalculateSlabs(SLAB_RESULTS results) {
			// At build number 1100 or above, slabs that are not subgroups read F0 instead of F.
			bool useSubGroup = (int)_pLevel.BuildNumber >= 1100;
			foreach (Room slab in _slabs) {
				string varName = "F";
				if (useSubGroup && !slab.IsSubGroup()) {
					varName = "F0";
				}

				// Only the thickness is converted, and the area is used as returned. For example,
				// area 270 at 762 units thick gives 270 x 0.5 / 27 = 5 CY.
				if (slab.GetVariable(varName, out double area, null, false)) {
					if (!_isMetric) {
						double slabThickness = slab.SlabThickness / 1524;
						results.Concrete += area * slabThickness / 27;
					} else {
						double slabThickness = slab.SlabThickness / 5000;
						results.Concrete += area * slabThickness;
					}
				}

				if (slab.SlabIsReinforced) {
					// Length and width come from the bounding box of the polygon after
					// RotateToLongestSide.
					Polygon poly = slab.InteriorPolygon;
					poly.RotateToLongestSide();
					// get length and width of polygon
					BoundingCube cube = poly.GetBoundingCube();
					double length = cube.DeltaX;
					double width = cube.DeltaY;
					// Counts are truncated, and each bar spans the other dimension. A 20 by 10 ft
					// box at 2 ft spacing gives 10 x 10 + 5 x 20 = 200 ft.
					int verticalRebarNumber = (int)(length / slab.SlabVertSpacing);
					int horizontalRebarNumber = (int)(width / slab.SlabHorzSpacing);
					if (!string.IsNullOrEmpty(slab.SlabRebarSize)) {
						if (!results.Rebar.ContainsKey(slab.SlabRebarSize)) {
							results.Rebar.Add(slab.SlabRebarSize, 0.0);
						}
						double qty = (verticalRebarNumber * width) + (horizontalRebarNumber * length);
						// get length of rebar
						results.Rebar[slab.SlabRebarSize] += qty;
					}
				}
			}
			CalculateRebar(results.Rebar);
		}

		/// <summary>
		/// Adds one waste allowance per whole stock bar needed. A 30 ft imperial total needs
		/// ceil(45720 / 30480) = 2 bars, which adds 4572 for 50292 units. A zero total gets no
		/// waste. The keys are copied so the loop can write back into the dictionary.
		/// </summary>
		private void CalculateRebar(Dictionary<string, double> results) {
			List<string> keys = new List<string>(results.Keys);
			foreach (string key in keys) {
				double numBars = Math.Ceiling(results[key] / REBAR_LENGTH);
				results[key] += numBars * REBAR_WASTE;
			}
		}

		/// <summary>
		/// Calling a setter again replaces that input rather than appending to it. An input that is
		/// never set stays empty, and Execute skips its pass.
		/// </summary>
		public void SetFootingWalls(Walls footingWalls) {
			_footingWalls.Clear();
			_footingWalls.AddRange(footingWalls);
		}

		public void SetConcreteFoundationWalls(Walls concreteFoundationWalls) {
			_concreteFoundationWalls.Clear();
			_concreteFoundationWalls.AddRange(concreteFoundationWalls);
		}

		public void SetCmuFoundationWalls(Walls cmuFoundationWalls) {
			_cmuFoundationWalls.Clear();
			_cmuFoundationWalls.AddRange(cmuFoundationWalls);
		}

		public void SetSlabs(Rooms slabs) {
			_slabs.Clear();
			_slabs.AddRange(slabs);
		}
		#endregion

		public const int BLOCK_MIN_SIZE = 4;
		public const int BLOCK_MAX_SIZE = 12;
		public const int BLOCK_SIZES = 13;
	}
}
