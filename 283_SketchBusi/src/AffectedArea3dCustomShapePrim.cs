using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;

namespace Sketch.Busi
{
    /// <summary>
    /// A 3D Free drawing Edit Primitive that can be used to create 
    /// AffectedArea for a 3D objects 
    /// </summary>
    public class AffectedArea3dCustomShapePrim : AffectedArea3dPrim
    {
        Polygon _poly = new Polygon();

        /// <summary>
        /// Initializes a new instance of the <see cref="AffectedArea3dCustomShapePrim"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="document">The document.</param>
        public AffectedArea3dCustomShapePrim(SKT_EP_TYPE type, Document document)
            : base(type, document)
        {
            // The area type is fixed here from the edit primitive type; any other type leaves
            // AreaType at its default value.
            switch (type)
            {
            case SKT_EP_TYPE.SKT_EPT_AFFECTED_CEILING_AREA_3D:
                this.AreaType = AffectedAreaType.Ceiling;
                break;
            case SKT_EP_TYPE.SKT_EPT_AFFECTED_WALL_AREA_3D:
                this.AreaType = AffectedAreaType.Wall;
                break;
            case SKT_EP_TYPE.SKT_EPT_AFFECTED_FLOOR_AREA_3D:
                this.AreaType = AffectedAreaType.Floor;
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Gets the type of the area.
        /// </summary>
        /// <value>
        /// The type of the area.
        /// </value>
        public override AffectedAreaType AreaType { get; }

        /// <summary>
        /// Gets the container types this instance can be applied to.
        /// </summary>
        /// <returns></returns>
        public override TypeIDs GetValidTypes()
        {
            // Wall areas may only be applied to wall surfaces; floor and ceiling areas accept any
            // Base and rely on GetContainerPolygons to filter out non-rooms.
            if (GetEPType() == SKT_EP_TYPE.SKT_EPT_AFFECTED_WALL_AREA_3D)
            {
                return new TypeIDs(TypeID.WallSurface);
            }
            else
            {
                return new TypeIDs(TypeID.Base);
            }
        }

        /// <summary>
        /// Adds the specified point to the polygon.
        /// </summary>
        /// <param name="point">The point.</param>
        public void AddPoint(Sketch.Sys.PointD point)
        {
            _poly.AddPoint(point);
        }

        /// <summary>
        /// Gets the polygons.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns></returns>
        public override Polygons GetContainerPolygons(Base container)
        {
            // The area type picks which container faces apply; an unknown type yields no polygons,
            // so no areas are created.
            switch (AreaType)
            {
            case AffectedAreaType.Ceiling:
                return AffectedArea3dPrim.GetCeilingPolygons(container);
            case AffectedAreaType.Floor:
                return GetFloorPolygons(container);
            case AffectedAreaType.Wall:
                return GetWallPolygons(container);
            default:
                return new Polygons();
            }
        }

        /// <summary>
        /// Gets the polygon of the custom shape
        /// </summary>
        /// <returns>A copy of the polygon of the custom shape</returns>
        public Polygon GetPolygon()
        {
            // Returns a copy, so callers may reverse or transform it without changing the drawn
            // shape.
            return new Sketch.Sys.Polygon(_poly);
        }

        /// <summary>
        /// Sets the polygon of the custom shape
        /// </summary>
        public void SetPolygon(Polygon poly)
        {
            // Stores a copy, so later edits to the caller's polygon do not alter this primitive.
            _poly = new Sketch.Sys.Polygon(poly);
        }

        /// <summary>
        /// Adds an AffectedArea instance to the Base instance that displays
        /// the polygon and the surface normal of the edit primitive
        /// </summary>
        /// <param name="containObj">The object.</param>
        /// <returns>The AffectedArea if created, null otherwise.</returns>
        public AffectedArea AddAffectedArea(Base containObj)
        {
            // At least three points are needed to form an area; fewer, or a missing container,
            // creates nothing and returns null.
            if (containObj == null || _poly.Count < 3)
                return null;

            // The drawn polygon is first oriented to face the same way as the container surface,
            // so its winding matches the wall.
            Polygon poly = AlignPolyToSurfaceNormal(containObj);
            AffectedArea aa = containObj.GetLevel().AddChildObject<AffectedArea>();
            aa.AreaType = this.AreaType;
            aa.SetContainObject(containObj);
            aa.SetInteriorPolygon(poly);

            return aa;
        }


        /// <summary>
        ///  Gets the container surface normal.
        /// </summary>
        /// <param name="containObj">The object.</param>
        /// <returns></returns>
        public PointD GetContainerSurfaceNormal(Base containObj)
        {
            // Only wall surfaces have a meaningful normal here; floor and ceiling areas get the
            // origin vector, so the alignment check leaves them unreversed.
            if (AreaType == AffectedAreaType.Wall)
            {
                WallSurface ws = containObj as WallSurface;
                if (ws != null)
                {
                    return ws.GetSurfaceNormal();
                }
            }

            return PointD.Origin;
        }

        /// <summary>
        /// Gets the container surface plane representation as: ax + by + cz + d = 0
        /// </summary>
        /// <param name="containObj">The object.</param>
        /// <returns></returns>
        public PlaneEq GetContainerSurfacePlane(Base containObj)
        {
            // Non-wall areas, or a container that is not a wall surface, give an empty plane.
            if (AreaType == AffectedAreaType.Wall)
            {
                WallSurface ws = containObj as WallSurface;
                if (ws != null)
                {
                    Polygon wsp = ws.GetSurfacePolyNoCopy();
                    return wsp.CalcPlaneEquation();
                }
            }

            return PlaneEq.Empty;
        }

        /// <summary>
        /// Aligns AffectedArea polygon with the container object's surface normal
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private Polygon AlignPolyToSurfaceNormal(Base obj)
        {
            PointD dv1 = GetContainerSurfaceNormal(obj);
            PointD dv2 = _poly.GetSurfaceNormal();

            // A negative dot product means the drawn polygon faces away from the surface, so a
            // reversed copy is used; a zero normal from a non-wall never triggers this.
            if (dv1.DotProduct(dv2).LT0())
            {
                Polygon poly = GetPolygon();
                poly.Reverse();
                return poly;
            }
            return GetPolygon();
        }
    }
}
