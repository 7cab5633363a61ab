// Stand-in for SharpGL's WPF OpenGLControl (SharpGL.WPF is not served by a package registry), for
// Sketch.UI.SharpGLWPF's SharpGLWPFControl: a plain WPF control with the OpenGL instance it hands to
// its handlers and the two events the XAML and RenderSharpGL subscribe to. It creates no GL context
// and renders nothing by itself.
using System.Windows.Controls;
using SharpGL.SceneGraph;

namespace SharpGL.WPF
{
    public class OpenGLControl : UserControl
    {
        public OpenGLControl()
        {
            OpenGL = new OpenGL();
        }

        public OpenGL OpenGL { get; private set; }

        public event OpenGLEventHandler OpenGLInitialized;

        public event OpenGLEventHandler OpenGLDraw;
    }
}
