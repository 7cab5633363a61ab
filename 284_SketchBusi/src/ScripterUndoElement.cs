/*
 * One undo entry, holding runtime objects and collapsed-filter states by reference.
 */
using System.Collections.Generic;

namespace Sketch.Busi
{
	internal class ScripterUndoElement
	{
		internal ScripterRuntimeObjects RuntimeObjects;
		internal Dictionary<string, ScripterCollapsedState> CollapsedFilters;

		internal ScripterUndoElement(ScripterRuntimeObjects runtimeObjs, Dictionary<string, ScripterCollapsedState> collapsedFilters)
		{
			RuntimeObjects = runtimeObjs;
			CollapsedFilters = collapsedFilters;
		}
	}
}
