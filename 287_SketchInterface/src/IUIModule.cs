using System;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
	public interface IUIModule {
		/// <summary>
		/// Callers pass the document alone (058's PropertyInsightView, 042's FlooringCutsImpl) or with
		/// the view's params (149's SketchView); the one implementation (042's WrapUIModule) takes these two.
		/// </summary>
		ISketchWorkspace CreateWorkspace(IDocument doc, WorkspaceCreateParams param = default);
	}
}
