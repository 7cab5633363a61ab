// Written for the build from its caller: FullImageView (caps the window's size to the working area of the
// screen that holds it).
using System.Windows;
using System.Windows.Interop;

namespace Core.UI.Extended
{
    /// <summary>
    /// A screen as WPF sees it: its working area in device-independent units.
    /// </summary>
    public class WpfScreen
    {
        private readonly System.Windows.Forms.Screen _screen;

        private WpfScreen(System.Windows.Forms.Screen screen)
        {
            _screen = screen;
        }

        /// <summary>The screen holding most of the window (the primary screen before it has a handle).</summary>
        public static WpfScreen GetScreenFrom(Window window)
        {
            var handle = new WindowInteropHelper(window).Handle;
            return new WpfScreen(handle == System.IntPtr.Zero ? System.Windows.Forms.Screen.PrimaryScreen : System.Windows.Forms.Screen.FromHandle(handle));
        }

        /// <summary>The working area, scaled from pixels by the system DPI.</summary>
        public Rect WorkingArea
        {
            get
            {
                System.Drawing.Rectangle area = _screen.WorkingArea;
                double scaleX = 96.0 / System.Windows.SystemParameters.PrimaryScreenWidth * System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                double scaleY = 96.0 / System.Windows.SystemParameters.PrimaryScreenHeight * System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                return new Rect(area.X * 96.0 / scaleX, area.Y * 96.0 / scaleY, area.Width * 96.0 / scaleX, area.Height * 96.0 / scaleY);
            }
        }
    }
}
