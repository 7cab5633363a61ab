using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Dbg = System.Diagnostics.Debug;
using Sketch.CoreEnumerations;


namespace Sketch.Busi
{
    public partial class RoofWireFrame : Base
    {
        /// <param name="positionTransform">used in RI Clipboard/Print to move RILines from inches to PIs</param>
        public bool ConvertToRoof(out List<string> badVars, Transform positionTransform, bool convertWireFrame2)
        {
            badVars = null;

            var faces = GetFaces();
            // Faces are rebuilt only on the classic path. With convertWireFrame2 set and no faces,
            // the method returns true without making roofs.
            if ( !convertWireFrame2 && !faces.Any() )
            {
                // easiest way to get rid of a pesky bug is always call this route, to create faces
                // on the fly: makes wire lines, points and faces totally in sync again
                CreateFaces();
                faces = GetFaces();
            }


            // An empty frame still counts as success, so callers cannot tell it apart from a
            // converted roof.
            if ( !faces.Any() )
                return true;


            RoofWireFaces wireFaces    = new RoofWireFaces( faces );
			var           wlines       = GetRoofWireLines(-1);
			var           allrilines   = new Dictionary<string, RILineSeg>();
			double        EaveLength   = 0;
			double        V_ridgeLength= 0;
			double        H_ridgeLength= 0;
			double        valleyLength = 0;
			double        flashLength  = 0;
			double        tridLength   = 0;
			double        tvalLength   = 0;
			foreach ( var wl in wlines )
            {
				bool badjoin = false;
				var ridgename = wl.ID.ConvertToString();
				RoofWireLineType lt   = wl.LineType;
				var faceslist = wireFaces.FindFacesByEdge( this, wl );
				LineSeg seg   = null;
				if ( faceslist.Count == 1 )
				{
					seg = GetLineForFace( wl, faceslist[ 0 ] );
					badjoin = true;
				}
				else if ( faceslist.Count > 1 )
				{
					badjoin = true;
					if ( wl.LineType == RoofWireLineType.HipRidge || wl.LineType == RoofWireLineType.Ridge || wl.LineType == RoofWireLineType.Valley )
					{
						// use the line segment going with the highest height
						seg = GetLineForFace( wl, faceslist[ 0 ] );
						LineSeg seg1 = GetLineForFace( wl, faceslist[ 1 ] );
						// The other face's segment replaces this one only when both of its
						// endpoints sit strictly higher. If the two segments cross in height or
						// are equal, the first face's segment is kept.
						if ( seg.P0.Z < seg1.P0.Z && seg.P1.Z < seg1.P1.Z )
							seg = seg1;
					}
					else
					{
						seg = wl.GetLine();
					}
				}
                else
                {
					seg = wl.GetLine();
				}

				if ( seg != null )
				{
					// Only lines whose segment came from the first two branches are added to the
					// totals.
					if ( badjoin )
					{
						double length = seg.GetLength();
						switch ( lt )
						{
							case RoofWireLineType.None:
							case RoofWireLineType.Edge:
								EaveLength += length;
								break;
							case RoofWireLineType.Ridge:
								V_ridgeLength += length;
								break;
							case RoofWireLineType.HipRidge:
								H_ridgeLength += length;
								break;
							case RoofWireLineType.Valley:
								valleyLength += length;
								break;
							case RoofWireLineType.Flash:
							case RoofWireLineType.StepFlash:
								flashLength += length;
								break;
							case RoofWireLineType.TransitionRidge:
								tridLength += length;
								break;
							case RoofWireLineType.TransitionValley:
								tvalLength += length;
								break;
							default:
								break;
						}
					}
					// HipRidge is reported as Ridge when building the RI line, but the totals
					// above still keep it apart in H_ridgeLength. The cast to RILineType relies on
					// the enum values of the two types lining up.
					RILineSeg riLine = new RILineSeg( seg, ( RILineType ) ( lt == RoofWireLineType.HipRidge ? RoofWireLineType.Ridge : lt ), ridgename );
					// Dictionary.Add throws if two wire lines give the same ID string, so line IDs
					// must stay distinct.
					allrilines.Add( ridgename, riLine );
				}
			}


            // in order to disambiguate the negative inches values coming from the wire frame,
            // we offset everything by the level's floor elev, which is negative number.
            double zfloor = GetLevel().FloorElev;
            // Example: a FloorElev of -96 gives an offset of (0, 0, 96), which lifts every face
            // polygon and plane by 96.
            PointD offsetPt = new PointD( 0, 0, -zfloor );

            List<RIFace> riFaces = new List<RIFace>();
            int nam = 1;
            foreach ( RoofWireFace wireFace in wireFaces )
            {
                var ridgeFace = new RIFace
                {
                    Name     = "R" + nam++,
                    AllLines = allrilines
                };
                riFaces.Add( ridgeFace );

                Polygon facePoly = null;
                // Polygon sources are tried in order: the cached lower overhang, then the face's
                // own polygon, then its raw point IDs. Each one is used only if it has at least
                // three points, and a face with none of these is skipped entirely.
                if (_lowerOverhangs.TryGetValue(wireFace.ID, out var overhang))
                {
                    facePoly = overhang.OverhangPolygon;
                }
                if ( Polygon.NullOrEmpty( facePoly, 3 ) )
                {
                    facePoly = GetPolygon( wireFace );
                }
                if ( Polygon.NullOrEmpty( facePoly, 3 ) )
                {
                    facePoly = GetPolygon( wireFace.PointIDs );
                }
                if ( Polygon.NullOrEmpty( facePoly, 3 ) )
                    continue;


                RIPolygon riPoly = new RIPolygon( facePoly );
                riPoly.RemoveDuplicatePointsXY();
                riPoly.CoalesceColinearSidesXY();
                riPoly.Translate( offsetPt );
                // Polygons are forced to clockwise winding in XY before they are copied into the
                // RI face.
                if (riPoly.IsCCWXY())
                {
                    riPoly.Reverse();
                }


                var wireLines = FindFaceEdges( wireFace );
                foreach ( RoofWireLine edge in wireLines )
                {
                    // we generated this name, so that we could pair up with aerial edge dims
                    string riLineName = edge.ID.ConvertToString();
                    // Only edges that produced an RI line above get a name in riPoly.Lines. An
                    // edge whose points could not be resolved is left out of the face's line list.
                    if ( allrilines.TryGetValue( riLineName, out var ridgeLine ) )
                    {
                        if (convertWireFrame2)
                        {
                            if ( edge.Overhang > 0 )
                            {
                                // for WF2 there are no dims per se, and we don't care, since the overhangs are caculated
                                ridgeLine.Offset[ ridgeFace.Name ] = edge.Overhang;
                            }
                        }
                        else
                        {
                            if (_upperOverhangs.TryGetValue(wireFace.ID, out var edgeUpperOverhangs) &&
                                edgeUpperOverhangs.TryGetValue(edge.ID, out var upperOverhang) &&
                                !ridgeLine.Offset.ContainsKey(ridgeFace.Name))
                            {
                                ridgeLine.Offset.Add(ridgeFace.Name, upperOverhang);
                            }
                        }
                        riPoly.Lines.Add( riLineName );
                    }
                }

				ridgeFace.Poly.CopyFrom( riPoly );
				if ( wireFace.IsSlopeSet )
				{
					// facePoly0 and facePoly1 are projected but never used afterwards. Only the
					// translated plane equation is kept.
					var facePoly0 = new Polygon( facePoly );
					var facePoly1 = new Polygon( facePoly );
					var planeeq   = wireFace.FacePlaneEq;
					facePoly0.ProjectZToPlane( planeeq );
					// The plane is translated by the same floor offset as the polygon so that the
					// two stay consistent.
					planeeq = planeeq.Translate2( offsetPt );
					facePoly1.ProjectZToPlane( planeeq );
					ridgeFace.PlaneEq = planeeq;
				}
				else
				{
					// With no slope set, the plane is fitted from the already translated polygon.
					ridgeFace.PlaneEq = riPoly.CalcPlaneEquation();
				}
			}  // end foreach face in wireFrame


            // link them up
            foreach ( var wf in riFaces )
            {
                var adjfaces = FindRIAdjacentFaces( wf, riFaces );
                if ( adjfaces != null )
                    wf.AdjacentFaces.AddRange( adjfaces );
            }



            if ( riFaces.Count > 0 )
            {
                List<RIPrimData> outBadPrims = new List<RIPrimData>();

                // insert a results object so we know which faces wound up creating roofs (in ProcessSelectedPrims)
                var results = AlgorithmFactory.NewRITestResult();

				// Each accumulated length is divided by 1524 before it is passed on, so all seven
				// totals are scaled by the same factor.
				results.LoadWireFrameTotals( BusiCore.GetFaceTotals( riFaces ), V_ridgeLength / 1524, H_ridgeLength / 1524, valleyLength / 1524, EaveLength / 1524, flashLength / 1524, tridLength / 1524, tvalLength / 1524 );

				Level level = GetLevel();
                // Set before roofs are created, and only when this is not a WF2 conversion.
                level.AerialRoofsCreated = !convertWireFrame2; // only counts if there's no WF2

                AlgorithmFactory.CreateRoofs( level, riFaces, outBadPrims, results, dontFindOverlap: false,
											  checkLineTypes: true, useDefaultName: true, positionTransform: positionTransform );

                // need to keep this flag set so that when the roof gets edited (WRU BRK eg, regenerates the roofs)
                // we know to reregenerate the ridges in the wireframe.
                if (!convertWireFrame2)
                {
                    foreach (var roof in results.Roofs)
                    {
                        roof.AerialCreated = true;
                    }
                }
            }

            return true;
        }


        public bool ConvertToNewRoofWireFrame()
        {
            return AlgorithmFactory.ConvertRWF(this);
        }

        #region Points

        public IEnumerable<RoofWirePoint> GetPoints(int wireAreaID)
        {
            foreach (var point in ChildrenOfType<RoofWirePoint>())
            {
                if (wireAreaID < 0 || point.WireAreaID == wireAreaID)
                    yield return point;
            }
        }

        /// <summary>
        /// retrieve the RoofWirePoint objects from the RoofWireFrame that match the points in the supplied face
        /// </summary>
        /// <param name="pointIds">the points from the face</param>
        /// <returns>the corresponding RoofWireFrame points on the frame (if they happen to be out of sync)</returns>
        public RoofWirePoints GetPointsForFace(SktIDs pointIds)
        {
            RoofWirePoints faceWirePoints = new RoofWirePoints();
            var allPts = ChildrenOfType<RoofWirePoint>();

			foreach ( var pt in allPts )
            {
                if (pointIds.Contains(pt.ID))
                    faceWirePoints.Add(pt);
            }

            return faceWirePoints;
		}

		public int PointCount
		{
			get { return GetPoints( -1 ).Count(); }
		}

		public RoofWirePoint GetPoint( SktID id )
		{
			return GetByID<RoofWirePoint>( id );
		}

		public PointD GetPointXY(SktID id)
		{
			var point = GetPoint(id);
			if (point != null)
				return point.PointXY;
			// A missing point returns the origin rather than null, so callers cannot tell it apart
			// from a real point at (0,0).
			return PointD.Origin;
		}

		public bool GetPoint( SktID id, RoofWireFace face, out PointD point )
		{
			point = PointD.Origin;
			var wireFramePoint = GetPoint( id );
			if ( wireFramePoint == null )
				return false;

			PointD pt = wireFramePoint.PointXY;
			PlaneEq planeeq = face.FacePlaneEq;
			// Only the Z value comes from the face plane. X and Y are kept from the stored point.
			point = pt.ProjectZToPlane( ref planeeq );

			return true;
		}

		public LineSeg GetLineForFace( RoofWireLine line, RoofWireFace face )
		{
			if ( GetPoint( line.Pt0Id, face, out var pt0 ) && GetPoint( line.Pt1Id, face, out var pt1 ) )
				return new LineSeg( pt0, pt1 );
			else
				return null;
		}

		public void SetPointXY( SktID id, PointD pt )
		{
			var point = GetPoint( id );
			if ( point != null )
				point.SetPointXY( pt );
		}

		public void RemovePoint( SktID id )
		{
			var faces = FindFaces( id );
			foreach ( var face in faces )
			{
				face.RemovePoint( id );
			}

			DeleteByID( id );
		}

		public void RemovePoints( Fixup<SktID> fixup )
		{
			foreach ( var kvp in fixup )
			{
				var existing = kvp.Key;
				var replacement = kvp.Value;
				var faces = FindFaces( existing );
				foreach ( var face in faces )
				{
					// Faces get the replacement ID even if they already contain it, unlike
					// ReplaceFacePoint.
					face.ReplacePointID( existing, replacement );
				}

				DeleteByID( existing );
			}
		}

		public void ReplaceFacePoint( SktID oldId, SktID replacementId )
		{
			var faces = FindFaces( oldId );
			foreach ( var face in faces )
			{
                // If a face already holds the replacement, swapping the ID in would list that
                // point twice, so the old ID is dropped instead.
                if ( face.PointIDs.Contains( replacementId ) )
                    face.RemovePoint( oldId );
                else
                    face.ReplacePointID(oldId, replacementId);
			}
		}

		public void ReplaceWireAreaPoint( SktID oldId, SktID replacementId )
		{
			var areas = FindWireAreas( oldId );
			foreach ( var area in areas )
			{
				if ( area.PointIDs.Contains( replacementId ) )
					area.RemovePoint( oldId );
				else
					area.ReplacePointID( oldId, replacementId );
			}
		}

		public void CleanupPoints()
		{
			// get all the points from the wire frame
			var allt = ChildrenOfType<RoofWirePoint>();
			var allpts = new RoofWirePoints( allt );

			for ( var loopIdx = 0; loopIdx < allpts.Count; loopIdx++ )
			{
				var curr = allpts[ loopIdx ];
				// The inner loop walks backwards so that RemoveAt(sublopIdx) does not shift the
				// indices still to be visited.
				for ( var sublopIdx = allpts.Count - 1; sublopIdx >= loopIdx + 1; sublopIdx-- )
				{
					var comparePt = allpts[ sublopIdx ];
					// Points merge only when they are in the same wire area. Coincident points in
					// different areas are kept.
					if ( comparePt.PointXY.IsEqualByDistanceXY( curr.PointXY ) && comparePt.WireAreaID == curr.WireAreaID )
					{
						// all lines that connect to the duplicate point, we reconnect to the existing point
						var deleteIds = new SktIDs();
						foreach ( var line in GetLinesByPoint( comparePt.ID ) )
						{
							if ( line.Pt0Id == comparePt.ID )
							{
								line.Pt0Id = curr.ID;
							}
							else
							{
								line.Pt1Id = curr.ID;
							}

							// A line whose two ends now share one point has shrunk to nothing and
							// is deleted.
							if ( line.Pt0Id == line.Pt1Id )
							{
								deleteIds.Add( line.ID );
							}
						}

						foreach ( var id in deleteIds )
						{
							DeleteWireLine( id, false, false );
						}

						// Need to be careful about the faces that connect to the point we are removing.
						// Faces that connect to both the point we keep and remove should not be touched,
						// but faces that specifically connect to the removed point need to be angled
						// correctly into the existing point
						// (because the face only uses the points of the face, and that's how RIs are persisted
						// during conversion from the wire frame.)
						var facesOfRemovedPt = FindFaces( comparePt.ID );
						var facesOfNewPoint = GetFacesOfTwoPoints( curr.ID, comparePt.ID );
						// If every face of the removed point also holds the kept point, nothing is
						// rewired. Those faces lose the removed point in RemovePoint below.
						if ( facesOfNewPoint.Count != facesOfRemovedPt.Count )
						{
							foreach ( var faceWeAreInterestedIn in facesOfRemovedPt )
							{
								if ( !facesOfNewPoint.Contains( faceWeAreInterestedIn ) )
								{
									faceWeAreInterestedIn.ReplacePointID( comparePt.ID, curr.ID );
								}
							}
						}

						// RemovePoint strips the ID from any remaining faces before deleting the
						// point.
						RemovePoint( comparePt.ID );
						allpts.RemoveAt( sublopIdx );
                    }
                }
            }
        }

        public void AddPointXY(PointD pt)
		{
			AddPointXY( pt, 0 );
		}

		private void AddPointXY(PointD pt, int wireAreaID)
		{
			var newpt = AddChildObject<RoofWirePoint>();
			newpt.SetPointXY( pt );
			if ( wireAreaID > 0 )
				newpt.WireAreaID = wireAreaID;
		}

		public RoofWirePoint FindPointXY(PointD point, int wireAreaID)
		{
			return FindPointXY(point, wireAreaID, 1e-06);
		}

		public SktID FindPointXYID( PointD point, int wireAreaID )
		{
			var rwp = FindPointXY( point, wireAreaID, 0.001 );
			// 0 means no point was found. The tolerance here is 0.001, looser than the 1e-06
			// default.
			if (rwp == null)
				return 0;

			return rwp.ID;
		}

		public RoofWirePoint FindPointXY( PointD point, int wireAreaID, double eps )
		{
			var allpts = GetPoints( wireAreaID );
			RoofWirePoints wrp = new RoofWirePoints();
			foreach ( var pt in allpts )
			{
				PointD thispt = pt.PointXY;
				if ( thispt.IsEqualByDistanceXY( point, eps ) )
				{
					// A wireAreaID of 0 is not filtered here, although GetPoints treats only
					// negative IDs as "all areas". An area ID of 0 therefore matches only points
					// whose area is 0.
					if ( wireAreaID > 0 && pt.WireAreaID != wireAreaID )
						continue;
					else
						wrp.Add( pt );
				}
			}

			if ( wrp.Count > 0 )
			{
				// When several points fall within eps, the closest one in XY is returned. On a
				// tie, the earliest one found wins.
				RoofWirePoint mysnapedpt = wrp[ 0 ];
				PointD mydifference = point - mysnapedpt.PointXY;
				double mydist = mydifference.MagnitudeXY;
				//Find Closest Point in the found list
				for ( int snapCnter = 1; snapCnter < wrp.Count; snapCnter++ )
				{
					PointD diff = point - wrp[ snapCnter ].PointXY;
					if ( mydist > diff.MagnitudeXY )
					{
						mysnapedpt = wrp[ snapCnter ];
						mydifference = point - mysnapedpt.PointXY;
						mydist = mydifference.MagnitudeXY;
					}
				}

				return mysnapedpt;
			}
			else
			{
				return null;
			}

		}

        #endregion

        public void ClearCache()
        {
            _cachedLines.Clear();
            _contourLines.Clear();
            _lowerOverhangs.Clear();
            _upperOverhangs.Clear();
            _cachedSlopeState = null;

			var faces = GetFaces();
			foreach (var face in faces)
				face.ClearCache();

			ClearCacheInternal();
		}

		public void ClearFaceFromCache(SktID faceID)
		{
			// In clipboard or print use there is no container, so no cache entries are touched.
			if (Container == null)  // we're in Clipboard/Print land... don't access cache all Container methods return null/default when Container is null
				return;

			_cachedLines.Remove(faceID);
			_contourLines.Remove(faceID);
			_lowerOverhangs.Remove(faceID);
			_upperOverhangs.Remove(faceID);
			if (_cachedSlopeState != null)
			{
				_cachedSlopeState.Remove(faceID);
			}
		}

		private void ClearCacheInternal()
		{
			_allConnectedFaces.Clear();
            _facesOnEdge.Clear();
			_faceEdges.Clear();
            _linesCache.Clear();
		}

		#region Faces

		public RoofWireFace GetFace(SktID id)
		{
			return GetByID<RoofWireFace>(id);
		}

		public RoofWireFace GetFaceByFaceID(SktFaceID faceID)
		{
			var faces = GetFaces();
			foreach (var wf in faces)
			{
				if (wf.FaceID == faceID)
				{
					return wf;
				}
			}

			return null;
		}

        /// <summary>
        /// for the new conversion, we need to make sure that all the sectors that overlap each face get a corresponding wire frame face. 
        /// </summary>
        public Sectors GetFaceSectors()
        {
            // Returns null when the level has no sectors, but an empty set when no sector matches
            // a face.
            var sectors = new Sectors( GetLevel().GetSectors() );
            if (sectors.Count > 0)
            {
                var wireFaces = GetFaces();
                var wfaceSectors = new Sectors();
                foreach (var wireFace in wireFaces)
                {
                    // faster to check for not null, but this is clearer...
                    foreach ( var sector in sectors)
                    {
                        if ( sector.ContainWireFace == wireFace.FaceID)
                        {
                            wfaceSectors.Add( sector );
                        }
                    }
                }

                return wfaceSectors;
            }

            return null;
        }


        /// <summary>
        /// for adding lines in the wire frame, we need to make sure the first point is inside a face. returns first face encountered that contains the pt
        /// </summary>
        public bool IsPtInsideRoofFace(PointD pt, out SktFaceID faceID)
        {
            var faces = GetFaces();
            foreach (var wf in faces)
            {
                var poly = wf.GetPoly();
                // Faces are checked in storage order, so with overlapping faces the first match
                // wins.
                if (poly.IsPtInside(pt))
                {
                    faceID = wf.FaceID;
                    return true;
                }
            }
            faceID = 0;
            return false;
        }

        public void AddFace(SktIDs pts, PlaneEq eq, SktFaceID newID, RoofWireFace origFace)
        {
			Namespace codes = new Namespace(), names = new Namespace();
			// Names and codes are gathered before the new face exists, so the uniqueness check
			// runs only against faces already on the level.
			if (origFace != null) {
				// This must be done AFTER all the work in dimensions directory is finished.
				origFace.GetLevel().GetDimensionedNamesAndCodes(codes, names);
			}

			var newFace = AddChildObject<RoofWireFace>();
            newFace.SetPoints(pts);
            newFace.FacePlaneEq = eq;
            newFace.Orientation = eq.GetVectorXY();
            newFace.FaceID = newID;

            if (origFace != null)
            {
                newFace.PIAdditionalData = origFace.PIAdditionalData;
                newFace.PIItemCode = origFace.PIItemCode;
                newFace.PIMaterial = origFace.PIMaterial;
                newFace.SurfaceColor = origFace.SurfaceColor;
                newFace.SurfaceTextureID = origFace.SurfaceTextureID;

                if (origFace.IsWireFaceGroupMode)
                {
                    var groupId = origFace.GetGroupLeaderID();
                    newFace.SetMainGroupID(groupId);

                    // In group mode the label is hidden and the name comes straight from the face
                    // ID, e.g. ID 7 gives "Roof7" and "ROOF7".
                    newFace.Name = "Roof" + newID;
                    newFace.Code = "ROOF" + newID;
                    newFace.ShowLabel = false;
                }
                else
                {
                    var letter = Base26.ConvertFrom((int) newID);
                    newFace.Name = letter;
                    newFace.Code = letter;
                }

                // Can't check against itself, just others in the database.
                origFace.GetLevel().MakeNamesUnique(codes, names, newFace, false, false);
            }
        }


		#endregion

		#region LINES
		/// <summary>
		/// assumes that the points in wireareaID set exist in the database
		/// </summary>
		public RoofWireLine AddLine(LineSeg line, int wireAreaID, RoofWireLineType lineType)
		{
			PointD pt0 = line.P0;
			PointD pt1 = line.P1;

			// A new point is added only when none lies within 1e-06 in this area. A positive
			// area ID is given to the new point, so the lookup on the next lines finds it.
			if ( FindPointXY( pt0, wireAreaID ) == null )
				AddPointXY( pt0, wireAreaID );

			if ( FindPointXY( pt1, wireAreaID ) == null )
				AddPointXY( pt1, wireAreaID );

			var roofWireLine = AddChildObject<RoofWireLine>();
			roofWireLine.Pt0Id = FindPointXY( pt0, wireAreaID ).ID;
			roofWireLine.Pt1Id = FindPointXY( pt1, wireAreaID ).ID;
			roofWireLine.LineType = lineType;
            roofWireLine.WireAreaID = wireAreaID;
			

            Namespace namespaceNames = new Namespace();
            Namespace namespaceCodes = new Namespace();

			// make the name totally unrelated to the others.
			Level lvl = GetLevel();
			lvl.GetDimensionedNamesAndCodes(namespaceNames, namespaceCodes, new List<SktID>{roofWireLine.ID});
			// Max throws on an empty sequence. This relies on the line just added being included
			// in AllRecursive.
			int nextid = lvl.AllRecursive<RoofWireLine>().Max( x => x.LineID ) + 1;
			string name = string.Format("{0}{1}", roofWireLine.GetDefaultCode(), nextid);

			namespaceNames.Uniquify(ref name);
			roofWireLine.Name = name;

			roofWireLine.Code = Dimensioned.GetValidCodeFromName(Host, name, namespaceCodes);
            roofWireLine.SetLineID();

            // set a specific overhang for the edges depending on their classification
            if (lineType == RoofWireLineType.Edge)
            {
                if (roofWireLine.IsEave)
                {
                    roofWireLine.Overhang = DimDefs.DefaultEaveOverhang;
                }
                else if (roofWireLine.IsRake)
                {
                    roofWireLine.Overhang = DimDefs.DefaultRakeOverhang;
                }
                else
                {
                    roofWireLine.Overhang = roofWireLine.IsFlat
                        ? DimDefs.DefaultEaveOverhang
                        : DimDefs.DefaultRakeOverhang;
                }
            }

			// The per-line cache is cleared after each added line so that lookups see the new
			// line.
			_linesCache?.Clear();

			return roofWireLine;
		}

        public SktIDs AddLines(List<PointD> pointSequence, int wireAreaID, RoofWireLineType allLinesType, int newLineIdx, double overhang, out SktID newLineID)
        {
	        return AddLines(pointSequence, wireAreaID, allLinesType, allLinesType, newLineIdx, overhang, out newLineID);
        }

		public SktIDs AddLines(List<PointD> pointSequence, int wireAreaID, RoofWireLineType allLinesType, RoofWireLineType indexLineType, int newLineIdx, double overhang, out SktID newLineID)
		{
            if (pointSequence == null)
            {
                newLineID = 0;
                return null;
            }

            var origPt0 = pointSequence.First();
            var origPt1 = pointSequence.Last();
			return AddLines(pointSequence, wireAreaID, allLinesType, indexLineType, newLineIdx, out newLineID, origPt0, origPt1, overhang);

		}
		public SktIDs AddLines(List<PointD> pointSequence, int wireAreaID, RoofWireLineType defaultLineType, RoofWireLineType indexLineType, int newLineIdx, out SktID newLineID, PointD origPt0, PointD origPt1, double overhang)
		{
            newLineID = 0;
            if (pointSequence == null)
                return null;

            // find the anchor points for incrementally growing out the RWF
			RoofWirePoint foundOpt0 = FindPointXY(origPt0, wireAreaID);
			RoofWirePoint foundOpt1 = FindPointXY(origPt1, wireAreaID);

			bool hasAnchors = foundOpt0 != null && foundOpt1 != null;

			// The initial capacity is Count - 1, so an empty sequence throws here. First() in the
			// overload above also throws on an empty list.
			var newLines = new List<RoofWireLine>(pointSequence.Count - 1);
            var newIds = new SktIDs();
            for (int i = 1; i < pointSequence.Count; i++)
            {
                var pt0 = pointSequence[i - 1];
                var pt1 = pointSequence[i];
                LineSeg line = new LineSeg(pt0, pt1);

                var rwl = AddLine(line, wireAreaID, defaultLineType);
                newLines.Add(rwl);

                newIds.Add(rwl.ID);

                // newLineIdx counts segments starting at 1, where segment i runs from point i-1 to
                // point i. An index outside that range leaves newLineID at 0.
                if (newLineIdx == i)
                {
                    newLineID = rwl.ID;
                    rwl.LineType = indexLineType;
                }

                // The overhang given here replaces the defaults AddLine assigned by edge
                // classification.
                rwl.Overhang = overhang;
			}

			// we connect everything up to any existing started line,
			// since we are doing "increment pt turtling" with lines the final context is what needs to get clipped to the wf faces
			// (this allows us to only create wf faces when they are fully bounded by lines)
			if (hasAnchors)
			{
				AddPointsToFaces(newLines, foundOpt0.ID, foundOpt1.ID);
			}

			return newIds;
		}

		public void AddPointsToFaces(List<RoofWireLine> newLines, SktID existId0, SktID existId1)
		{
			var existingFaces = GetFacesOfTwoPoints(existId0, existId1);
			if (existingFaces.Any())
			{
				foreach (var wf in existingFaces)
				{
					// scootch the new points between the existing ones
					var existingids = wf.PointIDs;
                    var prevIdx = (SktID)0;
                    // GetNext is used to find which way the face runs between the two anchors, so
                    // the new points are inserted on the side that keeps the loop ordered.
                    var nextIdx = existingids.GetNext(existId0);
					if (nextIdx == existId1)
					{
						prevIdx = existId0;
					}
					else if (nextIdx == 0)
					{
						var nextIdx1 = existingids.GetNext(existId1);
						if (nextIdx1 == existId0)
						{
							prevIdx = existId1;
							nextIdx = existId0;
						}
						else
						{
							prevIdx = existId0;
							nextIdx = existId1;
						}
					}
					else
					{
						prevIdx = existId1;
						nextIdx = existId0;
					}

					foreach (var rl in newLines)
					{
                        // A line whose two ends are already in the face adds nothing and is
                        // skipped.
                        if (existingids.Contains(rl.Pt0Id) && existingids.Contains(rl.Pt1Id))
                            continue;

                        // The insertion frontier grows from both anchors. This works only when
                        // newLines arrive in chain order, because a line that touches neither
                        // frontier is silently skipped.
                        if (rl.Pt0Id == nextIdx)
                        {
                            wf.InsertPointBefore(rl.Pt1Id, nextIdx);
                            nextIdx = rl.Pt1Id;
                        }
                        else if (rl.Pt1Id == nextIdx)
                        {
	                        wf.InsertPointBefore(rl.Pt0Id, nextIdx);
                            nextIdx = rl.Pt0Id;
                        }
                        else if (rl.Pt0Id == prevIdx)
                        {
	                        wf.InsertPointAfter(rl.Pt1Id, prevIdx);
                            prevIdx = rl.Pt1Id;
                        }
                        else if (rl.Pt1Id == prevIdx)
                        {
	                        wf.InsertPointAfter(rl.Pt0Id, prevIdx);
                            prevIdx = rl.Pt0Id;
                        }
					}
				}
			}
		}

        public RoofWireFaces GetFacesConnectedToPoint(SktID ptId)
        {
            RoofWireFaces wfs = new RoofWireFaces();
            var faces = GetFaces();
            foreach (var face in faces)
            {
                if(face.HasPoint(ptId))
                    wfs.Add(face);
            }

            return wfs;
        }
		/// <summary>
		/// get all faces of two points - usually two (adjacent faces), or if from wire area, usually only one
		/// </summary>
		public RoofWireFaces GetFacesOfTwoPoints( SktID firstPt, SktID secondPt )
        {
            RoofWireFaces wfs = new RoofWireFaces();
            var faces = GetFaces();
            foreach (var face in faces)
            {
                if(AreLinePointsInThisFace(face, firstPt, secondPt))
                    wfs.Add(face);
            }

            return wfs;
        }

		/// <summary>
		/// get the one face of two points (once again should be same case as ^^), instead of returning collection, returning single, can be null
		/// </summary>
		public RoofWireFace GetSingleFaceOfTwoPoints( SktID firstPt, SktID secondPt )
		{
			var faces = GetFacesOfTwoPoints( firstPt, secondPt );
            // Returns null both when no face and when more than one face holds both points.
            if (faces == null || faces.Count != 1)
                return null;

            return faces[0];
		}


		/// <summary>
		/// see if two points are on this face
		/// </summary>
		private bool AreLinePointsInThisFace( WireArea face, SktID firstPt, SktID secondPt )
		{
			if ( face == null )
				return false;

			return face.PointIDs.Contains( firstPt ) && face.PointIDs.Contains( secondPt );
		}

		/// <summary>
		/// if line connects two points in face, put that faceID into line.FaceIDs, and return true
		/// </summary>
		private bool IsLineInThisFace( WireArea face, RoofWireLine line, SktFaceID faceID )
		{
			bool found = false;
			if ( face == null || line == null )
				return found;

			if ( AreLinePointsInThisFace( face, line.Pt0Id, line.Pt1Id ) )
			{
				// An invalid face ID, such as the 0 left for a non-face wire area, is still
				// matched but never recorded on the line.
				if ( faceID.IsValid() && !line.FaceIDs.Contains( faceID ) )
					line.FaceIDs.Add( faceID );

				found = true;
			}

			return found;
		}

		public RoofWireLines GetLinesAndSetUpLineFaceIDs( WireArea wireArea )
		{
			if ( wireArea == null )
				return new RoofWireLines();

			RoofWireLines lines    = new RoofWireLines( ChildrenOfType<RoofWireLine>() );
			RoofWireLines foundIds = new RoofWireLines();

			

			List<RoofWireHole> holes      = new List<RoofWireHole>();
			SktFaceID          wireFaceID = 0;
			var wireFace = wireArea as RoofWireFace;
			if ( wireFace != null )
			{
				holes.AddRange( wireFace.ChildrenOfType<RoofWireHole>() );
				wireFaceID = wireFace.FaceID;
			}

			foreach ( var line in lines )
			{
				// A line is tested against the hole boundaries only when it does not lie on the
				// outer face. If it matches several holes, it is added once for each.
				if ( IsLineInThisFace( wireFace, line, wireFaceID ) ) 
					foundIds.Add( line );
				else
					foreach ( var hole in holes )
						if ( IsLineInThisFace( hole, line, wireFaceID ) ) 
							foundIds.Add( line );
			}

			return foundIds;
		}

		#endregion

		#region WireFrame Lines
		public RoofWireLine GetRoofWireLine(SktID lineID)
		{
			if (lineID.IsValid())
				return GetByID<RoofWireLine>(lineID);

			return null;
		}

		public RoofWireLines GetRoofWireLines(SktID ptID)
		{
			RoofWireLines lines = new RoofWireLines();

			var alllines = GetRoofWireLines(-1);
			foreach (var line in alllines)
			{
				if (line.Pt0Id == ptID || line.Pt1Id == ptID)
					lines.Add(line);
			}

			return lines;
		}

		public IEnumerable<RoofWireLine> GetRoofWireLines(int wireAreaID)
		{
			foreach (var line in ChildrenOfType<RoofWireLine>())
			{
				// Any area ID of 0 or below returns every line.
				if (wireAreaID > 0 && line.WireAreaID != wireAreaID)
					continue;
                yield return line;
			}
        }

		public IEnumerable<RoofWireLine> GetRoofWireLines(int wireAreaID, RoofWireLineType lineType)
		{
			foreach (var line in GetRoofWireLines(wireAreaID))
			{
				if (line.LineType == lineType)
					yield return line;
			}
        }

		/// <summary>
		/// All the wire lines share points so we need to stipulate that we don't want the two points
		/// of the line being moved to snap to each other, otherwise we cannot move. This is set at
		/// the start of the move and cleared at the end.
		/// </summary>
		public void SetLineSnapIgnorePoints(SktID movingLineId)
		{
			// Both end points are ignored for snapping. Without this, a moving line would snap
			// onto its own ends and could not move.
			var line = GetRoofWireLine(movingLineId);
			if (line != null)
			{
				line.SnapIgnoreIds.Add(line.Pt0Id);
				line.SnapIgnoreIds.Add(line.Pt1Id);
			}
		}

		public void RemoveSnapIgnoreIds(SktID movingLineId)
		{
			var line = GetRoofWireLine(movingLineId);
			if (line != null)
			{
				line.SnapIgnoreIds.Clear();
			}
		}


		/// <summary>
		/// For the new WF  method of calculating overhang.
		/// </summary>
		public Dictionary<RoofWireLine, LineSeg> GetRoofWireLinesDictionary()
		{
			var allwires = GetRoofWireLines(-1);

			var dict = new Dictionary<RoofWireLine, LineSeg>();
			foreach (var wireFrameLine in allwires)
			{
				dict.Add(wireFrameLine, wireFrameLine.GetLine());
			}

			return dict;
		}

		public List<LineSeg> GetLineSegs(ICollection<SktID> excludeIDs)
		{
			List<LineSeg> lineSegs = new List<LineSeg>();

			var lines = ChildrenOfType<RoofWireLine>();
			foreach (var line in lines)
			{
				// Unresolved point IDs fall back to the origin, so such a line becomes a segment
				// to or from (0,0).
				if (excludeIDs == null || !excludeIDs.Contains(line.ID))
					lineSegs.Add(GetLineSeg(line.Pt0Id, line.Pt1Id));
			}

			return lineSegs;
		}

        public LineSeg GetLineSeg(RoofWireLine line)
        {
            return GetLineSeg(line.Pt0Id, line.Pt1Id);
        }

		public LineSeg GetLineSeg(SktID pt0ID, SktID Pt1ID)
		{
			PointD start = GetPointXY(pt0ID);
			PointD end = GetPointXY(Pt1ID);
			return new LineSeg(start, end);
		}
		#endregion
	}
}
