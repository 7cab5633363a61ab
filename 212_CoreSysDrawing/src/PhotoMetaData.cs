/*
 * Reads the EXIF date-taken and orientation tags of an image through System.Drawing. The private
 * constructor decodes the stream twice, once per tag, so the stream must be seekable. The
 * GetMetaData overloads accept a stream, a file path or a byte array. A missing file yields an
 * instance with a null Date and a RotateNoneFlipNone Orientation. Orientation codes 2 through 8
 * map to RotateFlipType values, and every other code maps to no rotation.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Core.Sys.Drawing
{
    public class PhotoMetaData
    {
        private static readonly Regex r = new Regex(":");
        private const int dateTakenID = 36867;
        private const int ORIENTATION_ID = 274;

        public RotateFlipType Orientation { get; private set; }
        public XWDateTime Date { get; private set; }

        private PhotoMetaData()
        { }

        private PhotoMetaData(Stream stream)
        {
            Date = GetDateTakenFromStream(stream);
            // Rewinds the stream because the date read consumed it, so the orientation decode
            // starts again at the beginning.
            stream.Position = 0L;
            Orientation = GetOrientation(stream);
        }

        private static RotateFlipType GetOrientation(int orientation)
        {
            switch (orientation)
            {
                case 2:
                    return RotateFlipType.RotateNoneFlipX;

                case 3:
                    return RotateFlipType.Rotate180FlipNone;

                case 4:
                    return RotateFlipType.Rotate180FlipX;

                case 5:
                    return RotateFlipType.Rotate90FlipX;

                case 6:
                    return RotateFlipType.Rotate90FlipNone;

                case 7:
                    return RotateFlipType.Rotate270FlipX;

                case 8:
                    return RotateFlipType.Rotate270FlipNone;
            }
            // un-defined === normal
            return RotateFlipType.RotateNoneFlipNone;
        }

        public static PhotoMetaData GetMetaData(Stream stream)
        {
            // Rewinds the caller's stream but leaves it open.
            stream.Position = 0L;
            return new PhotoMetaData(stream);
        }

        public static PhotoMetaData GetMetaData(string fileName)
        {
            if (!File.Exists(fileName))
                return new PhotoMetaData();

            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return new PhotoMetaData(stream);
            }
        }

        public static PhotoMetaData GetMetaData(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return new PhotoMetaData(stream);
            }
        }

        public static XWDateTime GetDateTakenFromStream(Stream stream)
        {
            using (var img = Image.FromStream(stream))
            {
                return GetDateTakenFromImg(img);
            }
        }

        public static XWDateTime GetDateTakenFromImg(Image image)
        {
            var prop = GetPropertyFromImg(image, dateTakenID);
            var dateTaken = prop == null ? null : Encoding.UTF8.GetString(prop);
            // Replaces only the first two colons, so the date part becomes dashed while the time
            // keeps its colons. For example, "YYYY:MM:DD HH:MM:SS" becomes "YYYY-MM-DD HH:MM:SS".
            return dateTaken.IsNullOrEmpty() ? null : XWDateTime.Deserialize(r.Replace(dateTaken, "-", 2));
        }

        public static RotateFlipType GetOrientation(Stream stream)
        {
            using (var img = Image.FromStream(stream))
            {
                try
                {
                    var prop = GetPropertyFromImg(img, ORIENTATION_ID);
                    // Reads only the first byte of the tag value. A missing or empty tag becomes
                    // 0, which maps to no rotation. Errors while reading the tag are swallowed and
                    // fall through to the default below, but a failed Image.FromStream still
                    // throws.
                    return GetOrientation(prop == null || prop.Length == 0 ? 0 : prop[0]);
                }
                catch
                { }
            }
            return RotateFlipType.RotateNoneFlipNone;
        }

        public static RotateFlipType GetOrientation(byte[] bytes)
        {
            using (var ms = new MemoryStream(bytes))
            {
                return GetOrientation(ms);
            }
        }

        /// <summary>
        /// Checks PropertyItems first because GetPropertyItem throws for an ID the image lacks, so
        /// absent tags return null.
        /// </summary>
        private static byte[] GetPropertyFromImg(Image image, int propID) =>
            image.PropertyItems.Where(propertyItem => propertyItem.Id == propID).Any()
            ? image.GetPropertyItem(propID).Value
            : null;
    }
}
