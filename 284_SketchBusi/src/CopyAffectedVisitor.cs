/*
 * Descends along the vertex path until it reaches a Level, then has that Level copy the affected
 * rooms into the temporary document, passing the final ID of each path.
 */
namespace Sketch.Busi
{
	public class CopyAffectedVisitor : Visitor
	{
		Document _tempDoc;
		Sys.SktIDs _tempPath;
		Sys.SktIDs _vertexPath;
		Sys.SktIDs _affectedRooms;

		public CopyAffectedVisitor(Document tempDoc, Sys.SktIDs tempPath, Sys.SktIDs vertexPath, Sys.SktIDs affectedRooms)
		{
			_tempDoc = tempDoc;
			_tempPath = tempPath;
			_vertexPath = vertexPath;
			_affectedRooms = affectedRooms;
		}

		public override Sys.ResultCodes VisitObject(Base pObject)
		{
			TypeID type = pObject.SketchType;

			if (type == TypeID.Level)
			{
				Level level = (Level)pObject;
				// The last entry of each path is read, so both paths must be non-empty.
				level.VMCopyAffected(_tempDoc, _tempPath[_tempPath.Count - 1], _vertexPath[_vertexPath.Count - 1], _affectedRooms);

				return Sys.ResultCodes.RC_OK;
			}
			else if (pObject.HasChildren())
			{
				Base b = (Base)pObject;
				return b.SendVisitorAlongPath(this, _vertexPath);
			}

			return Sys.ResultCodes.RC_OK;
		}

	}

}
