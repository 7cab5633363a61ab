// Stand-in for the FluxJpeg library's image model (ColorModel, ColorSpace, Image), for this
// project: only what Core.Sys.Drawing.XImage.GetJpegStreamFromWritableBitmap sets. The image is
// three bands of 8-bit samples, each indexed [x, y].
namespace FluxJpeg.Core
{
    public enum ColorSpace
    {
        RGB
    }

    public class ColorModel
    {
        public ColorSpace colorspace;
    }

    public class Image
    {
        public Image(ColorModel cm, byte[][,] raster)
        {
            ColorModel = cm;
            Raster = raster;
        }

        public ColorModel ColorModel { get; private set; }

        /// <summary>
        /// The bands (red, green, blue for RGB), each [width, height].
        /// </summary>
        public byte[][,] Raster { get; private set; }

        public int Width { get { return Raster[0].GetLength(0); } }

        public int Height { get { return Raster[0].GetLength(1); } }
    }
}
