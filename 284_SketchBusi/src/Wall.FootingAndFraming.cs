#region Using directives

using System;
using System.Collections.Generic;

using Sketch.Interface;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Sys;

#endregion


namespace Sketch.Busi
{
	public partial class Wall
        : WallBase
	{
		#region METHODS
        #region misc. essentials

        /// <summary>
        /// returns True if wall side faces an exterior room.
        /// </summary>
        /// <param name="extSide"> [OUT] 0 if side0 is exterior, 1 if side1 is exterior, -1 if neither side is exterior</param>
        /// <returns></returns>
        public override bool IsExterior(out int extSide)
        {
            extSide = -1;
            // Side 1 is tested first, so a wall that is exterior on both sides reports extSide =
            // 1.
            if (this.IsSideExterior(1))
            {
                extSide = 1;
            }
            else if (this.IsSideExterior(0))
            {
                extSide = 0;
            }
            return (extSide != -1);
        }
        public bool IsSideExterior(int side)
        {
            // A side with no room counts as exterior. A side facing a deck room also counts as
            // exterior, because the deck is treated as outdoors.
            if (GetRoomID(side).IsNone())
            {
                return true;
            }
            Room pRoom = GetRoom(side);
            if (pRoom != null && pRoom.IsA(TypeID.Deck))
            {
                return true;
            }
            return false;
        }
        public override string GetSheathing(int side)
        {
            return GetSurface(side).Sheathing;
        }
        //------------------------------------------------------------
        /// <summary>
        /// Computes the maximum opening height for this wall. This is the user height if free-standing,
        /// otherwise it's the larger of the max room ceiling height for the rooms on either side of this wall.
        /// </summary>
        //------------------------------------------------------------
        public override double GetMaxOpeningHeight()
        {
            if (IsFreeStanding())
            {
                return GetSurfaceHeight(0);
            }
            Room room0 = GetRoom(0);
            Room room1 = GetRoom(1);
            // A missing room on a side contributes DimDefs.MaxOpeningHeight. So any wall with an
            // empty side returns at least that value, whatever the other room's ceiling is.
            double ceilingHeight0 = (room0 == null) ? DimDefs.MaxOpeningHeight : room0.GetMaxCeilingHeight();
            double ceilingHeight1 = (room1 == null) ? DimDefs.MaxOpeningHeight : room1.GetMaxCeilingHeight();
            return (Math.Max(ceilingHeight0, ceilingHeight1));
        }

        public int ScopeWallIndex { get; set; }
        /// <summary>
        /// Member that denotes whether we have speciifed no roof face on a wall used for deck rendering purposes.
        ///  Though it's technically a deck acccessory and not a wall, we're going to reuse the wall class vs create a new one.
        /// </summary>
        public bool NoRoofFace
        {
            get {return _noRoofFace;}
            set { _noRoofFace = value; }
        }

        public bool HasHandRail()
        {
            // check to see if any of our wall surfaces have handrail
            var wallSurfaces = GetWallSurfaces();
            foreach (WallSurface surface in wallSurfaces)
            {
                if (surface.HasRail)
                    return true;
            }

            // check to see if any of our wall openings have handrail
            List<WallOpening> overlap = GetAllOverlappingWallOpenings().ToList();
            foreach (WallOpening pOpening in overlap)
            {
                if (pOpening.HasRail)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the hand rail state of all of the wall openings that overlap the wall. The wall surfaces are also
        /// updated, in case this wall doesn't have any wall openings, but its surfaces still need their rail state altered.
        /// </summary>
        /// <param name="hasHandRails"></param>
        public void SetHandRails(bool hasHandRails)
        {
            // SET Wall Openings to our state ...
            List<WallOpening> overlap = GetAllOverlappingWallOpenings().ToList();
            foreach (WallOpening pOpening in overlap)
            {
                pOpening.HasRail = hasHandRails;
            }

            // SET all our wall surfaces too ...
            var wallSurfaces = GetWallSurfaces();
            foreach (WallSurface surface in wallSurfaces)
            {
                surface.HasRail = hasHandRails;
            }
        }
        public DeckEndBoardFraming EndBoardFraming 
        {
            get {return _deckEndBoardFraming;}
            set {_deckEndBoardFraming = value;}
        }

        public double GetBaseHeight()
        {
            List<WallOpening> pOpenings = GetAllOverlappingWallOpenings().ToList();
            foreach( WallOpening pOpening in pOpenings )
            {
                // Only an opening attached to both wall vertices, meaning one that spans the whole
                // wall, supplies the base height. The first such opening wins. With none, the
                // result is 0.
                if(pOpening.IsEndAttachedToVertex(this,0)
                    && pOpening.IsEndAttachedToVertex(this,1))
                    return pOpening.BaseHeight;
            }

            return 0.0;
        }
        #endregion
        #region Inits Section

        public virtual void SetPrefOptionsToDefaults()
        {
        }
        //------------------------------------------------------------
        public string FoundationSill 
        {
            get {return _foundationSill;}
            // Null is stored as "NONE_OPTION", so readers never see a null sill name.
            set {_foundationSill = value ?? "NONE_OPTION";}
        }
        public FoundationSillID FoundationSillState
        {
            get {return _foundationSillState;}
            set {_foundationSillState = value;}
        }
        //------------------------------------------------------------
        public FootingConstructionID FootingConstruction 
        {
            get {return _footingConstruction;}
            set {_footingConstruction = value;}
        }
        //------------------------------------------------------------
        public double FootingHeight 
        {
            get {return _footingHeight;}
            set {_footingHeight = value;}
        }
        //------------------------------------------------------------
        public double FootingWidth 
        {
            get {return _footingWidth;}
            set {_footingWidth = value;}
        }
        //------------------------------------------------------------
        public string FootingRebarSize 
        {
            get {return _rebarSize;}
            set {_rebarSize = value;}
        }
        //------------------------------------------------------------
        public int RebarNumber 
        {
            get {return _rebarNumber;}
            set {_rebarNumber = value;}
        }
        //------------------------------------------------------------
        public string JBarType 
        {
            get {return _jBarType;}
            set {_jBarType = value;}
        }
        //------------------------------------------------------------
        public double JBarSpacing 
        {
            get {return _spacerDist;}
            set {_spacerDist = value;}
        }
        //------------------------------------------------------------
        public TopPlateID TopPlates
        {
            get {return _numTopPlates;}
            set {_numTopPlates =value;}
        }
        //------------------------------------------------------------
        public string Sheathing 
        {
            get {return GetSheathing();} 
            set {SetSheathing(value);}
        }
        //------------------------------------------------------------
        public string WallRebarSize 
        {
            get {return _wallRebarSize;}
            set {_wallRebarSize = value ?? "NONE_OPTION";}
        }
        //------------------------------------------------------------
        public double WallRebarVertSpacing 
        {
            get {return _wallSpacerDistVertical;}
            set {_wallSpacerDistVertical = value;}
        }
        //------------------------------------------------------------
        public double WallRebarHorzSpacing 
        {
            get {return _wallSpacerDistHorizontal;}
            set {_wallSpacerDistHorizontal = value;}
        }
        //------------------------------------------------------------
        public string BlockSize 
        {
            get {return _cmuBlockSize;}
            set {_cmuBlockSize = value ?? "NONE_OPTION";}
        }
        //------------------------------------------------------------
        public bool IsActAreaEdge
        {
            get {return _isActAreaEdge;}
            set {_isActAreaEdge = value;}
        }
        //------------------------------------------------------------
        public WALL_TYPE WallTypeEnum
        {
            get {return _wallTypeEnum;}
            set {_wallTypeEnum = value;}
        } 
        #endregion Inits Section   
        #region CopyFns

        /// <summary>
        /// used by Apply Picks
        /// 
        /// </summary>
        /// <param name="dest"></param>
        protected void CopyStandardTo(Wall dest)
        {
            dest.V0 = V0;
            dest.V1 = V1;
            dest.Room0 = Room0;
            dest.Room1 = Room1;

            dest.CenterPoly.Set(CenterPoly);
            // Only the low 16 flag bits are copied, so the higher per-instance state bits on dest
            // are reset to zero rather than inherited from this wall.
            dest._flags = _flags & 0xFFFFu;
            dest._thickness = _thickness;
            dest._deckEndBoardFraming       = _deckEndBoardFraming;
            dest._wallConstruction = _wallConstruction;

            //  clear the temporary drag and edit flags
            SktMath.ClearFlag(ref _flags, 0x1E0000u);
        }
        #endregion CopyFns
        #region Logic Fns
        protected PARMZONE ParmZone( double t )
        {
            if(t.EQ0())
                return PARMZONE.PZ_EQZERO;
            if(t.EQ1())
                return PARMZONE.PZ_EQONE;
            if(t.LT0())
                return PARMZONE.PZ_LTZERO;
            if(t.GT1())
                return PARMZONE.PZ_GTONE;

            return PARMZONE.PZ_OINTV01;
        }
        protected bool MrgAllowedToIntersect( Wall tempWall, ValidateInfo valInf )
        {
            //	An exception to the rule is that if a wall is ignoreMod and also has one or both of
            //	its ends equal to an ignoreV0 or ignoreV1 then we don't care about self-intersections
            //	(the check would be at square 1) since the model won't be writing this wall, but it still
            //	may check against the ignore list (even when ignore list entries are ignoreMod) and
            //	find intersections with walls which it should merge. Returning FALSE here leads to
            //	a merge and the correct OmModel action while not generating self-intersect expectations.
            if(valInf.IsModIgnore(tempWall.ID))
            {
                // This returns true only when the wall being tested is mod-ignored and this wall
                // touches an ignored vertex. Every other case returns false, which leads to a
                // merge.
                if (valInf.IsIgnoreVert(V0) || valInf.IsIgnoreVert(V1))
                    return true;
            }
            return false;
        }
        protected  void DrawFraming(DisplayParams dp, FramingItems items, PointD vec, bool useDepth )
        {
            Transform orgTrans = ElevationTrans;
            int num = items.Count;
            // The offset is built from a unit vector, so each item's outline sits exactly half its
            // depth (or width) away on each side of its centre line.
            vec = vec.Normalize();
            for ( int i = 0; i < num; i++ )
            {
                FramingItem item = items[i];

                //  determine if the item in list is the same as ours
                if ( item.ObjectID != ID )
                    continue;

                PointD translatedVec = vec;
                // Sideways-turned items use their width instead of their depth, because the other
                // dimension lies across the wall.
                if ( useDepth && !item.TurnedSideways  )
                    translatedVec = translatedVec * item.GetActualDepth() / 2.0;
                else
                    translatedVec = translatedVec * item.GetActualWidth() / 2.0;

                //	form translated polygon
                LineSeg newBaseLine = item.CenterLine.Translate( translatedVec );
                PointD p0 = newBaseLine.P0;
                PointD p1 = newBaseLine.P1;
                Polygon polygon = new Polygon();
                polygon.AddPoint( p0 ); 
                polygon.AddPoint( p1 );

                // This steps back twice the offset, from +half to -half, for the opposite edge.
                // The points are added P1 before P0 so the four points go around the rectangle
                // instead of crossing over.
                newBaseLine = newBaseLine.Translate( translatedVec *-2.0 );
                p0 = newBaseLine.P0;
                p1 = newBaseLine.P1;
                polygon.AddPoint( p1 );
                polygon.AddPoint( p0 );
                // Points are built in plan coordinates and only then moved into elevation space.
                polygon.Transform( orgTrans);
                dp.engine.Polygon(polygon, RenderFillType.RFT_OUTLINE);
            }
        }

        protected void DrawDebugStuff( DisplayParams dp  )
        {
            dp.engine.SetZOrder( 8 );
        }
        protected void SnapVertex( ref PointD actualMove  )
        {
            Wall shortWall = null;
            double shortestLength = double.MaxValue;
            for ( int i = 0; i < 2; i++ )
            {
                LevelVertex vertex = GetVertex( i );
                if ( vertex == null )
                    continue;

                List<Wall> pWalls = vertex.GetWalls().ToList();

                foreach( Wall pWall in pWalls )
                {
                    //  determine if it's really,really short only
                    if ( !pWall.IsReallyReallyShort() )
                        continue;

                    //  determine it it's an actual zero length wall ...
                    //  an actual zero length wall is composed by having its
                    //  two vertex id's the same as well as its base line points
                    if ( pWall.IsZeroLength() )	//  another words has zero length
                        continue;

                    // Among the really short, non-zero walls at either vertex, the shortest one is
                    // the snap target.
                    if ( pWall.GetLength() < shortestLength )
                    {
                        shortWall = pWall;
                        shortestLength = pWall.GetLength();
                    }
                }
            }

            //  we've got a really,really short wall to check against ...
            if ( shortWall != null )
            {
                PointD pt;
                int opposingSide = shortWall.GetSharedEnd( this );
                // This gives the short wall's far end, the one not shared with this wall, which is
                // the point to snap onto.
                opposingSide = opposingSide.Other();
                int sharedSide = GetSharedEnd( shortWall );

                PointD ptBase0 = shortWall.GetBaseLineEndPoint( opposingSide );
                PointD ptBase1 = GetBaseLineEndPoint( sharedSide );
                PointD ptOther1 = GetBaseLineEndPoint( sharedSide.Other() );

                PointD perpVector = GetNormal();
                LineSeg otherBaseLine = new LineSeg( ptBase1, ptOther1 );
                PointD perpEnd = perpVector + ptBase0;
                LineSeg temp = new LineSeg( ptBase0, perpEnd );
                // Dropping a line from the far end along this wall's normal onto this wall's line
                // gives the offset that would remove the short wall. For example, far end (100,50)
                // meeting the line at (100,0) gives an offset of (0,50).
                temp.Intersects( otherBaseLine, out pt, false );
                double xDist = ptBase0.X - pt.X;
                double yDist = ptBase0.Y - pt.Y;
                // The snap applies only when the requested move is within 127 units (Manhattan
                // distance) of that offset. The move is then replaced so the shared end lands
                // exactly on the short wall's far end.
                if ( ((Math.Abs(actualMove.X -xDist) + Math.Abs( actualMove.Y - yDist))) < 127.0 )
                {
                    actualMove = new PointD(ptBase0.X - ptBase1.X, ptBase0.Y-ptBase1.Y, actualMove.Z );
                }
            }
        }

        protected void WallMergeInfo(Wall otherWall, SktID oldRoomID,
                int oldSurface,out SktID roomID, out int surface)
        {
            //	if this wall has a room on oldIndex and it is possible that
            //	there are still surfaces after the merge operation then we
            //	use it. By returning the same surface we cause the new room's
            //	surface to overwrite this wall's surface there.
            if (otherWall.GetRoom(oldSurface) != null)
            {
                roomID = oldRoomID;	// save off so we can change surfaces
                surface = GetSide(roomID);

                //	it is possible that the read,write room id for this wall
                //	had already been changed, if so, we are on the wrong side
                if (GetRoomID(surface) != roomID)
                {
                    //	get a valid room to use for the merge and use
                    //	it's surface
                    SktID id = otherWall.GetRoomID(oldSurface);
                    if (id.IsNone())
                        id = otherWall.GetRoomID(oldSurface.Other());

                    surface = GetSide(id);
                    roomID = GetRoomID(surface);
                }
            }

            //	if there wasn't a room on oldSurface for the mergeWall then
            //	we put ourselves on it, but only if there was no room already
            //	there because it would have been the other one of us left there
            //	otherwise
            else
            {
                //	save off how things are
                SktID thisRoom0 = Room0;
                SktID thisRoom1 = Room1;

                const int side0 = 0;
                const int side1 = 1;

                // An empty side on this wall takes the merge, with the parent's ID as the room.
                // Side 0 is preferred over side 1.
                if (thisRoom0.IsNone())
                {
                    surface = (int)side0;
                    //  for walls there seems to be no point in using anything but the activity area
                    roomID = Parent.ID;
                    return;
                }

                if (thisRoom1.IsNone())
                {
                    surface = (int)side1;
                    roomID = Parent.ID;
                    return;
                }

                roomID = otherWall.GetRoomID(oldSurface.Other());
                surface = GetOtherSide(roomID);
                roomID = GetRoomID(surface);
            }
        }
        protected void DrawFooting(RenderEngine engine)
        {
            if (FootingConstruction != FootingConstructionID.FC_NONE)
            {
                // The footing polygon is built lazily on first draw and cached in _footingInfo.
                // Clear it to force a rebuild after the geometry changes.
                if ((_footingInfo == null || _footingInfo.footingPoly.IsEmpty()))
                    CreateFootingPoly();
            }

            if (_footingInfo == null || _footingInfo.footingPoly.IsEmpty() )
                return;

            Polygon footingPoly = _footingInfo.footingPoly;
            engine.SetPenColor(SysCore.STDCOLOR_BLUE);
            engine.SetLineStyle(RenderLineStyle.RLS_DOT);

            PointD wallP0 = GetBaseLineEndPoint(0);
            PointD wallP1 = GetBaseLineEndPoint(1);
            PointD p0, p1;
            if (IsArcedWall)
            {
                int max = footingPoly.Count;
                for (int i = 0; i < max; i++)
                { 
                    footingPoly.GetSide(i, out p0, out p1);
                    engine.Line(p0, p1);
                }
            }
            else
            {
                PointD wallVec = PointD.NormalizedVector(wallP0, wallP1).RotateXY90();

                {
                    int max = footingPoly.Count;
                    for (int i = 0; i < max; i++)
                    {
                        PointD vec = footingPoly.GetSideVector(i);
                        if (!wallVec.IsRightAngleTo(vec))
                        {
                            // For straight walls only the sides perpendicular to the wall axis are
                            // tested. Indices 0 and 5 are the end-0 cap, and 2 and 3 are the end-1
                            // cap. These cap lines are drawn only when that end is capped. The
                            // long sides are always drawn.
                            if (!(_footingInfo.capEnd0 && ((i == 0) || (i == 5)))
                                && !(_footingInfo.capEnd1 && ((i == 2) || (i == 3))))
                                continue;
                        }

                        LineSeg best = footingPoly.GetSide(i);
                        engine.Line(best);
                    }
                }
            }
        }
        protected void CreateArcFootingPoly(Polygon pPoly, WallBase pWall, double elevation   )
        {
            Arc pArc0 = pWall.GetArcInfo(0);
            Arc pArc1 = pWall.GetArcInfo(1);

            GeomD pointList = new GeomD();
            GeomD pointListReversed = new GeomD();

            // Each arc is sampled in 1/32 of its own length. The second arc is added in reverse,
            // so the outline runs along one arc and back along the other as a closed loop.
            double increment = pArc0.Length / 32.0;
            double increment1 = pArc1.Length / 32.0;
            pArc0.GetPointsOnArc( increment, pointList );
            pArc1.GetPointsOnArc( increment1, pointListReversed );

            for (int i = 0; i < pointList.Count; i++)
            {
                var point = pointList[i].SetZ(elevation);
                pPoly.AddPoint(point);
            }


            for (int i = pointListReversed.Count - 1; i >= 0; i--)
            {
                var point = pointListReversed[i].SetZ(elevation);
                pPoly.AddPoint(point);
            }
        }
        protected void CreateFootingPoly()
        {
            // A wall with no footing never gets a footing polygon. DrawFooting then draws nothing
            // unless an older one is cached.
            if (FootingConstruction == FootingConstructionID.FC_NONE )
                return;

	        PointD	p0 = GetBaseLineEndPoint(0);
	        PointD	p1 = GetBaseLineEndPoint(1);
        
	        PointD	wallSurf0End0;
	        PointD	wallSurf0End1;
	        PointD	wallSurf1End0;
	        PointD	wallSurf1End1;
	        bool	capEnd0;
	        bool	capEnd1;
            Wall wallBase;
	        if( !GetFootingSurfacePts( out wallSurf0End0, out wallSurf0End1, out wallSurf1End0, out wallSurf1End1,
                    out capEnd0, out capEnd1, out wallBase ) )
		        return;

            Room room0 = GetRoom(0);
            Room room1 = GetRoom(1);
			
            //  now get the appropriate floor elevation to use when creating the footing
            double floorElevation = GetLevel().FloorElev; // default to the floor elevation
            if (room0 != null || room1 != null)
            {
                if (room0 != null && room1 != null) //  two rooms
                {
                    //  use the lesser of the two levels if two different rooms w different floor levels
                    double fl0 = room0.FloorLevelOffset;
                    double fl1 = room1.FloorLevelOffset;
                    // With two rooms, the lower floor offset is used so the footing sits under the
                    // lower floor. For example, offsets 0 and -300 give FloorElev - 300.
                    floorElevation += fl0.LT(fl1) ? fl0 : fl1;
                }
                else
                {
                    //  get the square of the lonely wall
                    Room room = room0 ?? room1;
                    floorElevation += room.FloorLevelOffset;
                }
            }

        ////  now get the appropriate floor thickness to use when determining where the top of the footing will be ...
        double floorThick = 0;

        // For concrete floors the thicker slab of the two rooms sets the depth.
        if( (room0 != null)  &&
            (room0.FloorConstruction == FloorConstructionID.FLC_CONCRETE) )
        {
            floorThick = room0.SlabThickness;
        }

        if( (room1 != null)  &&
            (room1.FloorConstruction == FloorConstructionID.FLC_CONCRETE) && 
            (room1.SlabThickness > floorThick) )
        {
            floorThick = room1.SlabThickness;
        }

        // For non-concrete walls, joist depth plus sill depth of each joist-floored room is added
        // on top of the slab. The larger room total is used. When no material loads, the fallbacks
        // are 1016 for the joist and 190.5 for the sill, so the default adds 1206.5.
        if( this.WallConstruction != WallConstructionID.WC_CONCRETE ) 
        {
            IHost host = this.Host;

            double usedFloorThickness0 = 0.0;
            if (room0 != null && room0.FloorConstruction == FloorConstructionID.FLC_FRAMED )
            {
                FramingItem framingItem = new FramingItem();
                    framingItem.Material = host.LoadDDItemFromPersistName("SKDDJST",room0.GetFloorJoists(),(long)room0.ID, room0.Name);
                double joistWidth = 1016.0; // default
                if( framingItem.Material != null )
                    joistWidth = framingItem.GetActualWidth();

                framingItem.Material =host.LoadDDItemFromPersistName("SKDDFSP",FoundationSill, (long)room0.ID, room0.Name);
                double sillWidth = 190.5;
                if( framingItem.Material != null )
                    sillWidth = framingItem.GetActualWidth();

                usedFloorThickness0 = sillWidth + joistWidth;
            }

            double usedFloorThickness1 = 0.0;
            if (room1 != null && room1.FloorConstruction == FloorConstructionID.FLC_FRAMED )
            {
                FramingItem framingItem = new FramingItem();
                    framingItem.Material = host.LoadDDItemFromPersistName("SKDDJST",room1.GetFloorJoists(), (long)room1.ID, room1.Name);
                double joistWidth = 1016.0; // default
                if( framingItem.Material != null )
                    joistWidth = framingItem.GetActualWidth();

                framingItem.Material = host.LoadDDItemFromPersistName("SKDDFSP",FoundationSill, (long)room1.ID, room1.Name);
                double sillWidth = 190.5;
                if( framingItem.Material != null )
                    sillWidth = framingItem.GetActualWidth();

                usedFloorThickness1 = sillWidth + joistWidth;
            }

            floorThick += (usedFloorThickness0 > usedFloorThickness1) ? usedFloorThickness0 : usedFloorThickness1;
        }

        // The footing top is the floor elevation minus everything carried above it.
        floorElevation -= floorThick;

        //  build the footing polygon
        Polygon pPoly = new Polygon();
	        // The point order is fixed: 0 = p0, 1-2 = side-1 surface, 3 = p1, 4-5 = side-0
	        // surface. DrawFooting's cap indices and the AddVectToPoint indices below depend on
	        // this order.
	        PointD polyPt = p0.SetZ(floorElevation );
	        pPoly.AddPoint( polyPt);
	        polyPt = wallSurf1End0.SetZ(floorElevation );
	        pPoly.AddPoint( polyPt);
	        polyPt = wallSurf1End1.SetZ(floorElevation );
	        pPoly.AddPoint( polyPt);
	        polyPt = p1.SetZ(floorElevation);
	        pPoly.AddPoint( polyPt );
	        polyPt = wallSurf0End1.SetZ(floorElevation);
	        pPoly.AddPoint( polyPt);
	        polyPt = wallSurf0End0.SetZ(floorElevation);
	        pPoly.AddPoint( polyPt);

        //  translate the wallend endpoints towards
        PointD translation = PointD.ScaledVector( p0, p1, (FootingWidth / 2.0));
        if (capEnd1)
        {
            pPoly.AddVectToPoint(2, translation);
            pPoly.AddVectToPoint(3, translation);
            pPoly.AddVectToPoint(4, translation);
        }

        if (capEnd0)
        {
            // For end 0 the vector is reversed, so it also points away from the wall.
            translation = -translation; //  negating a pnt negates its components
		    pPoly.AddVectToPoint( 0, translation );
		    pPoly.AddVectToPoint( 1, translation );
		    pPoly.AddVectToPoint( 5, translation );
        }

        if (IsArcedWall)
        {
            // Arced walls discard the straight outline but keep the cap flags computed above.
            pPoly.Clear();
            CreateArcFootingPoly(pPoly, wallBase, floorElevation);
        }
	

        if (_footingInfo == null)
            _footingInfo = new FOOTING_INFO();
        _footingInfo.capEnd0 = capEnd0;
        _footingInfo.capEnd1 = capEnd1;
        // The cached polygon is filled through Absorb instead of being replaced by reference.
        _footingInfo.footingPoly.Absorb( pPoly );
   }
 private bool GetFootingSurfacePts(out   PointD s0e0, out PointD s0e1,  out PointD s1e0, out PointD s1e1,
        out bool capEnd0, out bool capEnd1,out Wall wall )
    {
	    capEnd0 = capEnd1 = false;

	    LevelVertex vertex = GetVertex( 0 );
        Wall thisWall = null;
	    int footingWallCount = 0;
	    if ( vertex == null )
	    {
            s0e0 = PointD.Origin;
            s0e1 = PointD.Origin;
            s1e0 = PointD.Origin;
            s1e1 = PointD.Origin;
		    wall = null;
		    return false;
	    }

        WallBases wallBases = new  WallBases();

	    // do all the split wall surface updates for the left of the wall
        Walls vertexWalls = new Walls(vertex.GetWalls());
        foreach( Wall pWall in vertexWalls )
	    {
            // Each neighbour at the vertex is cloned and given its footing width as thickness. The
            // mitred surface solve then gives footing corners without changing the real walls.
            // Neighbours without a footing are marked missing so they do not affect the join.
            Wall footingWall = pWall.CloneKeepIDs<Wall>();
            if( pWall.FootingConstruction == FootingConstructionID.FC_NONE ) 
            {
                footingWall.SetIsMissing(true);
            }
            else
            {
                footingWall.SetIsMissing(false);
                footingWall.SetThickness(footingWall.FootingWidth, false );
                if (footingWall.ID != this.ID)
                    footingWallCount++;
            }
            footingWall.InitRawSurfaces();

            if( footingWall.ID == this.ID )
		        thisWall = footingWall;
            wallBases.Add( footingWall );
	    }

	    // An end with no other footing wall attached is capped, meaning it is extended and closed
	    // off.
	    if( footingWallCount == 0)
		    capEnd0 = true;

        UpdateWallSurfaces pWallSurfMan = new UpdateWallSurfaces( this.V0 ,wallBases );
	    pWallSurfMan.UpdateSurfaces();

		    vertex = GetVertex( 1);
		    if ( vertex == null )
		    {
                s0e0 = PointD.Origin;
                s0e1 = PointD.Origin;
                s1e0 = PointD.Origin;
                s1e1 = PointD.Origin;
			    wall = null;
			    return false;
		    }

        	vertexWalls = new Walls(vertex.GetWalls());
            WallBases walls1 = new  WallBases();


            footingWallCount = 0;
            // do all the split wall surface updates for the right of the wall
            foreach( Wall pWall in vertexWalls )
            {
                Wall  footingWall;
                if (pWall.ID == this.ID)
                {
                    // The clone of this wall from the end-0 pass is reused, so its end-0 surface
                    // points carry into the end-1 solve.
                    footingWall = thisWall.CloneKeepIDs<Wall>();
                    walls1.Add(footingWall);
                }
                else
                {
                  footingWall = pWall.CloneKeepIDs<Wall>();
                    if (pWall.FootingConstruction == FootingConstructionID.FC_NONE ) 
                    {
                        footingWall.SetIsMissing(true);
                    }
                    else
                    {
                        footingWall.SetIsMissing(false);
                        footingWall.SetThickness(footingWall.FootingWidth, false );
                        footingWallCount++;
                    }
                    footingWall.InitRawSurfaces();
                    walls1.Add( footingWall );
                }
            }

            if(footingWallCount == 0)
                capEnd1 = true;

            UpdateWallSurfaces pWallSurfMan1 = new UpdateWallSurfaces( this.V1 ,walls1 );
            pWallSurfMan1.UpdateSurfaces();

            WallBase wb = Base.GetByID<WallBase>(walls1,this.ID);
                wall = wb as Wall;
            if (wall != null)
            {
                s0e0 = wall.GetSurfacePt(0, 0);
                s0e1 = wall.GetSurfacePt(0, 1);
                s1e0 = wall.GetSurfacePt(1, 0);
                s1e1 = wall.GetSurfacePt(1, 1);
            }
            else
            {
                // If this wall is not found in the result, all points are the origin but the
                // method still returns true.
                s0e0 = s0e1 = s1e0 = s1e1 = PointD.Origin;
            }
            return true;
    }
        protected void CopyRailPropsFromSurfs()
        {
            SharedBalusterProps copyTo = null;
            foreach (WallOpening pOpening in GetAllOverlappingWallOpenings())
            {
                if (pOpening.IsEndAttachedToVertex(this, 0)
                    && pOpening.IsEndAttachedToVertex(this, 1))
                {
                    // Only an opening that spans the whole wall, attached at both vertices,
                    // receives the surface rail properties.
                    copyTo = pOpening.RailProps; // existing props to fill with the wall surface inner props
                    break;
                }
            }

            // no rails to propagate to ?? exit ...
            if (copyTo == null)
                return;

            var pWallSurface0 = GetSurface(0);
            var pWallSurface1 = GetSurface(1);

            // When only one surface has a rail, that surface's properties are copied. Otherwise
            // side 0's properties are used.
            if (pWallSurface0.HasRail != pWallSurface1.HasRail)
            {
                var props0 = pWallSurface0.RailProps;
                var props1 = pWallSurface1.RailProps;
                var copyFrom = (props0.HasRail) ? props0 : props1;
                copyTo.CopyFromKeepIDs(copyFrom);
            }
            else
            {
                var copyFrom = pWallSurface0.RailProps;
                copyTo.CopyFromKeepIDs(copyFrom);
            }
        }

        //  determines if we need to display some base things
        //
    protected bool IsSpecialFlagSet( DisplayParams dp)
    {
	    if( dp.dispFlags.IsFlagOn(128u)
		    || dp.dispFlags.IsFlagOn(8u) 
		    || dp.dispFlags.IsFlagOn(1u)
		    || dp.dispFlags.IsFlagOn(32u)
		    || dp.dispFlags.IsFlagOn(1024u)
		    || dp.dispFlags.IsFlagOn(2048u)
		    || dp.dispFlags.IsFlagOn(4096u)
		    || dp.dispFlags.IsFlagOn(8192u)
		    || dp.dispFlags.IsFlagOn(16384u)
		    || dp.dispFlags.IsFlagOn(32768u)
		    || dp.dispFlags.IsFlagOn(4u)
            || dp.view.IsObjSelected(ID) )
		    return true;

	    return false;
    }
        #endregion Logic Fns
        #region Queries

        public StaircaseWallPos GetWallPos(Staircase pStairs )
    {
	    // A null staircase means the call comes through a room side. ERR is returned unless at
	    // least one adjacent room is a staircase. Every other path gives SIDE.
	    if(pStairs == null)//  assume we're in a call to a staircase via room side 
	    {	
		    //  ensure that we have at least 1 room side that's a staircase
		    //  if we don't check then it's an ERR
		    int side = 0;
		    Room room = GetRoom(side);
		    if(!( room!= null && room.IsA(TypeID.Staircase)))
		    {
			    //	flip the side and check again
			    side = side.Other();
			    room = GetRoom(side);
			    if(!(room != null && room.IsA(TypeID.Staircase) ))
				    return StaircaseWallPos.ERR;
		    }
	    }

		    return StaircaseWallPos.SIDE;
    }

        public StaircaseWallPos GetWallPos( )
    {
	    return GetWallPos((Staircase)null);
    }
        #endregion Queries
        #region Misc/Deprecated
        public  void InitializeFromOpts( IFootingConstrOpts opts )
        {
            if( opts != null )
            {
                FootingConstruction                    = opts.FootingConstruction;

                FootingHeight                          = opts.FootingHeight;
                FootingWidth                           = opts.FootingWidth;
                FootingRebarSize                       = opts.FootingRebarSize;
                RebarNumber                            = opts.FootingRebarCount;
                JBarType                                = opts.FootingJBarType;
                JBarSpacing                            = opts.FootingSpacerDist;
            }
        }

        public  void InitializeFromOpts( IDeckConstrOpts opts )
        {
            if( opts != null )
            {
                EndBoardFraming             = opts.DeckEndBoardFraming;
            }
        }

        public bool ReplaceRoomID( SktID oldID, SktID newID )
        {

            // This returns true, without changing anything, when newID is already on the wall and
            // oldID is not.
            if( Room0 != oldID && Room1 != oldID && Room0 != newID && Room1 != newID )
            {
                return false;
            }

            if( Room0 == oldID )
                Room0 = newID;
            if( Room1 == oldID )
                Room1 = newID;

            return true;
        }

        public void DoubleBreak( PointD pt0, PointD pt1, Wall pWall0, Wall pWall2, Wall pWall4 )
        {
            //  initialize the shared record or we will have problems
		    pWall0.ClearSharedSnapRecordIDs();
		    pWall2.ClearSharedSnapRecordIDs();
            pWall4.ClearSharedSnapRecordIDs();

            // P2's Z is taken as the top elevation. P0/P1 are the base corners and P2/P3 the top
            // corners above P1/P0. The original P0 and P1 Z values are kept in the new pieces.
            PointD elevPt = this.CenterPoly.P2;
            double elevation = elevPt.Z;

            //  save the wall bounds (only the z coord is required)
            elevPt = this.CenterPoly.P0;
             pWall0.CenterPoly.P0 = elevPt;
             pWall0.CenterPoly.P1 = pt0;

            elevPt = elevPt.SetZ(elevation);
            pWall0.CenterPoly.P3 = elevPt;

            elevPt = pt0.SetZ(elevation);
            pWall0.CenterPoly.P2 = elevPt;

                pWall2.CenterPoly.P0 = pt0;
                pWall2.CenterPoly.P1 = pt1;

            pWall2.CenterPoly.P3 = elevPt;

            elevPt = pt1.SetZ(elevation);
            pWall2.CenterPoly.P2 = elevPt;

                pWall4.CenterPoly.P0 = pt1;

            elevPt = this.CenterPoly.P1;
                pWall4.CenterPoly.P1 = elevPt;

            elevPt = elevPt.SetZ(elevation);
            pWall4.CenterPoly.P2 = elevPt;

            elevPt = pt1.SetZ(elevation);
            pWall4.CenterPoly.P3 = elevPt;
        }

        public void DoubleBreak( PointD pt0, PointD pt1, Wall pWall0, Wall pWall1, Wall pWall2, Wall pWall3, Wall pWall4 )
        {
            //  initialize the shared record or we will have problems
		    pWall0.ClearSharedSnapRecordIDs();
		    pWall1.ClearSharedSnapRecordIDs();
		    pWall2.ClearSharedSnapRecordIDs();
		    pWall3.ClearSharedSnapRecordIDs();
            pWall4.ClearSharedSnapRecordIDs();

            PointD elevPt = this.CenterPoly.P2;
            double elevation = elevPt.Z;

            //  save the wall bounds (only the z coord is required)
            elevPt = this.CenterPoly.P0;
                pWall0.CenterPoly.P0 = elevPt;
                pWall0.CenterPoly.P1 = pt0;

            elevPt = elevPt.SetZ(elevation);
            pWall0.CenterPoly.P3 = elevPt;

            elevPt = pt0.SetZ(elevation);
            pWall0.CenterPoly.P2 = elevPt;

                // The pieces at the two break points are zero length (P0 == P1). Their top corners
                // use the same elevated break point.
                pWall1.CenterPoly.P0 = pt0;
                pWall1.CenterPoly.P1 = pt0;

            pWall1.CenterPoly.P2 = elevPt;
            pWall1.CenterPoly.P3 = elevPt;

                pWall2.CenterPoly.P0 = pt0;
                pWall2.CenterPoly.P1 = pt1;
            //  save the wall bounds (only the z coord is required)
            pWall2.CenterPoly.P3 = elevPt;

            elevPt = pt1.SetZ(elevation);
            pWall2.CenterPoly.P2 = elevPt;

                pWall3.CenterPoly.P0 = pt1;
                pWall3.CenterPoly.P1 = pt1;

            //  save the wall bounds (only the z coord is required)
            pWall3.CenterPoly.P2 = elevPt;
            pWall3.CenterPoly.P3 = elevPt;

                pWall4.CenterPoly.P0 = pt1;

            elevPt = this.CenterPoly.P1;
                pWall4.CenterPoly.P1 = elevPt;

            elevPt = elevPt.SetZ(elevation);
            pWall4.CenterPoly.P2 = elevPt;

            elevPt = pt1.SetZ(elevation);
            pWall4.CenterPoly.P3 = elevPt;
        }
        #endregion Misc/Deprecated
        #endregion METHODS
    }
}
