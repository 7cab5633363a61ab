/*
 * Loads bitmaps embedded as resources next to the FormUtils type, and falls back to a shared
 * placeholder image when the requested resource cannot be found.
 */
using System;
using System.Drawing;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.UI.Low;

namespace XV.UI.Commercial
{
    /// <summary>
    /// Summary description for FormUtils.
    /// </summary> 
    public class FormUtils
    {
        private const int VERTICAL_BUFFER_SPACE = 4;
        private const int MAX_HEIGHT = 490;

        public FormUtils ()
        {
        }//FormUtils

        public Bitmap GetImage(string imageName)
        {
            try
            {
                // The lookup uses the upper-cased name, so the embedded resource must be named in
                // that casing; a name that is not found throws ArgumentException, which is caught
                // below.
                Bitmap image = new Bitmap(typeof(FormUtils),imageName.ToUpper());
                return image;
            }
            catch (ArgumentException e) {}
            //***************************Missing File*********************
            
            Bitmap noGraphic = new Bitmap(typeof(FormUtils),"no_graphic.gif");
            return noGraphic;
        }//GetImage
    }
}
