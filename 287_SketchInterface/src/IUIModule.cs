using System;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
	public interface IUIModule {
		/// <summary>
		/// The callback lets the workspace turn off autosave on the host.
		/// </summary>
		ISketchWorkspace CreateWorkspace(IDocument doc, WorkspaceCreateParams param, Action disableAutoSave);
	}
}
