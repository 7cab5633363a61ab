/*
 * A smart list with a settable integer ID and a get-only view.
 */
using Sketch.CoreEnumerations;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Project.Sketch;
namespace Jalterel.Core.Project
{
    public interface ISmartListDoc
    {
        int ID { get; set; }
        IViewDoc View { get; }
    }
}
