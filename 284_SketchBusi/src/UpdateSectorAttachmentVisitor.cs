/*
 * Follows the level path down to a Level and, for each listed sector, recomputes its attached
 * flags against the focus point. A sector grouped in a Roof2 marks that roof dirty; a sector
 * directly in the Level has every wall detached, ends included.
 */
namespace Sketch.Busi
{
	public class UpdateSectorAttachmentVisitor : Visitor
	{
		Sys.SktIDs _levelPath;
		Sys.SktIDs _sectorIDs;
		Sys.PointD _focusPt;

		public UpdateSectorAttachmentVisitor( Sys.SktIDs levelPath, Sys.SktIDs sectorIDs, Sys.PointD focusPt )
		{
			_levelPath = levelPath;
			_sectorIDs = sectorIDs;
			_focusPt = focusPt;
		}

		public override Sys.ResultCodes VisitObject( Base pObject )
		{
			TypeID type = pObject.SketchType;

			if ( type == TypeID.Level )
			{
				Level level = (Level)pObject;

				for ( int i = 0 ; i < _sectorIDs.Count ; i++ )
				{
					Base b = level.GetByID<Base>( _sectorIDs[ i ] );

					if ( b != null && b.IsA( TypeID.Sector ) )
					{
						Sector sector = (Sector)b;
						sector.UpdateAttachedFlags( _focusPt );

						// GetGroup must return non-null here; a sector grouped under anything
						// other than a Roof2 or the Level gets only the flag update.
						if ( sector.GetGroup().IsA( TypeID.Roof2 ) )
						{
							sector.GetGroup().Dirty = true;
						}
						else if ( sector.GetGroup().IsA( TypeID.Level ) )
						{
							Walls walls = new Walls();
							walls.AddRange( sector.GetWalls() );

							foreach ( Wall wall in walls )
							{
								wall.SetAttached( false );
								wall.SetEndAttached( 0, false );
								wall.SetEndAttached( 1, false );
							}
						}
					}
				}

				return Sys.ResultCodes.RC_OK;
			}
			else if ( pObject.HasChildren() )
			{
				return pObject.SendVisitorAlongPath( this, _levelPath );
			}

			return Sys.ResultCodes.RC_OK;
		}
	}
}
