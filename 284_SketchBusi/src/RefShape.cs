namespace Sketch.Busi
{
    using Sketch.Sys;
    using Sketch.Data.Res;


    using Sketch.CoreEnumerations;


    [Serializable]
    public class RefShape : Shape
    {
        /// <summary>
        /// Display flag bits checked against the view; each is a single bit.
        /// </summary>
        private const uint MeasurementsDisplayFlag = 512u;
        private const uint NamesDisplayFlag = 1024u;

        /// <summary>
        /// Built once and shared by every RefShape created through the copy constructor.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();



        // constructor for copying
        public RefShape(ObjectsContainer container, SktID objID) :
            this(container, TypeID.RefShape, objID, _typeIDs)
        {
            // Starts at 1; SetContainObject renumbers it once the containing group is known.
            this.AbbrevNum = 1;
            // Abbrev prefix show "R" for "Reference Area".
            this.AbbrevPrefix = RS.REFERENCE_AREA_ABBREV;
        }// constructor I end.



        public RefShape(ObjectsContainer container, TypeID typeID, SktID objID, TypeIDs typeIDs) :
            base(container, typeID, objID, typeIDs)
        {
        }// constructor II end.


        public void CopyFromSector(Sector sector, Level level)
        {
            //   This function does much of the work done by Sector.FindReferenceByWall(),
            // ....except that it doesnt figure out the exterior poly.

            Polygon poly = sector.GetPolygon();
            void ReversePolyIfNeeded(PointD p1, PointD p2, Polygon polygon)
            {
                // The sign of the dot product tells whether the two normals face the same way; a
                // negative value means the outline winds opposite to the surface it lies on.
                double polyNormal = p1.DotProduct(p2);
                if (polyNormal < 0.0D)
                {
                    polygon.Reverse();
                }
            }
            void ReversePolyComparedToUp(PointD t, Polygon polygon)
            {
                // A negative Z normal means the outline winds downward; reversing it makes it face
                // up before it is projected or stored.
                if (t.Z < 0.0D)
                {
                    // Reverses the outer poly captured from the sector, not the polygon argument;
                    // every call site passes that same poly, so the effect is the same.
                    poly.Reverse();
                }
            }

            if (sector.ContainWallID != 0)
            {
                // user appears to have clicked inside a wall.

                WallBase wallBase = GetByID<WallBase>(sector.ContainWallID);
                if (wallBase != null)
                {
                    if(wallBase.IsA(TypeID.Wall))
                    {
                        WallSurface surface = wallBase.GetSurface(sector.ContainWallSurface);
                        this.SurfaceID = surface.ID;

                        ReversePolyIfNeeded(surface.GetSurfaceNormal(), poly.GetSurfaceNormal(), poly);
                    }
                    else if(wallBase.IsA(TypeID.RoofWall))
                    {
                        this.SurfaceID = wallBase.ID;

                        // We have the centerpt of the orange overlay, and we compare its 3D eq to the RoofWall's 3D eq.
                        // If the poly 3D eq is facing opposite direction, * by negative one to align it correctly.

                        PlaneEq detailWallPlaneEq = new PlaneEq(wallBase.Line().P0, wallBase.GetNormal());
                        // The wall plane's normal is compared against the outline normal; if they
                        // point opposite ways the outline is flipped.
                        ReversePolyIfNeeded(detailWallPlaneEq.GetNormal(), poly.GetSurfaceNormal(), poly);
                    }
                }
            }
            else if (sector.ContainExteriorSurfaceID != 0)
            {
                // user clicked inside Exterior path
                this.SurfaceID = sector.ContainExteriorSurfaceID;
                ExteriorSurface ep = GetByID<ExteriorSurface>(sector.ContainExteriorSurfaceID);
                if (ep != null)
                {
                    ReversePolyIfNeeded(ep.GetFaceNormal(), poly.GetSurfaceNormal(), poly);
                }
            }
            else if (sector.ContainWireFace != 0)
            {
                // user clicked inside a "wire face"
                this.FaceID = sector.ContainWireFace;
                RoofWireFace wireFace = level.GetFaceByFaceID(sector.ContainWireFace);
                if (wireFace != null)
                {
                    PlaneEq eq = wireFace.FacePlaneEq;
                    // Orientation is fixed before projecting, so the up test uses the outline's
                    // own plane rather than the face's slope.
                    ReversePolyComparedToUp(poly.CalcPlaneEquation().GetNormal(), poly);
                    // Moves the outline's Z values onto the face plane so the reference area lies
                    // on the sloped face.
                    poly.ProjectZToPlane(eq);
                }
            }
            else if (sector.ContainRoofFace != 0)
            {
                // user clicked inside a "roof face" of an "class StdRoof2"
                this.FaceID = sector.ContainRoofFace;
                this.SurfaceID = sector.ContainGroupID;
                StdRoof2 roof2 = GetByID<StdRoof2>(sector.ContainGroupID);
                if (roof2 != null)
                {
                    Roof2.Face face = roof2.GetFace(sector.ContainRoofFace);
                    if (face != null)
                    {
                        PlaneEq eq = face.eq;
                        ReversePolyComparedToUp(poly.CalcPlaneEquation().GetNormal(), poly);
                        poly.ProjectZToPlane(eq);
                    }
                }
            }
            else
            {
                Room room = GetByID<Room>(sector.ContainGroupID);
                if (room != null)
                {
                    this.SurfaceID = room.ID;
                    ReversePolyComparedToUp(poly.CalcPlaneEquation().GetNormal(), poly);
                }
                else
                {
                    // With no room found, the level becomes the owner so SurfaceID is still set to
                    // a nonzero owner.
                    this.SurfaceID = level.ID;
                }
            }

            // Set before SetContainObject runs, since numbering looks the group up by this ID.
            this.ContainGroupID = sector.ContainGroupID;

            // Set after every branch, so the stored polygon carries any reversal and projection
            // done above.
            this.SetInteriorPolygon(poly);

            // These are the props shared by RefShape and Sector:

            this.AutoStretch = sector.AutoStretch;
            this.Hole = sector.Hole;
            this.FlooringHole = sector.FlooringHole;
            this.RefAreaColor = sector.RefAreaColor;
            this.RefAreaTextureID = sector.RefAreaTextureID;
            this.HideMeasurements = sector.HideMeasurements;

            // RefShapeContainer relies on this order to draw interior areas above exterior ones.
            this.SortOrder = sector.SortOrder; // needed  by RefShapeContainer to put Interior above Ext.
            this.MarkedReplace = sector.MarkedReplace;
            this.UserMarkedReplace = sector.UserMarkedReplace;

            this.AutoStretch = sector.AutoStretch;
            this.PreCustomGroupContainGroupID = sector.PreCustomGroupContainGroupID; // needed when "undoing" a"Make Custom Group"
        }// CopyFromSector end.


        protected static new void AddToTypeIDs(TypeIDs typeIDs)
        {
            // The base types are added first, then RefShape, so the set covers the whole type
            // chain.
            Shape.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.RefShape);
        }


        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }


        public override void SetContainObject(Base baseObject)
        {
            base.SetContainObject(baseObject);

            Group group = GetByID<Group>(this.ContainGroupID);
            if (group == null)
                this.AbbrevNum = 1;
            else
            {
                // Numbers this shape within its group by sketch type and ID; without a group it
                // falls back to 1.
                this.AbbrevNum = group.GetUniqueNumber(SketchType, ID);
            }
        }// SetContainObject end.



        /// <summary>
        /// This fxn replaces DrawingObject.GetFormattedSubLabelText(view, out formatted)
        /// for the case where the Shape Refers to an Area instead of being an area
        /// (usually the case when its contained in a RoomBath or StdRoof2.)
        /// In this case, it doesnt show the Area, because it would be a duplicate of that of the container,
        /// .... but it shows the Name, which the Container does NOT have (its empty)
        /// </summary>
        /// <param name="view"></param>
        public override void GetFormattedSubLabelText(View view, out string formatted)
        {
            // NOTE: order of if eval is important, since the
            // GetAbbrev section modifies the "formatted" string,
            // and assumes there will always be a first part of
            // the string (either 'code' or ''):
            string subLabelStr = "";
            // The string is already empty at this point, so this branch leaves it unchanged and
            // measurements never appear in this label.
            if (!view.IsDisplayFlagOn(MeasurementsDisplayFlag))
            {
                subLabelStr = "";
            }

            if (view.IsDisplayFlagOn(NamesDisplayFlag))
            {
                string thisAbbrev = GetAbbrev();
                // A space separates the abbreviation only when a code is present; the string
                // itself never holds the code here, so it may begin with a space.
                if (Code.Length > 0)
                    subLabelStr += " ";
                // For example, prefix "R" and number 2 would show as "(R2)" if GetAbbrev joins
                // them that way.
                subLabelStr += "(" + thisAbbrev + ")";

            }
            formatted = subLabelStr;
        }// GetFormattedSubLabelText end.



    }// class end
}// namespace Sketch.Busi end.
