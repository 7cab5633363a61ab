using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Sys.Transforms;
using Sketch.Res;
using Sketch.Data.Utilities;
using Sketch.Utilities;
using Sketch.CoreInterface;
using Transform = Sketch.CoreInterface.Transform;
using Transform2D = Sketch.CoreInterface.Transform2D;
using Item = Sketch.Data.IScopePrim;
using Sketch.Interface;

namespace Sketch.Busi
{
    /// <summary>
    /// Common contract for generators that produce take-off items.
    /// </summary>
    public interface IAlgorithm
    {
        TakeOffItemCollection GetTakeOffItems();

    }
}
