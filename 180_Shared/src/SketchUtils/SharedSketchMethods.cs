using System;
using System.Collections.Generic;
using Core.Busi.SmartObjects;

using Sketch.Busi;
using Sketch.Sys;
using Sketch.UI;
using Sketch.UI.Logic;

namespace Shared.SketchUtils
{
	public class SharedSketchMethods
	{
		public static List<int> GetSelectedGroups(WorkspaceController workspace)
		{
			Selections selections = workspace?.GetSelections();
			if (selections == null)
			{
				// A null workspace or no selection object falls back to group 1.
				return new List<int>{ 1 };
			}

			// With nothing selected, the current level's group is used. If there is no current
			// level, an empty list is returned.
			if (selections.Count == 0 && workspace.CurrentLevel != null)
			{
				return new List<int> { workspace.CurrentLevel.GrpID };
			}

			var grpIds = new List<int>();
			foreach (var selection in selections)
			{
				if (selection.pObj.IsA(TypeID.Level))
				{	// Put level into group
					var level = (Level) selection.pObj;
					if (level.GetGroup().GrpID == 0)
					{	//if the level isn't in the sketch group then move it
						// Changes the sketch as a side effect: a level found in group 0 is moved
						// into a grouping so it gets its own group id.
						level.InsertLevelIntoGrouping();
					}
					// Level group ids are not de-duplicated, unlike Dimensioned ones, so the list
					// can contain repeats.
					grpIds.Add(level.GetGroup().GrpID);
					continue;
				}

				// Level is tested first, so a level object never reaches this branch.
				if (selection.pObj.IsA(TypeID.Dimensioned))
				{
					var grpID = ((Dimensioned) selection.pObj).GetGroup().GrpID;
					if (!grpIds.Contains(grpID))	// Only add each group once.
						grpIds.Add(grpID);
				}
			}
			return grpIds;
		}

		/// <summary>
		/// Gets all selections filtered by the group ID 
		/// </summary>
		/// <param name="workspace">Workspace holding the selections.</param>
		/// <param name="groupID">Group the selections must belong to.</param>
		/// <returns>Variable candidates of the matching selections, or null without a workspace.</returns>
		public static VariableRefs GetSelectionsByGroup(WorkspaceController workspace, int groupID)
		{
			if (workspace == null)
				return null;
			DisplayParams dispPars = new DisplayParams((uint)RenderFlags.ScreenMode, new View(workspace.IsMetric), new DummyRenderEngine());
			VariableRefs varRefList = new VariableRefs();
			foreach (var obj in workspace.GetSelectedObjs())
			{
				if (obj.IsA(TypeID.Dimensioned) && ((Dimensioned)obj).GetGroup().GrpID == groupID)
				{
					// Levels and sketches keep the origin; other objects anchor at their label's
					// minimum corner.
					PointD pointPass = new PointD();
					var dimension = (Dimensioned)obj;
					if (!dimension.IsA(TypeID.Level) && !dimension.IsA(TypeID.Sketch))
					{
						// Starts min at Max and max at Min so the first point the bounding-cube
						// call folds in replaces both.
						PointD minPoint = PointD.Max;
						PointD maxPoint = PointD.Min;
						dimension.GetLabel().GetBoundingCube(ref minPoint, ref maxPoint, dispPars);
						pointPass = new PointD(minPoint.X, minPoint.Y, 0);
					}
					((Dimensioned) obj).GetVariableCandidates(dispPars, pointPass, varRefList, true, false);
				}
			}
			return varRefList;
		}
	}
}
