// Nothing creates this visitor (WallMovePrim asks CanWallMoveProcessor), and the Level.CanWallMove it
// calls stands in no version of Level, so the class stays out of the build.
#if false
namespace Sketch.Busi
{
	public class CanWallMoveVisitor : Visitor
	{
		Sys.SktIDs _wallPath;

		public CanWallMoveVisitor( Sys.SktIDs wallPath )
		{
			_wallPath = wallPath;
		}

		/// <summary>
		/// Success means the wall may move; illegal_parameter covers both a refused move and a path
		/// that never reaches a Level.
		/// </summary>
		public override Sys.ResultCodes VisitObject( Base pObject )
		{
			if ( pObject.IsA( TypeID.Level ) )
			{
				Level l = (Level)pObject;

				if ( l.CanWallMove( _wallPath ) )
					return Sys.ResultCodes.RC_OK;

				return Sys.ResultCodes.RC_BAD_ARGUMENT;
			}
			else if ( pObject.HasChildren() )
			{
				return pObject.SendVisitorAlongPath( this, _wallPath );
			}

			return Sys.ResultCodes.RC_BAD_ARGUMENT;
		}
	}
}
#endif
