/*
 * Declares two zoom operations, each taking a double: incremental and direct.
 */
namespace Ixrerio.UI.Proj
{
    public interface IZoomable
    {
        void ZoomIncremental( double zoom );
        void Zoom( double zoom );
    }
}
