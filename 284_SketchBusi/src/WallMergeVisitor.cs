namespace Sketch.Busi
{
	/// <summary>
	/// Walks down the merge candidate's container path and merges walls on the first Level reached;
	/// nodes off that path are not visited.
	/// </summary>
	public class WallMergeVisitor : Visitor
	{
		MergeInfo _mergeInfo;
		Sys.SktIDs _removeIDs;
		Sys.SktIDs _replaceIDs;

		public WallMergeVisitor( MergeInfo mergeInfo, Sys.SktIDs removeIDs, Sys.SktIDs replaceIDs )
		{
			_mergeInfo = mergeInfo;
			_removeIDs = removeIDs;
			_replaceIDs = replaceIDs;
		}

		public override Sys.ResultCodes VisitObject( Base pObject )
		{
			TypeID type = pObject.SketchType;

			if ( type == TypeID.Level )
			{
				Level level = (Level)pObject;
				level.MergeWalls( _mergeInfo, _removeIDs, _replaceIDs, 0 );
				return Sys.ResultCodes.RC_OK;
			}
			else if ( pObject.HasChildren() )
			{
				Base b = (Base)pObject;
				// The path is the candidate container's, so only the branch holding that Level is
				// descended.
				// The path is the chain of IDs from the candidate container up to b.
				Sys.SktIDs candContainerPath = new Sys.SktIDs();
				for ( Base a = b.GetByID<Base>( _mergeInfo.candContainerID ); a != null && a != b; a = a.Parent )
					candContainerPath.Add( a.ID );
				return b.SendVisitorAlongPath( this, candContainerPath );
			}

			return Sys.ResultCodes.RC_OK;
		}

	}

}
