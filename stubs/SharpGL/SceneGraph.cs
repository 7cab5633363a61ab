// Stand-in for SharpGL's scene-graph event types, for this project: the event arguments that carry
// the OpenGL instance to an OpenGLControl's OpenGLInitialized and OpenGLDraw handlers.
using System;

namespace SharpGL.SceneGraph
{
    public delegate void OpenGLEventHandler(object sender, OpenGLEventArgs args);

    public class OpenGLEventArgs : EventArgs
    {
        public OpenGLEventArgs(OpenGL gl)
        {
            OpenGL = gl;
        }

        public OpenGL OpenGL { get; private set; }
    }
}
