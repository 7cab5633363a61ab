/*
 * Succeeds if the node's type is printable or any descendant's is, searching depth-first and
 * stopping at the first match; otherwise returns RC_BAD_ARGUMENT.
 */
namespace Sketch.Busi
{
	public class IsPrintableVisitor : Visitor
	{
		public override Sys.ResultCodes VisitObject( Base pObject )
		{
			TypeID type = pObject.SketchType;

			if ( Validate.IsPrintable( type ) )
				return Sys.ResultCodes.RC_OK;

			// Did I find a printable child?
			if ( pObject.HasChildren() == true )
			{
				foreach ( Base b in pObject.AllChildren() )
				{
					if ( b.Entertain( this ) == Sys.ResultCodes.RC_OK )
						return Sys.ResultCodes.RC_OK;	// yes
				}
			}

			return Sys.ResultCodes.RC_BAD_ARGUMENT;	// no
		}

	}

}
