// The tree lacks this part's image resources (button and loading art); each image here is a blank
// placeholder of the plainest form, so the windows that set them can open.
using System.Drawing;

namespace xiwrapper.Properties
{
    internal static class Resources
    {
        internal static Bitmap buttonBkg { get { return new Bitmap(1, 1); } }
        internal static Bitmap buttonBkg_rm { get { return new Bitmap(1, 1); } }
        internal static Bitmap loading { get { return new Bitmap(1, 1); } }
        internal static Bitmap loading_rm { get { return new Bitmap(1, 1); } }
    }
}
