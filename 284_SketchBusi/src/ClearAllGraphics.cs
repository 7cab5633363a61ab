/*
 * Walks a subtree, emptying each node's render list and marking it dirty so it redraws; a null
 * node just returns success.
 */
namespace Sketch.Busi
{
	public class ClearAllGraphics : Visitor
	{
		public override Sys.ResultCodes VisitObject( Base pObject )
		{
			if ( pObject == null )
				return Sys.ResultCodes.RC_OK;

			pObject.ClearRenderList();
			pObject.Dirty = true;

			// visitChildren
			if ( pObject.HasChildren() == true )
			{
				return pObject.SendVisitorToAllChildren( this );
			}

			return Sys.ResultCodes.RC_OK;
		}

	}

}
