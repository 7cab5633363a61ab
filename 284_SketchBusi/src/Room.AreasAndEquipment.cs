/*
 * Room member code that reports on a room's flooring, affected surface areas, corner shape and
 * contained equipment, and can reshape a room drawn from dimensions. Most queries start from
 * GetLevel() and filter a level-wide collection down to entries tied to this room. An entry is
 * tied either by the room's own ID, which covers floor and ceiling surfaces and the
 * containing-group ID of sectors, or by the ID of one of the room's interior wall surfaces.
 * HasFlooring keeps its answer in _cachedHasFlooring; later cached calls reuse it until a call
 * with bUseCache false recomputes and overwrites it. ManuallyUpdateGeometryOfStandAloneRoom reads
 * _interiorPoly and _vertIDMap index by index in step, and changes the room only by moving level
 * vertices.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    public partial class Room
        : Group, ICanHostShape, IHasPolygon, IHasGroup, IDumpableObject
    {
        #region Serialization 

        /// <summary>
        /// Serializable record of a floor outline: the polygon, a list of missing-wall flags, and
        /// the IDs of the perimeter lines and vertices; every collection starts empty rather than
        /// null.
        /// </summary>
        [Serializable]
        public class GEOMETRY
        {
            public long fpID;
            public Polygon fp = new Polygon(); // Floor polygon
            public List<bool> missingWall = new List<bool>(); // Used for ClipBoard
            public SktIDs lineIDs = new SktIDs(); // Floor Perimeter Line IDs
            public SktIDs vertIDs = new SktIDs(); // Floor Perimeter Vertices IDs
        }
        /// <summary>
        /// Serializable value type with three distances; as a struct, each assignment yields an
        /// independent copy.
        /// </summary>
        [Serializable]
        private struct TRAY
        {
            public double height;
            public double openingDistance;
            public double recessedDistance;
        }

        #endregion                     

        #region Class variables

        /// <summary>
        /// One instance is shared by every Room and is created once, during the type's static
        /// initialization.
        /// </summary>
        private static readonly VariableDefs _varDefs = new VariableDefs();
        /// <summary>
        /// Holds the UI culture name of whichever thread first triggers static initialization, not
        /// the culture of a thread that later uses a Room.
        /// </summary>
        private static string _lastVarDefLanguage = Thread.CurrentThread.CurrentUICulture.Name;
        /// <summary>
        /// Filled by InitTypeIDs once, during static initialization.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        #endregion

        #region Methods

        /// <summary>
        /// With bUseCache true and a cached answer present, returns it without asking the host.
        /// Otherwise it asks the host for the Flooring algorithm items of this room's group and has
        /// the level sort them into flooring groups. It answers true if any group names this room.
        /// Every path stores its answer in the cache before returning, so a later cached call sees
        /// the latest result.
        /// </summary>
        public bool HasFlooring(bool bUseCache)
        {
            if(bUseCache && _cachedHasFlooring.HasValue)
            {
                return _cachedHasFlooring.Value;
            }
            List<ISketchTransferItemDoc> itemsOfInterest = new List<ISketchTransferItemDoc>();
            List<int> groupIds = new List<int>();
            Group grp = GetGroup();
            // Without a group there is nothing to match flooring items against, so false is
            // returned and cached.
            if(grp == null)
            {
                _cachedHasFlooring = false;
                return false;
            }
            groupIds.Add(grp.GrpID);
            // The host fills itemsOfInterest in place; only Flooring-type items for this single
            // group ID are requested.
            Host.GetAlgorithmItemsByGroupCollection(groupIds, itemsOfInterest, (int)Sketch.Interface.AlgorithmType.Flooring);
            Level level = GetLevel();
            var flooringGroups = level.GetFlooringGroups(itemsOfInterest);
            SktID id = this.ID;
            foreach(var flooringGroup in flooringGroups)
            {
                // Groups with no room are skipped, and a match is decided by ID rather than by
                // reference.
                if(flooringGroup.room != null)
                {
                    if(flooringGroup.room.ID == id)
                    {
                        bool valid = true;
                        // A matching Sector counts only when it is not vertical and has no
                        // containing roof; otherwise valid stays false and the loop goes on to
                        // later groups.
                        if(flooringGroup.room.IsA(TypeID.Sector))
                        {
                            Sector sector = (Sector)flooringGroup.room;
                            valid = !sector.IsVertical && sector.GetContainRoof() == null;
                        }
                        if(valid)
                        {
                            _cachedHasFlooring = true;
                            return true;
                        }
                    }
                }
            }
            _cachedHasFlooring = false;
            return false;
        }

        #region Cast Beam

        /// <summary>
        /// 还原混凝土- beam block
        /// </summary>
        public String GetCastBeamBeamBlock()
        {
            return _castBeamBeamBlock;
        }

        /// <summary>
        /// Each cast-beam setter stores the string as given and each getter returns it unchanged;
        /// nothing here checks or converts the value.
        /// </summary>
        public void SetCastBeamBeamBlock(String beamBlock)
        {
            _castBeamBeamBlock = beamBlock;
        }

        /// <summary>
        /// 还原混凝土- insulation
        /// </summary>
        public String GetCastBeamInsulation()
        {
            return _castBeamInsulation;
        }

        public void SetCastBeamInsulation(String insulation)
        {
            _castBeamInsulation = insulation;
        }

        /// <summary>
        /// 还原混凝土- slab
        /// </summary>
        public String GetCastBeamSlab()
        {
            return _castBeamSlab;
        }

        public void SetCastBeamSlab(String slab)
        {
            _castBeamSlab = slab;
        }

        /// <summary>
        /// 还原混凝土- slab reinforce
        /// </summary>
        public String GetCastBeamReinforce()
        {
            return _castBeamReinforce;
        }

        public void SetCastBeamReinforce(String slabReinforce)
        {
            _castBeamReinforce = slabReinforce;
        }

        /// <summary>
        /// 还原混凝土- reinforce mesh
        /// </summary>
        public String GetCastBeamReinforceMesh()
        {
            return _castBeamReinforceMesh;
        }

        public void SetCastBeamReinforceMesh(String mesh)
        {
            _castBeamReinforceMesh = mesh;
        }

        /// <summary>
        /// 还原混凝土- floor screed
        /// </summary>
        public String GetCastBeamFloorScreed()
        {
            return _castBeamFloorScreed;
        }

		public void SetCastBeamFloorScreed(String floorScreed)
		{
			_castBeamFloorScreed = floorScreed;
		}
		
        #endregion

        /// <summary>
        /// Covers floor, ceiling and wall entries: an area belongs to the room when its SurfaceID
        /// is the room's own ID or the ID of one of its interior wall surfaces. Where is lazy, so
        /// the level's list is read only when the result is enumerated. GetAllInteriorWallSurfaces
        /// runs again for each area tested.
        /// </summary>
        public IEnumerable<AffectedArea> GetAffectedAreas()
        {
            return GetLevel().GetAffectedAreas().Where(area =>
            area.SurfaceID == this.ID ||
            GetAllInteriorWallSurfaces().Any(ws => ws.ID == area.SurfaceID));
        }

        /// <summary>
        /// Floor entries match on the room's own ID only; GetCeilingAffectedAreas applies the same
        /// test to the level's ceiling list.
        /// </summary>
        public IEnumerable<AffectedArea> GetFloorAffectedAreas()
        {
            return GetLevel().GetFloorAffectedAreas().Where(area =>
                area.SurfaceID == this.ID);
        }

        /// <summary>
        /// Wall entries match only on the IDs of the room's interior wall surfaces, never on the
        /// room's own ID.
        /// </summary>
        public IEnumerable<AffectedArea> GetWallAffectedAreas()
        {
            return GetLevel().GetWallAffectedAreas().Where(area =>
                GetAllInteriorWallSurfaces().Any(ws => ws.ID == area.SurfaceID));
        }

        public IEnumerable<AffectedArea> GetCeilingAffectedAreas()
        {
            return GetLevel().GetCeilingAffectedAreas().Where(area =>
                area.SurfaceID == this.ID);
        }

        /// <summary>
        /// Sums over every area from GetAffectedAreas, so floor, wall and ceiling areas each add
        /// whatever their own GetLowerAffectedArea returns for the same height.
        /// GetUpperAffectedArea works the same way.
        /// </summary>
        public double GetLowerAffectedArea(double height)
        {
            return GetAffectedAreas()
                .Sum(area => area.GetLowerAffectedArea(height));
        }

        public double GetUpperAffectedArea(double height)
        {
            return GetAffectedAreas()
                .Sum(area => area.GetUpperAffectedArea(height));
        }

        /// <summary>
        /// Uses floor areas only; both arguments are passed through unchanged, including a null
        /// wallsToCheck. With no matching areas the sum is 0.
        /// </summary>
        public double GetLinearAffectedArea(bool deductOpenings, IEnumerable<WallBase> wallsToCheck = null)
        {
            return GetFloorAffectedAreas()
                .Sum(area => area.GetLinearAffectedArea(deductOpenings, wallsToCheck));
        }

        /// <summary>
        /// Each of these totals adds GetArea over its filtered list and is 0 when nothing matches;
        /// GetAllAffectedArea covers all three kinds at once.
        /// </summary>
        public double GetFloorAffectedArea()
        {
            return GetFloorAffectedAreas()
                .Sum(area => area.GetArea());
        }

        public double GetWallAffectedArea()
        {
            return GetWallAffectedAreas()
                .Sum(area => area.GetArea());
        }

        public double GetCeilingAffectedArea()
        {
            return GetCeilingAffectedAreas()
                .Sum(area => area.GetArea());
        }

        public double GetAllAffectedArea()
        {
            return GetAffectedAreas()
                .Sum(area => area.GetArea());
        }

        /// <summary>
        /// Counts reflex corners: vertices where the turn from the incoming edge to the outgoing
        /// edge goes against the polygon's winding, and both of those edges are at least depth long
        /// in XY. A polygon with fewer than three points has no corners to test.
        /// </summary>
        public int GetNookCount(double depth)
        {
            int nookCount = 0;
            Polygon polygon = GetPolygon();

            if(polygon.Count < 3)
            {
                return 0;
            }

            bool isPolyCCWXY = polygon.IsCCWXY();
            // Starting with the last point as previous and the first as current lets the loop
            // visit each vertex once; CircGetPoint wraps the final next point back to index 0.
            PointD ptPrev = polygon[polygon.Count - 1];
            PointD ptCurr = polygon[0];

            for(int i = 0; i < polygon.Count; i++)
            {
                PointD ptNext = polygon.CircGetPoint(i + 1);

                PointD vPrev = ptCurr - ptPrev;
                PointD vNext = ptNext - ptCurr;

                if(vPrev.MagnitudeXY >= depth && vNext.MagnitudeXY >= depth)
                {
                    // A positive XY cross product is a left turn. The XOR is true when the turn
                    // direction differs from the polygon's winding. Example: in a
                    // counter-clockwise L shape, the inner corner turns right, so isNookCCWXY is
                    // false and XOR with true gives true.
                    bool isNookCCWXY = PointD.CrossProductXY(vPrev, vNext) > 0;

                    bool isNook = isPolyCCWXY ^ isNookCCWXY;

                    if(isNook)
                    {
                        nookCount++;
                    }
                }

                ptPrev = ptCurr;
                ptCurr = ptNext;
            }

            // The count is scaled by 0.75 and rounded up: 4 corners give 3, 3 give ceil(2.25) = 3,
            // 1 gives 1, and 0 gives 0.
            return (int)Math.Ceiling(.75 * nookCount);
        }

        /// <summary>
        /// Adds each floor area's own strip length. GetFloorAffectedAreas already keeps only areas
        /// with this room's ID, so the inner check passes for every area it returns.
        /// </summary>
        public double GetTacklessStripLength()
        {
            double length = 0;
            foreach(var affectedArea in GetFloorAffectedAreas())
            {
                if(affectedArea.SurfaceID == this.ID)
                {
                    length += affectedArea.GetTacklessStripLength();
                }
            }
            return length;
        }

        public double GetTacklessStripGuardLength()
        {
            double length = 0;

            HashSet<WallOpening> openings = new HashSet<WallOpening>(); // 用集合防止出现对象相等但内存不同的情况 
            foreach(var affectedArea in GetFloorAffectedAreas())
            {
                if(affectedArea.SurfaceID == this.ID)
                {
                    affectedArea.GetTacklessStripGuardOpenings().ForEach((opening) =>
                    {
                        openings.Add(opening);
                    });
                }
            }
            // Each opening is counted once however many floor areas report it, e.g. a doorway with
            // centerline length 0.9 returned by two areas adds 0.9, not 1.8. Which openings are
            // duplicates follows WallOpening's equality.
            foreach(var opening in openings)
            {
                length += opening.GetCenterLine().GetLength();
            }
            return length;
        }

        /// <summary>
        /// Each equipment enumerator from here to GetXLargeAirScrubbers is an iterator of the same
        /// shape, differing only in the Sector flag tested. Nothing runs until enumeration, and a
        /// room with no level yields nothing. Every sector on the level whose ContainGroupID equals
        /// this room's ID and whose flag is set is yielded. Enumerating again scans the level
        /// again.
        /// </summary>
        public IEnumerable<Sector> GetAllAirMoverTypes()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsAirMoverType)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetAllAirScrubberTypes()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsAirScrubberType)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetAllDehumidifierTypes()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierType)
                {
                    yield return sector;
                }
            }
        }

        /// <summary>
        /// The lists are independent of one another: nothing here stops one sector from appearing
        /// in several, e.g. here and in GetAllAirMoverTypes when both of its flags are true.
        /// </summary>
        public IEnumerable<Sector> GetAirMovers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsAirMover)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetMiniAirMovers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsMiniAirMover)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetAxialFans()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsAxialFan)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetLargeAxialFans()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsLargeAxialFan)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetWallCavityAirMovers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsWallCavityAirMover)
                {
                    yield return sector;
                }
            }
        }

        /// <summary>
        /// The dehumidifier enumerators that follow test one flag each and neither combine nor
        /// exclude one another's results.
        /// </summary>
        public IEnumerable<Sector> GetDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifier)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetLargeDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierLarge)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetXLargeDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierXLarge)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetXXLargeDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierXXLarge)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetBoosterDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierBooster)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetEnvControlDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierEnvControl)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetSmallDesiccantDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierDesiccantSmall)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetDesiccantDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierDesiccant)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetLargeDesiccantDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierDesiccantLarge)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> Get2KDesiccantDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierDesiccant2K)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> Get3KDesiccantDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierDesiccant3K)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> Get5KDesiccantDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierDesiccant5K)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> Get9KDesiccantDehumidifiers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsDehumidifierDesiccant9K)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetAirScrubbers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsAirScrubber)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetLargeAirScrubbers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsAirScrubberLarge)
                {
                    yield return sector;
                }
            }
        }

        public IEnumerable<Sector> GetXLargeAirScrubbers()
        {
            Level level = GetLevel();
            if(level == null)
            {
                yield break;
            }
            foreach(var sector in level.ChildrenOfType<Sector>())
            {
                if(sector.ContainGroupID == this.ID && sector.IsAirScrubberXLarge)
                {
                    yield return sector;
                }
            }
        }

        /// <summary>
        /// Returns null without any lookup when the stored zone ID is not valid; otherwise returns
        /// whatever GetByID finds for that ID.
        /// </summary>
        public WaterMitigationZone GetZone()
        {
            if(!WaterMitigationZoneId.IsValid())
            {
                return null;
            }
            return this.GetByID<WaterMitigationZone>(this.WaterMitigationZoneId);
        }

        /// <summary>
        /// Depends only on the zone ID's validity and does no lookup of the zone itself.
        /// </summary>
        public override bool ShouldDrawWithZoneColor()
        {
            if(!WaterMitigationZoneId.IsValid())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the zone's color when the zone is found, and otherwise the base class color.
        /// </summary>
        public override int GetZoneColor()
        {
            var zone = GetZone();
            if(zone != null)
            {
                return zone.Color;
            }
            return base.GetZoneColor();
        }

        /// <summary>
        /// Reshapes a room created by the dimension dialog by moving its level vertices so the
        /// interior outline takes the new shape, with the anchor vertex kept in place. It returns
        /// false with nothing moved in these cases: the room did not come from that dialog, the
        /// current polygon is null or empty, the new polygon or the ID map is null, the counts
        /// differ, or a mapped vertex is not on the level. Otherwise it returns true, even when no
        /// vertex needed to move.
        /// </summary>
        public bool ManuallyUpdateGeometryOfStandAloneRoom(Polygon newInteriorPolygon)
        {
            if(Polygon.NullOrEmpty(this._interiorPoly) ||
                newInteriorPolygon == null ||
                this._vertIDMap == null ||
                this._interiorPoly.Count != newInteriorPolygon.Count ||
                this._vertIDMap.Count != this._interiorPoly.Count ||
                !this.CreatedByDimDialog)
            {
                return false;
            }

            Level rvLevel = this.GetLevel();

            // Get all of the vertices being moved 
            LevelVerts rvVertices = new LevelVerts();
            // Entry i of _vertIDMap is read as the ID of vertex i of _interiorPoly, so rvVertices
            // follows the interior polygon's order.
            int vertexCount = newInteriorPolygon.Count;
            for(int i = 0; i < vertexCount; i++)
            {
                SktID id = this._vertIDMap[i];
                LevelVertex rvVertex = rvLevel.GetByID<LevelVertex>(id);
                if(rvVertex == null)
                {
                    return false;
                }
                rvVertices.Add(rvVertex);
            }

            // Create a copy of the new inparam poly, showing what the vertices should be after moving them
            Polygon polyAfter = new Polygon(newInteriorPolygon);
            bool bBeforeCCWXY = this._interiorPoly.IsCCWXY();
            bool bAfterCCWXY = polyAfter.IsCCWXY();
            // With opposite windings, walking both polygons forward would pair vertices with the
            // wrong partners, so the copy is reversed to match the current winding.
            if(bBeforeCCWXY != bAfterCCWXY)
            {
                polyAfter.Reverse();
            }

            // Find the upper left most index of the current room to be transformed
            PointD ptUpperLeftBefore = this._interiorPoly[0];
            int upperLeftIndexBefore = 0;
            // The anchor is the vertex with the smallest X, with ties broken by the smallest Y.
            // Example: starting at (2,5), the point (1,7) gives delta (1,-2) and replaces it, then
            // (1,3) gives delta (0,4) and replaces that, so (1,3) is chosen.
            for(int i = 0; i < vertexCount; i++)
            {
                PointD currPT = this._interiorPoly[i];
                PointD deltaPT = PointD.VectorXY(currPT, ptUpperLeftBefore);
                if((deltaPT.X > 0.0) || (deltaPT.X == 0.0 && deltaPT.Y > 0.0))
                {
                    ptUpperLeftBefore = currPT;
                    upperLeftIndexBefore = i;
                }
            }

            // Find the upper left most index of the room after the transform attempt
            PointD ptUpperLeftAfter = polyAfter[0];
            int upperLeftIndexAfter = 0;
            // The same rule is applied to the new polygon, so the two anchors are chosen alike and
            // can be paired.
            for(int i = 0; i < vertexCount; i++)
            {
                PointD currPT = polyAfter[i];
                PointD deltaPT = PointD.VectorXY(currPT, ptUpperLeftAfter);
                if((deltaPT.X > 0.0) || (deltaPT.X == 0.0 && deltaPT.Y > 0.0))
                {
                    ptUpperLeftAfter = currPT;
                    upperLeftIndexAfter = i;
                }
            }

            // Translate the After polygon so the upper left point of the polygons match,
            // if two points are equal then that vertex is not moved and is not sent to 
            // the VMMoveVect function
            PointD delta = PointD.VectorXY(ptUpperLeftAfter, ptUpperLeftBefore);
            // After this the new outline's anchor sits on the old anchor, so the room keeps its
            // position and the anchor vertex gets a zero move.
            polyAfter.Translate(delta);


            // Move each vertex to the PointD position provided
            LevelVerts movedRVVerts = new LevelVerts();
            for(int i = 0; i < vertexCount; i++)
            {
                // Vertices are paired by their offset from each anchor. Example: with 4 vertices,
                // the anchor at index 2 before and index 0 after, step i = 1 pairs before index 3
                // with after index 1.
                int iBefore = (upperLeftIndexBefore + i) % vertexCount;
                PointD ptBefore = this._interiorPoly[iBefore];

                int iAfter = (upperLeftIndexAfter + i) % vertexCount;
                PointD ptAfter = polyAfter[iAfter];

                PointD deltaBtoA = PointD.VectorXY(ptBefore, ptAfter);
                // Vertices already in place are neither moved nor processed afterwards.
                // rvVertices[iBefore] is the right vertex because rvVertices follows
                // _interiorPoly's order.
                if(!deltaBtoA.IsZero())
                {
                    LevelVertex rvVertex = rvVertices[iBefore];
                    rvLevel.VMMoveVect(rvVertex.ID, deltaBtoA);
                    movedRVVerts.Add(rvVertex);
                }
            }

            // Wall objects are updated in a second pass, after every vertex has moved, with one
            // processor run per moved vertex, so none of them runs against a half-moved outline.
            foreach(LevelVertex rvVertex in movedRVVerts)
            {
                UpdateWallObjectsProcessor p = new UpdateWallObjectsProcessor(rvVertex.ID);
                p.Process(this.Document);
            }
            return true;
        }

        public string DumpPoints()
        {
            // Returns an empty string when the room has no interior polygon.
            return this._interiorPoly?.DumpPoints() ?? string.Empty;
        }

        /// <summary>
        /// Builds JSON-shaped text by hand. It holds the room's attributes, its abbrevNum, a VARS
        /// object of variable names and values, and, when the room has subrooms, a SUBROOMS array
        /// of their attributes.
        /// </summary>
        public string GetAllVarsJSON()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("{");

            sb.Append(GetJSONAttributes() + ",");
            sb.AppendLine($@"""abbrevNum"": {AbbrevNum},");
            sb.AppendLine(@"""VARS"": {");
            SketchVars vars = new SketchVars();
            GetAllVariables(vars, true, null, false, false);
            for(int i = 0; i < vars.Count; i++)
            {
                var pair = vars[i];
                // Invariant culture keeps the decimal separator a period, e.g. 2.5 stays 2.5 even
                // under a culture that writes 2,5. Keys are quoted and values are not, so each
                // value lands as a bare token.
                sb.Append($"\"{pair.Key}\": {pair.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
                // A comma follows every entry except the last, and an empty variable set yields an
                // empty object.
                sb.AppendLine(i < vars.Count - 1 ? "," : "");
            }
            sb.AppendLine("}");

            List<Room> subrooms = new List<Room>();
            List<Sector> subsectors = new List<Sector>();
            // The subgroups come back typed as Room, and the IsA checks, Room first, sort them
            // into the rooms list and the sectors list.
            var allSubgroups = this.GetSubGroupsByType<Room>().ToList();
            foreach(var subgroup in allSubgroups)
            {
                if(subgroup.IsA(TypeID.Room, false))
                {
                    subrooms.Add(subgroup);
                }
                else if(subgroup.IsA(TypeID.Sector, false))
                {
                    subsectors.Add(subgroup as Sector);
                }
            }

            int count = 0;
            // The comma before SUBROOMS is written only when the array follows, and the running
            // count leaves the last entry without a trailing comma.
            if(subrooms.Count > 0)
            {
                sb.AppendLine(",");
                sb.AppendLine("\"SUBROOMS\": [");
                foreach(var subgroup in subrooms)
                {
                    sb.AppendLine("{");
                    sb.Append(subgroup.GetJSONAttributes());
                    sb.AppendLine("}");
                    count++;
                    if(count < subrooms.Count)
                    {
                        sb.AppendLine(",");
                    }
                }
                sb.AppendLine("]");
            }

            sb.AppendLine("}");
            return sb.ToString();
        }
        #endregion
    }

}
