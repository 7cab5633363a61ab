/*
 * Builds a material takeoff for deck and stair railings on one level. Execute visits each wall
 * that has railing construction turned on and sets _currentWall. Frame then gathers the Framed
 * rail properties from the wall's overlapping openings and its two surfaces, and prices each side
 * that is present. Count-based pieces go straight into _materials. Handrails, newels, balusters
 * and wall caps are kept as lengths in four buffers, and after every wall is done they are cut
 * into takeoff items one category at a time. The whole collection is then collated and, if
 * requested, added to the estimate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.Sys;

namespace Sketch.Busi
{
	/// <summary>
	/// All buffers below are per run and are emptied at the start of Execute, so one instance can
	/// be run again on another level.
	/// </summary>
	[Serializable]
	public class FrameRailing : FrameBase, IRailingFramer
	{
		/// <summary>
		/// The wall being framed, set by Execute before each Frame call; every helper reads it for
		/// dictionary lookups and stays a no-op or falls back to ID 0 while it is null.
		/// </summary>
		private Wall _currentWall;
		/// <summary>
		/// Length buffers hold FramingItem entries to be cut later; the same FramingItem instance
		/// may appear many times, once per piece needed.
		/// </summary>
		private readonly FramingItems _handrails = new FramingItems();
		private readonly FramingItems _newels = new FramingItems();
		private readonly FramingItems _balusters = new FramingItems();
		private readonly FramingItems _wallCap = new FramingItems();

		public FrameRailing(IHost host, bool isMetric)
			: base(host, isMetric)
		{
			_materials = new TakeOffItemCollection();
		}

		public override bool Execute(Level pLevel, bool generateItems)
		{
			// Clearing everything first keeps items from an earlier run from being added twice.
			_pLevel = pLevel;
			_handrails.Clear();
			_newels.Clear();
			_balusters.Clear();
			_wallCap.Clear();
			_materials.Clear();
			IEnumerable<Wall> walls = pLevel.ChildrenOfType<Wall>();
			// With no walls the estimate call still runs, but with the just-cleared collection,
			// and false tells the caller nothing was framed.
			if (!walls.Any())
			{
				if (generateItems)
					AddItemsToEstimate(AlgorithmType.DeckRailingFraming, pLevel.GrpID);
				return false;
			}

			foreach (Wall wall in walls)
			{
				if (wall.IsRailingConstructionTurnedOn())
				{
					_currentWall = wall;
					Frame();
				}
			}

			// Length items are produced only after the loop, so each buffer holds pieces from
			// every wall of the level when it is cut; Collate then runs over the cut items as
			// well.
			ProduceLengthItems();
			_materials.Collate();
			if (generateItems)
				AddItemsToEstimate(AlgorithmType.DeckRailingFraming, _pLevel.GrpID);
			return true;
		}

		/// <summary>
		/// Adds the handrail for this side first, then baluster, newel and fitting items. The
		/// exterior flag switches each dictionary window to its exterior variant.
		/// </summary>
		private void FrameBaluster(int index, SharedBalusterProps railProps, SktID objID)
		{
			if (_currentWall == null)
				return;

			FrameHandrail(index, railProps, objID);

			bool exterior = false;
			// The exterior flag comes from the staircase at index 0, or at index 1 if there is
			// none; any other wall counts as interior.
			if (_currentWall != null && _currentWall.IsA(TypeID.StaircaseWall))
			{
				Staircase staircase = ((StaircaseWall)_currentWall).GetStaircase(0, false) ??
					((StaircaseWall)_currentWall).GetStaircase(1, false);
				if (staircase != null)
					exterior = staircase.IsExterior;
			}

			for (int i = 0; i < railProps.Balusters.Count; ++i)
			{
				Baluster b = railProps.Balusters[i];
				// Entries with a zero count, or whose type has no dictionary item, add nothing.
				if (b.NumBalusters == 0)
					continue;

				TakeOffItem item = new TakeOffItem(_isMetric);
				string ddWindow = exterior ? "SKDDESB" : "SKDDSB";
				SKDDItem ddItem = _iHost.LoadDDItemFromPersistName(
					ddWindow, b.BalusterType, (long)_currentWall.ID, _currentWall.Name);
				if (ddItem == null)
					continue;

				double numBalusters = 0;
				switch (b.NumBalustersOptions)
				{
					case SktBalusterOptions.Percent:
						{
							// Count is ceil(length / spacing × percent / 100) + 1, so NumBalusters
							// is a percentage here. Example: 3000 mm at 100 mm spacing and 50
							// gives ceil(15) + 1 = 16. Zero spacing leaves the count at zero.
							if (b.BalusterSpacing != 0)
								numBalusters = Math.Ceiling(
									(railProps.GetRailLength(index, true) / b.BalusterSpacing) * (b.NumBalusters / 100d)) + 1;
						}
						break;
					// Count takes the number as given.
					case SktBalusterOptions.Count:
						{
							numBalusters = b.NumBalusters;
						}
						break;
					// PerTread multiplies by the tread count and truncates, e.g. 2 per tread on
					// 12.5 treads gives 25.
					case SktBalusterOptions.PerTread:
						{
							numBalusters = (int)(b.NumBalusters * NumberOfTreadsOnWall(railProps, index));
						}
						break;
				}

				//VOLUTE = BALUSTER 2 CONNECTED
				if (railProps.Volute != "NONE_OPTION" && i == 0)
				{
					// Runs only for the first baluster entry, so a matching volute adds its extra
					// balusters once per side.
					IPriceList pl = _iHost.GetIPriceList(false);
					if (pl != null)
					{
						List<SKDDItem> voluteItems = pl.GetTaggedPLItemList("SKDDRV", ProfileCode, Translator);
						foreach (SKDDItem voluteItem in voluteItems)
						{
							if (voluteItem.PersistName == railProps.Volute)
							{
								numBalusters += 5; //JUST ASSUMING 5 BALUSTER PER VOLUTE
								break;
							}
						}
					}
				}

				// Single-length balusters become an each-count item. Multi-length ones add one
				// shared FramingItem at handrail height once per baluster; a fractional count
				// rounds up here, since 2.5 runs the loop three times.
				if (!ddItem.IsMultiLength)
				{
					item.Code = ddItem.ItemCode;
					item.Desc = ddItem.DisplayName;
					item.Qty = numBalusters;
					item.Unit = TakeOffItemUnit.EA;
					item.LinIDs = string.Empty;
					item.ObjectID = objID;
					_materials.Add(item);
				}
				else
				{
					FramingItem framingItem = new FramingItem();
					framingItem.ObjectID = objID;
					framingItem.Material = ddItem;
					framingItem.UserSpecifiedLength = railProps.HandrailHeight;
					for (int j = 0; j < numBalusters; ++j)
						_balusters.Add(framingItem);
				}
			}

			// Newels are skipped when none is chosen, when the count is zero or below, or when the
			// dictionary lookup fails.
			int numNewels = railProps.NumNewels;
			if (railProps.Newels != "NONE_OPTION" && numNewels > 0)
			{
				FramingItem framingItem = new FramingItem();
				framingItem.ObjectID = objID;
				string ddWindow = exterior ? "SKDDESN" : "SKDDSN";
				framingItem.Material = _iHost.LoadDDItemFromPersistName(
					ddWindow, railProps.Newels, (long)_currentWall.ID, _currentWall.Name);
				if (framingItem.Material != null)
				{
					const double feetToMM = 1524; //5 FEET IN MM
					// Newel stock is the handrail height plus 1524 mm, e.g. 900 mm becomes 2424
					// mm.
					framingItem.UserSpecifiedLength = railProps.HandrailHeight + feetToMM;
					for (int i = 0; i < numNewels; ++i)
						_newels.Add(framingItem);
				}
			}

			// Each fitting with a nonzero count becomes an each-count item; unknown fitting types
			// are skipped.
			foreach (Fitting f in railProps.Fittings)
			{
				if (f.NumFittings != 0)
				{
					TakeOffItem item = new TakeOffItem(_isMetric);
					string ddWindow = exterior ? "SKDDESF" : "SKDDSF";
					SKDDItem ddItem = _iHost.LoadDDItemFromPersistName(
						ddWindow, f.FittingType, (long)_currentWall.ID, _currentWall.Name);
					if (ddItem == null)
						continue;

					item.Code = ddItem.ItemCode;
					item.Desc = ddItem.DisplayName;
					item.Qty = f.NumFittings;
					item.Unit = TakeOffItemUnit.EA;
					item.LinIDs = string.Empty;
					item.ObjectID = objID;
					_materials.Add(item);
				}
			}
		}

		/// <summary>
		/// Adds the handrail length, exterior railing labor and false cap treads for one side. It
		/// is called on its own for handrail-only sides or from FrameBaluster. It uses
		/// GetRailLength with false, while the Percent baluster count uses true.
		/// </summary>
		private void FrameHandrail(int index, SharedHandrailProps railProps, SktID objID)
		{
			double railLength = railProps.GetRailLength(index, false);
			bool exterior = false;
			if (_currentWall != null && _currentWall.IsA(TypeID.StaircaseWall))
			{
				Staircase staircase = ((StaircaseWall)_currentWall).GetStaircase(0, false) ??
					((StaircaseWall)_currentWall).GetStaircase(1, false);
				if (staircase != null)
					exterior = staircase.IsExterior;
			}

			// With no current wall, lookups get ID 0 and an empty name instead of failing.
			SktID wallid = (SktID)0L;
			string wallname = string.Empty;
			if (_currentWall != null)
			{
				wallid = _currentWall.ID;
				wallname = _currentWall.Name;
			}

			if (railProps.Handrail != "NONE_OPTION")
			{
				FramingItem framingItem = new FramingItem();
				framingItem.ObjectID = objID;
				string ddWindow = exterior ? "SKDDESH" : "SKDDSH";
				framingItem.Material = _iHost.LoadDDItemFromPersistName(
					ddWindow, railProps.Handrail, (long)wallid, wallname);

				if (framingItem.Material != null)
				{
					framingItem.UserSpecifiedLength = railLength;
					_handrails.Add(framingItem);
				}
			}
			// Exterior labor is one hour per 1524 mm of rail, e.g. 3048 mm gives 2 hours.
			if (exterior)
			{
				TakeOffItem item = new TakeOffItem(_isMetric);
				IPriceList pl = _iHost.GetIPriceList(false);
				if (pl != null)
				{
					SKDDItem ddItem = pl.GetTaggedPLSingleItem("SKDDBL", ProfileCode, Translator);
					if (ddItem != null)
					{
						const double feetToMM = 1524; //5 FEET IN MM
						item.Code = ddItem.ItemCode;
						item.Desc = RC.GetStr("RAILING_LABOR");
						item.Qty = railLength / feetToMM;
						item.Unit = TakeOffItemUnit.Hours;
						item.IsLabor = true;
						item.LaborDesc = ddItem.DisplayName;
						item.LinIDs = string.Empty;
						item.ObjectID = objID;
						_materials.Add(item);
					}
				}
			}

			// False cap treads apply only to staircase walls and count one per whole tread on the
			// wall.
			if (_currentWall != null && _currentWall.IsA(TypeID.StaircaseWall) &&
				railProps.FalseCapTreads != "NONE_OPTION")
			{
				TakeOffItem item = new TakeOffItem(_isMetric);
				SKDDItem ddItem = _iHost.LoadDDItemFromPersistName(
					"SKDDFCT", railProps.FalseCapTreads, (long)wallid, wallname);

				if (ddItem != null)
				{
					item.Code = ddItem.ItemCode;
					item.Desc = ddItem.DisplayName;
					item.Qty = (int)NumberOfTreadsOnWall(railProps, index);
					item.Unit = TakeOffItemUnit.EA;
					item.LinIDs = string.Empty;
					item.ObjectID = objID;
					_materials.Add(item);
				}
			}
		}

		/// <summary>
		/// Adds the railing shoe, wall cap and volute for one side; Frame calls it for every
		/// present side before the handrail or baluster pass.
		/// </summary>
		private void FrameRailingPieces(int index, SharedBalusterProps railProps, SktID objID)
		{
			if (_currentWall == null)
				return;

			if (railProps.RailingShoe != "NONE_OPTION")
			{
				TakeOffItem item = new TakeOffItem(_isMetric);
				// Shoe hours are rail length over 1524 mm in imperial mode or over 5000 mm in
				// metric, e.g. 3048 mm gives 2 hours imperial and 10000 mm gives 2 metric.
				if (!_isMetric)
					item.Qty = railProps.GetRailLength(index, false) / 1524; //IN FEET - 5 FEET IN MM
				else
					item.Qty = railProps.GetRailLength(index, false) / 5000; //IN METERS - 5 METERS IN MM
				SKDDItem ddItem = _iHost.LoadDDItemFromPersistName(
					"SKDDSRS", railProps.RailingShoe, (long)_currentWall.ID, _currentWall.Name);

				if (ddItem != null)
				{
					item.Code = ddItem.ItemCode;
					item.Desc = ddItem.DisplayName;
					item.Unit = TakeOffItemUnit.Hours;
					item.LinIDs = string.Empty;
					item.ObjectID = objID;
					_materials.Add(item);
				}
			}

			// A wall cap is priced only when a handrail is chosen too, and takes the full rail
			// length.
			if (railProps.WallCap != "NONE_OPTION" && railProps.Handrail != "NONE_OPTION")
			{
				FramingItem framingItem = new FramingItem();
				framingItem.ObjectID = objID;
				framingItem.Material = _iHost.LoadDDItemFromPersistName(
					"SKDDWC", railProps.WallCap, (long)_currentWall.ID, _currentWall.Name);
				if (framingItem.Material != null)
				{
					framingItem.UserSpecifiedLength = railProps.GetRailLength(index, false);
					_wallCap.Add(framingItem);
				}
			}

			// One volute per side that has one chosen.
			if (railProps.Volute != "NONE_OPTION")
			{
				TakeOffItem item = new TakeOffItem(_isMetric);
				SKDDItem ddItem = _iHost.LoadDDItemFromPersistName(
					"SKDDRV", railProps.Volute, (long)_currentWall.ID, _currentWall.Name);
				if (ddItem != null)
				{
					item.Code = ddItem.ItemCode;
					item.Desc = ddItem.DisplayName;
					item.Qty = 1;
					item.Unit = TakeOffItemUnit.EA;
					item.LinIDs = string.Empty;
					item.ObjectID = objID;
					_materials.Add(item);
				}
			}
		}

		/// <summary>
		/// Collects every rail property set on the current wall whose construction is Framed, then
		/// prices sides 0 and 1 of each.
		/// </summary>
		private void Frame()
		{
			if (_currentWall == null)
				return;

			//GET THE PROPS WE NEED TO FRAME
			List<SharedBalusterProps> railPropList = new List<SharedBalusterProps>();
			var openings = _currentWall.GetAllOverlappingWallOpenings();
			foreach (WallOpening wo in openings)
			{
				if (!wo.HasRail)
					continue;

				SharedBalusterProps railProp = wo.RailProps;
				// Openings without a rail, or whose rail is not Framed, are left out.
				if (railProp.RailConstruction == RailFramingConstructionType.Framed)
					railPropList.Add(railProp);
			}

			//Sides
			for (int i = 0; i < 2; ++i)
			{
				// Surfaces 0 and 1 are the wall's two sides; each contributes only if it carries a
				// Framed rail.
				WallSurface surface = _currentWall.GetSurface(i);
				if (!surface.HasRail)
					continue;

				SharedBalusterProps railProp = surface.RailProps;
				if (railProp.RailConstruction == RailFramingConstructionType.Framed)
					railPropList.Add(railProp);
			}

			//DO IT
			foreach (SharedBalusterProps railProp in railPropList)
			{
				// For each side present, the fixed pieces come first, then handrail-only or full
				// baluster framing.
				for (int i = 0; i < 2; ++i)
				{
					if (!railProp.HasSide(i))
						continue;

					FrameRailingPieces(i, railProp, _currentWall.ID);
					if (railProp.IsJustHandrail(i))
						FrameHandrail(i, railProp, _currentWall.ID);
					else
						FrameBaluster(i, railProp, _currentWall.ID);
				}
			}
		}

		/// <summary>
		/// Empty buffers are skipped; only balusters are cut with the baluster flag set.
		/// </summary>
		private void ProduceLengthItems()
		{
			if (_handrails.Count > 0) ProduceLengthItems(_handrails, false);
			if (_newels.Count > 0) ProduceLengthItems(_newels, false);
			if (_balusters.Count > 0) ProduceLengthItems(_balusters, true);
			if (_wallCap.Count > 0) ProduceLengthItems(_wallCap, false);
		}

		private void ProduceLengthItems(FramingItems items, bool isBaluster)
		{
			// A fresh cutter per category keeps each category's cuts separate before they join
			// _materials.
			FramingItemCutter cutter = new FramingItemCutter();
			TakeOffItemCollection ts = cutter.GetTakeOffItems(items, _iHost, isBaluster);
			_materials.AddRange(ts);
		}

		/// <summary>
		/// Estimates treads on the staircase on side index of the rail's wall, and returns 0 for a
		/// null props object or a wall that is not a staircase wall. It climbs the parent chain to
		/// the wall and intersects the staircase with the wall's arc or centre line. Each polygon
		/// side whose ends share Z counts as a tread, and its Y extent is recorded.
		/// </summary>
		private static double NumberOfTreadsOnWall(SharedHandrailProps railProps, int index)
		{
			if (railProps == null)
				return 0;

			double numTreads = 0;
			double longestSlope = 0;
			Base parent = railProps.Parent;
			while (!parent.IsA(TypeID.Wall))
				parent = parent.Parent;

			if (parent.IsA(TypeID.StaircaseWall))
			{
				Staircase staircase = ((StaircaseWall)parent).GetStaircase(index, false);
				if (staircase != null)
				{
					Wall wall = (Wall)parent;
					bool isArc = wall.IsArcedWall;
					Polygon stairTrapsRect;
					if (isArc)
					{
						Arc arcInfo = wall.GetArcInfo();
						stairTrapsRect = staircase.IntersectStairs(
							ref arcInfo, wall.Thickness, false);
					}
					else
					{
						stairTrapsRect = staircase.IntersectStairs(
							wall.GetCenterLine(), wall.Thickness, false, false, 0);
					}

					// A failed intersection gives zero treads.
					if (stairTrapsRect == null) //SOMETHING BAD HAPPEN
						return 0;

					List<double> slopeLines = new List<double>();
					int count = stairTrapsRect.Count;
					for (int i = 0; i < count; ++i)
					{
						var side = stairTrapsRect.GetSide(i);
						var p1 = side.P0;
						var p2 = side.P1;
						if (p1.Z == p2.Z)
						{
							numTreads++;
							double distance = Math.Abs(p1.Y - p2.Y);
							if (distance > longestSlope)
								longestSlope = distance;
							slopeLines.Add(distance);
						}
					}
					// On straight walls a first or last tread more than 1 shorter than the longest
					// counts as half, e.g. 10 edges with both ends short give 9. Arc walls, or
					// runs with no level edges, subtract 2 instead.
					if (!isArc && slopeLines.Count > 0)
					{
						const double subtractSlope = 0.5;
						if (Math.Abs(slopeLines[0] - longestSlope) > 1)
							numTreads -= subtractSlope;
						if (Math.Abs(slopeLines[slopeLines.Count - 1] - longestSlope) > 1)
							numTreads -= subtractSlope;
					}
					else
					{
						const double subtractSlope = 2;
						numTreads -= subtractSlope;
					}
				}
			}
			return numTreads;
		}
	}
}
