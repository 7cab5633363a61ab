/*
 * Computes cavity wall take-offs for one level. Execute works on a copy of the level's document
 * and gathers walls, staircase walls and roof walls with cavity construction. It sums surface or
 * wall areas into SheathedArea, keyed by each wall's block, insulation and brick facing codes.
 * Those totals become square-foot take-off items for codes found in the price list and, if
 * requested, are matched against the estimate under the level's group. The wall list and current
 * wall are reset at the end, while SheathedArea keeps the last totals for callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    #region FrameCavityWall

    [Serializable]
    public class FrameCavityWall : FrameBase, ICavityWallFramer
    {
        #region private member variables

        /// <summary>
        /// Cavity walls of the cloned level, filled by AddWalls and cleared after each Execute.
        /// </summary>
        private readonly WallBases _walls;
        private WallBase _pWall;
        private bool _isRoofWall;

        /// <summary>
        /// Area total per material code from the last Execute; it is public and stays filled after
        /// the run.
        /// </summary>
        public Dictionary<string, double> SheathedArea;
        /// <summary>
        /// First wall ID seen for each code in SheathedArea.
        /// </summary>
        Dictionary<string, SktID> _sheathingWallID;


        #endregion

        #region construction and initialization

        public FrameCavityWall(IHost host, bool isMetric)
            : base(host, isMetric)
        {
            _walls = new WallBases();
            _pWall = null;
            _pLevel = null;
            _isRoofWall = false;
            SheathedArea = new Dictionary<string, double>();
            _sheathingWallID = new Dictionary<string, SktID>();
            _materials = new TakeOffItemCollection();
        }
        #endregion

        #region algorithm implementation

        public override bool Execute(Level pLevel, bool generateItems)
        {
            if (pLevel == null) return false;

            _generateItems = generateItems;

            _materials.Clear();

            // The document is cloned with IDs kept, and the level is looked up by ID in the copy,
            // so the elevation transforms applied to walls below act on the copy.
            Document pDoc = pLevel.Document.CloneKeepIDs<Document>();

            _pLevel = pDoc.GetByID<Level>(pLevel.ID);

            AddWalls();

            int wallCount = _walls.Count;
            SheathedArea.Clear();
            _sheathingWallID.Clear();

            // The metric flag of the passed level chooses the roof wall area divisor.
            bool isMetric = pLevel.GetIsMetric();

            for (int i = 0; i < wallCount; i++)
            {
                bool retval = false;

                _pWall = _walls[i];
                // A side whose room ID is valid but resolves to no room, or a roof wall side with
                // no group, sets retval. The break after this loop then ends the whole wall pass,
                // so later walls add no area.
                for (int j = 0; j < 2; j++)
                {
                    if (_pWall.IsA(TypeID.Wall) && _pWall.GetRoomID(j).IsValid() && _pWall.GetRoom(j) == null ||
                        _pWall.IsA(TypeID.RoofWall) && _pWall.GetGroup(j) == null)
                    {
                        retval = true;
                        break;
                    }
                }

                if (retval) { break; }

                _isRoofWall = _pWall.IsA(TypeID.RoofWall);

                // Roof walls are always processed; other walls are processed unless both IsMissing
                // and IsMissingTopToBottom are true.
                if (_isRoofWall || !_pWall.IsMissing() || !_pWall.IsMissingTopToBottom())
                {
                    // Walls shown in elevation have their elevation objects moved back with
                    // ElevationRevTrans before any area is read.
                    if (_pWall.ViewedInElevation)
                    {
                        Transform trans = _pWall.ElevationRevTrans;
                        _pWall.TransformElevationObjects(trans, _pWall.ViewedSurface, true);
                    }

                    if (!_isRoofWall)
                    {
                        // A side with no room is an outer face: block area is taken from sides
                        // that face a room, and brick facing from sides that face none.
                        bool isPerimWall0 = _pWall.Room0.IsNone();
                        bool isPerimWall1 = _pWall.Room1.IsNone();

                        WallSurface surface0 = _pWall.GetSurface(0);
                        WallSurface surface1 = _pWall.GetSurface(1);

                        double surfaceArea;
                        // "NONE_OPTION" marks an unselected material. Each selected code gets a
                        // zero entry and its first wall ID when first seen, then accumulates.
                        if (_pWall.CavityLwBlock != "NONE_OPTION")   /***** LightWeightConcreteBlock Sheathing */
                        {
                            if (!isPerimWall0)
                            {
                                surface0.GetVariable("SF", out surfaceArea, null, false);
                                if (!SheathedArea.ContainsKey(_pWall.CavityLwBlock))
                                {
                                    SheathedArea.Add(_pWall.CavityLwBlock, 0);
                                    _sheathingWallID.Add(_pWall.CavityLwBlock, _pWall.ID);
                                }
                                SheathedArea[_pWall.CavityLwBlock] += surfaceArea;
                            }
                            if (!isPerimWall1)
                            {
                                surface1.GetVariable("SF", out surfaceArea, null, false);
                                if (!SheathedArea.ContainsKey(_pWall.CavityLwBlock))
                                {
                                    SheathedArea.Add(_pWall.CavityLwBlock, 0);
                                    _sheathingWallID.Add(_pWall.CavityLwBlock, _pWall.ID);
                                }
                                SheathedArea[_pWall.CavityLwBlock] += surfaceArea;
                            }
                        }

                        if (_pWall.CavityInsulation != "NONE_OPTION")    /***** CavityInsulation */
                        {
                            // Insulation adds the wall's W value once per wall, not once per side.
                            _pWall.GetVariable("W", out surfaceArea, null, false);
                            if (!SheathedArea.ContainsKey(_pWall.CavityInsulation))
                            {
                                SheathedArea.Add(_pWall.CavityInsulation, 0);
                                _sheathingWallID.Add(_pWall.CavityInsulation, _pWall.ID);
                            }
                            SheathedArea[_pWall.CavityInsulation] += surfaceArea;
                        }

                        if (_pWall.CavityBrickFacing != "NONE_OPTION")   /***** BrickFacing Sheathing */
                        {
                            if (isPerimWall0)
                            {
                                surface0.GetVariable("SF", out surfaceArea, null, false);
                                if (!SheathedArea.ContainsKey(_pWall.CavityBrickFacing))
                                {
                                    SheathedArea.Add(_pWall.CavityBrickFacing, 0);
                                    _sheathingWallID.Add(_pWall.CavityBrickFacing, _pWall.ID);
                                }
                                SheathedArea[_pWall.CavityBrickFacing] += surfaceArea;
                            }
                            if (isPerimWall1)
                            {
                                surface1.GetVariable("SF", out surfaceArea, null, false);
                                if (!SheathedArea.ContainsKey(_pWall.CavityBrickFacing))
                                {
                                    SheathedArea.Add(_pWall.CavityBrickFacing, 0);
                                    _sheathingWallID.Add(_pWall.CavityBrickFacing, _pWall.ID);
                                }
                                SheathedArea[_pWall.CavityBrickFacing] += surfaceArea;
                            }
                        }
                    }
                    else
                    {
                        // Roof walls count only the block code. The wall's SF, divided by the
                        // metric or non-metric constant, is added once for each polygon returned
                        // by GetPolys.
                        Polygons polys = new Polygons();
                        polys.AddRange(((RoofWall)_pWall).GetPolys());

                        for (int p = 0; p < polys.Count; p++)
                        {
                            double surfaceArea;
                            _pWall.GetVariable("SF", out surfaceArea, null, false);
                            surfaceArea /= isMetric ? 25000000 : 2322576;

                            if (_pWall.CavityLwBlock != "NONE_OPTION")   /***** LightWeightConcreteBlock Sheathing */
                            {
                                if (!SheathedArea.ContainsKey(_pWall.CavityLwBlock))
                                {
                                    SheathedArea.Add(_pWall.CavityLwBlock, 0);
                                    _sheathingWallID.Add(_pWall.CavityLwBlock, _pWall.ID);
                                }
                                SheathedArea[_pWall.CavityLwBlock] += surfaceArea;
                            }
                        }
                    }
                }
            }


            // Items are built even when generateItems is false, so GetTakeOffItems still returns
            // them.
            ProduceTakeOffItems();

            if (generateItems)
            {
                // Matches the items against the host's existing items for the level's group and
                // the cavity wall algorithm.
                AddItemsToEstimate(AlgorithmType.CavityWall, _pLevel.GrpID);
            }

            /********  clean up    **********/
            _pWall = null;
            _walls.Clear();

            return true;
        }

        /// <summary>
        /// The labor text is fetched once, on the first nonzero area. Codes with zero area or no
        /// price list item make no take-off item, and Collate runs after the loop.
        /// </summary>
        private void ProduceTakeOffItems()
        {
            string sheathingLabor = "";

            foreach (var kvp in SheathedArea)
            {
                if (kvp.Value.EQ0())
                {
                    continue;
                }

                if (sheathingLabor.Length == 0)
                {
                    sheathingLabor = RC.GetStr("SKFRAMEWALL_LABOR_DESC");
                }

                double area = kvp.Value;

                TakeOffItem item = new TakeOffItem(_isMetric);

                IPLItem ipPLItem = null;

                IPriceList ipPriceList = _iHost.GetIPriceList(false);
                if (ipPriceList != null)
                {
                    ipPLItem = ipPriceList.GetPLItem(kvp.Key);
                }

                if (ipPLItem != null)
                {
                    item.Desc = ipPLItem.Description;
                    item.LaborDesc = sheathingLabor;
                    item.Code = kvp.Key;
                    item.Qty = area;
                    item.Unit = TakeOffItemUnit.SF;
                    item.LinIDs = string.Empty;
                    _materials.Add(item);
                }
            }

            _materials.Collate();
        }

        #endregion

        #region floor section

        /// <summary>
        /// Collects ordinary and staircase walls with cavity construction first, then cavity roof
        /// walls.
        /// </summary>
        private void AddWalls()
        {
            IEnumerable<Wall> walls = _pLevel.GetWalls(false);
            IEnumerable<StaircaseWall> staircaseWalls = _pLevel.GetStaircaseWalls();
            foreach (Wall pWall in walls.Concat(staircaseWalls))
            {
                if (pWall.WallConstruction == WallConstructionID.WC_CAVITY)
                {
                    LevelVertex pV0 = pWall.GetVertex(0);
                    LevelVertex pV1 = pWall.GetVertex(1);
                    // A wall lacking either vertex ends this loop, so no later ordinary or
                    // staircase wall is collected; roof walls are still added below.
                    if (pV0 == null || pV1 == null) { break; }
                    _walls.Add(pWall);
                }
            }

            RoofWalls roofWalls = new RoofWalls(_pLevel.GetRoofWalls());
            foreach (var roofWall in roofWalls)
            {
                if (roofWall.WallConstruction == WallConstructionID.WC_CAVITY)
                {
                    _walls.Add(roofWall);
                }
            }
        }

        #endregion
    }

    #endregion
}
