/*
 * Passes sketch selection, property and undo requests on to the host, the workspace controller and
 * the global Xm8 state, so callers see one ISketchOperations. No state is kept beyond the three
 * references stored at construction.
 */
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Core.Interface.ITables;
using Shared.Data;

namespace Shared.Xm8Operations
{
	public class SketchOperations : ISketchOperations
	{
		private IHost _iHost;
		private WorkspaceController _workspaceController;
		private IXm8State _xm8State;

		public SketchOperations(IHost iHost, WorkspaceController workspaceController)
		{
			_iHost = iHost;
			_workspaceController = workspaceController;
			// Read once here; the translator, group codes and profiles below come from this
			// captured state.
			_xm8State = GlobalXm8StateWrapper.Xm8State;
		}

		public Translator Translator { get { return _xm8State.Translator; } }

		public bool IsMetric { get { return _workspaceController.IsMetric; } }

		public bool IsTranslationActive { get { return _xm8State.Translator.TranslationActive; } }

		public IGroupCode GroupCode { get { return _xm8State.Xm8Tables.GroupCode; } }

		public Base[] GetSelectedObjs()
		{
			return _workspaceController.GetSelectedObjs();
		}

		/// <summary>
		/// Reads the current selection on each call, so the stats and a later visibility update can
		/// see different selections if the selection changes in between.
		/// </summary>
		public void GetGroupSelectStats(out bool allInOneGroupSelected, out bool allSameTypes)
		{
			Group.GetGroupSelectStats(GetSelectedObjs(), out allInOneGroupSelected, out allSameTypes);
		}

		public Properties FilterAndMergeProps(Properties[] allProps, bool allInOneGroupSelected, bool allSameTypes, int mainGroupIndex)
		{
			return Property.FilterAndMergeProps(_iHost, allProps, allInOneGroupSelected, allSameTypes, mainGroupIndex);
		}

		public void UpdatePropertyVisibility(Properties props, bool allInOneGroupSelected, bool allSameTypes)
		{
			Property.UpdatePropertyVisibility(GetSelectedObjs(), props, allInOneGroupSelected, allSameTypes);
		}

		public void UpdatePropertyVisibility(Properties props)
		{
			Property.UpdatePropertyVisibility(GetSelectedObjs(), props);
		}

		public void AddUndo()
		{
			_iHost.AddUndo();
		}

		public void UpdateAfterPropertyChange(UpdateType updateFlags)
		{
			_workspaceController.UpdateAfterPropertyChange(false, updateFlags);
		}

		public void SetDocModified()
		{
			// Marks the controller's current document as modified, with no update pass.
			_workspaceController.Doc.SetModified(true);
		}

		public void GetProperties(Properties properties, Base selectedObject)
		{
			// don't do anything if the property is a snap line as Revu needs to handle it differently
			if (selectedObject.IsA (TypeID.HORIZ_SNAP_LINE.ANY)) 
				return;

			selectedObject.GetProperties (properties);
		}

		public string[] GetValidProfiles()
		{
			// Returns what the core tables report at call time; nothing is cached here.
			return _xm8State.CoreTables.GetValidProfiles();
		}
	}
}
