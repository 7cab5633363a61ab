/*
 * Sets up OpenGL state once the control's SharpGL context is ready: depth testing, lighting that
 * follows vertex colors, and one light per entry of the shared RenderBase3d light table.
 */
using System.Windows;
using System.Windows.Controls;
using SharpGL;
using Sketch.Sys;

namespace Sketch.UI.SharpGLWPF
{
    /// <summary>
    /// Interaction logic for SharpGLWPFControl.xaml
    /// </summary>
    public partial class SharpGLWPFControl : UserControl
    {
        public SharpGLWPFControl()
        {
            InitializeComponent ();
        }
        private void OpenGLControl_OpenGLInitialized (object sender, SharpGL.SceneGraph.OpenGLEventArgs args)
        {
			var gl = args.OpenGL;
			gl.ClearDepth(1.0f);
			// LEQUAL still draws fragments at exactly the cleared depth of 1.0.
			gl.DepthFunc(SharpGL.OpenGL.GL_LEQUAL);
			gl.Enable(SharpGL.OpenGL.GL_DEPTH_TEST);
			gl.Hint(SharpGL.OpenGL.GL_PERSPECTIVE_CORRECTION_HINT, SharpGL.OpenGL.GL_NICEST);
			gl.Enable(SharpGL.OpenGL.GL_LIGHTING);
			gl.LightModel(SharpGL.OpenGL.GL_LIGHT_MODEL_LOCAL_VIEWER, 33273f);
			gl.Enable(SharpGL.OpenGL.GL_COLOR_MATERIAL);
			// The current color now sets both ambient and diffuse reflectance of front and back
			// faces.
			gl.ColorMaterial(SharpGL.OpenGL.GL_FRONT_AND_BACK, SharpGL.OpenGL.GL_AMBIENT_AND_DIFFUSE);
			float[] vec1 = new float[4];
			for (int i = 0; i < RenderBase3d.gbl3DLightDef.Length; ++i)
			{
				// Lights count up from GL_LIGHT0, so three table entries enable lights 0 to 2,
				// each with zero ambient and specular from the new array.
				gl.Enable((uint)((int)SharpGL.OpenGL.GL_LIGHT0 + i));
				gl.Light((uint)((int)SharpGL.OpenGL.GL_LIGHT0 + i), SharpGL.OpenGL.GL_AMBIENT, vec1);
				gl.Light((uint)((int)SharpGL.OpenGL.GL_LIGHT0 + i), SharpGL.OpenGL.GL_SPECULAR, vec1);
			}
		}
    }
}
