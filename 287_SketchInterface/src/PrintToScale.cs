/*
 * Sets the signature every handler of a print-to-scale event must match.
 */
namespace Sketch.Interface
{
    public delegate void PrintToScaleEventHandler( object sender, PrintToScaleEventArgs e );
}
