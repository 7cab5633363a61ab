/*
 * Base algorithm contract: each implementer yields a collection of take-off items.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.CoreInterface;
using Sketch.Interface;

namespace Sketch.Busi
{
    public interface IAlgorithm
    {
        TakeOffItemCollection GetTakeOffItems();

    }
}
