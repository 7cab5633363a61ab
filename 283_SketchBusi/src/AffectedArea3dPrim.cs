using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System.Collections.Generic;

namespace Sketch.Busi
{
    /// <summary>
    /// Base class for the 3D AffectedArea edit primitives.
    /// </summary>
    public abstract class AffectedArea3dPrim : EditPrimitive
    {
        /// <summary>
        /// Gets the type of the area.
        /// </summary>
        /// <value>
        /// The type of the area.
        /// </value>
        public abstract AffectedAreaType AreaType { get; }

        /// <summary>
        /// Gets the container types this instance can be applied to.
        /// </summary>
        /// <returns></returns>
        public abstract TypeIDs GetValidTypes();

        /// <summary>
        /// Helper for CreateAffectedAreas:
        /// Gets the polygons of the container which can be affected by this instance.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns>Polygons of the container which can be be affected by this instance</returns>
        public abstract Sketch.Sys.Polygons GetContainerPolygons(Base container);

        /// <summary>
        /// Initializes a new instance of the <see cref="AffectedArea3dPrim"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="document">The document.</param>
        public AffectedArea3dPrim(SKT_EP_TYPE type, Document document)
            : base(type, document)
        {
        }

        /// <summary>
        /// Creates the affected areas for each container polygon that is computed by GetContainerPolygons()
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns>Vector of resulting AffectedAreas.</returns>
        public virtual System.Collections.Generic.IEnumerable<AffectedArea> CreateAffectedAreas(Base container)
        {
            // Always returns a list, never null; an empty list means the container offered no
            // polygon of the kind this primitive affects.
            List<AffectedArea> shapes = new List<AffectedArea>();
            Polygons polys = GetContainerPolygons(container);
            // Early exit so that no AffectedArea is ever added to the level when nothing can be
            // affected.
            if (polys.Count == 0)
                return shapes;

            polys.ForEach((p) =>
            {
                // Each container polygon becomes its own AffectedArea, owned by the container's
                // level rather than by the container itself, so three ceiling faces give three
                // areas.
                AffectedArea aa = container.GetLevel().AddChildObject<AffectedArea>();
                aa.AreaType = this.AreaType;
                // The container link is set before the interior polygon, so the polygon is applied
                // with the container already known.
                aa.SetContainObject(container);
                aa.SetInteriorPolygon(p);
                shapes.Add(aa);
            });

            return shapes;
        }

        /// <summary>
        /// Gets the polys of the container floors which can be affected by this instance.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns>Polys of the container floors which can be be affected by this instance</returns>
        protected Polygons GetFloorPolygons(Base container)
        {
            Polygons polys = new Polygons();
            // Only rooms yield a floor polygon; any other container gives an empty set, which
            // makes CreateAffectedAreas return nothing.
            if (container is Room)
            {
                Room room = container as Room;
                polys.Add(room.InteriorPolygon);
            }

            return polys;
        }

        /// <summary>
        /// Gets the polygons (faces) of wall which can be affected by this instance.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns>Poly of the wall surface which can be be affected by this instance</returns>
        protected Polygons GetWallPolygons(Base container)
        {
            Polygons polys = new Polygons();
            // Only wall surfaces yield a polygon; any other container gives an empty set.
            if (container is WallSurface)
            {
                WallSurface ws = container as WallSurface;
                polys.Add(ws.GetPolygon());
            }

            return polys;
        }

        /// <summary>
        /// Gets the polys of the room ceilings which can be affected by this instance.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns>Polys of the container ceilings which can be be affected by this instance</returns>
        public static Polygons GetCeilingPolygons(Base container)
        {
            Polygons polys = new Polygons();
            if (container is Room)
            {
                Room c = container as Room;
                // Each ceiling style contributes all of its faces, so one area may be created per
                // face, for example three groups for an attic ceiling.
                switch (c.CeilingType)
                {
                case CeilingTypeID.FLAT_CEILING:
                    {
                        polys.Add(c.GetFlatCeilingPolygon());
                        break;
                    }
                case CeilingTypeID.PEAKED_CEILING:
                    {
                        Polygons poly1, poly2;
                        c.GetPeakedCeilingPolygons(out poly1, out poly2);
                        polys.AddRange(poly1);
                        polys.AddRange(poly2);
                        break;
                    }
                case CeilingTypeID.ATTIC_CEILING:
                    {
                        Polygons poly1, poly2, poly3;
                        c.GetAtticCeilingPolygons(out poly1, out poly2, out poly3);
                        polys.AddRange(poly1);
                        polys.AddRange(poly2);
                        polys.AddRange(poly3);
                        break;
                    }
                case CeilingTypeID.SLOPED_CEILING:
                    {
                        polys.Add(c.GetSlopedCeilingPolygon());
                        break;
                    }
                case CeilingTypeID.TRAY_CEILING:
                    {
                        Polygons p0, p2;
                        Polygon p1;
                        // The tray ceiling returns its middle face as a single polygon between two
                        // polygon sets, so it is added with Add rather than AddRange.
                        c.GetTrayCeilingPolys3D(out p0, out p1, out p2);
                        polys.AddRange(p0);
                        polys.Add(p1);
                        polys.AddRange(p2);
                        break;
                    }
                // Unrecognised ceiling types fall back to the flat ceiling polygon, so a room
                // always yields at least one ceiling polygon.
                default:
                    {
                        polys.Add(c.GetFlatCeilingPolygon());
                        break;
                    }
                }
            }

            return polys;
        }

    }
}
