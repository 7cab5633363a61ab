/*
 * Lets the user draw a temporary annotation or reference line and then copy it into the level.
 * Setup creates the object under a clone of the document, takes a base Z from the parent level or
 * room, and seeds its control points. BeginDrag, DragTo and EndDrag then place points. In
 * elevation view each point is kept inside the wall surface polygon, and a reference line over a
 * roof face or wire face has its points projected onto that face's plane. PasteDoodad clones the
 * result with new IDs under a parent chosen by where its points fall. Setup must run before any
 * drag call, since those calls dereference _pTempObj.
 */
using System;
using System.Collections.Generic;

using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Sys;

namespace Sketch.Busi {
  /// <summary>
  /// InitDoodad encapsulates creation of a temporary doodad. Derived from EditPrimitive.
  /// </summary>
  [ Serializable ]
  public class InitDoodad : EditPrimitive {
    /// <summary>
    /// Clone of the document that holds the temporary object's parent; Setup creates it and Cleanup
    /// clears it.
    /// </summary>
    private Document _pTempDoc;
    /// <summary>
    /// Object being drawn; for a reference line this is the line geometry, and its Parent is the
    /// RefLine.
    /// </summary>
    private EditableDoodad _pTempObj;
    /// <summary>
    /// Level of the real parent, used for wall lookups in elevation view and as the default paste
    /// parent.
    /// </summary>
    private Level _pLevel;
    /// <summary>
    /// Z given to plan-view points: the floor elevation, plus the room floor height when the parent
    /// is a room; BeginDrag sets it to 0 in elevation view.
    /// </summary>
    private double _zValue;
    /// <summary>
    /// Control point that ApplyChanges writes; when it equals the point count, ApplyChanges appends
    /// a point instead.
    /// </summary>
    private int _editIndex;
    /// <summary>
    /// _tempObjValid gates EndDrag and PasteDoodad; _multi stops BeginDrag's first-press setup from
    /// running again until Cleanup.
    /// </summary>
    private bool _tempObjValid, _multi;
    /// <summary>
    /// Candidate snap segments, rebuilt by SetupSnapLines and searched by SnapPoint.
    /// </summary>
    private readonly LineSegs _snapLines;
    /// <summary>
    /// Plane of the roof or wire face found under the first press; DragTo and PasteDoodad project
    /// points onto it.
    /// </summary>
    private PlaneEq _refLineFaceEquation;
    private bool _lastDragValid;

    public InitDoodad( Document doc ) : base( SKT_EP_TYPE.SKT_EPT_INIT_DOODAD, doc ) {
      // Starts true so that LastDragValid reports no failure before any drag.
      _lastDragValid = true;
      _snapLines = new LineSegs();
    }

    public override void BeginDrag( View view, ref PointD point ) {
      // First press of a two-point line only; free-form objects skip straight to snap-line setup.
      if( !_multi && _pTempObj.IsA( TypeID.DoodadLines ) ) {
        PointD pt;

        // in elevation view...
        if( view.Type == View.ViewType.Elevation ) {
          // Elevation points are compared with the surface after ElevationTrans, so Z is not taken
          // from the floor.
          _zValue = 0;

          WallBase wall = _pLevel.GetByID<WallBase>( view.ElevationWallID );
          WallSurface surf = wall.GetSurface( view.ElevationWallSurface );
          Transform trsf = wall.ElevationTrans;

          if( wall.IsArcedWall ) { // if the wall is arced, use arced surface polys
            // The press is rejected if it lies outside any one of the transformed arced polygons.
            foreach( Polygon arcedsurf in surf.GetArcedSurfacePolys() ) {
              arcedsurf.Transform( trsf );

              if( !arcedsurf.IsPtInside( point ) ) {
                _lastDragValid = false;
                return;
              }
            }
          } else if( wall.IsA( TypeID.Wall ) ) { // for punched walls
            // Surfaces are rebuilt and the surface is fetched again so that the polygon tested
            // matches the rebuilt state.
            wall.InitRawSurfaces();
            wall.GetLevel().UpdateSurfaces();
            surf = wall.GetSurface( view.ElevationWallSurface );
            Polygon surfPoly = surf.GetSurfacePolyCopy();
            surfPoly.Transform( trsf );

            if( !surfPoly.IsPtInside( point ) ) {
              _lastDragValid = false;
              return;
            }
          } else {
            Polygon surfpoly = surf.GetSurfacePolyCopy();
            surfpoly.Transform( trsf );

            if( !surfpoly.IsPtInside( point ) ) {
              _lastDragValid = false;
              return;
            }
          }
        }

        // Both ends start at the press point, giving a zero-length line; drags then move point 1,
        // the index Setup chose.
        pt = point.SetZ( _zValue );
        _pTempObj.SetControlPoint( 0, pt );
        _pTempObj.SetControlPoint( 1, pt );

        // For reference lines the single point is tested against roof faces, wire faces and rooms,
        // and the first match in that order decides the parent.
        if( _pTempObj.IsA( TypeID.RefLineGeom ) ) {
          RefLineGeom refLineGeom = ( RefLineGeom )_pTempObj;
          SktIDs findRoof = new SktIDs();
          SktIDs findRoofWire = new SktIDs();
          List<SktFaceID> findRoofFace = new List<SktFaceID>();
          List<SktFaceID> findRoofWireFace = new List<SktFaceID>();

          GeomD myPt = new GeomD();
          myPt.AddPoint( pt );
          Level topOwnerLevel = refLineGeom.GetLevel();
          SktID roomId;
          bool result = PtInPoly.AllPointsInRoom( topOwnerLevel, myPt, out roomId, false );
          List<PointsInPoly> roofResult = PtInPoly.AllPointsInRoofFace( topOwnerLevel, myPt, findRoof, findRoofFace, false );
          List<PointsInPoly> wirefaceResult = PtInPoly.AllPointsInRoofWireFace( topOwnerLevel, myPt, findRoofWire, findRoofWireFace, false );

          bool roofFaceFlag = false;
          for( int i = 0; i < roofResult.Count; i++ ) {
            if( roofResult[i] == PointsInPoly.ALL_IN_POLY ) {
              roofFaceFlag = true;
              break;
            }
          }

          bool wireFaceFlag = false;
          for( int i = 0; i < wirefaceResult.Count; i++ ) {
            if( wirefaceResult[i] == PointsInPoly.ALL_IN_POLY ) {
              wireFaceFlag = true;
              break;
            }
          }

          if( roofFaceFlag ) {
            // findRoof and findRoofFace are read as parallel lists; the first valid roof whose
            // face is found wins.
            for( int i = 0; i < findRoofFace.Count; i++ ) {
              if( findRoof[i].IsValid() ) {
                Roof2 roof = topOwnerLevel.GetByID<Roof2>( findRoof[i] );
                Roof2.Face roofFace = roof.GetFace( findRoofFace[i] );

                if(roofFace != null) {
                  // The plane is kept for later drags, and reparenting the RefLine under the roof
                  // makes Parent.Parent a Roof2 for DragTo and SetupMeasurements.
                  _refLineFaceEquation = roofFace.eq;
                  refLineGeom.ProjectZToPlane(_refLineFaceEquation);
                  refLineGeom.Parent.MoveUnder( roof );
                  break;
                }
              }
            }
          } else if( wireFaceFlag ) {
            for( int i = 0; i < findRoofWire.Count; i++ ) {
              if( findRoofWire[i].IsValid() ) {
                RoofWireFrameGroup rwf = topOwnerLevel.GetByID<RoofWireFrameGroup>( findRoofWire[i] );
                if( rwf != null ) {
                  RoofWireFace rwface = rwf.RWF2.GetFaceByFaceID( findRoofWireFace[i] );
                  if( rwface != null ) {
                    _refLineFaceEquation = rwface.FacePlaneEq;
                    refLineGeom.ProjectZToPlane(_refLineFaceEquation);
                    refLineGeom.Parent.MoveUnder( rwf );
                    break;
                  }
                }
              }
            }
          } else if( result ) {
            Room rm = topOwnerLevel.GetByID<Room>( roomId );
            // Room fallback: the RefLine is moved under the room, and the Z stays flat.
            _pTempObj.Parent.MoveUnder( rm );
          }
        }
        _multi = true;
        // Measurements are rebuilt after reparenting because the projected flag depends on the
        // grandparent.
        SetupMeasurements();
      }

      // Runs on every accepted press; rejected elevation presses return earlier and keep the
      // previous snap lines.
      SetupSnapLines( point );
    }

    public override void DragTo( View view, ref PointD point ) {
      PointD pt = point;

      // A reference line on a floor, roof or wire frame group follows the stored face plane;
      // anything else is pinned to _zValue.
      if( _pTempObj.Parent.IsA( TypeID.RefLine ) && ( _pTempObj.Parent.Parent.IsA( TypeID.Floor ) || _pTempObj.Parent.Parent.IsA( TypeID.Roof2 ) || _pTempObj.Parent.Parent.IsA( TypeID.RoofWireFrameGroup ) ) ) {
        pt = pt.ProjectZToPlane( ref _refLineFaceEquation );

      } else {
        pt = pt.SetZ( _zValue );
      }

      if( this.IsOrthoConstrain() ) {
        this.SnapPoint( ref pt );
      }
      if( _pTempObj.IsA( TypeID.AnnoFreeForm ) ) {
        // Free-form: once the pointer is more than 127 units (2D) from the last point, _editIndex
        // passes the last index, so ApplyChanges appends a point. For example, with 3 points and
        // _editIndex 2, a long move makes it 3, equal to the count, so a fourth point is added.
        if( ( ( AnnoFreeForm )_pTempObj ).GetLastControlPt().Distance2D( pt ) > 127 ) {
          _editIndex++;
        }
      }
      // Applied before validation so that Validate sees the new position.
      this.ApplyChanges( _pTempObj, pt );

      // Rectangle and line annotations skip Validate in plan view.
      bool doNotTest = _pTempObj.IsA( TypeID.AnnoRectNew ) || _pTempObj.IsA( TypeID.AnnoLineNew );

      // handle elevation view...
      if( view.Type == View.ViewType.Elevation ) {
        // In elevation view the point is accepted only inside the transformed surface polygon;
        // outside a plain surface the method returns and leaves both flags as they were.
        WallBase wall = _pLevel.GetByID<WallBase>( view.ElevationWallID );
        WallSurface surf = wall.GetSurface( view.ElevationWallSurface );
        Transform trsf = wall.ElevationTrans;

        if( wall.IsArcedWall ) {
          foreach( Polygon arcedsurf in surf.GetArcedSurfacePolys() ) {
            arcedsurf.Transform( trsf );

            if( arcedsurf.IsPtInside( pt ) ) {
              _tempObjValid = true;
              _lastDragValid = true;
              this.ApplyChanges( _pTempObj, pt );
            }
          }
        } else {
          Polygon surfpoly = surf.GetSurfacePolyCopy();
          surfpoly.Transform( trsf );

          if( surfpoly.IsPtInside( pt ) ) {
            this.ApplyChanges( _pTempObj, pt );
            _tempObjValid = true;
            _lastDragValid = true;
          } else {
            return;
          }
        }
      } else if( doNotTest || this._pTempObj.Validate().Code == ResultCodes.RC_OK ) {
        this.ApplyChanges( _pTempObj, pt );
        _tempObjValid = true;
        _lastDragValid = true;
      } else {
        // A failed Validate clears both flags, so EndDrag returns false and PasteDoodad returns
        // null.
        _tempObjValid = false;
        _lastDragValid = false;
      }
    }

    /// <summary>
    /// Commits the current point. Advancing _editIndex makes the next drag append. For example, a
    /// line seeded with 2 points has _editIndex 1; after EndDrag it is 2, equal to the count, so a
    /// further drag adds a third point.
    /// </summary>
    public override bool EndDrag( View view, ref PointD point ) {
      if( this._tempObjValid ) {
        if( _pTempObj.IsA( TypeID.AnnoRectNew ) ) {
          ( ( AnnoRectNew )_pTempObj ).FinishInit();
        }
        // for doodads, FinishInit may have generated new 2d polys so set valid flags...
        _pTempObj.ShapeChanged();
        _editIndex++;
        _multi = true;
        // Marks the real document as modified, not the clone.
        _doc.SetModified( true );
        return true;
      }
      return false;
    }

    public override void DisplayDrag( DisplayParams dp ) {
      if( _pTempObj != null ) {
        // The drawing is bracketed by immediate-mode capture on the display engine.
        dp.engine.BeginImmediateModeCapture();
        _pTempObj.PlanDisplay( dp );
        dp.engine.EndImmediateModeCapture();
      }
    }
    public override bool IsOrthoConstrain() {
      TypeID type = this._pTempObj.SketchType;

      // Rectangle and line annotations are never ortho-constrained; other types defer to the base
      // class.
      if( type == TypeID.AnnoRectNew || type == TypeID.AnnoRectNew || type == TypeID.AnnoRectNew || type == TypeID.AnnoLineNew ) {
        return false;
      }
      return base.IsOrthoConstrain();
    }

    private void ApplyChanges( EditableDoodad pObj, PointD pt ) {
      // Appending changes the number of segments, so measurements are rebuilt; otherwise only the
      // indexed point is overwritten.
      if( _editIndex == pObj.GetNumControlPoints() ) {
        pObj.AddControlPoint( pt );
        SetupMeasurements();
      } else {
        pObj.SetControlPoint( _editIndex, pt );
      }
    }

    /// <summary>
    /// Resets per-drawing state; _pLevel, _snapLines and _refLineFaceEquation are left as they are.
    /// </summary>
    private void Cleanup() {
      _pTempDoc = null;
      _pTempObj = null;
      _zValue = 0;
      _editIndex = 0;
      _tempObjValid = false;
      _lastDragValid = true;
      _multi = false;
    }

    /// <summary>
    /// For each angle, a 100000-unit offset is rotated and a segment is built from pt along it,
    /// then shifted back by half. At theta 0 the segment runs from pt-(50000,0) to pt+(50000,0),
    /// centred on pt.
    /// </summary>
    private void SetupSnapLines( PointD pt ) {
      PointD tmpPt = pt;
      _snapLines.Clear();
      for( double theta = 0.0; theta < -180.0; theta = theta - DimDefs.StdAngleIncr ) {
        PointD begpt = new PointD( 100000.0, 0.0, 0.0 );
        begpt = begpt.RotateXY( Angle.ToTurnDegrees( theta ) );
        PointD endpt = tmpPt + begpt;
        LineSeg snapLine = new LineSeg( tmpPt, endpt );
        snapLine = snapLine.Translate( begpt * -.5 );
        _snapLines.Add( snapLine );
      }
    }

    private void SnapPoint( ref PointD pt ) {
      // With no snap lines the point is left unchanged.
      if( _snapLines.Count > 0 ) {
        PointD tmpPt = pt;
        LineSeg closest = _snapLines[0];
        for( int i = 1; i < _snapLines.Count; i++ ) {
          LineSeg current = _snapLines[i];

          // The segment with the smallest squared XY distance wins, and on ties the earlier one is
          // kept; the point is then snapped onto it.
          if( current.DistanceSquaredXY( tmpPt ) < closest.DistanceSquaredXY( tmpPt ) ) {
            closest = current;
          }
        }

        pt = closest.SnapPointXY( tmpPt, 1e-06 );
      }
    }



    /// <summary>
    /// Returns false if the parent is missing, the type is neither AnnoFreeForm-derived nor
    /// RefLine, or the parent is neither a level nor a room.
    /// </summary>
    public bool Setup( SktID parentID, TypeID objType, List<Object> data ) {
      Base pParent = _doc.GetByID<Base>( parentID );
      if( pParent == null )
        return false;

      this.Cleanup();
      Base tempObj = _doc.Manager.CreateTempObject<Base>( objType );
      if( Base.IsTypeDerivedFrom( objType, TypeID.AnnoFreeForm ) ) {
        _pTempObj = ( EditableDoodad )tempObj;

        // set line type if necessary...
        {
          // data[0] and data[1] are unboxed as int line type and cap type for AnnoLineNew types.
          if( data != null && ( objType == TypeID.AnnoLineNew || Base.IsTypeDerivedFrom( objType, TypeID.AnnoLineNew ) ) ) {
            int lineType = ( int )data[0];
            int capType = ( int )data[1];

            ( ( AnnoLineNew )_pTempObj ).SetLineData( lineType, capType );
          }
        }
      } else if( objType == TypeID.RefLine ) {
        _pTempObj = ( ( RefLine )tempObj ).GetLine();
      } else {
        return false;
      }

      // The clone keeps IDs, so parentID also finds the parent's counterpart in the clone, and the
      // temporary object is placed there.
      _pTempDoc = _doc.CloneKeepIDs<Document>();
      Base pParentTemp = _pTempDoc.GetByID<Base>( parentID );
      tempObj.MoveUnder( pParentTemp );

      _pLevel = pParent.GetLevel();
      if( pParent.IsA( TypeID.Level ) ) {
        _zValue = _pLevel.FloorElev;
      } else if( pParent.IsA( TypeID.Room ) ) {
        _zValue = _pLevel.FloorElev + ( ( Room )pParent ).FloorHeight;
      } else {
        return false;
      }
      // The first point sits at the base Z; DoodadLines get a second coincident point and
      // _editIndex 1, so drags move the end point.
      PointD pt = new PointD( 0, 0, _zValue );

      _editIndex = 0;
      _pTempObj.ClearControlPoints();
      _pTempObj.AddControlPoint( pt );
      if( _pTempObj.IsA( TypeID.DoodadLines ) ) {
        _pTempObj.AddControlPoint( pt );
        _editIndex = 1;
      }

      return true;
    }

    /// <summary>
    /// Looks up the reference line's group by ID in the real level and returns its filter flag and
    /// description; otherwise it returns false with an empty name.
    /// </summary>
    public bool IsGroupFiltered( out string groupName ) {
      groupName = "";
      bool filtered = false;

      if( _pTempObj != null && _pTempObj.IsA( TypeID.RefLineGeom ) ) {
        RefLine par = ( ( RefLineGeom )( _pTempObj ) ).Parent as RefLine;
        if( par != null ) {
          Group group = par.GetGroup();
          if( group != null ) {
            Group realGrp = _pLevel.GetByID<Group>( group.ID );

            if( realGrp != null ) {
              filtered = realGrp.IsFiltered;
              groupName = realGrp.GroupDesc;
            }
          }
        }
      }
      return filtered;
    }

    public void InitializeFromItemDef( IItemDef2 pItemDef, string name ) {
      // The item definition is passed only when the parent is a RefLine.
      if( pItemDef != null && _pTempObj.Parent.IsA( TypeID.RefLine ) ) {
        ( ( RefLine )_pTempObj.Parent ).InitializeFromItemDef( pItemDef, name );
      }
    }

    /// <summary>
    /// Pastes a copy of the temporary object into the level.
    /// </summary>
    /// <returns>new object, or null if the temporary object is not valid here</returns>
    public Base PasteDoodad( View view ) {
      if( !_tempObjValid ) {
        return null;
      }
      // Non-reference objects are cloned unchanged under the level.
      Base newParent = _pLevel;

      Base newTemp = _pTempObj;
      Fixup<Sketch.CoreEnumerations.SktID> fixup = new Fixup<Sketch.CoreEnumerations.SktID>();

      if( _pTempObj.Parent != null && _pTempObj.Parent.IsA( TypeID.RefLine ) ) {
        RefLine refLne = ( RefLine )_pTempObj.Parent;

        // The label is moved to the first control point and left-justified.
        PointD pos = _pTempObj.GetControlPoint( 0 );
        Lbl pLbl = refLne.GetLabel();
        if( pLbl != null ) {
          pLbl.Position = pos;
          pLbl.SetJustify( SK_TEXT_JUSTIFY.SK_TEXT_LEFT );
        }

        // The names and codes of the group and its other members are collected, excluding this
        // line, so that Uniquify changes a clashing name or code. Names are gathered without
        // validation.
        Namespace names = new Namespace();
        names.SetValidation( false );
        Namespace codes = new Namespace();

        Group group = refLne.GetGroup();
        names.Add( group.Name );
        codes.Add( group.Code );

        Dimensioneds revs = new Dimensioneds();
        group.GetAllDimensioned( revs );

        foreach( Dimensioned rev in revs ) {
          if( rev.ID != refLne.ID ) {
            names.Add( rev.Name );
            codes.Add( rev.Code );
          }
        }

        string name = refLne.Name;
        // An empty name is left as it is.
        if( name.Length > 0 ) { // only uniqify the name if the name is valid.
          names.Uniquify( ref name );
          refLne.Name = name;
        }

        // A missing code is derived from the name; an existing code is made unique.
        if( refLne.Code.Length == 0 ) {
          refLne.Code = Dimensioned.GetValidCodeFromName( Host, name, codes );
        } else {
          string code = refLne.Code;
          codes.Uniquify( ref code );
          refLne.Code = code;
        }

        GeomD controlPoints = refLne.GetControlPoints();

        SktIDs findRoof = new SktIDs();
        List<SktFaceID> findRoofFace = new List<SktFaceID>();

        SktIDs findRoofWire = new SktIDs();
        List<SktFaceID> findRoofWireFace = new List<SktFaceID>();

        // Every control point is tested. The parent is the first match among roof face, wire face
        // and room, and otherwise the level. The index of the first ALL_IN_POLY entry selects the
        // ID.
        List<PointsInPoly> roofResult = PtInPoly.AllPointsInRoofFace( _pLevel, controlPoints, findRoof, findRoofFace, false );
        List<PointsInPoly> wirefaceResult = PtInPoly.AllPointsInRoofWireFace( _pLevel, controlPoints, findRoofWire, findRoofWireFace, false );

        SktID roomId;
        bool result = PtInPoly.AllPointsInRoom( _pLevel, controlPoints, out roomId, false );

        bool roofFaceFlag = false;
        bool wireFaceFlag = false;

        int roofResult_index = 0, wireFaceResult_index = 0;

        for( int i = 0; i < roofResult.Count; i++ ) {
          if( roofResult[i] == PointsInPoly.ALL_IN_POLY ) {
            roofFaceFlag = true;
            roofResult_index = i;
            break;
          }
        }

        for( int i = 0; i < wirefaceResult.Count; i++ ) {
          if( wirefaceResult[i] == PointsInPoly.ALL_IN_POLY ) {
            wireFaceFlag = true;
            wireFaceResult_index = i;
            break;
          }
        }

        if( roofFaceFlag ) {
          newParent = _pLevel.GetByID<Roof2>( findRoof[roofResult_index] );
          // Projects onto the plane stored at BeginDrag.
          refLne.ProjectZToPlane( _refLineFaceEquation );

        } else if( wireFaceFlag ) {
          if( !_pLevel.IsWireFaceGroupMode ) {
            RoofWireFrameGroup rwf = _pLevel.GetByID<RoofWireFrameGroup>( findRoofWire[wireFaceResult_index] );

            if( rwf != null ) {
              newParent = rwf;
              refLne.ProjectZToPlane( _refLineFaceEquation );
            }

          } else {
            // In wire face group mode the ID refers to a RoofWireFace, and the parent becomes its
            // group.
            RoofWireFace rwface = _pLevel.GetByID<RoofWireFace>( findRoofWire[wireFaceResult_index] );
            if( rwface != null ) {
              newParent = rwface.GetGroup();
              refLne.ProjectZToPlane( _refLineFaceEquation );
            }
          }

        } else if( result ) {
          newParent = _pLevel.GetByID<Room>( roomId );
        }

        // test if in wall elev view
        if( view.Type == View.ViewType.Elevation ) {
          WallBase wall = _pLevel.GetByID<WallBase>( view.ElevationWallID );
          WallSurface surf = wall.GetSurface( view.ElevationWallSurface );
          Transform trsf = wall.ElevationTrans;

          PointD pt0 = controlPoints.P0;
          PointD pt1 = controlPoints.P1;

          if( wall.IsArcedWall ) {
            Polygons arcedsurfpolys = surf.GetArcedSurfacePolys();
            bool success = false;

            foreach( Polygon arcedsurf in arcedsurfpolys ) {
              arcedsurf.Transform( trsf );

              // For an arced wall it is enough for any one transformed polygon to contain both
              // points.
              if( arcedsurf.IsPtInside( pt0 ) && arcedsurf.IsPtInside( pt1 ) ) {
                newParent = surf;
                refLne.SetWall( 0, wall.ID );
                refLne.SetWall( 1, wall.ID );
                success = true;
              }
            }

            if( !success ) {
              return null;
            }
          } else {
            Polygon surfpoly = surf.GetSurfacePolyCopy();
            surfpoly.Transform( trsf );

            if( surfpoly.IsPtInside( pt0 ) && surfpoly.IsPtInside( pt1 ) ) {
              newParent = surf;
              refLne.SetWall( 0, wall.ID );
              refLne.SetWall( 1, wall.ID );
            } else {
              return null;
            }
          }
        }

        newTemp = refLne;
      }


      // Cloned with new IDs, with fixup collecting the ID mapping, and placed under the chosen
      // parent.
      Base newObj = newTemp.CloneWithNewIDs<Base>( fixup );
      newObj.MoveUnder( newParent );

      return newObj;
    }

    public void SetupMeasurements() {
      _measurements.Clear();
      // AnnoLineNew gets no measurements.
      if( _pTempObj.IsA( TypeID.AnnoLineNew ) )
        return;

      _pTempObj.GetMeasurements( _measurements, 1, false );

      // for a temporary refline on a floor or roofwireframegroup, or any object on a roof => mark the measurements as projected
      if( ( _pTempObj.IsA( TypeID.RefLineGeom ) && ( _pTempObj.Parent.Parent.IsA( TypeID.Floor ) || _pTempObj.Parent.Parent.IsA( TypeID.RoofWireFrameGroup ) ) ) || _pTempObj.Parent.Parent.IsA( TypeID.Roof2 ) ) {
        for( int i = _measurements.Count, j = 0; j < i; j++ ) {
          _measurements[j].SetID( _measurements[j].GetID() | 0x80000000 ); // setting the high bit of the 32bit flags to signify a "projected measurement"
        }
      }
      // Update runs after the IDs are changed so that it sees the flags.
      _measurements.Update();
    }

    /// <summary>
    /// False after a rejected elevation press, an elevation drag outside the surface or a failed
    /// Validate; true again after the next accepted drag.
    /// </summary>
    public bool LastDragValid() {
      return _lastDragValid;
    }
  }
}
