/*
 * Places or moves a reference point in 3D space. The constructors prepare either a new temporary
 * point or a clone of an existing one. DoHover records the cursor position and whether the hovered
 * object is a valid target, and DisplayTemp draws a green sphere at that position. Place then uses
 * that last hover state to attach the point to the target object or its group and to set its
 * height relative to that target, so a hover must come before placing.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
	public class PlacePoint3D : Place3D
	{
		/// <summary>
		/// Last hover end point; Place copies it into the point's position.
		/// </summary>
		private PointD		_position;
		private RefPoint	_pRefPt;

		public PlacePoint3D( Document document ) : base( document )
		{
			_pRefPt		= document.Manager.CreateTempObject<RefPoint>();
			_position	= PointD.Origin;
			_pRefPt.Name= "RefPoint1";			
			AllowPlaceOnLevel = true;
		}

		public PlacePoint3D( Document document, RefPoint refPt ) : base( document )
		{
			// Move case: the clone with new IDs is what gets placed, and the source point is
			// detached from its parent.
			_pRefPt = refPt.CloneWithNewIDs<RefPoint>();
			LoadPasteInfo( refPt );
			refPt.DisconnectFromParent();

			_isMove		= true;
			_position	= PointD.Origin;
			AllowPlaceOnLevel = true;
		}

		public override void DoHover( DisplayParams dp, Base pCand, PointD startPt, PointD endPt )
		{
			if( pCand == null )
			{
				_lastPosValid = false;
				return;
			}
			// Position is updated even for an invalid target; only _lastPosValid decides whether
			// Place proceeds.
			_position = endPt;

			_lastPosValid = Validate( pCand );
		}


		protected override bool Validate( Base pObj )
		{
			// Points flagged IsValbenixRefPoint pass the extra target check; the rest need only
			// the base validation.
			return pObj != null && base.Validate( pObj ) && ( !_pRefPt.IsValbenixRefPoint || ValidateForValbenixItems( pObj ) );
		}

		private bool ValidateForValbenixItems( Base pObj )
		{
			// && binds tighter than ||, so Level and RoofLevel always pass, while Task and Topo
			// pass only if IsValidObjOnGroundValbenixItems returns true.
			if( ( pObj.IsA( TypeID.Task ) || pObj.IsA( TypeID.Topo ) ) && _pRefPt.IsValidObjOnGroundValbenixItems() ||
				 ( pObj.IsA( TypeID.RoofLevel ) || pObj.IsA( TypeID.Level ) ) )
			{
				return true;
			}
			return false;
		}

		public override void DisplayTemp( DisplayParams dp )
		{
			dp.engine.BeginImmediateModeCapture();
			dp.engine.SetFillColor( SysCore.STDCOLOR_GREEN );
			dp.engine.Sphere( _position, 381 );// display sphere with fixed size
			dp.engine.EndImmediateModeCapture();
		}

		public override Base Place( DisplayParams dp, Base pCand, bool withItem, out bool needsClearSelection )
		{
			needsClearSelection = false;
			// Rejects placement when the latest hover failed validation.
			if( pCand == null || !IsValidType( pCand ) || !_lastPosValid )
			{
				return null;
			}

			Group	pCandGroup = ( (Dimensioned)pCand).GetGroup();

			// Point is placed at end position, so set the object at that location 
			_pRefPt.Position = _position;

			PopulateNamespaces( pCandGroup.GetLevel() );

			// A roof level inside a Level or RoofLevel group parents the point to that group
			// rather than to the roof level itself.
			if( pCand.IsA( TypeID.RoofLevel ) && ( pCandGroup.IsA( TypeID.Level ) || pCandGroup.IsA( TypeID.RoofLevel ) ) )
			{
				_pRefPt.MoveUnder( pCandGroup );
			}
			else
			{
				_pRefPt.MoveUnder( pCand );
			}

			PasteItemsMakeNamesUnique( _pRefPt, _pRefPt );

			// A point moved into another group loses its old height, so the fallback branch below
			// then keeps 0.
			if( _isMove && _pRefPt.ContainGroupID != pCandGroup.ID )
			{
				_pRefPt.BaseHeight = 0;
			}
			_pRefPt.ContainGroupID = pCandGroup.ID;


			// position the ref point vertically
			double baseHeight;
			// Height is measured from the target's base, e.g. position Z 120 over wall point P0.Z
			// 100 gives 20.
			if( pCand.IsA( TypeID.WallSurface ) )
			{
				PointD	p0 = ( (WallSurface)pCand ).GetSurfacePolyNoCopy().P0;
				baseHeight = _position.Z - p0.Z;
			}
			else if( pCand.IsA( TypeID.RoofWall ) )
			{
				BoundingCube	bcRoofWall = ( (RoofWall)pCand ).GetBoundingCube();
				baseHeight = _position.Z - bcRoofWall.Lo.Z;
			}
			else if( pCand.IsA( TypeID.Level ) )
			{
				// A moved point keeps its stored height on a level.
				if( _isMove )
					baseHeight = _pRefPt.BaseHeight;
				else
					baseHeight = _position.Z - pCand.GetLevel().FloorElev;
			}

			else if( pCand.IsA( TypeID.Task ) )
			{
				baseHeight = _position.Z - pCand.GetLevel().FloorElev;
			}
			else if( pCandGroup.IsA( TypeID.TopRail ) || pCandGroup.IsA( TypeID.RoofLevel ) || pCandGroup.IsA( TypeID.Level ) )
			{
				double	floorHt = pCand.GetLevel().FloorElev;

				// The position is replaced by its projection onto the roof, and the height is
				// taken from the projected Z.
				var roofWallContainsPoint = _pRefPt.ProjectPointToRoof( pCandGroup, _position );
				_pRefPt.Position = roofWallContainsPoint;
				baseHeight = roofWallContainsPoint.Z - floorHt;
			}
			else if( pCand.IsA( TypeID.Topo ) )
			{
				baseHeight = 0;
			}
			else
			{
				baseHeight = _pRefPt.BaseHeight;
			}
			_pRefPt.BaseHeight = baseHeight;

			Lbl	pLabel = _pRefPt.GetLabel();
			if( pLabel != null )
			{
				Transform		b = new Transform();
				PointD			t = new PointD( _position.X, _position.Y, 0 );
				b.Translate( t );

				// Resetting the label to the origin first makes the translation place it exactly
				// at the point's X and Y, at zero Z.
				pLabel.Position = PointD.Origin;
				pLabel.Transform( b );
			}
			return _pRefPt;
		}


		/// <summary>
		/// Rotation has no effect on a point.
		/// </summary>
		public override void Rotate( Angle.Turn angle )
		{
		}

		public override bool ShouldDisplayMeasurements()
		{
			return false;
		}
	}
}
