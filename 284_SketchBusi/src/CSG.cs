using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    /// <summary>
    /// The roof clipper (CSG, constructive solid geometry), which the tree lacks: the roof, deck and
    /// framing code build solids from roof faces, turn them into brushes (BRUSH, a solid-leaf BSP
    /// tree whose splitters are the solid's faces, turned outward) and clip polygons against them.
    /// Only the operations its callers use are written here, as plainly as they can be.
    /// Solids are prisms over a footprint: the roof faces (or a flat cap) on top, a wall section
    /// per footprint side (id = side index) and a bottom section at the given floor height.
    /// </summary>
    public partial class CSG
    {
        /// <summary>
        /// Distance (sketch units) within which a point counts as on a plane.
        /// </summary>
        public const double PLANE_EPSILON = 1.0;

        #region Intersect polygons

        public static INTERSECT_POLYGON CreateIntersectPolygon(Polygon poly)
        {
            return CreateIntersectPolygon(poly, poly.CalcPlaneEquation());
        }

        public static INTERSECT_POLYGON CreateIntersectPolygon(Polygon poly, PlaneEq eq, bool wallSection = false, bool bottomSection = false,
            bool dutchSection = false, bool eaveSection = false, long id = -1)
        {
            return new INTERSECT_POLYGON(poly)
            {
                eq = eq,
                wallSection = wallSection,
                bottomSection = bottomSection,
                dutchSection = dutchSection,
                eaveSection = eaveSection,
                id = id
            };
        }

        /// <summary>
        /// The roof's faces as intersect polygons: each footprint polygon of a face lifted onto the
        /// face plane, with the face's id.
        /// </summary>
        public static void GetFacePolygons2(Roof2 roof, INTERSECT_POLYGONS faces)
        {
            foreach (Roof2.Face face in roof.GetFaces())
            {
                foreach (Polygon fpPoly in face.FPPolys)
                {
                    var poly = new Polygon();
                    for (int i = 0; i < fpPoly.Count; i++)
                    {
                        PointD pt = fpPoly.GetPoint(i);
                        poly.AddPoint(new PointD(pt.X, pt.Y, face.eq.GetZ(pt.X, pt.Y)));
                    }
                    var ip = CreateIntersectPolygon(poly, face.eq, id: (long)face.GetUniqueID());
                    ip.onConcave = face.OnConcave;
                    faces.Add(ip);
                }
            }
        }

        /// <summary>
        /// As GetFacePolygons2; the n-sided roofs on a concave footprint read their faces the same
        /// way (each face keeps its OnConcave mark).
        /// </summary>
        public static void GetFacePolygons3(Roof2 roof, INTERSECT_POLYGONS faces)
        {
            GetFacePolygons2(roof, faces);
        }

        #endregion

        #region Solids

        /// <summary>
        /// The solid under the roof's faces, down to minHeight, over the roof footprint.
        /// overlapOnly: the solid is only used to find and clip what overlaps it; it is built the
        /// same way.
        /// </summary>
        public static void GetRoofSolidGeometry(Roof2 roof, double minHeight, INTERSECT_POLYGONS solid, bool overlapOnly)
        {
            var faces = new INTERSECT_POLYGONS();
            GetFacePolygons2(roof, faces);
            GetRoofSolidGeometry(roof, minHeight, faces, solid, overlapOnly);
        }

        public static void GetRoofSolidGeometry(Roof2 roof, double minHeight, INTERSECT_POLYGONS faces, INTERSECT_POLYGONS solid, bool overlapOnly = false)
        {
            double height = roof.GetLevel().FloorElev + ((StdRoof2)roof).GetMaxHeight();
            CreateRoofSolidGeometry(height, minHeight, faces, solid, roof.GetFPPoly());
        }

        /// <summary>
        /// A dutch gable roof's solid, as GetRoofSolidGeometry. Its gable section is not set apart
        /// from the faces, so dutchGable is left as it is (an empty list gives a brush with no
        /// splitter, which the callers skip).
        /// </summary>
        public static void GetDutchHipSolidGeometry(Roof2 roof, double minHeight, INTERSECT_POLYGONS solid, INTERSECT_POLYGONS dutchGable, bool overlapOnly = false)
        {
            GetRoofSolidGeometry(roof, minHeight, solid, overlapOnly);
        }

        /// <summary>
        /// The prism over fp from minHeight up to the faces: the faces themselves are its top (or
        /// a flat cap at height where there are none), each fp side a wall section up to the faces'
        /// height along it (id = side index), and a bottom section at minHeight.
        /// </summary>
        public static void CreateRoofSolidGeometry(double height, double minHeight, INTERSECT_POLYGONS faces, INTERSECT_POLYGONS solid, Polygon fp)
        {
            var outline = new Polygon(fp);
            if (!outline.IsCCWXY())
                outline.Reverse();

            var tops = new List<INTERSECT_POLYGON>();
            foreach (INTERSECT_POLYGON face in faces)
            {
                if (face.wallSection || face.bottomSection || face.poly.Count < 3)
                    continue;
                var top = new INTERSECT_POLYGON(face);
                if (Normal(top.poly).Z < 0)
                    top.poly.Reverse();
                tops.Add(top);
                solid.Add(top);
            }

            if (tops.Count == 0)
            {
                var cap = new Polygon();
                for (int i = 0; i < outline.Count; i++)
                    cap.AddPoint(outline.GetPoint(i).SetZ(height));
                solid.Add(CreateIntersectPolygon(cap, cap.CalcPlaneEquation()));
            }

            for (int i = 0; i < outline.Count; i++)
            {
                PointD p0 = outline.GetPoint(i);
                PointD p1 = outline.GetPoint((i + 1) % outline.Count);
                // Top of the wall: the face points standing on this side, in order along it.
                var along = new List<(double t, double z)>
                {
                    (0, HeightAt(tops, p0, height)),
                    (1, HeightAt(tops, p1, height))
                };
                var side = new LineSeg(p0.SetZ(0), p1.SetZ(0));
                double length = side.GetLength();
                foreach (var top in tops)
                {
                    for (int k = 0; k < top.poly.Count; k++)
                    {
                        PointD pt = top.poly.GetPoint(k);
                        double t = side.SnapTXY(pt);
                        PointD onSide = p0 + (p1 - p0) * t;
                        if (t > 0 && t < 1 && (onSide - pt).MagnitudeXY <= PLANE_EPSILON && length > 0)
                            along.Add((t, pt.Z));
                    }
                }
                along.Sort((a, b) => a.t.CompareTo(b.t));

                var wall = new Polygon();
                wall.AddPoint(p0.SetZ(minHeight));
                wall.AddPoint(p1.SetZ(minHeight));
                for (int k = along.Count - 1; k >= 0; k--)
                    wall.AddPoint((p0 + (p1 - p0) * along[k].t).SetZ(Math.Max(along[k].z, minHeight)));
                solid.Add(CreateIntersectPolygon(wall, new PlaneEq(p0.SetZ(minHeight), new PointD(p1.Y - p0.Y, p0.X - p1.X, 0)), wallSection: true, id: i));
            }

            var bottom = new Polygon();
            for (int i = outline.Count - 1; i >= 0; i--)
                bottom.AddPoint(outline.GetPoint(i).SetZ(minHeight));
            solid.Add(CreateIntersectPolygon(bottom, new PlaneEq(0, 0, -1, minHeight), bottomSection: true));
        }

        /// <summary>
        /// The height of the highest face over pt (in XY), or height where no face is over it.
        /// </summary>
        private static double HeightAt(List<INTERSECT_POLYGON> tops, PointD pt, double height)
        {
            double z = double.MinValue;
            foreach (var top in tops)
            {
                if (top.poly.IsPtInside(pt.SetZ(0), false) || IsOnOutline(top.poly, pt))
                    z = Math.Max(z, Plane(top.poly).GetZ(pt.X, pt.Y));
            }
            return z == double.MinValue ? height : z;
        }

        private static bool IsOnOutline(Polygon poly, PointD pt)
        {
            for (int i = 0; i < poly.Count; i++)
            {
                if ((poly.GetPoint(i) - pt).MagnitudeXY <= PLANE_EPSILON)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The eave sections of a roof: for each footprint side that takes an eave overhang, the
        /// strip between that side and the under-structure outline, from the bottom of
        /// edgeGeometry up to its top.
        /// </summary>
        public void CreateEaveSections(Roof2 roof, INTERSECT_POLYGONS edgeGeometry, List<BRUSH> eaveBrushes)
        {
            Polygon fp = roof.GetFPPoly();
            uint[] flags = roof.GetEdgeType(fp);
            double[] offsets = roof.GetEdgeOffsets(fp, flags, null);
            CreateEaveSections(roof.GetFaces(), fp, roof.GetUSPoly(), flags, offsets, edgeGeometry, eaveBrushes);
        }

        /// <summary>
        /// For each side of poly flagged as an eave (flag 2) with an overhang, a box brush over the
        /// strip between that side and the same side of offsetPoly, from the lowest to the highest
        /// point of segments.
        /// </summary>
        public void CreateEaveSections(List<Roof2.Face> faces, Polygon poly, Polygon offsetPoly, uint[] flags, double[] offsets,
            INTERSECT_POLYGONS segments, List<BRUSH> eaveBrushes)
        {
            if (offsetPoly == null || offsetPoly.Count != poly.Count)
                return;
            double low = double.MaxValue, high = double.MinValue;
            foreach (INTERSECT_POLYGON ip in segments)
            {
                low = Math.Min(low, ip.poly.GetMinZ());
                high = Math.Max(high, ip.poly.GetMaxZ());
            }
            if (low >= high)
                return;

            for (int i = 0; i < poly.Count && i < flags.Length; i++)
            {
                if (!SktMath.IsFlagOn(flags[i], 2u) || (i < offsets.Length && offsets[i].EQ0()))
                    continue;
                var strip = new Polygon();
                strip.AddPoint(poly.GetPoint(i));
                strip.AddPoint(poly.GetPoint((i + 1) % poly.Count));
                strip.AddPoint(offsetPoly.GetPoint((i + 1) % poly.Count));
                strip.AddPoint(offsetPoly.GetPoint(i));
                if (Math.Abs(strip.Area()) < PLANE_EPSILON)
                    continue;
                var box = new INTERSECT_POLYGONS();
                var cap = new INTERSECT_POLYGONS();
                var capPoly = new Polygon();
                for (int k = 0; k < strip.Count; k++)
                    capPoly.AddPoint(strip.GetPoint(k).SetZ(high));
                cap.Add(CreateIntersectPolygon(capPoly, capPoly.CalcPlaneEquation()));
                CreateRoofSolidGeometry(high, low, cap, box, strip);
                foreach (var ip in box)
                    ip.eaveSection = true;
                eaveBrushes.Add(GetBrush(box));
            }
        }

        /// <summary>
        /// The eave height at a footprint edge: the face of geometry (or, failing that, of faces)
        /// with a side on the edge gives its plane and the height at the edge's middle; the edge is
        /// a rake when the face rises along it. False when no face stands on the edge.
        /// </summary>
        public static bool GetEaveHeight(List<Roof2.Face> faces, LineSeg fpEdge, INTERSECT_POLYGONS geometry, out double height, out PlaneEq eq,
            out bool isRake, bool checkXYOnly)
        {
            height = 0;
            eq = PlaneEq.Empty;
            isRake = false;
            var edge = new LineSeg(fpEdge.P0.SetZ(0), fpEdge.P1.SetZ(0));
            var candidates = new List<(Polygon poly, PlaneEq eq)>();
            foreach (INTERSECT_POLYGON ip in geometry)
            {
                if (!ip.wallSection && !ip.bottomSection)
                    candidates.Add((ip.poly, ip.eq));
            }
            foreach (Roof2.Face face in faces)
            {
                foreach (Polygon fpPoly in face.FPPolys)
                    candidates.Add((fpPoly, face.eq));
            }

            foreach (var (poly, plane) in candidates)
            {
                if (plane.C.EQ0())
                    continue;
                for (int i = 0; i < poly.Count; i++)
                {
                    LineSeg side = poly.GetSide(i);
                    var sideXY = new LineSeg(side.P0.SetZ(0), side.P1.SetZ(0));
                    if (!sideXY.IsSegOnSegXY(edge))
                        continue;
                    PointD mid = edge.GetMidPoint();
                    eq = plane;
                    height = plane.GetZ(mid.X, mid.Y);
                    isRake = !plane.GetZ(edge.P0.X, edge.P0.Y).EQ(plane.GetZ(edge.P1.X, edge.P1.Y), PLANE_EPSILON);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The room's solid: its polygon from the bottom to the top of its bounding cube.
        /// </summary>
        public BRUSH GetRoomBrush(Room room, Polygon roomPoly)
        {
            BoundingCube cube = room.GetBoundingCube();
            var top = new INTERSECT_POLYGONS();
            var cap = new Polygon();
            for (int i = 0; i < roomPoly.Count; i++)
                cap.AddPoint(roomPoly.GetPoint(i).SetZ(cube.Hi.Z));
            top.Add(CreateIntersectPolygon(cap, cap.CalcPlaneEquation()));
            var solid = new INTERSECT_POLYGONS();
            CreateRoofSolidGeometry(cube.Hi.Z, cube.Lo.Z, top, solid, roomPoly);
            return GetBrush(solid);
        }

        #endregion

        #region Brushes and clipping

        /// <summary>
        /// The BSP brush of a solid whose faces point out of it (the solids made here do; the
        /// callers' flag is taken and not needed).
        /// </summary>
        public BRUSH GetBrush(INTERSECT_POLYGONS solid, bool outward = false)
        {
            var polys = new List<INTERSECT_POLYGON>();
            foreach (INTERSECT_POLYGON ip in solid)
            {
                if (ip.poly.Count >= 3 && Normal(ip.poly).Magnitude > 0)
                    polys.Add(ip);
            }
            return Build(polys) ?? new BRUSH { isLeaf = true, isSolid = false };
        }

        private static BRUSH Build(List<INTERSECT_POLYGON> polys)
        {
            // Slivers left by splitting have no plane of their own and bound nothing.
            polys = polys.FindAll(p => Normal(p.poly).Magnitude > PLANE_EPSILON);
            if (polys.Count == 0)
                return null;
            var node = new BRUSH { pSplitter = polys[0] };
            PlaneEq plane = Plane(polys[0].poly);
            var front = new List<INTERSECT_POLYGON>();
            var back = new List<INTERSECT_POLYGON>();
            for (int i = 1; i < polys.Count; i++)
            {
                Split(polys[i], plane, PLANE_EPSILON, out var f, out var b, out bool coplanar);
                if (coplanar)
                    continue;
                if (f != null) front.Add(f);
                if (b != null) back.Add(b);
            }
            node.pFront = Build(front) ?? new BRUSH { isLeaf = true, isSolid = false };
            node.pBack = Build(back) ?? new BRUSH { isLeaf = true, isSolid = true };
            return node;
        }

        /// <summary>
        /// Whether some part of the polygon lies inside the brush's solid.
        /// </summary>
        public bool Overlap(BRUSH brush, INTERSECT_POLYGON poly)
        {
            if (brush == null)
                return false;
            var inside = new List<INTERSECT_POLYGON>();
            var outside = new List<INTERSECT_POLYGON>();
            Clip(brush, poly, PLANE_EPSILON, inside, outside);
            return inside.Count > 0;
        }

        /// <summary>
        /// Clips every polygon of polys against the brush in place: with invert the parts inside
        /// the solid are kept, without it the parts outside. Pieces keep the attributes of the
        /// polygon they come from; a polygon with nothing left is removed. postSubtract: pieces
        /// lying on the solid's surface count as outside it.
        /// </summary>
        public void Intersect(BRUSH brush, INTERSECT_POLYGONS polys, bool invert, bool postSubtract = false, double eps = PLANE_EPSILON)
        {
            if (brush == null || brush.isLeaf && !brush.isSolid && brush.pSplitter == null)
            {
                if (invert)
                    polys.Clear();
                return;
            }
            var result = new INTERSECT_POLYGONS();
            foreach (INTERSECT_POLYGON poly in polys)
            {
                var inside = new List<INTERSECT_POLYGON>();
                var outside = new List<INTERSECT_POLYGON>();
                Clip(brush, poly, eps, inside, outside, postSubtract);
                result.AddRange(invert ? inside : outside);
            }
            polys.Clear();
            polys.AddRange(result);
        }

        private static void Clip(BRUSH node, INTERSECT_POLYGON poly, double eps, List<INTERSECT_POLYGON> inside, List<INTERSECT_POLYGON> outside,
            bool surfaceIsOutside = false)
        {
            if (node.isLeaf || node.pSplitter == null)
            {
                (node.isSolid ? inside : outside).Add(poly);
                return;
            }
            PlaneEq plane = Plane(node.pSplitter.poly);
            Split(poly, plane, eps, out var front, out var back, out bool coplanar);
            if (coplanar)
            {
                // On the splitter: facing the same way it belongs to the surface (outside when
                // asked), facing the other way it goes to the back.
                poly.onPlane = true;
                bool sameFacing = Normal(poly.poly).DotProduct(plane.GetNormal()) >= 0;
                if (sameFacing == surfaceIsOutside)
                    front = poly;
                else
                    back = poly;
            }
            if (front != null)
                Clip(node.pFront, front, eps, inside, outside, surfaceIsOutside);
            if (back != null)
                Clip(node.pBack, back, eps, inside, outside, surfaceIsOutside);
        }

        /// <summary>
        /// Splits the polygon by the plane into its front and back parts (null when empty), each a
        /// copy with the polygon's attributes; coplanar when it lies in the plane.
        /// </summary>
        private static void Split(INTERSECT_POLYGON ip, PlaneEq plane, double eps, out INTERSECT_POLYGON front, out INTERSECT_POLYGON back, out bool coplanar)
        {
            front = back = null;
            Polygon poly = ip.poly;
            int n = poly.Count;
            var d = new double[n];
            bool anyFront = false, anyBack = false;
            for (int i = 0; i < n; i++)
            {
                d[i] = plane.Eval(poly.GetPoint(i));
                if (d[i] > eps) anyFront = true;
                else if (d[i] < -eps) anyBack = true;
            }
            coplanar = !anyFront && !anyBack;
            if (coplanar)
                return;
            if (!anyBack)
            {
                front = ip;
                return;
            }
            if (!anyFront)
            {
                back = ip;
                return;
            }

            var f = new Polygon();
            var b = new Polygon();
            for (int i = 0; i < n; i++)
            {
                int j = (i + 1) % n;
                PointD pi = poly.GetPoint(i);
                PointD pj = poly.GetPoint(j);
                double di = Math.Abs(d[i]) <= eps ? 0 : d[i];
                double dj = Math.Abs(d[j]) <= eps ? 0 : d[j];
                if (di >= 0) f.AddPoint(pi);
                if (di <= 0) b.AddPoint(pi);
                if (di * dj < 0)
                {
                    PointD x = pi + (pj - pi) * (di / (di - dj));
                    f.AddPoint(x);
                    b.AddPoint(x);
                }
            }
            if (f.Count >= 3)
                front = new INTERSECT_POLYGON(ip) { poly = f };
            if (b.Count >= 3)
                back = new INTERSECT_POLYGON(ip) { poly = b };
        }

        /// <summary>
        /// The polygon's normal by Newell's method (zero for a degenerate polygon), so its
        /// direction follows the point order.
        /// </summary>
        private static PointD Normal(Polygon poly)
        {
            double x = 0, y = 0, z = 0;
            int n = poly.Count;
            for (int i = 0; i < n; i++)
            {
                PointD a = poly.GetPoint(i);
                PointD b = poly.GetPoint((i + 1) % n);
                x += (a.Y - b.Y) * (a.Z + b.Z);
                y += (a.Z - b.Z) * (a.X + b.X);
                z += (a.X - b.X) * (a.Y + b.Y);
            }
            return new PointD(x, y, z);
        }

        private static PlaneEq Plane(Polygon poly)
        {
            PointD normal = Normal(poly);
            PointD center = PointD.Origin;
            for (int i = 0; i < poly.Count; i++)
                center += poly.GetPoint(i);
            center = center * (1.0 / poly.Count);
            return new PlaneEq(center, normal);
        }

        #endregion
    }
}
