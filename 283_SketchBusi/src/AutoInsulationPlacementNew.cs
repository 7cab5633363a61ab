/*
 * Adds insulation items for each room on a level. Wall insulation goes per wall on the level's
 * group, while ceiling and floor insulation go on the room's own group, each item tied to a
 * variable of the wall or room. PlaceItems first clears every room's earlier insulation: the room
 * group's items and any references from level items to that room's wall area variables. Only then
 * does it place new items, and a wall shared by several rooms is insulated once.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using System.Linq;

namespace Sketch.Busi
{
    public class AutoInsulationPlacementNew : AutoPlacementBase
    {
        IInsulationOpts _opts;

        public AutoInsulationPlacementNew(Level pLevel, IInsulationOpts opts)
            : base(pLevel)
        {
            _opts = opts;
        }

        public override bool IsValidGroup(Base grp)
        {
            return grp != null && grp.IsA(TypeID.Room);
        }

        public void PlaceItems(Rooms rooms)
        {
            if (rooms.Count < 1)
                return;

            foreach (Room pRoom in rooms)
            {
                // All rooms are cleared before placing, so clearing one room can't strip a shared
                // wall's item that was just added for another room.
                RemoveItems(pRoom);
            }

            PlaceInsulationItems(rooms);

        }

        private void RemoveItems(Room pRoom)
        {
            Group pRGrp = pRoom.GetGroup();

            // Remove Room-level items
            _iHost.DeleteGroupItems(pRGrp.GrpID, (int)AlgorithmType.Insulation);


            int levelGroupID = _pLevel.GetGroup().GrpID;
            List<ISketchTransferItemDoc> insOnLevel = new List<ISketchTransferItemDoc>();
            _iHost.GetAlgorithmItems(levelGroupID, (int)AlgorithmType.Insulation, insOnLevel);

            VariableRefs areaVars = new VariableRefs();
            foreach (Wall pWall in pRoom.GetWalls())
            {
                // The area variable name for each wall is "M2" in metric and "SF" otherwise, the
                // same names used when placing.
                areaVars.Add(pWall.CreateVariableRef(pWall.FormatLongVarName(IsMetric ? "M2" : "SF")));
            }

            ScopePrim prim = new ScopePrim(_pLevel.Document, IsMetric);
            uint deletedVarItemsQty = 0;
            // Area references to this room's walls are removed from every insulation item on the
            // level; deletedVarItemsQty is passed by reference to each call and not read
            // afterwards.
            foreach (ISketchTransferItemDoc ins in insOnLevel)
            {
                foreach (VariableRef vRef in areaVars)
                {
                    prim.RemoveItem(vRef, ins, ref deletedVarItemsQty);
                }
            }
        }


        private void PlaceInsulationItems(List<Room> rooms)
        {
            // We need to get a Level Room, not just pRoom.  Remove any Wall that is referenced/duplicated in a Level Room.
            // So do not duplicate IDs in the hashList.
            HashSet<SktID> wallList = new HashSet<SktID>();

            // The set lives across all rooms, so a wall shared by two rooms is insulated once, for
            // the first room that lists it.
            foreach (Room pRoom in rooms)
            {
                if (_opts.DoWallInsul)
                {
                    // A disabled sub-option becomes "NONE_OPTION", so the single check below skips
                    // it.
                    string intWallIns = _opts.DoIntWallInsul ? _opts.IntWallInsul : "NONE_OPTION";
                    string extWallIns = _opts.DoExtWallInsul ? _opts.ExtWallInsul : "NONE_OPTION";

                    IEnumerable<Wall> walls = pRoom.GetWalls();
                    // Wall insulation is attached to the level's group, not the room's.
                    Group themeParkGrp = _pLevel.GetGroup();
                    foreach (Wall pWall in walls)
                    {
                        // Skip walls already handled
                        if (wallList.Contains(pWall.ID))
                            continue;

                        wallList.Add(pWall.ID);

                        // Interior walls take the interior code and exterior walls the exterior
                        // code; a wall whose code is "NONE_OPTION" gets nothing.
                        bool isExTerior = pWall.IsExterior();

                        if (!isExTerior && intWallIns != "NONE_OPTION")
                        {
                            if (IsMetric)
                                PlaceInsulation(pWall, themeParkGrp, intWallIns, "M2");
                            else
                                PlaceInsulation(pWall, themeParkGrp, intWallIns, "SF");
                        }
                        else if (isExTerior && extWallIns != "NONE_OPTION")
                        {
                            if (IsMetric)
                                PlaceInsulation(pWall, themeParkGrp, extWallIns, "M2");
                            else
                                PlaceInsulation(pWall, themeParkGrp, extWallIns, "SF");
                        }
                    }
                }

                // Ceiling insulation references the room's "C" variable and floor insulation its
                // "F" variable, both on the room's group.
                if (_opts.DoCeilingInsul && _opts.CeilingInsul != "NONE_OPTION")
                    PlaceInsulation(pRoom, pRoom.GetGroup(), _opts.CeilingInsul, "C");

                if (_opts.DoFloorInsul && _opts.FloorInsul != "NONE_OPTION")
                    PlaceInsulation(pRoom, pRoom.GetGroup(), _opts.FloorInsul, "F");
            }
        }

        private void PlaceInsulation(Dimensioned pObj, Group pGroup, string itemCode, string v)
        {
            // Builds the object's long variable name for the given suffix, which the added item
            // then references.
            string refVar = pObj.FormatLongVarName(v);

            AddItem(itemCode, refVar, pGroup, AlgorithmType.Insulation, false);
        }
    }
}
