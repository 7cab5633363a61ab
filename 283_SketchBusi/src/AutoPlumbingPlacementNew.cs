/*
 * Places plumbing fixtures into the rooms of a level, choosing items by room type from the
 * plumbing options and the price list. PlaceItems first clears earlier automatic plumbing, then
 * walks each room, orders its wall surfaces into placement segments, and hands them to the
 * kitchen, bathroom or laundry routine. Those routines pick a wall segment with ranked searches,
 * or fall back to the room's label position, and add each item through the AddRefPointToRoom
 * chain. The bathroom searches share state through the segments' usedEnd1Length and
 * usedEnd2Length, so the order of the searches decides which space later items can still use.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Sketch.Utils;

namespace Sketch.Busi
{
	public class AutoPlumbingPlacementNew : AutoPlacementBase
	{
		/// <summary>
		/// Sizes and offsets below are in the sketch's internal length units. SINK_WIDTH is the
		/// minimum wall length for a non-window kitchen wall, and SINK_HEIGHT is the minimum wall
		/// length for a laundry wall.
		/// </summary>
		private const double SINK_HEIGHT = 4572d;
		private const double SINK_WIDTH = 4572d;
		private const double SINK_DEPTH = 3048d;
		private const double DISPOSAL_WIDTH = 1016d;
		private const double DISHWASHER_HOOKUP_WIDTH = 1016d;

		/// <summary>
		/// Fallback item codes that GetItemCodeFromTag returns when the price list gives no code
		/// for a tag; the UK variants are used when IsMetric is true.
		/// </summary>
		private const string BackUpRoughInItem = "PLMRGHFIX";
		private const string BackUpRoughInItemUK = "PLMFFIXEA";
		private const string BackUpFloorDrain = "PLMRGHFD";
		private const string BackUpFloorDrainUK = "PLMFFIXD";
		private const string BackUpFridgeWaterLine = "APPWL";
		private const string BackUpDishwasherHookup = "PLMDW";

		/// <summary>
		/// Source of every fixture code and on/off flag, such as sinks, faucets, rough-in, a second
		/// sink or a floor drain.
		/// </summary>
		private IPlumbingOpts _opts = null;

		public AutoPlumbingPlacementNew(Level pLevel, IPlumbingOpts opts) : base(pLevel)
		{
			_opts = opts;
		}

		/// <summary>
		/// Only rooms can receive automatic plumbing; a null group is rejected.
		/// </summary>
		public override bool IsValidGroup(Base grp)
		{
			if (grp == null) return false;
			return grp.IsA(TypeID.Room, false);
		}

		/// <summary>
		/// Order matters: old items are removed before new ones are placed, and the level is
		/// cleaned up and regrouped only after every room is done. An empty collection leaves the
		/// level untouched.
		/// </summary>
		public void PlaceItems(Rooms rooms)
		{
			if (rooms.Count < 1) return;

			RemoveOldItems(rooms);

			IPriceList pl = _iHost.GetIPriceList(false);
			PlacePlumbingItems(rooms, pl);

			_pLevel.Cleanup();
			Document doc = _pLevel.Document;
			UpdateGroupingProcessor ug = new UpdateGroupingProcessor(null);
			ug.Process(doc);
		}

		/// <summary>
		/// Only rooms flagged AutoPLMDone by an earlier run lose their Plumbing-algorithm items,
		/// and the flag is reset here. PlacePlumbingItems sets it again for each room it handles.
		/// </summary>
		private void RemoveOldItems(Rooms rooms)
		{
			foreach (Room room in rooms)
			{
				if(room.AutoPLMDone)
				{
					room.AutoPLMDone = false;
					RemoveItems(room, AlgorithmType.Plumbing);
				}
			}
		}

		private void PlacePlumbingItems(Rooms rooms, IPriceList pl)
		{
			foreach(Room room in rooms)
			{
				// A sub-group is skipped only when its sketch type matches its main group, so the
				// fixtures land once per multilift bath.
				if (room.IsSubGroup()) // we only want the main group of a multilift bath
				{
					if (room.SketchType == room.GetMainGroup().SketchType) continue;
				}

				// The flag is set before the type check, so a room of any other type is also
				// marked done even though nothing is placed in it.
				room.AutoPLMDone = true;				

				WallSurfaces pWallSurfaces = GetOrderedWallSurfaces(room);

				SktGroupingType rType = room.GroupType;
				bool isLaundry = rType == SktGroupingType.Laundry;
				if (IsMetric)
				{
					if (rType == SktGroupingType.Util) // no backsplash in metric so do laundry
						isLaundry = true;
				}

				if(rType == SktGroupingType.Kitchen) // place sink, dishwasher, fridge water
				{
					List<PlacementSegment> placementSegs = new List<PlacementSegment>();
					// The kitchen call differs from the bath and laundry calls only in the final
					// flag passed to GetPlacementSegs.
					GetPlacementSegs(pWallSurfaces, placementSegs, SINK_HEIGHT, SINK_HEIGHT, SINK_HEIGHT, 0, 0, true);	

					PlaceKitchenItems(room, placementSegs, pl);
				}
				else if(rType == SktGroupingType.BathHalf || rType == SktGroupingType.Bath3Q || 
					rType == SktGroupingType.BathFull || rType == SktGroupingType.Bath_1_5 ) // place bath tub, sink, toilet, seat
				{
					List<PlacementSegment> placementSegs = new List<PlacementSegment>();
					GetPlacementSegs(pWallSurfaces, placementSegs, SINK_HEIGHT, SINK_HEIGHT, SINK_HEIGHT, 0, 0, false);	
					PlaceBathroomItems(room, placementSegs, pl);

				}
				else if(isLaundry)
				{
					List<PlacementSegment> placementSegs = new List<PlacementSegment>();
					GetPlacementSegs(pWallSurfaces, placementSegs, SINK_HEIGHT, SINK_HEIGHT, SINK_HEIGHT, 0, 0, false);

					PlaceLaundryItems(room, placementSegs, pl);
				}
			}		
		}

		private void PlaceKitchenItems(Room pRoom, List<PlacementSegment> placementSegs, IPriceList pl)
		{
			// The sink wall is chosen first; the dishwasher hookup, disposal and fridge line are
			// then chained from the sink position.
			PlacementSegment bestWallSeg = FindBestKitchenSinkWall(placementSegs);

			string sinkCode = _opts.KitchenSink;
			string faucetCode = _opts.KitchenSinkFaucet;
			string disposalCode = _opts.Disposal;
			// The faucet is added only when a kitchen sink is chosen. The same flag is passed for
			// the disposal below.
			bool useFaucet = sinkCode != "NONE_OPTION";

			PointD point;
			PointD vector;
			// With no usable straight wall, the sink sits at the room's label position and the run
			// direction defaults to the X axis.
			if(bestWallSeg == null || bestWallSeg.arc.HasValue) // add sink in center of room
			{
				point = pRoom.GetAutoLabelPosition();
				AddRefPointToRoom(pRoom, sinkCode, point, 0, true, null, false, null, false, pl);
				AddRefPointToRoom(pRoom, faucetCode, useFaucet, point, 0, false, null, false, null, false, pl);
				vector = new PointD(1, 0, 0);
			}
			else
			{
				WallSurface bestWallSurf = bestWallSeg.wallSurf; 
				point = bestWallSeg.lineSeg.GetMidPoint(); 
				vector = bestWallSeg.lineSeg.GetVector(); 
				AddRefPointToRoom(pRoom, sinkCode, point, 0, true, bestWallSurf, false, vector, true, pl);	// add sink
				AddRefPointToRoom(pRoom, faucetCode, useFaucet, point, 0, false, bestWallSurf, false, vector, false, pl);	// add faucet
			}

			vector = vector.Normalize();

			if(bestWallSeg == null || bestWallSeg.arc.HasValue)
			{
				// In the fallback case the chain starts 3556 units to one side of the sink. If
				// that point falls outside the interior polygon, it is mirrored to the other side
				// by subtracting twice the offset.
				PointD sinkDir = vector * 3556;
				sinkDir = sinkDir.RotateXY90();	// vector orthogonal to sink placement vector
				point += sinkDir;
				if(!pRoom.InteriorPolygon.IsPtInside(point, false))
					point -= (sinkDir * 2);	// go in opposite direction
			}
			else 
			{
				// On a wall, the chain starts 3556 units from the sink along the wall surface
				// normal.
				PointD sinkDir = bestWallSeg.wallSurf.GetSurfaceNormal();   // vector orthogonal to sink placement vector
				point += sinkDir.ScaledVector(3556);
			}
			// Each enabled item advances the point along the run direction. For example, with a
			// hookup and a disposal, the hookup sits at P, the disposal at P + 1016·v and the
			// fridge line at P + 2032·v. With a disposal only, the fridge line sits at P + 1016·v.
			if(_opts.DishwasherHookup) 
			{												
				string code = GetItemCodeFromTag("SKDDKDH", pl);
				AddRefPointToRoom(pRoom, code, point, 0, false, null, false, null, false, pl);
				PointD dir = vector * DISHWASHER_HOOKUP_WIDTH;
				point += dir;
			}

			if(disposalCode != "NONE_OPTION")
			{
				AddRefPointToRoom(pRoom, disposalCode, useFaucet, point, 0, false, null, false, null, false, pl);
				PointD dir = vector * DISPOSAL_WIDTH;
				point += dir;
			}

			if(_opts.AddFridgeWater)
			{
				string code = GetItemCodeFromTag("SKDDKRWL", pl);
			    AddRefPointToRoom(pRoom, code, point, 0, false, null, false, null, false, pl);
			}
		}

		private void PlaceBathroomItems(Room pRoom, List<PlacementSegment> placementSegs, IPriceList pl)
		{
			// A half bath keeps the tub and shower codes at NONE_OPTION, so it gets only a toilet
			// and a sink; a 3/4 bath gets a shower, a full bath a tub, and a 1.5 bath both from
			// the Xl options.
			SktGroupingType rType = pRoom.GroupType;

			string sinkCode = _opts.BathSink;
			string faucetCode = _opts.BathSinkFaucet;
			string bathCode = _opts.Toilet;
			string seatCode = _opts.ToiletSeat;
			string tubCode = "NONE_OPTION";
			string tubFaucetCode = "NONE_OPTION";
			string showerCode = "NONE_OPTION";
			string showerFaucetCode = "NONE_OPTION";

			if(rType == SktGroupingType.Bath3Q)
			{
				showerCode = _opts.Shower;
				showerFaucetCode = _opts.ShowerFaucet;
			}
			else if(rType == SktGroupingType.BathFull)
			{
				tubCode = _opts.Bathtub;
				tubFaucetCode = _opts.BathtubFaucet;
			}
			else if(rType == SktGroupingType.Bath_1_5)
			{
				showerCode = _opts.XlShower;
				showerFaucetCode = _opts.XlShowerFaucet;
				tubCode = _opts.XlBathtub;
				tubFaucetCode = _opts.XlBathtubFaucet;
			}

			DoBathroomPlacement(pRoom, placementSegs, sinkCode, faucetCode, bathCode, seatCode, tubCode, 
				tubFaucetCode, showerCode, showerFaucetCode, pl);
		}

		private void PlaceLaundryItems(Room pRoom, List<PlacementSegment> placementSegs, IPriceList pl)
		{
			// The floor drain, when enabled, always sits at the label position, whatever wall is
			// found.
			PointD point = pRoom.GetAutoLabelPosition();

			if(_opts.AddLaundryFloorDrain)
			{
				string code = GetItemCodeFromTag("SKDDLFD", pl);
				AddRefPointToRoom(pRoom, code, point, 0, false, null, false, null, false, pl);
			}
			FindBestWashingMachineWall (placementSegs, out int washingMachineIdx, out int sinkIdx);

			string sinkCode = _opts.LaundrySink;
			string faucetCode = _opts.LaundrySinkFaucet;
			string washerCode = _opts.WashingMachineHookup;
			bool useFaucet = sinkCode != "NONE_OPTION" && sinkCode != SktRC.StringNone.ToUpper();

			// Fallback: the sink and washer step 2540 units in the negative X direction from the
			// label point. The first step is taken only when a drain occupies that point, so the
			// sink does not land on the drain.
			if(washingMachineIdx < 0 || placementSegs[washingMachineIdx].arc.HasValue)
			{
				PointD moveByPt = new PointD(-2540, 0, 0);
				if(_opts.AddLaundryFloorDrain)
					point += moveByPt;

				// add sink
				AddRefPointToRoom(pRoom, sinkCode, point, 0, true, null, false, null, false, pl);
				AddRefPointToRoom(pRoom, faucetCode, useFaucet, point, 0, false, null, false, null, false, pl);
				point += moveByPt;
				AddRefPointToRoom(pRoom, washerCode, point, 0, true, null, false, null, false, pl);
			}
			else
			{
				// On a wall, the washer sits at the segment midpoint and the sink 3810 units
				// further along the segment direction.
				PlacementSegment bestPSeg = placementSegs[washingMachineIdx]; 
				WallSurface pWallSurf = bestPSeg.wallSurf; 
				PointD point1 = bestPSeg.lineSeg.GetMidPoint(); 
				PointD vector = bestPSeg.lineSeg.GetVector(); 
				AddRefPointToRoom(pRoom, washerCode, point1, 0, true, pWallSurf, false, vector, false, pl);
				PointD offsetPt = vector * 3810;
				point1 += offsetPt;
				AddRefPointToRoom(pRoom, sinkCode, point1, 0, true, pWallSurf, false, vector, true, pl);	// add sink
				AddRefPointToRoom(pRoom, faucetCode, useFaucet, point1, 0, false, pWallSurf, false, vector, false, pl);	// add faucet
			}
		}

		/// <summary>
		/// The price list maps a tag to a default item code for the host profile, using UNKNOWN
		/// when no profile is set. When the list is null or returns null or NONE_OPTION, one of the
		/// backup constants is used. A tag not handled by the switch still returns null.
		/// </summary>
		private string GetItemCodeFromTag(string itemTag, IPriceList pl)
		{
			string pc = _iHost.ProfileCode ?? ProfileCode.UNKNOWN;
			ISketchTranslator trans = _iHost.Translator;
			string code = pl?.GetDefaultPersistName(itemTag, pc, trans);
			if(code == null || code == "NONE_OPTION")
			{
				switch(itemTag)
				{
					case "SKDDRIP":
						code = IsMetric ? BackUpRoughInItemUK : BackUpRoughInItem;
						break;

					case "SKDDKDH":
						code = BackUpDishwasherHookup;
						break;

					case "SKDDKRWL":
						code = BackUpFridgeWaterLine;
						break;

					case "SKDDLFD":
						code = IsMetric ? BackUpFloorDrainUK : BackUpFloorDrain;
						break;
				}
			}
			return code;
		}

		/// <summary>
		/// Convenience overload that always places with dontUseRemoveAct set to false.
		/// </summary>
		private void AddRefPointToRoom(Room pRoom, string itemCode, PointD pt, double baseHeight, bool addRoughIn, 
			WallSurface pSurf, bool preRotate90, PointD? lineVector, bool placeAtMidpoint, IPriceList pl)
		{
			AddRefPointToRoom(pRoom, itemCode, false, pt, baseHeight, addRoughIn, pSurf, preRotate90, 
				lineVector, placeAtMidpoint, pl);
		}

		private void AddRefPointToRoom(Room pRoom, string itemCode, bool dontUseRemoveAct, PointD pt, double baseHeight, bool addRoughIn, 
			WallSurface pSurf, bool preRotate90, PointD? lineVector, bool placeAtMidpoint, IPriceList pl)
		{
			// Codes meaning "none", a missing price list or a code the price list does not contain
			// end the call silently. Callers can therefore pass option values without checking
			// them first.
			if(itemCode == "NONE_OPTION" || itemCode == SktRC.StringNone.ToUpper() || "NONE" == itemCode) return;
			if(pl == null) return;

			var plItem = pl.GetPLItem(itemCode);
			if(plItem == null) return;
			
			IItemDef2 itemDef = pl.GetItemDef(itemCode);
			AddRefPointToRoom(pRoom, itemDef, itemCode, dontUseRemoveAct, pt, baseHeight, addRoughIn, pSurf, preRotate90,
				lineVector, placeAtMidpoint, pl);
		}
		private void AddRefPointToRoom(Room pRoom, IItemDef2 pItemDef, string code, 
			bool dontUseRemoveAct, PointD pt, double baseHeight, bool addRoughIn, 
			WallSurface pSurf, bool preRotate90, PointD? lineVector, bool placeAtMidpoint, IPriceList pl)
		{
			string itemCode = null;
			// The rough-in item is attached only for fixture calls that ask for it and only when
			// the options include plumbing rough-in; otherwise a null code is passed on.
			if (addRoughIn && _opts.IncludePlmRoughIn)
				itemCode = GetItemCodeFromTag("SKDDRIP", pl);
			AddRefPoint(pRoom, pItemDef, code, dontUseRemoveAct, pt, baseHeight, itemCode, AlgorithmType.Plumbing,
				pSurf, preRotate90, lineVector, placeAtMidpoint, null);
		}

		/// <summary>
		/// Ranks candidate sink walls among straight segments with loc1Placeable set. Any window
		/// segment (PL_2) beats any plain segment longer than SINK_WIDTH (PL_1), and the longest
		/// wins within a level. For example, with lengths 3000 (window), 6000 (plain) and 4000
		/// (window), the 3000 window takes PL_2, the 6000 wall is then ignored, and the 4000 window
		/// replaces it. Returns null when no segment qualifies.
		/// </summary>
		private static PlacementSegment FindBestKitchenSinkWall(List<PlacementSegment> placementSegs)
		{
			PlacementSegment pWallSeg = null;
			double maxLength = 0;
			int numPlacementSegs = placementSegs.Count;
			PLACEMENT_LEVEL placementLevel = PLACEMENT_LEVEL.PL_0;

			for (int i = 0; i < numPlacementSegs; i++)
			{
				PlacementSegment pSeg = placementSegs[i];
				double segLength = pSeg.GetSegLength();
				if(pSeg.loc1Placeable && !pSeg.arc.HasValue)
				{
					if(placementLevel <= PLACEMENT_LEVEL.PL_2 &&
						pSeg.wopType == WOPTypeID.SKT_WOP_WINDOW)
					{
						if(placementLevel == PLACEMENT_LEVEL.PL_2)
						{
							if(segLength > maxLength)
							{
								pWallSeg = pSeg;
								maxLength = segLength;
							}
						}	
						else
						{
							pWallSeg = pSeg;
							maxLength = segLength;
							placementLevel = PLACEMENT_LEVEL.PL_2;
						}
					}
					else if(placementLevel <= PLACEMENT_LEVEL.PL_1 && 
						segLength > SINK_WIDTH)
					{
						if(placementLevel == PLACEMENT_LEVEL.PL_1)
						{
							if(segLength > maxLength)
							{
								pWallSeg = pSeg;
								maxLength = segLength;
							}
						}
						else
						{
							pWallSeg = pSeg;
							maxLength = segLength;
							placementLevel = PLACEMENT_LEVEL.PL_1 ;
						}
					}
				}
			}
			return pWallSeg;
		}

		private void DoBathroomPlacement(Room pRoom, List<PlacementSegment> placementSegs, string sink, string sinkFaucet,
			string toilet, string toiletSeat, string tub, string tubFaucet, string shower, string showerFaucet,
			IPriceList pl)
		{
			// The indices of the tub, shower and toilet segments are kept so that later searches
			// can prefer the same or neighbouring walls.
			int toiletIdx = -1;
			int tubIdx = -1;
			int showerIdx = -1;
			PointD point;

			PointD pPoint = pRoom.GetAutoLabelPosition();

			// The tub is searched before the shower, toilet and sink because each search reserves
			// length at a segment end. Reordering these blocks changes which walls stay free.
			if(tub != "NONE_OPTION")
			{
				PlacementSegment pTubPlSeg = FindTubPlacement(placementSegs, out tubIdx, out point, 
					7620);
				if(pTubPlSeg != null && !pTubPlSeg.arc.HasValue)
				{
					WallSurface pWallSurf = pTubPlSeg.wallSurf; 
					PointD vector = pTubPlSeg.lineSeg.GetVector(); 
					AddRefPointToRoom(pRoom, tub, point, 0, true, pWallSurf, false, vector, false, pl);
					AddRefPointToRoom(pRoom, tubFaucet, point, 0, false, pWallSurf, false, vector, false, pl);
				}
				else
				{
					AddRefPointToRoom(pRoom, tub, pPoint, 0, true, null, false, null, false, pl);
					AddRefPointToRoom(pRoom, tubFaucet, pPoint, 0, false, null, false, null, false, pl);
				}

			}
			if(shower != "NONE_OPTION")
			{
				PlacementSegment pShowerPSeg = FindTubPlacement(placementSegs, out showerIdx, out point, 
					4572);
				if(pShowerPSeg != null && !pShowerPSeg.arc.HasValue)
				{
					WallSurface pWallSurf = pShowerPSeg.wallSurf; 
					PointD vector = pShowerPSeg.lineSeg.GetVector(); 
					AddRefPointToRoom(pRoom, shower, point, 0, true, pWallSurf, false, vector, false, pl);
					AddRefPointToRoom(pRoom, showerFaucet, point, 0, false, pWallSurf, false, vector, false, pl);
				}
				else
				{
					AddRefPointToRoom(pRoom, shower, pPoint, 0, true, null, false, null, false, pl);
					AddRefPointToRoom(pRoom, showerFaucet, pPoint, 0, false, null, false, null, false, pl);
				}
			}

			// The block runs when either a toilet or a seat is chosen. The seat is placed through
			// the dontUseRemoveAct overload with the flag set only when a toilet is chosen.
			if(toilet != "NONE_OPTION" || toiletSeat != "NONE_OPTION")
			{
				bool toiletUsable = toilet != "NONE_OPTION";
				// 3810 is the toilet's reserved width. The tub and shower indices make walls they
				// used, or walls next to them, rank higher.
				PlacementSegment pToiletPSeg = FindBestToiletSinkPlacement(placementSegs, out toiletIdx, out point, 
					3810, tubIdx, showerIdx, -1);

				if(pToiletPSeg != null && !pToiletPSeg.arc.HasValue)
				{
					PointD vector = pToiletPSeg.lineSeg.GetVector();
					AddRefPointToRoom(pRoom, toilet, point, 0, true, pToiletPSeg.wallSurf, true, vector, false, pl);
					// The seat is offset 1905 along the wall, then 4064 along the surface normal,
					// into the room.
					PointD offSet = vector * 1905;
					point += offSet;
					offSet = pToiletPSeg.wallSurf.GetSurfaceNormal() * 4064;
					point += offSet;
					AddRefPointToRoom(pRoom, toiletSeat, toiletUsable, point, 0, false, null, false, null, false, pl);
				}
				else
				{
					AddRefPointToRoom(pRoom, toilet, pPoint, 0, true, null, false, null, false, pl);
					AddRefPointToRoom(pRoom, toiletSeat, toiletUsable, pPoint, 0, false, null, false, null, false, pl);
				}
			}

			if(sink != "NONE_OPTION" || sinkFaucet != "NONE_OPTION") 
			{
				// Returning here ends the whole method, since the sink block is its last step.
				if(pl == null) return;

				bool addSecondSinkIfPossible = _opts.Include2ndSink && pRoom.GroupType != SktGroupingType.BathHalf;
				bool useFaucet = sink != "NONE_OPTION";

				IPLItem pl_item = pl.GetPLItem(sink);
				IItemDef2 pProfileItem = null;
				if(pl_item != null)
				{
					pProfileItem = pl.GetItemDef(sink);
				}

				string code = sink;
				PointD sinkDimensions = PointD.Origin;
				// When the sink code has no price-list entry, the width stays 0, so the sink
				// search accepts any placeable segment.
				if(pProfileItem != null)	// profile item is null when sink tag is none
				{
					sinkDimensions = new PointD(pProfileItem.GetDefDimensions(out double defHeight));
				}
				// With a second sink, the search needs twice the sink width. For example, a sink
				// 600 units wide needs 1200 units of free segment.
				double lengthOfTwoSinks = sinkDimensions.X;	// may be 2 sinks next to each other
				if(addSecondSinkIfPossible)
					lengthOfTwoSinks *= 2;
				PlacementSegment pSinkPSeg = FindBestToiletSinkPlacement(placementSegs, out int sinkIdx, 
					out point, lengthOfTwoSinks, tubIdx, showerIdx, toiletIdx);
				
				// The index is tested first, so a null segment from a failed search is never
				// dereferenced.
				if(sinkIdx >= 0 && !pSinkPSeg.arc.HasValue)
				{
					PointD vector = pSinkPSeg.lineSeg.GetVector();
					if(pl_item != null)
						AddRefPointToRoom(pRoom, pProfileItem, code, false, point, 0, true, pSinkPSeg.wallSurf, false, vector, false, pl);	// add sink
					AddRefPointToRoom(pRoom, sinkFaucet, useFaucet, point, 0, false, pSinkPSeg.wallSurf, false, vector, false, pl);	// add faucet
					if(addSecondSinkIfPossible)
					{
						// The second sink sits one sink width further along the same wall.
						PointD dir = vector * sinkDimensions.X;
						point += dir;
						if(pl_item != null)
							AddRefPointToRoom(pRoom, pProfileItem, code, false, point, 0, true, pSinkPSeg.wallSurf, false, vector, false, pl);	// add sink
						AddRefPointToRoom(pRoom, sinkFaucet, useFaucet, point, 0, false, pSinkPSeg.wallSurf, false, vector, false, pl);	// add faucet
					}
				}
				else
				{
					if(pl_item != null)
						AddRefPointToRoom(pRoom, sink, pPoint, 0, true, null, false, null, false, pl);	// add sink
					AddRefPointToRoom(pRoom, sinkFaucet, useFaucet, pPoint, 0, false, null, false, null, false, pl);	// add faucet
					if(addSecondSinkIfPossible)
					{
						// Without a wall, the second sink is shifted one sink width along the X
						// axis from the label position.
						PointD dir = new PointD(sinkDimensions.X, 0, 0);
						pPoint += dir;
						if(pl_item != null)
							AddRefPointToRoom(pRoom, sink, pPoint, 0, true, null, false, null, false, pl);	// add sink
						AddRefPointToRoom(pRoom, sinkFaucet, useFaucet, pPoint, 0, false, null, false, null, false, pl);	// add faucet
					}
				}
			}
		}

		/// <summary>
		/// Scores straight segments with loc2Placeable set whose free length, the length minus both
		/// used ends, is at least the required width. PL_3 is a segment already holding one of the
		/// given items, and the longest one wins. PL_2 is a segment cyclically adjacent to one, and
		/// the longest wins. Otherwise the shortest fitting segment wins. Indices of -1 match
		/// nothing. The chosen segment's point comes from GetAdjustedPoint, which reserves the
		/// width on that segment.
		/// </summary>
		private static PlacementSegment FindBestToiletSinkPlacement(List<PlacementSegment> placementSegs, out int segIdx, 
			out PointD point, double width, int adjToSegIdx1, int adjToSegIdx2, int adjToSegIdx3)
		{
			PLACEMENT_LEVEL placementLevel = PLACEMENT_LEVEL.PL_0; 
			segIdx = -1;
			bool placeAtLineStart = false;	// using xAdjSegIdx to determine this
			// A large starting value, so that the first plain fitting segment sets the minimum.
			double minDistance = 1522476d;
			int numPlacementSegs = placementSegs.Count;

			for (int i = 0; i < numPlacementSegs; i++)
			{
				PlacementSegment pSeg = placementSegs[i];
				double segLength = pSeg.GetSegLength() - (pSeg.usedEnd1Length + pSeg.usedEnd2Length);
				if(pSeg.loc2Placeable && !pSeg.arc.HasValue && !(segLength < width))
				{
					if(adjToSegIdx1 == i || adjToSegIdx2 == i || adjToSegIdx3 == i)
					{
						if(placementLevel != PLACEMENT_LEVEL.PL_3 || segLength > minDistance)
						{
							placementLevel = PLACEMENT_LEVEL.PL_3 ;
							segIdx = i;
							minDistance = segLength;
							// On a shared wall the item goes to the start only when the start end
							// is already in use. This keeps it next to the earlier item.
							placeAtLineStart = Sketch.Interface.Extras.SktMath.DoubleGT(pSeg.usedEnd1Length, 0);
						}
					}
					else if(placementLevel <= PLACEMENT_LEVEL.PL_2)
					{
						// is this segment adjacent to an already placement seg ?
						if( (adjToSegIdx1 > -1 && AreSegsAdjacent(adjToSegIdx1, i, numPlacementSegs, out bool adjToStart)) || 
							(adjToSegIdx2 > -1 && AreSegsAdjacent(adjToSegIdx2, i, numPlacementSegs, out adjToStart)) ||
							(adjToSegIdx3 > -1 && AreSegsAdjacent(adjToSegIdx3, i, numPlacementSegs, out adjToStart)) )
						{
							if(placementLevel != PLACEMENT_LEVEL.PL_2 || segLength > minDistance)
							{
								placementLevel = PLACEMENT_LEVEL.PL_2;
								minDistance = segLength;
								segIdx = i;
								placeAtLineStart = adjToStart;
							}
						}
						else if(placementLevel <= PLACEMENT_LEVEL.PL_1 && minDistance > segLength)
						{
							minDistance = segLength;
							segIdx = i;
						}
					}
				}
			}

			if(segIdx >= 0)
			{
				PlacementSegment retVal = placementSegs[segIdx];
				point = GetAdjustedPoint(placeAtLineStart, retVal, width);
				return retVal;
			}

			point = PointD.Origin;
			return null;
		}

		/// <summary>
		/// Segments form a closed loop, so index 0 and the last index are neighbours. adjToStart is
		/// true when seg2 follows seg1 in that order. For example, with 4 segments, (0,1) and (3,0)
		/// give true, while (0,3) is adjacent but gives false.
		/// </summary>
		private static bool AreSegsAdjacent(int seg1Idx, int seg2Idx, int segsCount, out bool adjToStart)
		{
			adjToStart = false;
			int diff = seg1Idx - seg2Idx;

			diff = Math.Abs(diff);
			bool retVal = diff == 1 || diff + 1 == segsCount;
			if(retVal)
			{
				if(seg1Idx == 0)
				{
					adjToStart = seg2Idx == 1;
				}
				else if(seg2Idx == 0)
				{
					adjToStart = seg1Idx + 1 == segsCount;
				}
				else
				{
					adjToStart = seg2Idx > seg1Idx;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Looks for tub or shower walls among straight segments with loc2Placeable set that fit
		/// the width. A neighbour counts as adjoining when the shared end is already used or the
		/// two lines meet at a right angle. PL_3 is an alcove with both sides adjoining and at most
		/// 1524 units of slack. PL_2 has one side adjoining, and the item is pushed toward that
		/// side. PL_1 has neither side adjoining. The shortest segment wins within a level.
		/// </summary>
		private static PlacementSegment FindTubPlacement(List<PlacementSegment> placementSegs, out int tubIdx, 
			out PointD tubPt, double tubWidth)
		{
			tubIdx = -1;
			bool placeAtLineStart = true;	// default 
			PlacementSegment retVal = null;
			double minDistance = 0;
			PLACEMENT_LEVEL currPriority = PLACEMENT_LEVEL.PL_0;
			int numPlacementSegs = placementSegs.Count;

			for (int i = 0; i < numPlacementSegs; i++)
			{
				PlacementSegment pSeg = placementSegs[i];
				double segLength = pSeg.GetSegLength() - (pSeg.usedEnd1Length + pSeg.usedEnd2Length);
				if(pSeg.loc2Placeable && !pSeg.arc.HasValue && !(segLength < tubWidth))
				{
					// Once an alcove is found, only segments no longer than the current one are
					// examined.
					if(currPriority != PLACEMENT_LEVEL.PL_3 || !(segLength > minDistance))
					{
						// The neighbours wrap around the loop, so segment 0 looks back at the last
						// segment.
						PlacementSegment pPrevSeg = placementSegs[(i - 1) < 0 ? numPlacementSegs - 1 : (i - 1)];
						PlacementSegment pNextSeg = placementSegs[(i + 1) < numPlacementSegs ? (i + 1) : 0];
						PointD vector = pSeg.lineSeg.GetVector();
						bool prevSegAdjacent = false;
						bool nextSegAdjacent = false;

						if(!pPrevSeg.arc.HasValue)
						{
							PointD tempV = pPrevSeg.lineSeg.GetVector();
							prevSegAdjacent = pSeg.usedEnd1Length > 0 || vector.IsRightAngleTo(tempV);
						}

						if(!pNextSeg.arc.HasValue)
						{
							PointD tempV2 = pNextSeg.lineSeg.GetVector();
							nextSegAdjacent = pSeg.usedEnd2Length > 0 || vector.IsRightAngleTo(tempV2);
						}

						// For example, a width of 7620 on a free length of 8500 between two
						// right-angle walls leaves 880 units of slack, which is at most 1524, so
						// the wall is an alcove.
						if( (prevSegAdjacent && nextSegAdjacent) && segLength - tubWidth <= 1524 )
						{
							if(currPriority == PLACEMENT_LEVEL.PL_3)
							{
								if(segLength < minDistance)
								{
									retVal = pSeg;
									tubIdx = i;
									minDistance = segLength;
								}
							}
							else
							{
								retVal = pSeg;
								tubIdx = i;
								minDistance = segLength;
								currPriority = PLACEMENT_LEVEL.PL_3;
							}
						}
						else
						{
							if(currPriority != PLACEMENT_LEVEL.PL_3)
							{
								if(prevSegAdjacent || nextSegAdjacent)
								{
									if( ( currPriority < PLACEMENT_LEVEL.PL_2) ||
											( (currPriority == PLACEMENT_LEVEL.PL_2) && (segLength < minDistance) ) )
									{
										retVal = pSeg;
										tubIdx = i;
										minDistance = segLength;
										currPriority = PLACEMENT_LEVEL.PL_2;
										placeAtLineStart = prevSegAdjacent;
									}
								}
								else if(currPriority != PLACEMENT_LEVEL.PL_2)
								{
									if(currPriority == PLACEMENT_LEVEL.PL_1)
									{
										if(segLength < minDistance)
										{
											retVal = pSeg;
											tubIdx = i;
											minDistance = segLength;
										}
									}
									else
									{
										retVal = pSeg;
										tubIdx = i;
										minDistance = segLength;
										currPriority = PLACEMENT_LEVEL.PL_1;
									}
								}	
							}
						}
					}
				}
			}
			if(retVal == null)
			{
				tubPt = PointD.Origin;
				return null;
			}
				 
			// When the leftover space is under 4064, or the item sits at an unused end, 4064 units
			// of the neighbouring segment's shared end are reserved. This assignment replaces any
			// earlier reservation on that end. In the alcove example, 880 < 4064, so both
			// neighbours are marked.
			bool tooSmallForTub = (minDistance - tubWidth < 4064 );
			if( Sketch.Interface.Extras.SktMathExt.EQ0(retVal.usedEnd1Length) && (placeAtLineStart || tooSmallForTub) )
				placementSegs[((tubIdx - 1) < 0 ? numPlacementSegs - 1 : tubIdx - 1) ].usedEnd2Length =
					4064; // dont allow backing seg to be adjacent to toilet
			if( Sketch.Interface.Extras.SktMathExt.EQ0(retVal.usedEnd2Length) && (!placeAtLineStart || tooSmallForTub) )
				placementSegs[((tubIdx + 1) < numPlacementSegs ? tubIdx + 1 : 0) ].usedEnd1Length =
					4064; // dont allow adjacent seg to be adjacent to tub
			tubPt = GetAdjustedPoint(placeAtLineStart, retVal, tubWidth);
			return retVal;
		}

		/// <summary>
		/// Returns the point where the object starts and grows the used length at that end by the
		/// object's width, so repeated calls stack items inward from either end. At the end side
		/// the point is moved back by width plus the length already used. For example, on a
		/// 10000-unit segment with 1000 units used at the end, a 3000-wide object starts 4000 from
		/// the end, and the used end length becomes 4000.
		/// </summary>
		private static PointD GetAdjustedPoint(bool placeAtLineStart, PlacementSegment placeSeg, double objWidth)
		{
			PointD retVal;
			if(placeAtLineStart)
			{
				retVal = !placeSeg.arc.HasValue ? placeSeg.lineSeg.P0 : (
					placeSeg.arcReversed ? placeSeg.arc.Value.EndPt : placeSeg.arc.Value.StartPt);
				// should be the start of either the line or arc
				if(Sketch.Interface.Extras.SktMath.DoubleGT(placeSeg.usedEnd1Length, 0))
					retVal = placeSeg.GetPoint(retVal, placeSeg.usedEnd1Length);
				placeSeg.usedEnd1Length += objWidth;
			}
			else
			{
				retVal = !placeSeg.arc.HasValue ? placeSeg.lineSeg.P1 : (
					placeSeg.arcReversed ? placeSeg.arc.Value.StartPt : placeSeg.arc.Value.EndPt);
				// should be the end of either the line or arc
				if(Sketch.Interface.Extras.SktMath.DoubleGT(placeSeg.usedEnd2Length, 0))
					retVal = placeSeg.GetPoint(retVal, -(objWidth + placeSeg.usedEnd2Length));
				else
					retVal = placeSeg.GetPoint(retVal, -objWidth);
				placeSeg.usedEnd2Length += objWidth;
			}
			return retVal;
		}

		/// <summary>
		/// Picks the longest straight segment with loc2Placeable set that is longer than
		/// SINK_HEIGHT, and reports it for both the washer and the sink. Both indices stay -1 when
		/// no segment qualifies.
		/// </summary>
		private static void FindBestWashingMachineWall(List<PlacementSegment> placementSegs, 
			out int washingMachineIdx, out int sinkIdx)
		{
			washingMachineIdx = sinkIdx = -1;
			double maxLength = 0;
			int numPlacementSegs = placementSegs.Count;
			PlacementSegment pWallSeg = null;

			for (int i = 0; i < numPlacementSegs; i++)
			{
				pWallSeg = placementSegs[i];
				double segLength = pWallSeg.GetSegLength();

				if( pWallSeg.loc2Placeable && !pWallSeg.arc.HasValue &&
					segLength > SINK_HEIGHT && segLength > maxLength)
				{
					sinkIdx = i;
					washingMachineIdx = i;
					maxLength = segLength;
				}
			}
		}
	}
}
