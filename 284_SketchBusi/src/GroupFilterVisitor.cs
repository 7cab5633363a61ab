/*
 * Sets each visited Group's IsFiltered flag from whether its GrpID is in the list; a null list
 * clears every flag.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;

namespace Sketch.Busi
{
	public class GroupFilterVisitor : Visitor
	{
		private List<int> _groupIDs;

		public GroupFilterVisitor(List<int> ids)
		{
			_groupIDs = ids;
	  }

	  public override ResultCodes VisitObject(Base obj)
	  {
		  Group grp = obj as Group;
		  if (grp != null)
		  {
				grp.IsFiltered = false;
				if (_groupIDs != null && _groupIDs.Contains(grp.GrpID))
					grp.IsFiltered = true;

				// Only Groups pass the visitor on, so anything below a non-Group node is skipped.
				if (obj.HasChildren())
					return obj.SendVisitorToAllChildren(this);
			}
		  return Sys.ResultCodes.RC_OK;
		}

	}
}
