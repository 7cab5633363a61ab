/*
 * Creates app documents, either attached to a host or without one.
 */
using Sketch.CoreInterface;

namespace Sketch.Interface
{
    public interface IDocModule
    {
        IDocument CreateAppDocument(StateVariables stateVars, IHost iHost);

        IDocument CreateUnattachedAppDocument(StateVariables stateVars);
    }
}
