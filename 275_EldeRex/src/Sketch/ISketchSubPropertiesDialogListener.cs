/*
 * Single completion callback with no arguments.
 */
using Sketch.Interface;

namespace EldeRex.Sketch
{
    public interface ISketchSubPropertiesDialogListener
    {
        void OnDone();
    }
}
