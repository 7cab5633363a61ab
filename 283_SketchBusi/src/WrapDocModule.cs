/*
 * Creates application documents, either hosted by the given host or by a SketchClientNoOp built
 * for it, which holds the document in AppDoc.
 */
using Sketch.CoreInterface;
using Sketch.Interface;

namespace Sketch.Busi
{
	public class WrapDocModule : IDocModule
	{
		public IDocument CreateAppDocument(StateVariables pStateVars, IHost iHost)
		{
			IDocument iAppDoc = new AppDocument(pStateVars, iHost);
			
			return iAppDoc;
		}

		public IDocument CreateUnattachedAppDocument(StateVariables pStateVars)
		{
			SketchClientNoOp iClient = new SketchClientNoOp(pStateVars);
			{
				iClient.AppDoc = new AppDocument(pStateVars, iClient);
			}
			return iClient.AppDoc;
		}
	}
}
