/*
 * Computes beam-and-block floor take-offs for one level. AddFloorSection queues each room's
 * cleaned outline and cutouts. Execute then walks the queue, adds each room's floor area under the
 * six material codes the room returns, turns the totals into square-foot take-off items and, when
 * asked, matches them against the estimate. The queue is cleared at the end of Execute, so
 * sections must be added again before each run.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.Busi
{
    #region FrameBeamBlock

    [Serializable]
    public class FrameBeamBlock : FrameBase, IBeamBlockFramer
    {
        # region FloorSection

        /// <summary>
        /// Section that keeps its room, from which the area and material codes are read.
        /// </summary>
        protected class BeamBlockFloorSection : FloorSection
        {

            public Room pRoom;
        }

        #endregion

        #region private member variables

        protected List<BeamBlockFloorSection> _floorSections;
        /// <summary>
        /// Running area per material code, rebuilt by each Execute.
        /// </summary>
        private readonly Dictionary<string, double> _floorArea;

        #endregion

        #region construction and initialization

        public FrameBeamBlock(IHost host, bool isMetric)
            : base(host, isMetric)
        {
            _floorArea = new Dictionary<string, double>();
            _floorSections = new List<BeamBlockFloorSection>();
            _materials = new TakeOffItemCollection();
        }
        #endregion

        #region algorithm implementation

        /// <summary>
        /// Clears the level's floor framing drawing cache and the previous results first, so totals
        /// never carry over between runs. The per-section result is not checked; a rejected section
        /// simply adds nothing.
        /// </summary>
        public override bool Execute(Level pLevel, bool addItems)
        {
            _pLevel = pLevel;
            pLevel.ClearFloorFramingDrawingCache();
            _materials.Clear();
            _floorArea.Clear();
            int floorsectioncount = _floorSections.Count;

            for (int i = 0; i < floorsectioncount; i++)
            {
                BeamBlockFloorSection section = _floorSections[i];

                Execute(section);
            }

            /*
             * produce take off objects from the data structures
             */
            ProduceTakeOffItems();

            if (addItems)
            {
                AddItemsToEstimate(AlgorithmType.BeamBlock, _pLevel.GrpID);
            }

            _floorSections.Clear();

            return true;
        }

        private bool Execute(BeamBlockFloorSection section)
        {
            // Fewer than three points cannot enclose an area, so the section adds nothing.
            if (section.Poly.Count < 3) { return false; }

            // The outline is made counterclockwise in XY before anything else reads it.
            if (!section.Poly.IsCCWXY())
            {
                section.Poly.Reverse();
            }

            // The room's F variable gives the area that is added under every code below.
            double area;
            section.pRoom.GetVariable("F", out area, null, false);

            string beamBlockCode = section.pRoom.GetCastBeamBeamBlock();
            // Each code gets a zero entry the first time it is seen and then accumulates. If two
            // of the room's codes are the same string, that entry receives the area twice.
            if (!_floorArea.ContainsKey(beamBlockCode))
            {
                _floorArea.Add(beamBlockCode, 0);
            }
            _floorArea[beamBlockCode] += area;

            string insulationCode = section.pRoom.GetCastBeamInsulation();
            if (!_floorArea.ContainsKey(insulationCode))
            {
                _floorArea.Add(insulationCode, 0);
            }
            _floorArea[insulationCode] += area;

            string slabCode = section.pRoom.GetCastBeamSlab();
            if (!_floorArea.ContainsKey(slabCode))
            {
                _floorArea.Add(slabCode, 0);
            }
            _floorArea[slabCode] += area;


            string reinforceCode = section.pRoom.GetCastBeamReinforce();
            if (!_floorArea.ContainsKey(reinforceCode))
            {
                _floorArea.Add(reinforceCode, 0);
            }
            _floorArea[reinforceCode] += area;


            string reinforceMeshCode = section.pRoom.GetCastBeamReinforceMesh();
            if (!_floorArea.ContainsKey(reinforceMeshCode))
            {
                _floorArea.Add(reinforceMeshCode, 0);
            }
            _floorArea[reinforceMeshCode] += area;


            string floorScreedCode = section.pRoom.GetCastBeamFloorScreed();
            if (!_floorArea.ContainsKey(floorScreedCode))
            {
                _floorArea.Add(floorScreedCode, 0);
            }
            _floorArea[floorScreedCode] += area;

            return true;
        }

        /// <summary>
        /// Collate runs once, after every flooring item has been added.
        /// </summary>
        private void ProduceTakeOffItems()
        {
            _materials.Clear();
            ProduceFlooring();
            _materials.Collate();
        }

        private void ProduceFlooring()
        {
            foreach (var kvp in _floorArea)
            {
                // Codes with a zero or negative total produce no item.
                if (kvp.Value <= 0)
                {
                    continue;
                }

                TakeOffItem item = new TakeOffItem(_isMetric);
                IPLItem ipPLItem = null;

                IPriceList ipPriceList = _iHost.GetIPriceList(false);
                if (ipPriceList != null)
                {
                    ipPLItem = ipPriceList.GetPLItem(kvp.Key);
                }
                // Codes missing from the price list still produce an item, with an empty
                // description.
                item.Desc = ipPLItem != null ? ipPLItem.Description : string.Empty;
                item.Code = kvp.Key;
                item.Qty = kvp.Value;
                item.Unit = TakeOffItemUnit.SF;
                item.LinIDs = "";
                _materials.Add(item);
            }
        }

        #endregion

        #region floor section

        /// <summary>
        /// Queues one section for the next Execute: the room outline, plus cutouts from hole
        /// sectors and from hole shapes on the room surface.
        /// </summary>
        public void AddFloorSection(Room pRoom, RefLines beams)
        {
            BeamBlockFloorSection mainsection = new BeamBlockFloorSection { pRoom = pRoom };

            // The Z value for every outline point is the level's floor elevation plus the room's
            // own offset.
            double floorElev = pRoom.GetLevel().FloorElev + pRoom.FloorLevelOffset; // add floor level offset

            /* 
             * cutouts in the joist framing area...don't just assume all cutouts are in the center of the structure.
             */
            Polygons holes = new Polygons();

            foreach (Sector sect in pRoom.GetSectors())
            {
                if (sect.Hole)
                {
                    holes.Add(sect.InteriorPolygon);
                }
            }

            foreach (Shape pShape in ShapeIterator.GetShapesOnSurface(pRoom))
            {
                if (pShape.Hole)
                {
                    holes.Add(pShape.GetPolygon());
                }
            }

            Polygon polygon = pRoom.GetRoomPolygon(true, false);
            mainsection.Poly.Set(polygon);
            mainsection.HolePolys.AddRange(holes);
            mainsection.ObjectID = pRoom.ID;
            // Cleanup runs in this order: trim tails, drop duplicate XY points, merge colinear
            // sides, then stamp the Z, so the outline is simplified before it is queued.
            mainsection.Poly.TrimTails();
            mainsection.Poly.RemoveDuplicatePointsXY(true, 3);
            mainsection.Poly.CoalesceColinearSidesXY();
            mainsection.Poly.SetZs(floorElev);

            _floorSections.Add(mainsection);
        }

        #endregion
    }

    #endregion
}
