/*
 * Follows the level path down to a Level, then has each listed roof give its faces unique names,
 * handing every roof the same face-ID fixup. Both Roof2 roofs and wireframe roof groups are
 * handled.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
	public class UniquifyRoofFaceVisitor : Visitor
	{
		Sys.SktIDs _levelPath;
		Sys.SktIDs _roofIDs;
		Fixup<SktFaceID> _faceIDFixup;

		public UniquifyRoofFaceVisitor( Sys.SktIDs levelPath, Sys.SktIDs roofIDs, Fixup<SktFaceID> faceIDFixup )
		{
			_levelPath = levelPath;
			_roofIDs = roofIDs;
			_faceIDFixup = faceIDFixup;
		}

		public override Sys.ResultCodes VisitObject( Base pObject )
		{
			TypeID type = pObject.SketchType;

			if ( type == TypeID.Level )
			{
				Level level = (Level)pObject;

				for ( int i = 0 ; i < _roofIDs.Count ; i++ )
				{
					// IDs not found in this Level, or that name other kinds of object, are skipped
					// without error.
					Base b = level.GetByID<Base>( _roofIDs[ i ] );

					if ( b != null && b.IsA( TypeID.Roof2 ) )
					{
						StdRoof2 roof = (StdRoof2)b;
						roof.GiveFacesUniqueNames( true, _faceIDFixup );
					}
					else if ( b != null && b.IsA( TypeID.RoofWireFrameGroup ) )
					{
						RoofWireFrameGroup wfRoof = (RoofWireFrameGroup)b;
						wfRoof.GiveFacesUniqueNames( true, _faceIDFixup );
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
