using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using Sketch;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Interface = Sketch.Interface;
using Sketch.Sys;
using Utils = Sketch.Utils;

#if V6P
#else
#endif

namespace Sketch.Busi
{
public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
{
#if false // another version of the framer properties (Level.ObjectGetters.cs builds: it returns the framers Level.cs creates; Document has no GetWallFramer and the like)
		#region Properties/Events ///////////////////////////////////

	public IWallFramer WallFramer { get { return Document.GetWallFramer(); }}
	public IWallLinging WallLiningFramer { get { return Document.GetWallLiningEstimator(); } }
	public IFloorFramer FloorFramer { get { return Document.GetFloorFramer(); }}
	public IStaircaseFramer StaircaseFramer { get { return Document.GetStaircaseFramer(); }}
	public IRailingFramer RailingFramer { get { return Document.GetRailingFramer(); }}
	public IFoundationMason FoundationMason { get { return Document.GetFoundationMason(); }}
	public IStickFramer StickFramer { get { return Document.GetStickFramer(); }}
	public IStickFramer StickFramer_RoofWireframe2 { get { return Document.GetRoof2StickFramer(); }}
	public ITrussFramer TrussFramer { get { return Document.GetTrussFramer(); }}
	public IFenceFramer FenceFramer { get { return Document.GetFenceFramer(); }}

	#endregion Properties/Events ////////////////////////////////
#endif

	#region 

	private void ConvertRoofLabels()
	{
		foreach (Roof2 roof in ChildrenOfType<Roof2>())
		{
			string str = roof.Name;

			if (string.IsNullOrEmpty(str))
			{
				str = roof.PersistName;
				roof.Name = str;

				if (roof.IsSubGroup())
					roof.AbbrevNum = 1;
			}

			Lbl label = roof.GetLabel();
			label.Text = roof.Name;
			label.IsVisible = true;
			roof.UpdateLabelPosition();

			if (roof.IsSubGroup())
			{
				int num = roof.GetMainGroup().GetUniqueNumber(roof.SketchType, roof.ID);
				roof.AbbrevNum = num;
			}
		}
	}

	#endregion 

	#region methods

	/// <summary>
	/// Updates the linIDs algorithms.
	/// </summary>
	public void UpdateLinIDsAlgorithms()
	{	Document pDoc = Document;
		TakeOffItemCollection walls = WallFramer.GetTakeOffItems();
		IHost host = pDoc.Host;

		TakeOffItemCollection wallCavs = null;
		TakeOffItemCollection floorBlks = null;

		if (host.HasFeature(ClientFeature.MasonryFinish))
		{
			wallCavs = GetCavityWallFramer()?.GetTakeOffItems();
			floorBlks = GetBeamBlockFramer()?.GetTakeOffItems();
		}

		TakeOffItemCollection floors = FloorFramer.GetTakeOffItems();
		TakeOffItemCollection staircases = StaircaseFramer.GetTakeOffItems();
		TakeOffItemCollection railings = RailingFramer.GetTakeOffItems();
		TakeOffItemCollection foundations = FoundationMason.GetTakeOffItems();
		TakeOffItemCollection framings = StickFramer.GetTakeOffItems();
		TakeOffItemCollection framings2 = StickFramer_RoofWireframe2.GetTakeOffItems();
		TakeOffItemCollection trusses = TrussFramer.GetTakeOffItems();
		TakeOffItemCollection carpets = pDoc.GetFlooringEstimator().GetTakeOffItems();

		HashSet<int> grpIds = new HashSet<int>();

		foreach (Level level in GetStructure().GetLevels())
		{
			grpIds.Add(level.GrpID);

			foreach (Group grp in level.ChildrenOfType<Group>())
				grpIds.Add(grp.GrpID);
		}

		List<ISketchTransferItemDoc> currentItems = new List<ISketchTransferItemDoc>();

		foreach (int id in grpIds)
			host.GetAlgorithmItems(id, 23, currentItems);

		UpdateMaterialLinIDs(walls, currentItems, AlgorithmType.WallFraming);

		if (host.HasFeature(ClientFeature.MasonryFinish))
		{
			UpdateMaterialLinIDs(wallCavs, currentItems, AlgorithmType.CavityWall);
			UpdateMaterialLinIDs(floorBlks, currentItems, AlgorithmType.BeamBlock);
		}

		UpdateMaterialLinIDs(floors, currentItems, AlgorithmType.FloorFraming);
		UpdateMaterialLinIDs(staircases, currentItems, AlgorithmType.StaircaseFraming);
		UpdateMaterialLinIDs(railings, currentItems, AlgorithmType.StaircaseRailingFraming);
		UpdateMaterialLinIDs(foundations, currentItems, AlgorithmType.Masonry);
		UpdateMaterialLinIDs(framings, currentItems, AlgorithmType.RoofStickFraming);
		UpdateMaterialLinIDs(framings2, currentItems, AlgorithmType.RoofTopoStickFraming);
		UpdateMaterialLinIDs(trusses, currentItems, AlgorithmType.RoofTrussFraming);
		UpdateMaterialLinIDs(carpets, currentItems, AlgorithmType.Flooring);

		TakeOffItemCollection deckJoistsTakeOffItems = new TakeOffItemCollection();
		TakeOffItemCollection deckTakeOffItems = new TakeOffItemCollection();

		foreach (Deck deck in GetDecks())
		{
			deckJoistsTakeOffItems.AddRange(deck.DeckFramer.GetTakeOffItems());
			deckTakeOffItems.AddRange(deck.DeckRailFramer.GetTakeOffItems());
		}

		deckJoistsTakeOffItems.Collate();
		deckTakeOffItems.Collate();

		UpdateMaterialLinIDs(deckJoistsTakeOffItems, currentItems, AlgorithmType.DeckFraming);
		UpdateMaterialLinIDs(deckTakeOffItems, currentItems, AlgorithmType.DeckRailingFraming);
	}

	private static void UpdateMaterialLinIDs(TakeOffItemCollection takeOffItems, List<ISketchTransferItemDoc> currentItems, AlgorithmType algorithmType)
	{
		if (takeOffItems == null)
			return;

		foreach (ISketchTransferItemDoc doc in currentItems)
		{
			bool onlyCheckAlgoTypeAndGrpID = false;

			if (doc.SketchAlgorithmType == (int) algorithmType)
			{
				onlyCheckAlgoTypeAndGrpID = true;
			}
			else if (algorithmType == AlgorithmType.Flooring)
			{
				if (AlgorithmTypeExtensions.IsValbenixItemAlgorithm((AlgorithmType) doc.SketchAlgorithmType))
					if (EnumMethods.IsFlooring(doc.Calc))
						onlyCheckAlgoTypeAndGrpID = true;
			}

			if (onlyCheckAlgoTypeAndGrpID == true)
			{
				string docCode = doc.Code;
				string docDesc = doc.Desc;

				for (int i = 0; i < takeOffItems.Count; i++)
				{
					TakeOffItem takeOffItem = takeOffItems[i];
					string tkOffItemCode = takeOffItem.Code;

					if (takeOffItem.Act == "+")
					{
						if (string.Compare(tkOffItemCode, docCode, StringComparison.CurrentCultureIgnoreCase) == 0 &&
							string.Compare(takeOffItem.Act, doc.Act, StringComparison.CurrentCultureIgnoreCase) == 0)
						{
							if (doc.RefGrpID == takeOffItem.RefGrpID)
							{
								if (!takeOffItem.IsLabor && takeOffItem.UsePlDesc)
									takeOffItem.Desc = docDesc;

								takeOffItem.LinIDs = doc.RefItemID.ToString();
							}
						}
					}
					else if (string.Compare(tkOffItemCode, docCode, StringComparison.CurrentCultureIgnoreCase) == 0)
					{
						if (!takeOffItem.IsLabor && takeOffItem.UsePlDesc)
							takeOffItem.Desc = docDesc;

						takeOffItem.LinIDs = doc.RefItemID.ToString();
					}
				}
			}
		}
	}

	/// <summary>
	/// Updates the material algorithms.
	/// </summary>
	public void UpdateMaterialAlgorithms()
	{
		UpdateMaterialAlgorithms(false, true);
	}

	/// <summary>
	/// Updates the material algorithms. If ignoreManualUpdate is true, the algorithm will be
	/// updated even if DocPrefs.ManualUpdateAlgorithm is set to true
	/// </summary>
	/// <param name="ignoreManualUpdate">if set to <c>true</c> [ignore manual update].</param>
	public void UpdateMaterialAlgorithms(bool ignoreManualUpdate)
	{
		UpdateMaterialAlgorithms(ignoreManualUpdate, true);
	}

	/// <summary>
	/// Updates the material algorithms. If ignoreManualUpdate is true, the algorithm will be
	/// updated even if DocPrefs.ManualUpdateAlgorithm is set to true
	/// If generateItems is false, the algorithms will be update but no
	/// items will be generated or returned by GetTakeOffItems()
	/// </summary>
	/// <param name="ignoreManualUpdate">if set to <c>true</c> [ignore manual update].</param>
	/// <param name="generateItems">if set to <c>true</c> [generate items].</param>
	public void UpdateMaterialAlgorithms(bool ignoreManualUpdate, bool generateItems)
	{
		if (!ignoreManualUpdate && DocPrefs.ManualUpdateAlgorithm)
			return;

		IHost host = Host;

		lock (host)
		{
			try
			{
				host.StartItemUpdating();

				UpdateRoofFraming(generateItems);

				UpdateWallFraming(generateItems);
				UpdateFloorFraming(generateItems);
				UpdateStaircaseFraming(generateItems);
				UpdateRailingFraming(generateItems);
				UpdateFootingsAndFoundations(generateItems);
				UpdateDeckFraming(generateItems);
				UpdateFenceFraming(generateItems);

				if (host.HasFeature(ClientFeature.MasonryFinish))
				{
					UpdateWallCavFraming(generateItems);
					UpdateFloorBlockFraming(generateItems);
				}

				if (host.HasFeature(ClientFeature.WallLining))
					UpdateWallLining(generateItems);
			}
			finally
			{
				host.EndItemUpdating();
			}
		}
	}

	/// <summary>
	/// Updates the material algorithms.
	/// </summary>
	public void UpdateMaterialAlgorithmsAndCarpet()
	{
		UpdateMaterialAlgorithms(true);

		Host.StartItemUpdating();

		UpdateFlooring(true, true);

		Host.EndItemUpdating();
	}

	private void UpdateFootingsAndFoundations(bool generateItems)
	{
		Walls walls = new Walls();
		Walls foundWalls = new Walls();
		Walls cmuFoundWalls = new Walls();

		int docVersion = Document.ConvertedVersion;

		foreach (Wall wall in GetWalls(false))
		{
			bool retWall = true;

			if (docVersion >= 118)
			{
				if (wall.IsMissing())
				{
					// if wall is missing, and overlapping wall openings has slab/wall height to bottom,
					// is not a valid wall
					foreach (WallOpening wo in wall.GetAllOverlappingWallOpenings())
					{
						if (wo.GetGoesToBottomOfWall(wall, true))
						{
							retWall = false;
							break;
						}
					}
				}
			}

			if (retWall)
			{
				if (wall.FootingConstruction != FootingConstructionID.FC_NONE)
					walls.Add(wall);

				if (wall.WallConstruction == WallConstructionID.WC_CONCRETE)
					foundWalls.Add(wall);
				else if (wall.WallConstruction == WallConstructionID.WC_CMU)
					cmuFoundWalls.Add(wall);
			}
		}

		Rooms rooms = new Rooms();

		foreach (Room room in GetRooms(false))
		{
			if (room.FloorConstruction == FloorConstructionID.FLC_CONCRETE)
				rooms.Add(room);
		}

		IFoundationMason foundationMason = FoundationMason;

		if (foundationMason != null)
		{
			foundationMason.SetFootingWalls(walls);
			foundationMason.SetConcreteFoundationWalls(foundWalls);
			foundationMason.SetCmuFoundationWalls(cmuFoundWalls);
			foundationMason.SetSlabs(rooms);
			foundationMason.Execute(this, generateItems);
		}
	}

	/// <summary>
	/// Updates the flooring.
	/// </summary>
	public void UpdateFlooring()
	{
		UpdateFlooring(false, true);
	}

	/// <summary>
	/// Updates the flooring.
	/// </summary>
	/// <param name="ignoreManualUpdate">if set to <c>true</c> [ignore manual update].</param>
	/// <param name="updateTotals">if set to <c>true</c> [update totals].</param>
	public void UpdateFlooring(bool ignoreManualUpdate, bool updateTotals)
	{
		Document pDoc = this.Document;

		if (pDoc.ManualFlooringCutsMode)
		{
			return;
		}

		bool wasManualCutsUpdating = false;

		foreach (MaterialGroupSketchObject obj in pDoc.ChildrenOfType<MaterialGroupSketchObject>())
		{
			obj.Initialize(false, false, out bool wasStarted);

			if (wasStarted)
			{
				if (obj.Group.ManualFlooringCutsMode)
				{
					wasManualCutsUpdating = true;
					obj.Group.ManualFlooringCutsMode = false;
				}
			}
		}

		if (!ignoreManualUpdate && DocPrefs.ManualUpdateAlgorithm)
			return;

		if (pDoc.AllRecursive<Dimensioned>().FirstOrDefault() == null)
			return;

		List<int> grpIDlst = new List<int>();

		foreach (Level level in pDoc.GetAllLevels())
		{

			foreach (Room room in level.GetRooms(true))
			{
				Group grp = room.GetGroup();
				if (grp != null)
				{
					int grpID = grp.GrpID;
					if (!grpIDlst.Contains(grpID))
						grpIDlst.Add(grpID);
				}
			}
		}

		ICoverFloor flooringCutUp = pDoc.GetFlooringEstimator();
		if (grpIDlst.Count == 0)
		{
			flooringCutUp.SetMaterialGroups(null);
			pDoc.DeleteChildrenByType(TypeID.MaterialGroupSketchObject);
			return;
		}

		IHost pHost = pDoc.Host;

		List<ISketchTransferItemDoc> itemLst = new List<ISketchTransferItemDoc>();
		pHost.GetAlgorithmItemsByGroupCollection(grpIDlst, itemLst, (int) AlgorithmType.Flooring);

		if (itemLst.Count == 0)
		{
			flooringCutUp.SetMaterialGroups(null);
			pDoc.DeleteChildrenByType(TypeID.MaterialGroupSketchObject);
			return;
		}

		IEnumerable<FlooringGroup> flooringGroups = GetFlooringGroups(itemLst);
		List<FlooringGroup> finalList = new List<FlooringGroup>();

		foreach (FlooringGroup li in flooringGroups)
		{
			bool addIt = true;

			if (li.room.IsA(TypeID.Sector))
			{
				Sector sector = (Sector) li.room;

				addIt = (sector.IsVertical == false) //Not a panel valley
					&& (sector.GetContainRoof() == null); //Not in a roof
			}

			if (addIt)
				finalList.Add(li);
		}

		if (finalList.Count == 0)
		{
			flooringCutUp.SetMaterialGroups(null);
			pDoc.DeleteChildrenByType(TypeID.MaterialGroupSketchObject);
			return;
		}

		MaterialGroups matGroups = new MaterialGroups();

		SktIDs sktIDs = new SktIDs();
		ISketchTransferItemDoc pItem;

		finalList.Sort();
		pItem = finalList[0].item;

		foreach (FlooringGroup li in finalList)
		{
			if (li.item.Calc.Contains("FLR_RPL"))
			{
				if (li.room.GetGroup() == null)
					return;

				if (MaterialGroup.CompareItems(li.item, pItem, this.Document) != 0)
				{
					if (pItem.Calc.Contains("FLR_RPL"))
					{
						MaterialGroup newMatGrp = new MaterialGroup(this.Document, pItem);
						SetMaterialGroupCalc(newMatGrp, pItem, finalList);
						newMatGrp.SetGroupIDs(sktIDs);
						matGroups.Add(newMatGrp);
					}

					sktIDs.Clear();
				}

				if (!sktIDs.Contains(li.room.ID))
					sktIDs.Add(li.room.ID);
				pItem = li.item;
			}
		}

		if (sktIDs.Count > 0)
		{
			if (pItem.Calc.Contains("FLR_RPL"))
			{
				MaterialGroup newMatGrp = new MaterialGroup(this.Document, pItem);
				SetMaterialGroupCalc(newMatGrp, pItem, finalList);
				newMatGrp.SetGroupIDs(sktIDs);
				matGroups.Add(newMatGrp);
			}

			sktIDs.Clear();
		}

		flooringCutUp.SetMaterialGroups(matGroups);
		flooringCutUp.Execute(wasManualCutsUpdating);

		if (updateTotals)
		{
			pHost.ItemModificationInProgress = true;

			foreach (ISketchTransferItemDoc li in itemLst)
				pHost.UpdateLineItemQty(li);

			pHost.ItemModificationInProgress = false;
		}
	}

	private bool SetMaterialGroupCalc(MaterialGroup mg, ISketchTransferItemDoc item, List<FlooringGroup> finalList)
	{
		foreach (FlooringGroup li in finalList)
		{
			if (MaterialGroup.CompareItems(li.item, item, this.Document) == 0)
			{
				Tokenizer tk = new Tokenizer(li.item.Calc);

				Tokenizer.TOKEN ctoken = tk.GetNext();
				while (ctoken != Tokenizer.TOKEN.TK_END)
				{
					string str = tk.TokenAsStr;

					if (ctoken == Tokenizer.TOKEN.TK_IDENTIFIER)
					{
						string token = str;
						int index = str.IndexOf('.');

						if (index > 0)
							token = str.Substring(index + 1, str.Length - index - 1);

						if (token.Equals("FLR_RPL"))
						   mg.FLR_RPL.Add(li.room.ID);

						if (token.Equals("FLR_RPL_BS"))
							mg.FLR_RPL_BS.Add(li.room.ID);
					}

					ctoken = tk.GetNext();
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Gets the flooring groups.
	/// </summary>
	/// <param name="flooringItems">The flooring items.</param>
	/// <returns>FlooringGroups.</returns>
	public IEnumerable<FlooringGroup> GetFlooringGroups(List<ISketchTransferItemDoc> flooringItems)
	{
		Document pDoc = this.Document;
		IScopePrim pScope = AlgorithmFactory.NewScope(pDoc, GetIsMetric());
		VariableRefs listOfRefs = new VariableRefs();

		foreach (ISketchTransferItemDoc item in flooringItems)
		{
			listOfRefs.Clear();
			Group pGroup = pDoc.GetGroupByGrpID(item.RefGrpID);

			if (pGroup != null)
			{
				listOfRefs.Add(pGroup.CreateVariableRef("FLR_RPL", item));
				listOfRefs.Add(pGroup.CreateVariableRef("FLR_RMV", item));
				listOfRefs.Add(pGroup.CreateVariableRef("FLR_RPL_BS", item));
				listOfRefs.Add(pGroup.CreateVariableRef("FLR_RMV_BS", item));

				ISketchTransferItemDoc pItem = item.SketchClone();
				pScope.Item = pItem;

				pScope.SetSelections(listOfRefs);
				List<VariableRef> retList = pScope.ItemMatch();

				if (retList != null)
				{
					bool yield = false;
					foreach (VariableRef li in retList)
					{
						if (pGroup.ID == li.dimID)
						{
							yield = true;
							break;
						}
					}

					if (yield)
					{
						FlooringGroup wall = new FlooringGroup();
						wall.item = item;
						wall.room = pGroup;
						wall.pDoc = pDoc;

						yield return wall;
					}
				}

				Groups allgroups = new Groups();
				pGroup.GetSubGroups(allgroups);

				listOfRefs.Clear();
				foreach (Group li in allgroups)
				{
					listOfRefs.Clear();
					listOfRefs.Add(li.CreateVariableRef("FLR_RPL", item));
					listOfRefs.Add(li.CreateVariableRef("FLR_RMV", item));
					listOfRefs.Add(li.CreateVariableRef("FLR_RPL_BS", item));
					listOfRefs.Add(li.CreateVariableRef("FLR_RMV_BS", item));

					ISketchTransferItemDoc pItem2 = item.SketchClone();
					pScope.Item = pItem2;

					pScope.SetSelections(listOfRefs);

					if (pScope.ItemMatch() != null)
					{
						FlooringGroup wall = new FlooringGroup();
						wall.item = item;
						wall.room = li;
						wall.pDoc = pDoc;

						yield return wall;
					}
				}

				IEnumerable<Sector> sectors;

				if (pGroup.IsA(TypeID.Room))
					sectors = ((Room) pGroup).GetSectors();
				else
					sectors = pGroup.ChildrenOfType<Sector>();

				foreach (Sector li in sectors)
				{
					listOfRefs.Clear();
					listOfRefs.Add(li.CreateVariableRef("FLR_RPL", item));
					listOfRefs.Add(li.CreateVariableRef("FLR_RMV", item));
					listOfRefs.Add(li.CreateVariableRef("FLR_RPL_BS", item));
					listOfRefs.Add(li.CreateVariableRef("FLR_RMV_BS", item));

					ISketchTransferItemDoc pItem3 = item.SketchClone();
					pScope.Item = pItem3;

					pScope.SetSelections(listOfRefs);

					if (pScope.ItemMatch() != null)
					{
						FlooringGroup wall = new FlooringGroup();
						wall.item = item;
						wall.room = li;
						wall.pDoc = pDoc;

						yield return wall;
					}
				}
			}
		}
	}

	private void UpdateWallFraming(bool generateItems)
	{
		WallFramer?.Execute(this, generateItems);
	}

	private void UpdateWallLining(bool generateItems)
	{
		if (WallLiningFramer != null)
			WallLiningFramer.Execute(this, generateItems);
	}

	private void UpdateWallCavFraming(bool generateItems)
	{
		GetCavityWallFramer()?.Execute(this, generateItems);
	}

	private void UpdateFloorBlockFraming(bool generateItems)
	{
		IBeamBlockFramer beamBlockFramer = GetBeamBlockFramer();
		if (beamBlockFramer == null)
			return;

		RefLines refLines = new RefLines();

		foreach (Room room in GetRooms(false))
		{
			if (room.FloorConstruction == FloorConstructionID.FLC_CASTBEAM)
				beamBlockFramer.AddFloorSection(room, refLines);
		}

		foreach (Staircase staircase in ChildrenOfType<Staircase>())
		{
			if (staircase.FloorConstruction == FloorConstructionID.FLC_CASTBEAM)
				beamBlockFramer.AddFloorSection(staircase, refLines);
		}

		beamBlockFramer.Execute(this, generateItems);
	}

	private void UpdateRoofFraming(bool generateItems)
	{
		Roof2.UpdateRoofSurfaces(this, false, true, generateItems, true);

		RoofWireFrame2.UpdateRoofSurfaces(this, true, generateItems);
	}

	private void UpdateFenceFraming(bool generateItems)
	{
		IFenceFramer fenceFramer = FenceFramer;

		//If there is no fence framer, mo fences calculation.
		if (fenceFramer == null)
			return;

		Fences fences = new Fences(GetFences());

		foreach (Fence fence in fences)
		{
			if (fence.FenceConstruction == FenceConstructionID.WC_FRAMED)
			{
				LevelVertex lv1 = fence.GetVertex(0);
				LevelVertex lv2 = fence.GetVertex(1);

				if (lv1 == null || lv2 == null)
				{
					return;
				}

				fence.SetFrameEnd(0, END_TYPE.INVALID_END);
				fence.SetFrameEnd(1, END_TYPE.INVALID_END);

				fenceFramer.AddFenceSection(fence);
			}
		}

		fenceFramer.Execute(this, generateItems);
	}

	private void UpdateFloorFraming(bool generateItems)
	{
		IFloorFramer floorFramer = FloorFramer;

		//If there is no floor framer, mo floor calculation.
		if (floorFramer == null)
			return;

		TypeIDs types = new TypeIDs(new TypeID[] { TypeID.Room, TypeID.Staircase });
		IEnumerable<Room> rooms = ChildrenOfExactTypes<Room>(types);

		foreach (Room room in rooms)
		{
			if (room.IsA(TypeID.Staircase))
			{
				Staircase staircase = (Staircase) room;
				if (staircase.StaircaseConstruction == StaircaseFramingConstructionType.Framed && staircase.RiserCount == 0)
				{
					RefLines forceFitApronFloor = new RefLines();
					floorFramer.AddFloorSection(room, forceFitApronFloor, true);
				}
			}

			if (room.FloorConstruction == FloorConstructionID.FLOOR_TRUSSED)
			{
				RefLines refLines = new RefLines();
				floorFramer.AddFloorSection(room, refLines);
			}
		}

		floorFramer.Execute(this, generateItems);
	}

	private void UpdateDeckFraming(bool generateItems)
	{
		if (!generateItems)
			return;

		foreach (Deck deck in GetDecks())
		{
			int grpID = deck.GrpID;
			deck.DeckFramer.GenerateItems(grpID, deck.DeckConstruction != FloorConstructionID.FLOOR_TRUSSED);
			deck.DeckRailFramer.GenerateItems(grpID);
		}
	}

	private void UpdateStaircaseFraming(bool generateItems)
	{
		StaircaseFramer?.Execute(this, generateItems);
	}

	private void UpdateRailingFraming(bool generateItems)
	{
		RailingFramer?.Execute(this, generateItems);
	}

	//Used to retrieve the triangulation infomation for the roof and floor projection.
	private void GetTSFPolys(Polygons polys)
	{
		HashSet<SktID> processedWalls = new HashSet<SktID>();

		Walls walls = new Walls();
		foreach (Wall wall in GetWalls(true))
		{
			if (wall.Room0.IsValid() || wall.Room1.IsValid())
			{
				//Get rid of any wall that is a sector wall but not in a hole.
				if (wall.IsA(TypeID.SectorWall))
				{
					Sector sector = (Sector) wall.GetRoom(0) ?? (Sector) wall.GetRoom(1);
					if (sector != null && !sector.Hole)
						continue;
				}

				walls.Add(wall);
			}
		}

		walls.Sort(Base.ComparePreviousReadOrder);

		SktIDs ids = new SktIDs();
		foreach (Wall w in walls)
		{
			ids.Add(w.ID);
		}

		for (int m = 0; m < walls.Count; m++)
		{
			Wall wall = walls[m];

			Room leftRoom = wall.GetRoom(0);
			Room rightRoom = wall.GetRoom(1);
			LevelVertex vertex = null;

			if (wall.GetVertex(0) == null || wall.GetVertex(1) == null)
			{
				return;
			}

			if (leftRoom == null || rightRoom == null ||
				leftRoom.IsA(TypeID.Deck) || rightRoom.IsA(TypeID.Deck))
			{
				wall.IsPartOfDeck(out bool hasDecks, out bool hasDecksAndRoof);

				if (!hasDecks || hasDecksAndRoof == true)
				{
					if (!processedWalls.Contains(wall.ID))
					{
						Polygon chain = new Polygon();
						polys.Add(chain);

						SketchBuildNumberEnum buildNumber = this.BuildNumber;

						do
						{
							if (vertex == null)
								vertex = wall.GetVertex(0);

							PointD lvPointD = wall.GetNonNormVectorFromEnd(vertex.ID);
							lvPointD = lvPointD.NormalizeXY();

							Polygon polyg = wall.GetSurfacePoly(wall.Room0.IsNone() ? 0 : 1);
							PointD p0 = polyg.P0;
							PointD p1 = polyg.P1;

							PointD surfPointD = PointD.NormalizedVectorXY(p0, p1);

							if (wall.IsArcedWall)
							{
								Polygons arcPolys = wall.GetSurfacePolys(wall.Room0.IsNone() ? 0 : 1);

								if ((buildNumber < SketchBuildNumberEnum.BUILD_2016_SEP_SU23 && lvPointD == surfPointD) ||
									(buildNumber >= SketchBuildNumberEnum.BUILD_2016_SEP_SU23 && lvPointD != surfPointD))
								{
									foreach (Polygon poly2 in arcPolys)
									{
										polyg.Set(poly2);
										chain.AddPoint(polyg.P0);
										chain.AddPoint(polyg.P1);
									}
								}
								else
								{
									for (int i = arcPolys.Count - 1; i >= 0; i--)
									{
										polyg.Set(arcPolys[i]);
										chain.AddPoint(polyg.P1);
										chain.AddPoint(polyg.P0);
									}
								}
							}
							else
							{
								if (lvPointD == surfPointD)
								{
									chain.AddPoint(p0);
									chain.AddPoint(p1);
								}
								else
								{
									chain.AddPoint(p1);
									chain.AddPoint(p0);
								}
							}

							processedWalls.Add(wall.ID);

							if (wall.GetVertex(0) == null || wall.GetVertex(1) == null)
							{
								polys.Clear();
								return;
							}

							vertex = vertex.ID == wall.GetVertexID(0)
								? wall.GetVertex(1)
								: wall.GetVertex(0);

							vertex.GetAdjacentWallID(wall.ID, out SktID wID, out SktID vID, false, ids);

							if (!wID.IsValid())
							{
								//This should not happen, but just to make it safe
								polys.Clear();
								return;
							}

							if (vID != vertex.ID)
								vertex = GetByID<LevelVertex>(vID);

							Wall curWall = GetByID<Wall>(wID);

							bool cont = true;
							curWall.IsPartOfDeck(out hasDecks, out hasDecksAndRoof);
							if (buildNumber < SketchBuildNumberEnum.BUILD_2016_APR)
							{
								if (hasDecks && !hasDecksAndRoof)
								{
									cont = false;
									for (int i = 0; !cont && i < 1000; i++)
									{
										vertex.GetAdjacentWallID(wall.ID, out wID, out vID, true);
										curWall = GetByID<Wall>(wID);
										curWall.IsPartOfDeck(out hasDecks, out hasDecksAndRoof);

										if (!hasDecks || hasDecksAndRoof)
											cont = true;
									}
								}
							}
							else if (hasDecks)
							{
								if (!hasDecksAndRoof)
								{
									cont = false;
									for (int i = 0; !cont && i < 1000; i++)
									{
										vertex.GetAdjacentWallID(curWall.ID, out wID, out vID, true, ids);
										curWall = GetByID<Wall>(wID);
										curWall.IsPartOfDeck(out hasDecks, out hasDecksAndRoof);

										if (!hasDecks || hasDecksAndRoof)
										{
											//This is for decks only after validation
											if (!processedWalls.Contains(curWall.ID))
											{
												//Make sure the walls is partOfDecks
												Room room0 = curWall.GetRoom(0);
												Room room1 = curWall.GetRoom(1);

												if (room0 == null || room1 == null ||
													room0.IsA(TypeID.Deck) || room1.IsA(TypeID.Deck))
												{
													cont = true;
												}
											}
										}
									}
								}
							}
							else
							{
								cont = false;
							}

							if (cont || curWall.Room0.IsNone() || curWall.Room1.IsNone())
							{
								wall = curWall;
							}
							else
							{
								vertex.GetAdjacentWallID(wall.ID, out wID, out vID, true);
								if (!wID.IsValid())
								{
									//This should not happen, but just to make it safe
									polys.Clear();
									return;
								}

								wall = GetByID<Wall>(wID);
								if (wall == null)
									break;

								if (vID != vertex.ID)
									vertex = GetByID<LevelVertex>(vID);
							}
						} while (!processedWalls.Contains(wall.ID));

						chain.RemoveDuplicatePoints();

						if (chain.Count < 3)
							polys.Remove(chain);
					}
				}
			}
		}
	}

	#endregion //Methods
}
}
