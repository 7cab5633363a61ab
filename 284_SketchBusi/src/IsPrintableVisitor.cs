namespace Sketch.Busi
{
	public class IsPrintableVisitor : Visitor
	{
		/// <summary>
		/// Succeeds if this node or any descendant is printable, stopping at the first printable
		/// node found.
		/// </summary>
		public override Sys.ResultCodes VisitObject( Base pObject )
		{
			TypeID type = pObject.SketchType;

			if ( Validate.IsPrintable( type ) )
				return Sys.ResultCodes.success;

			// Did I find a printable child?
			if ( pObject.HasChildren() == true )
			{
				foreach ( Base b in pObject )
				{
					if ( b.Entertain( this ) == Sys.ResultCodes.success )
						return Sys.ResultCodes.success;	// yes
				}
			}

			return Sys.ResultCodes.illegal_parameter;	// no
		}

	}

}
