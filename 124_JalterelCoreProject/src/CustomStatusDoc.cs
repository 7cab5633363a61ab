/*
 * Pairs a status label with its colour as raw bytes. It is declared as an interface and
 * implemented by a BaseDoc subclass with plain auto-properties.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    public interface ICustomStatusDoc
    {
        string StatusLabel { get; set; }
        byte[] StatusColorBytes { get; set; }
    }
}

namespace Jalterel.Core.Project.ProjDoc
{
    public class CustomStatusDoc : BaseDoc, ICustomStatusDoc
    {
        public string StatusLabel { get; set; }
        public byte[] StatusColorBytes { get; set; }
    }
}
