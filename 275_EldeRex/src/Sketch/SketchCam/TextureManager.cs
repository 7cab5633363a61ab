/*
 * Holds a Context and a name-to-id texture map that ClearTextures empties. LoadTexture returns 0.
 * A private helper decodes a drawable resource into a Bitmap and uploads it as an OpenGL ES 1.1 2D
 * texture with linear filtering and edge clamping.
 */
using Android.Content;
using Android.Graphics;
using Android.Opengl;
using OpenTK.Graphics.ES11;
using System.Collections.Generic;

namespace EldeRex.Sketch.SketchCam
{

public class TextureManager
    {
        Context _context;
        Dictionary<string, int> _genTextures = new Dictionary<string, int>();

        public TextureManager(Context context)
        {
            _context = context;
        }

        public void ClearTextures()
        {
            _genTextures.Clear();
        }

        public int LoadTexture(string name)
        {
            int id = 0;
            return id;
        }

        private void LoadTextureFromPng(string name, int id)
        {
            // The using block disposes the Bitmap after the upload. GL keeps its own copy of the
            // pixels once TexImage2D has run.
            using (Bitmap bitmap = BitmapFactory.DecodeResource(_context.Resources, id))
            {
                int bWidth = bitmap.Width;
                int bHeight = bitmap.Height;

                GL.GenTextures(1, out id);
                // The new texture must be bound before TexImage2D and TexParameter, because both
                // act on the texture currently bound to Texture2D.
                GL.BindTexture(All.Texture2D, id);

                // Uploads the bitmap as mip level 0 with no border.
                GLUtils.TexImage2D((int)All.Texture2D, 0, bitmap, 0);
                // Linear filters need only level 0. A mipmap minification filter would need
                // further levels before the texture could be used.
                GL.TexParameter(All.Texture2D, All.TextureMinFilter, (int)All.Linear);
                GL.TexParameter(All.Texture2D, All.TextureMagFilter, (int)All.Linear);
                // Clamping to the edge on S and T stops texels from the opposite edge from
                // bleeding in at the borders.
                GL.TexParameter(All.Texture2D, All.TextureWrapS, (int)All.ClampToEdge);
                GL.TexParameter(All.Texture2D, All.TextureWrapT, (int)All.ClampToEdge);
            }
        }

    }
}
