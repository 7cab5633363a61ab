using System.Collections.Generic;

using Sketch.Interface.Extras;

using Sketch.CoreEnumerations;

using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.Busi
{
	/// <summary>
	/// This PlaceLine3D class is a helper class to PlaceLine.
	/// During placement, use the mouse position to set the location of the reflines
	/// and whether it is on a topopen open or not can be based upon the origination
	/// of the placement.
	/// </summary>
	public partial class PlaceLine3D : Place3D
	{
		private PointD _startPoint, _endPoint;

		private RefLine _pRefLine;

		private PointD _origNormal;

		private GeomD _origPts;

		private bool _firstHover;

		/// <summary>
		/// Creates the helper with a new zero-length temporary refline.
		/// </summary>
		/// <param name="document"></param>
		public PlaceLine3D( Document document )
			: base( document )
		{
			_startPoint = PointD.Origin;
			_endPoint = PointD.Origin;

			_origNormal = new PointD( 0.0, 0.0, 1.0 );
			_origPts = new GeomD();
			//Create a vertical refline at beginning.
			_pRefLine = document.Manager.CreateTempObject<RefLine>( TypeID.RefLine );

			//Create a zero length vertical line
			PointD basePt = PointD.Origin;
			RefLineGeom refline = _pRefLine.GetLine();
			refline.AddControlPoint( basePt );
			refline.AddControlPoint( basePt );
			_pRefLine.Name = "RefLine1";

			_firstHover = true;
			AllowPlaceOnLevel = true;
		}

		/// <summary>
		/// Constructor needed for a re-editing.
		/// </summary>
		public PlaceLine3D( Document document, RefLine pRefLine )
			: base( document )
		{
			_startPoint = PointD.Origin;
			_endPoint = PointD.Origin;
			_origNormal = new PointD( 0.0, 0.0, 1.0 );
			_pRefLine = pRefLine.CloneWithNewIDs<RefLine>( null );

			_origPts = _pRefLine.GetLine().GetControlPoints();

			//Disconnect it from its owner, but don't delete since we must retain its PersistIDs
			//DisconnectFromParent will merely remove the parent from the refline, but not delete the refline
			pRefLine.DisconnectFromParent();

			_isMove = true;
			_firstHover = true;
			AllowPlaceOnLevel = true;
		}

		public override void DoHover( DisplayParams dp, Base pCand,
			PointD startPt, PointD endPt )
		{
			//If nothing yet, return
			_lastPosValid = true;

			// Nothing can be placed on an arced wall surface, so the hover is marked invalid and
			// the refline keeps its last position.
			if( pCand == null ||
				(pCand.IsA( TypeID.WallSurface ) && ((WallSurface)pCand).GetWall().IsArcedWall) )
			{
				_lastPosValid = false;
				return;
			}

			//Check for Dragging.  If so, then use startPt as the first pt.
			//Otherwise start at the current point.
			if( _dragObj == null )
			{
				// Without a drag both ends sit on the mouse point, giving a zero-length line that
				// Place rejects when withItem is set.
				_startPoint = endPt;
			}
			else
			{
				_startPoint = startPt;
			}

			_endPoint = endPt;

			RefLineGeom refline = _pRefLine.GetLine();
			if( !_isMove )
			{
				//Snapped/Orthoed/Dragged latest mouse position
				refline.SetControlPoint( 0, _startPoint );
				refline.SetControlPoint( 1, _endPoint );
			}
			else
			{
				//We need the to determine the normal at the start, and the end
				//then transform the points to the new normal vector
				//We need both the original and the new normal to compute quantities properly.
				PointD newNormal;
				PointD dontcare, yvec;
				Polygon dontcarepoly;
				if( _firstHover )
				{
					// The original normal is captured only on the first hover of a move; later
					// hovers reuse that original normal.
					GetLocalAxis( dp, pCand, out _origNormal, out dontcare, out yvec, out dontcarepoly );
					_firstHover = false;
				}
				// The second and third out arguments are passed in the opposite order from the
				// first-hover call, so yvec and dontcare swap roles here.
				GetLocalAxis( dp, pCand, out newNormal, out yvec, out dontcare, out dontcarepoly );

				//Make sure to always work on the ORIGINAL points so that there is no cumulative error
				GeomD newRefPts = new GeomD( _origPts );

				//Make sure you transform the MOUSE point
				Transform( newRefPts, endPt, newNormal, _origNormal );

				//Set theValue into the actual refline
				refline.SetControlPoints( newRefPts );
			}

			//Make sure we are actually drawing on the floor.
			_lastPosValid = Validate( pCand );

			GetMeasurements( dp, pCand );
		}

		protected override bool Validate( Base pObj )
		{
			if( !base.Validate( pObj ) )
				return false;

			if( pObj.IsA( TypeID.Roof2 ) || pObj.IsA( TypeID.RoofWireFace ) )
			{
				//Create a Polygon that stores the points.  This is what we will test against
				GeomD polyPts = new GeomD();

				if( !_isMove )
				{
					polyPts.AddPoint( _startPoint );
					polyPts.AddPoint( _endPoint );
				}
				else
				{
					polyPts = _pRefLine.GetLine().GetControlPoints();
				}
				// On a roof or wire-frame face the line counts as valid when at least one of its
				// points lies inside the face; it does not need all of them.
				List<PointsInPoly> inList = PtInPoly.AllPointsInRoofOrWireFrameFace( pObj.GetLevel(), polyPts );

				//Check whether any of the points in the list is insidePoly.
				bool ptsInRoof = false;
				for( int i = 0; i < inList.Count; i++ )
				{
					if( inList[i] == PointsInPoly.ALL_IN_POLY )
					{
						ptsInRoof = true;
						break;
					}
				}

				if( !ptsInRoof )
					return false;
			}
			// Wall surfaces test every control point of the refline, and arced walls never reach
			// this check because DoHover rejects them first.
			if( pObj.IsA( TypeID.WallSurface ) &&
				!((WallSurface)pObj).ArePtsInside( _pRefLine.GetControlPoints(), false ) )
			{
				return false;
			}
			return true;
		}

		public override void DisplayTemp( DisplayParams dp )
		{
			dp.engine.SetPenColor( SysCore.STDCOLOR_RED );

			// Flag bit 1 is set on the display flags before the temporary line is drawn in red.
			SktMath.SetFlag( ref dp.dispFlags, 1u );
			dp.engine.BeginImmediateModeCapture();
			_pRefLine.CameraDisplay( dp );
			dp.engine.EndImmediateModeCapture();
		}

		public override Base Place( DisplayParams dp, Base pCand,
			bool withItem, out bool needsClearSelection )
		{
			needsClearSelection = false;
			if( pCand == null || !IsValidType( pCand ) || !_lastPosValid )
				return null;

			//A zero-length line is not placed.
			if( withItem && _endPoint == _startPoint )
			{
			    return null;
			}

			Group container = pCand.GetLevel();
			Base use = container;

			//Make sure to clear the walls first.
			_pRefLine.SetWall( 0, 0 );
			_pRefLine.SetWall( 1, 0 );
			if( !_isMove )
			{
				// A moved refline keeps the settings of its clone, so user preferences apply only
				// to new lines.
				_pRefLine.InitializeFromUserPrefs( pCand.Document, false );
			}
			if( pCand.IsA( TypeID.RoofWall ) )
			{
				RoofWall wall = (RoofWall)pCand;
				_pRefLine.SetWall( 0, wall.ID );
				_pRefLine.SetWall( 1, wall.ID );
				use = wall.GetSurface( 0 );
				container = wall.GetGroup();
			}
			else if( pCand.IsA( TypeID.WallSurface ) )
			{
				WallBase wall = ((WallSurface)pCand).GetWall();

				_pRefLine.SetWall( 0, wall.ID );
				_pRefLine.SetWall( 1, wall.ID );
				use = pCand;
				container = wall.GetGroup( ((WallSurface)pCand).Side );
			}
			else if( pCand.IsA( TypeID.Roof2 ) )
			{
				Roof2 roof = (Roof2)pCand;

				use = roof;
				container = roof.GetGroup();
			}
			else if( pCand.IsA( TypeID.RoofWireFace ) )
			{
				RoofWireFace face = (RoofWireFace)pCand;
				if( face.IsWireFaceGroupMode )
				{
					container = face.GetGroup();
					use = container;
				}
				else
				{
					// A wire face outside group mode goes under the frame's parent group; if
					// either parent is missing, the level set above stays as the target.
					RoofWireFrame2 bad = pCand.Parent as RoofWireFrame2;
					if( bad != null )
					{
						RoofWireFrameGroup group = bad.Parent as RoofWireFrameGroup;
						if( group != null )
						{
							use = group;
							container = group.GetGroup();
						}
					}
				}
			}
			else if( pCand.IsA( TypeID.Room ) )
			{
				//Need to make sure that it is actually within the points
				//and if not, use the nearest.
				//Can't use pCand.PtInside( dp, _endPoint ) unless all the points are inside.
				//First make sure the points are in within the room
				GeomD theRefLinePts = _pRefLine.GetControlPoints();
				SktID childID;
				
				// If any point falls outside the room, the level set above stays as the target and
				// the line goes under the level instead.
				if( PtInPoly.AllPointsInRoom( pCand.GetLevel(), theRefLinePts, out childID, false ) )
				{
					Room pRoom = (Room)pCand;
					use = pRoom;
					container = pRoom.GetGroup();
				}
			}
			else if( pCand.IsA( TypeID.WallOpening ) )
			{
				use = pCand;
				// For an opening, the opening's own ID fills both wall slots.
				_pRefLine.SetWall( 0, pCand.ID );
				_pRefLine.SetWall( 1, pCand.ID );
			}

			// With no container the refline is returned unnamed and is not moved under the target.
			if( container == null )
			{
				needsClearSelection = false;
				return _pRefLine;
			}

			Namespace names = new Namespace();
			// Names are collected without validation, while codes go through the default checks.
			names.SetValidation( false );

			Namespace codes = new Namespace();

			Dimensioneds siblings = new Dimensioneds();
			container.GetAllDimensioned( siblings );
			foreach( Dimensioned sibling in siblings )
			{
				//Get the name and code from the existing sibling
				names.Add( sibling.Name );
				codes.Add( sibling.Code );
			}

			//Fix the name and the code.
			string name = _pRefLine.Name;
			// An empty name falls back to the code, so that the uniquified name is never empty
			// when a code is present.
			if( name.Length == 0 )
			{
				name = _pRefLine.Code;
			}

			names.Uniquify( ref name );

			_pRefLine.Name = name;
			// The code comes from the final unique name and is checked against the sibling codes
			// gathered above.
			_pRefLine.Code = Dimensioned.GetValidCodeFromName( _document.Host, name, codes );

			//Add to a bigger better thing
			if( use != null )
			{
				_pRefLine.MoveUnder( use );
			}

			return _pRefLine;
		}

		/// <summary>
		/// Only display measurements if you have done the initial placement and are now on to the width.
		/// </summary>
		/// <returns></returns>
		public override bool ShouldDisplayMeasurements()
		{
			//Our stipulation is that the first point be placed first
			return ( _measurements3d.Count > 0 && !_isMove );
		}

		public override bool GetMeasurements( Measurements mmts, uint sets, bool is3D )
		{
			if( !_lastPosValid )
				return false;

			//This class is a bit of a misnomer.  Technically, if the mouse does not move at all, then new
			//measurements are not to be created.
			if( _startPoint == _endPoint )
				return false;

			//Only use this interface for the measurements, the 2D version will take responsibility
			//for dimensioning the 2D version.
			if( !is3D )
				return false;

			//This is to redo the measurements on the fly.
			//Don't even bother with the measurements list because it
			//does not support dynamic dimensions.
			mmts.Add( new LinearMeasurement( this, MSR_TYPE.AsIs, true, _document ) );
			return true;
		}

		public override bool GetLinearMeasurement(
			LinearMeasurement mmt, out PointD pt0, out PointD pt1 )
		{
			pt0 = pt1 = PointD.Origin;

			if( !mmt.Is3D )
				return false;

			//There is no interior dimensions, we created our PointD's out of the
			//Structure default value so don't use them.
			if( mmt.GetID() != (uint)MSR_TYPE.AsIs )
				return false;

			pt0 = _startPoint;
			pt1 = _endPoint;

			// True is returned once pt0 and pt1 have been filled in.
			return true;
		}
	}
}
