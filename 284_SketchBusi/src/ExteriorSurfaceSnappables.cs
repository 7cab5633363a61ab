/*
 * Gathers, for an exterior surface being created or edited, the objects on a set of levels that it
 * can snap to, and sorts them into typed lists: exterior surfaces, wall surfaces, standard roofs,
 * both kinds of roof wire frame, and document snap lines. Callers either pass levels to the
 * constructor, which runs ExtractAllTypes, or build an empty instance and call ExtractAllTypes or
 * ExtractOneType themselves. Both extract methods remove duplicate levels, collect snap lines, and
 * send each chosen child through AddChildToCorrectList. The lists are readonly references filled
 * in place, so later extract calls add to what is already there, and Any reports whether anything
 * was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Interface;

namespace Sketch.Busi {

    /// <summary>
    /// Holds all of the stuff that another exterior surface can "snap to"
    /// If you are creating an exterior surface, this will contain everything you need to see to snap into reference surfaces
    /// </summary>
    [Serializable]
    public class ExteriorSurfaceSnappables {
        public readonly ExteriorSurfaces ExSurfaces;
        //Either Wall or Sktwall
        public readonly WallSurfaces CurrentWallSurfaces;
        public readonly StdRoof2s Roofs;

        public readonly RoofWireFrames RoofWireFrameList;
        /// <summary>
        /// Holds both RoofWireFrame2 children and the RWF2 carried by each RoofWireFrameGroup
        /// child.
        /// </summary>
        public readonly List<RoofWireFrame2> RoofWireFrame2List;
        public readonly SnapLines SnapLineList;

        public ExteriorSurfaceSnappables() {
            ExSurfaces = new ExteriorSurfaces();
            CurrentWallSurfaces = new WallSurfaces();
            Roofs = new StdRoof2s();
            RoofWireFrameList = new RoofWireFrames();
            RoofWireFrame2List = new List<RoofWireFrame2>();
            SnapLineList = new SnapLines();
        }

        public ExteriorSurfaceSnappables(IList<Level> levelSubset, ExteriorSurface exSurf) : this() { 
            ExtractAllTypes(levelSubset, exSurf);
        }

        //This function gets every snappable object for this level (check extSurf currently being edited for self-collision)
        public void ExtractAllTypes(IList<Level> levelSubset, ExteriorSurface exSurf) {
            // A null or empty level list returns at once and leaves every list unchanged.
            if (levelSubset == null || !levelSubset.Any()) {
                return;
            }

            // Repeated levels would add their children twice, because only snap lines are checked
            // with Contains.
            if (!ExteriorSurface.IsUniqueList(levelSubset)) {
                levelSubset = ExteriorSurface.MakeUniqueList(levelSubset);
            }

            // A null exSurf gives ID 0, so the skip below then only drops a child whose ID is 0.
            var exSurfId = (SktID)(exSurf?.ID ?? 0);

            foreach (var level in levelSubset) {
                foreach (SnapLine snapLine in level.Document.GetSnapLines()) {
                    // Contains keeps a snap line that more than one level returns from being
                    // listed twice.
                    if (!SnapLineList.Contains(snapLine)) {
                        SnapLineList.Add(snapLine);
                    }
                }

                foreach (Base lvlChild in level.AllChildren()) {
                    // Leaves out the surface being edited, so it cannot snap to itself.
                    if (lvlChild.ID == exSurfId) {
                        continue;
                    }

                    AddChildToCorrectList(lvlChild);
                }
            }
        }

        //Only get one of each type e.g.  TypeID.Wall
        public void ExtractOneType(IList<Level> levelSubset, ExteriorSurface exSurf, TypeID onlyThisType) {
            if (levelSubset == null || !levelSubset.Any()) {
                return;
            }

            if (!ExteriorSurface.IsUniqueList(levelSubset)) {
                levelSubset = ExteriorSurface.MakeUniqueList(levelSubset);
            }

            var typeIDs = new TypeIDs();
            typeIDs.Add(onlyThisType);

            foreach (Level level in levelSubset) {
                foreach (SnapLine snapLine in level.Document.GetSnapLines()) {
                    if (!SnapLineList.Contains(snapLine)) {
                        SnapLineList.Add(snapLine);
                    }
                }

                // Only children whose type is exactly onlyThisType are routed to the lists.
                foreach (Base lvlChild in level.ChildrenOfExactTypes<Base>(typeIDs)) {
                    AddChildToCorrectList(lvlChild);
                }
            }
        }

        //Adds the levelChild type to the correct SnappableList. Should work for any type.
        private void AddChildToCorrectList(Base lvlChild) {
            // The checks run in order and each one returns, so a child goes into at most one list,
            // and a child that matches none of the types is dropped.
            if (lvlChild.IsA(TypeID.StdRoof2, false)) {
                Roofs.Add((StdRoof2)lvlChild);
                return;
            }

            if (lvlChild.IsA(TypeID.RoofWireFrame, false)) {
                RoofWireFrameList.Add((RoofWireFrame)lvlChild);
                return;
            }

            if (lvlChild.IsA(TypeID.RoofWireFrameGroup, false)) {
                RoofWireFrame2 rwf2 = ((RoofWireFrameGroup)lvlChild).RWF2;
                RoofWireFrame2List.Add(rwf2);
                return;
            }

            if (lvlChild.IsA(TypeID.RoofWireFrame2, false)) {
                RoofWireFrame2List.Add((RoofWireFrame2)lvlChild);
                return;
            }

            if (lvlChild.IsA(TypeID.ExteriorSurface, false)) {
                ExSurfaces.Add((ExteriorSurface)lvlChild);
                return;
            }
            
            // Sector walls whose sector is vertical are skipped. Any other wall adds its side 0
            // and side 1 surfaces, and a side that comes back null is left out.
            if (lvlChild.IsA(TypeID.Wall)) {
                if (lvlChild.IsA(TypeID.SectorWall)) { // we ignore vertical sector's surface
                    var sector = ((SectorWall)lvlChild).GetSector();
                    if (sector != null && sector.IsVertical) {
                        return;
                    }
                }

                var wall = (Wall)lvlChild;
                var wallSurf = wall.GetSurface(0, false);

                if (wallSurf != null) {
                    CurrentWallSurfaces.Add(wallSurf);
                }

                WallSurface wallSurf1 = wall.GetSurface(1, false);

                if (wallSurf1 != null) {
                    CurrentWallSurfaces.Add(wallSurf1);
                }
            }
        }

        /// <summary>
        /// True when at least one list has an item. RoofWireFrameList is not checked, so a result
        /// that holds only RoofWireFrame items returns false.
        /// </summary>
        public bool Any() => (ExSurfaces != null && ExSurfaces.Any())
                             || (CurrentWallSurfaces != null && CurrentWallSurfaces.Any())
                             || (Roofs != null &&  Roofs.Any())
                             || (RoofWireFrame2List != null && RoofWireFrame2List.Any())
                             || (SnapLineList != null && SnapLineList.Any());
    }
}
