using Android.Content;
using Android.Graphics;
using Android.Opengl;

namespace EldeRex.Sketch.SketchCam 
{
#if false // No caller, and it needs the OpenGL ES API (GLES10), which the Android stand-in does not hold.
	internal class OpenGL_PNG_Renderer
	{
		/// <summary>
		/// Returns a GL texture handle with the resource loaded into it; a GL context must be
		/// current on the calling thread.
		/// </summary>
		public static int loadTexture(Context context, int resourceId)
		{
			int[] textureHandle = new int[1];

			GLES10.GlGenTextures(1, textureHandle, 0);

			if (textureHandle[0] != 0)
			{
				BitmapFactory.Options options = new BitmapFactory.Options();
				// Turning off scaling keeps the bitmap at its stored pixel size instead of scaling
				// it to the screen density.
				options.InScaled = false;

				Bitmap bitmap = BitmapFactory.DecodeResource(context.Resources, resourceId, options);
				// Bind to the texture in OpenGL
				GLES10.GlBindTexture(GLES10.GlTexture2d, textureHandle[0]);
				// Set filtering
				GLES10.GlTexParameterx(GLES10.GlTexture2d, GLES10.GlTextureMinFilter, GLES10.GlNearest);
				GLES10.GlTexParameterx(GLES10.GlTexture2d, GLES10.GlTextureMagFilter, GLES10.GlNearest);

				// Load the bitmap into the bound texture.
				GLUtils.TexImage2D(GLES10.GlTexture2d, 0, bitmap, 0);
				// The pixels have already been uploaded to GL, so the bitmap memory can be freed
				// at once.
				bitmap.Recycle();
			}

			// A handle of zero means GL could not create a texture.
			if (textureHandle[0] == 0)
			{
				throw new Java.Lang.RuntimeException("Error loading texture.");
			}

			return textureHandle[0];
		}
	}
#endif
}
