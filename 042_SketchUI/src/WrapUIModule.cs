/*
 * Each workspace request builds a new Daddy, initializes it with the document and NaN for both
 * numeric arguments, then returns it.
 */
using Sketch.Interface;

namespace Sketch.UI
{
    public class WrapUIModule : IUIModule
    {
        public ISketchWorkspace CreateWorkspace(IDocument appDoc, WorkspaceCreateParams param)
        {
            Daddy workspace = new Daddy();
            workspace.Initialize(appDoc, double.NaN, double.NaN);
            return workspace;
        }
    }
}
