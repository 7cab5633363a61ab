using System;
using System.Globalization;
using System.Threading;
using Sketch.Busi.Render2D;
using Sketch.Sys;
using Xunit;
using Bitmap = System.Drawing.Bitmap;
using Rect = Sketch.Sys.Rect;

namespace Ixrerio.Tests
{
    // Sketch.Busi.Render2D: the XAML export engine (RenderXaml over Rend2dOwnedGraphics): its
    // numbers, the images it is given, and a viewport that shrinks to nothing.
    public class SketchRenderMendsTests
    {
        // The XAML markup of a line ending between pixels is the same where the decimal separator
        // is a comma.
        [Fact]
        public void XamlMarkupDoesNotDependOnTheDecimalSeparator()
        {
            string Markup()
            {
                var xaml = new RenderXaml();
                xaml.ViewPort(new Rect(0, 0, 100, 100));
                xaml.OrthoProjection(0, 30, 0, 30, -1, 1);
                xaml.Line(new PointD(1, 1, 0), new PointD(20, 7, 0));
                xaml.Finish();
                return xaml.ToString();
            }

            var saved = Thread.CurrentThread.CurrentCulture;
            string invariant, german;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                invariant = Markup();
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                german = Markup();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
            Assert.Contains("Data='M 3.333333,96.66666 L 66.66666,76.66666 '", invariant);
            Assert.Equal(invariant, german);
        }

        // Exporting an image the caller owns leaves it usable for the caller's next drawing.
        [Fact]
        public void XamlExportLeavesTheCallersImageUsable()
        {
            var xaml = new RenderXaml();
            xaml.ViewPort(new Rect(0, 0, 100, 100));
            using (var bmp = new Bitmap(10, 10))
            {
                xaml.Image(bmp, new PointD(5, 5, 0));
                xaml.Finish();

                Assert.Contains("<Image ", xaml.ToString());
                Assert.Equal(10, bmp.Width);
            }
        }

        // A viewport of zero size (a minimized window) is refused, and the engine keeps drawing
        // into the bitmap it had.
        [Fact]
        public void ZeroSizeViewportKeepsTheEngineUsable()
        {
            var xaml = new RenderXaml();
            xaml.ViewPort(new Rect(0, 0, 100, 100));

            Assert.ThrowsAny<Exception>(() => xaml.ViewPort(new Rect(0, 0, 0, 0)));

            xaml.GetDPI(out int dpiX, out int dpiY);
            Assert.True(dpiX > 0 && dpiY > 0);
        }

        // A PDF renderer made for a dense drawing (ten major objects) keeps that count once its
        // file is started, so its text is drawn smaller than a sparse drawing's at the same scale.
        [Fact]
        public void PdfRendererKeepsTheObjectCountItWasMadeWith()
        {
            double TextWidth(Rendpdf pdf)
            {
                string file = System.IO.Path.GetTempFileName();
                try
                {
                    Assert.True(pdf.Start(file));
                    pdf.ViewPort(new Rect(0, 0, 100, 100));
                    pdf.OrthoProjection(0, 100000, 0, 100000, -1, 1);
                    pdf.GetTextSize("A", out double width, out double height);
                    pdf.EndDocument();
                    return width;
                }
                finally
                {
                    System.IO.File.Delete(file);
                }
            }

            Assert.True(TextWidth(new Rendpdf(10)) < TextWidth(new Rendpdf()));
        }
    }
}
