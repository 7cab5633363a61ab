/*
 * Converts a rotation angle in degrees to a RotateFlipType and applies that rotation or flip to an
 * encoded image held as bytes. Transform writes the bytes to a temporary file, loads it with
 * System.Drawing, rotates it in place and re-encodes it as JPEG or PNG, then deletes the temporary
 * file in a finally block. The angle overload maps through GetRotateFlipType and always saves
 * JPEG.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;

namespace Core.Sys.Drawing
{
    public class ImageTransform
    {
        private const int RIGHT = 90;
        private const int LEFT = 270;
        private const int UPSIDEDOWN = 180;

        public static RotateFlipType GetRotateFlipType(double angleOfRotation)
        {
            // Matching uses SysMath.CompareDoubles. For example, 90 or -270 gives Rotate90, -90 or
            // 270 gives Rotate270, and 180 or -180 gives Rotate180. Any other value, such as 45 or
            // 360, gives no rotation.
            if (SysMath.CompareDoubles(angleOfRotation, RIGHT) == 0 || SysMath.CompareDoubles(angleOfRotation, -LEFT) == 0)
                return RotateFlipType.Rotate90FlipNone;
            else if (SysMath.CompareDoubles(angleOfRotation, -RIGHT) == 0 || SysMath.CompareDoubles(angleOfRotation, LEFT) == 0)
                return RotateFlipType.Rotate270FlipNone;
            else if (SysMath.CompareDoubles(Math.Abs(angleOfRotation), UPSIDEDOWN) == 0)
                return RotateFlipType.Rotate180FlipNone;

            return RotateFlipType.RotateNoneFlipNone;
        }

        public static byte[] Transform(byte[] image, double angleOfRotation) => Transform(image, GetRotateFlipType(angleOfRotation), true);

        [CanBeNull]
        public static byte[] Transform(byte[] image, RotateFlipType flipType, bool saveAsJpeg = true)
        {
            // Null, empty or no-op requests return the same array the caller passed in.
            if (image == null || image.Length == 0 || flipType == RotateFlipType.RotateNoneFlipNone)
                return image;

            var tmpNm = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(tmpNm, image);
                using (var imgFrom = System.Drawing.Image.FromFile(tmpNm))
                using (var result = new MemoryStream())
                {
                    imgFrom.RotateFlip(flipType);
                    imgFrom.Save(result, saveAsJpeg ? ImageFormat.Jpeg : ImageFormat.Png);
                    return result.ToArray();
                }
            }
            finally
            {
                if (tmpNm != null)
                    SysFile.SafeDeleteFile(tmpNm);
            }
        }
    }
}
