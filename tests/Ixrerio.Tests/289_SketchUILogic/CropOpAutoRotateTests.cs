using System;
using System.Linq;
using Sketch.Busi;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    // CropOp's auto-rotate (Sketch.UI.Logic) steps through the angles ASV2RotateImage finds in the
    // grab-cut image, starting at the heaviest. A square turned by 20 degrees must give 20 as the
    // heaviest angle, with the square's sides as the lines at that angle.
    public class CropOpAutoRotateTests
    {
        private sealed class TestAerialSketch : AerialSketchInterface
        {
            public TestAerialSketch() : base(null) { }
            public override void Visualize(RgbPlanes image, string fileName) { }
            public override void Visualize(int[][] image, int width, int height, string filename) { }
            protected override RgbPlanes ToRgbPlanes(BoxedImage image) => null;
            protected override BoxedImage FromRgbPlanes(RgbPlanes image) => null;
            protected override BoxedImage BytesFromRgbPlanes(RgbPlanes image) => null;
            protected override BoxedImage FromIntArray(int[][] image) => null;
            protected override BoxedImage ConvertByteArrayToBoxedImage(byte[] array) => null;
        }

        [Fact]
        public void HeaviestAngleIsTheTurnOfTheSquare()
        {
            const int size = 120;
            var image = new RgbPlanes(size, size);
            double rad = 20.0 * Math.PI / 180.0;
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    // Turn the pixel back by 20 degrees (counter-clockwise as seen, y down) and
                    // test it against an upright 70-pixel square about the centre.
                    double dx = x - 60, dy = 60 - y;
                    double u = dx * Math.Cos(rad) + dy * Math.Sin(rad);
                    double v = -dx * Math.Sin(rad) + dy * Math.Cos(rad);
                    if (Math.Abs(u) < 35 && Math.Abs(v) < 35)
                    {
                        image.SetFloatColor(x, y, new FloatColor(1, 1, 1, false));
                    }
                }
            }
            var sketch = new TestAerialSketch { GrabCutField = image };

            // 457.2 sketch units a pixel: the 3-foot minimum line is 10 pixels.
            var rotate = new ASV2RotateImage(sketch, 457.2);

            int heaviest = rotate.Weights.IndexOf(rotate.Weights.Max());
            Assert.InRange(rotate.Angles[heaviest], 19.0, 21.0);
            var lines = rotate.GetLinesAtAngle(heaviest, false);
            Assert.True(lines.Count >= 4);
            Assert.All(lines, l => Assert.InRange(l.GetLength(), 10.0, 75.0));
        }
    }
}
