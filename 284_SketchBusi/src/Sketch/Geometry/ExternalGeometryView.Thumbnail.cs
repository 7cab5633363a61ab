using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Sketch.Geometry
{
    public partial class ExternalGeometryView
    {
        /// <summary>
        /// Longest side of the thumbnail, in pixels.
        /// </summary>
        private const int THUMBNAIL_SIZE = 1024;

        /// <summary>
        /// The view seen from above as a PNG (the underlay draws it as its plan image): faces
        /// filled lowest first, then lines, then points, each in its own colour (0xRRGGBB), on a
        /// transparent or white ground. GeometryUnitsToPixel is the pixels per geometry unit, which
        /// the underlay scales the geometry by to lay it over the image.
        /// </summary>
        public ThumbnailData Thumbnail(bool transparent)
        {
            BoundingCube cube = _boundingCube;
            if (cube.IsEmpty())
                return new ThumbnailData(null, 0);

            double spanX = cube.Hi.X - cube.Lo.X;
            double spanY = cube.Hi.Y - cube.Lo.Y;
            double span = Math.Max(spanX, spanY);
            double unitsToPixel = span > 0 ? (THUMBNAIL_SIZE - 1) / span : 1;
            int width = Math.Max(1, (int)Math.Ceiling(spanX * unitsToPixel) + 1);
            int height = Math.Max(1, (int)Math.Ceiling(spanY * unitsToPixel) + 1);

            // Image y runs down, so plan y is flipped.
            System.Drawing.PointF ToPixel(PointD p) => new System.Drawing.PointF(
                (float)((p.X - cube.Lo.X) * unitsToPixel), (float)((cube.Hi.Y - p.Y) * unitsToPixel));
            System.Drawing.Color ToColor(int rgb) => System.Drawing.Color.FromArgb(255, (rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);

            using (var image = new System.Drawing.Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(image))
                {
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    graphics.Clear(transparent ? System.Drawing.Color.Transparent : System.Drawing.Color.White);

                    if (_faces != null)
                    {
                        var faces = new List<Face>(_faces);
                        faces.Sort((a, b) => a.Polygon.GetBoundingCube().Hi.Z.CompareTo(b.Polygon.GetBoundingCube().Hi.Z));
                        foreach (Face face in faces)
                        {
                            if (face.Polygon.Count < 3)
                                continue;
                            var pixels = face.Polygon.GetPoints_ReadOnly().Select(ToPixel).ToArray();
                            using (var brush = new System.Drawing.SolidBrush(ToColor(face.Color)))
                                graphics.FillPolygon(brush, pixels);
                        }
                    }

                    if (_lines != null)
                    {
                        foreach (Segment segment in _lines)
                        {
                            using (var pen = new System.Drawing.Pen(ToColor(segment._color)))
                                graphics.DrawLine(pen, ToPixel(segment._segment.P0), ToPixel(segment._segment.P1));
                        }
                    }

                    if (_points != null)
                    {
                        for (int i = 0; i < _points.Count; i++)
                        {
                            System.Drawing.PointF pixel = ToPixel(_points.GetPoint(i));
                            int color = _pointColors != null && i < _pointColors.Count ? _pointColors[i] : 0xcccccc;
                            using (var brush = new System.Drawing.SolidBrush(ToColor(color)))
                                graphics.FillRectangle(brush, pixel.X, pixel.Y, 1, 1);
                        }
                    }
                }

                using (var stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png);
                    return new ThumbnailData(stream.ToArray(), unitsToPixel);
                }
            }
        }
    }
}
