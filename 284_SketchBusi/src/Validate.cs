/*
 * Decides, from a TypeID alone, which editing operations a sketch object type allows. Most methods
 * are deny lists: None, types derived from Room and a fixed set of exact types return false, and
 * every other type returns true. IsPasteable, HasContextMenu and CanUndoInsertDelete are built
 * differently, and HasProperties excludes Group-derived types instead of Room-derived ones.
 * Derived-type checks cover whole families, while the == tests match only that exact type.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;
using System;

namespace Sketch.Busi
{
    public class Validate
    {
        /// <summary>
        /// Besides Room-derived types, any Shape-derived type is refused; walls, fences, wall
        /// openings, roof wire items, annotations, labels, reference and snap items and photos are
        /// refused too.
        /// </summary>
        public static Boolean IsCopyable(TypeID tid)
        {
            return !((tid == TypeID.None) ||
                        (Base.IsTypeDerivedFrom(tid, TypeID.Room)) ||
                        (Base.IsTypeDerivedFrom(tid, TypeID.Shape)) ||
                        (tid == TypeID.Lbl) ||
                        (tid == TypeID.AnnoLineNew) ||
                        (tid == TypeID.AnnoArrow) ||
                        (tid == TypeID.AnnoRectNew) ||
                        (tid == TypeID.AnnoEllipse) ||
                        (tid == TypeID.AnnoFreeForm) ||
                        (tid == TypeID.StdRoof2) ||
                        (tid == TypeID.RoofWireFrameGroup) ||
                        (tid == TypeID.RoofWireFace) ||
                        (tid == TypeID.WallOpening) ||
                        (tid == TypeID.RefPoint) ||
                        (tid == TypeID.RefLine) ||
                        (tid == TypeID.StaircaseWall) ||
                        (tid == TypeID.RailingWall) ||
                        (tid == TypeID.Fence) ||
                        (tid == TypeID.Wall) ||
                        (tid == TypeID.ExteriorSurface) ||
                        (tid == TypeID.Photo) ||
                        (tid == TypeID.SnapLine) ||
                        (tid == TypeID.CoveringCutSketchObject));
        }

        /// <summary>
        /// Walls, fences, wall openings and shapes are movable here even though they cannot be
        /// copied; labels, annotations, photos, StdRoof2, reference and snap lines and covering
        /// cuts are not.
        /// </summary>
        public static Boolean IsMoveable(TypeID tid)
        {
            return !((tid == TypeID.None) ||
                        (Base.IsTypeDerivedFrom(tid, TypeID.Room)) ||
                        (tid == TypeID.Lbl) ||
                        (tid == TypeID.AnnoLineNew) ||
                        (tid == TypeID.AnnoArrow) ||
                        (tid == TypeID.AnnoRectNew) ||
                        (tid == TypeID.AnnoEllipse) ||
                        (tid == TypeID.AnnoFreeForm) ||
                        (tid == TypeID.Photo) ||
                        (tid == TypeID.StdRoof2) ||
                        (tid == TypeID.RefPoint) ||
                        (tid == TypeID.RefLine) ||
                        (tid == TypeID.SnapLine) ||
                        (tid == TypeID.CoveringCutSketchObject));
        }

        /// <summary>
        /// Every copyable type, plus Photo and SnapLine, which IsCopyable refuses; a Photo
        /// therefore pastes even though it cannot be copied.
        /// </summary>
        public static Boolean IsPasteable(TypeID tid)
        {
            return IsCopyable(tid) || tid == TypeID.Photo || tid == TypeID.SnapLine;
        }

        /// <summary>
        /// The widest deny list: besides Room-derived types, shapes are matched by exact type here,
        /// so only Shape and the listed shape kinds are refused, along with walls, level vertices
        /// and roof wire items.
        /// </summary>
        public static Boolean IsDeleteable(TypeID tid)
        {
            return !((tid == TypeID.None) ||
                        (Base.IsTypeDerivedFrom(tid, TypeID.Room)) ||
                        (tid == TypeID.Wall) ||
                        (tid == TypeID.ExteriorSurface) ||
                        (tid == TypeID.RailingWall) ||
                        (tid == TypeID.StaircaseWall) ||
                        (tid == TypeID.Fence) ||
                        (tid == TypeID.WallOpening) ||
                        (tid == TypeID.Photo) ||
                        (tid == TypeID.LevelVertex) ||
                        (tid == TypeID.Lbl) ||
                        (tid == TypeID.AnnoLineNew) ||
                        (tid == TypeID.AnnoArrow) ||
                        (tid == TypeID.AnnoRectNew) ||
                        (tid == TypeID.AnnoEllipse) ||
                        (tid == TypeID.AnnoFreeForm) ||
                        (tid == TypeID.StdRoof2) ||
                        (tid == TypeID.RefPoint) ||
                        (tid == TypeID.RefLine) ||
                        (tid == TypeID.SnapLine) ||
                        (tid == TypeID.RoofWireLine) ||
                        (tid == TypeID.RoofWireFace) ||
                        (tid == TypeID.WireArea) ||
                        (tid == TypeID.RoofWireCorrespondencePoint) ||
                        (tid == TypeID.RoofWireFrameGroup) ||
                        (tid == TypeID.CoveringCutSketchObject) ||
                        (tid == TypeID.CustomShape) ||
                        (tid == TypeID.DamagedAreaShape) ||
                        (tid == TypeID.AffectedArea) ||
                        (tid == TypeID.Shape) ||
                        (tid == TypeID.MaterialShape) ||
                        (tid == TypeID.RefShape));

        }

        /// <summary>
        /// Labels, photos and walls can be flipped; wall openings, annotations, StdRoof2, RefLine
        /// and RefShape cannot.
        /// </summary>
        public static Boolean IsFlipable(TypeID tid)
        {
            return !((tid == TypeID.None) ||
                     (Base.IsTypeDerivedFrom(tid, TypeID.Room)) ||
                        (tid == TypeID.WallOpening) ||
                        (tid == TypeID.AnnoLineNew) ||
                        (tid == TypeID.AnnoArrow) ||
                        (tid == TypeID.AnnoRectNew) ||
                        (tid == TypeID.AnnoEllipse) ||
                        (tid == TypeID.AnnoFreeForm) ||
                        (tid == TypeID.StdRoof2) ||
                        (tid == TypeID.RefLine) ||
                        (tid == TypeID.RefShape));
        }

        /// <summary>
        /// Matches IsFlipable except that labels are refused and wall openings are allowed.
        /// </summary>
        public static Boolean IsRotateable(TypeID tid)
        {
            return !((tid == TypeID.None) ||
                     (Base.IsTypeDerivedFrom(tid, TypeID.Room)) ||
                        (tid == TypeID.AnnoLineNew) ||
                        (tid == TypeID.AnnoArrow) ||
                        (tid == TypeID.AnnoRectNew) ||
                        (tid == TypeID.AnnoEllipse) ||
                        (tid == TypeID.AnnoFreeForm) ||
                        (tid == TypeID.StdRoof2) ||
                        (tid == TypeID.Lbl) ||
                        (tid == TypeID.RefLine) ||
                        (tid == TypeID.RefShape));

        }

        /// <summary>
        /// SectorWall is refused only here, along with the other wall kinds, wall openings, level
        /// vertices and annotations.
        /// </summary>
        public static Boolean IsPrintable(TypeID tid)
        {
            return !((tid == TypeID.None) ||
                     (Base.IsTypeDerivedFrom(tid, TypeID.Room)) ||
                        (tid == TypeID.Wall) ||
                        (tid == TypeID.Fence) ||
                        (tid == TypeID.StaircaseWall) ||
                        (tid == TypeID.RailingWall) ||
                        (tid == TypeID.SectorWall) ||
                        (tid == TypeID.WallOpening) ||
                        (tid == TypeID.Photo) ||
                        (tid == TypeID.LevelVertex) ||
                        (tid == TypeID.Lbl) ||
                        (tid == TypeID.AnnoLineNew) ||
                        (tid == TypeID.AnnoArrow) ||
                        (tid == TypeID.AnnoRectNew) ||
                        (tid == TypeID.AnnoEllipse) ||
                        (tid == TypeID.AnnoFreeForm) ||
                        (tid == TypeID.StdRoof2) ||
                        (tid == TypeID.RefPoint) ||
                        (tid == TypeID.RefLine));
        }

        /// <summary>
        /// Room-derived types are not refused here unless they also derive from Group; wall, roof
        /// wire and reference types are refused.
        /// </summary>
        public static Boolean HasProperties(TypeID tid)
        {
            return !((tid == TypeID.None) ||
                     Base.IsTypeDerivedFrom(tid, TypeID.Group) ||
                        (tid == TypeID.Wall) ||
                        (tid == TypeID.Fence) ||
                        (tid == TypeID.Photo) ||
                        (tid == TypeID.Lbl) ||
                        (tid == TypeID.WallSurface) ||
                        (tid == TypeID.RefLine) ||
                        (tid == TypeID.SnapLine) ||
                        (tid == TypeID.RefPoint) ||
                        (tid == TypeID.RoofWall) ||
                        (tid == TypeID.RailingWall) ||
                        (tid == TypeID.StaircaseWall) ||
                        (tid == TypeID.ExteriorSurface) ||
                        (tid == TypeID.WallOpening) ||
                        (tid == TypeID.RoofWireLine) ||
                        (tid == TypeID.RoofWireFace) ||
                        (tid == TypeID.WireArea) ||
                        (tid == TypeID.RoofLine));
        }

        /// <summary>
        /// Any type that HasProperties accepts, plus AnnoRectNew.
        /// </summary>
        public static Boolean HasContextMenu(TypeID tid)
        {
            return (HasProperties(tid) || (tid == TypeID.AnnoRectNew));
        }

        /// <summary>
        /// Level is the only type refused.
        /// </summary>
        public static Boolean CanUndoInsertDelete(TypeID tid)
        {
            return (tid != TypeID.Level);
        }

        /// <summary>
        /// Matches IsMoveable except that SnapLine and CoveringCutSketchObject are allowed when
        /// several objects move together.
        /// </summary>
        public static Boolean CanMoveMultiple(TypeID tid)
        {
            return !((tid == TypeID.None) ||
                     (Base.IsTypeDerivedFrom(tid, TypeID.Room)) ||
                        (tid == TypeID.Photo) ||
                        (tid == TypeID.Lbl) ||
                        (tid == TypeID.AnnoLineNew) ||
                        (tid == TypeID.AnnoArrow) ||
                        (tid == TypeID.AnnoRectNew) ||
                        (tid == TypeID.AnnoEllipse) ||
                        (tid == TypeID.AnnoFreeForm) ||
                        (tid == TypeID.StdRoof2) ||
                        (tid == TypeID.RefPoint) ||
                        (tid == TypeID.RefLine));
        }
    }
}
