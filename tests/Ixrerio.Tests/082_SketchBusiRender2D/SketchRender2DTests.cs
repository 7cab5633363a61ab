using System.Drawing;
using System.IO;
using Sketch.Busi;
using Sketch.CoreInterface;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Busi.Render2D: the print module and the GDI+ 2D engine (Rend2dWin), loaded by name
    // from Sketch.Busi.Render2D.dll through Sketch.Busi's BusiHook, draw a room of a sketch.
    public class SketchRender2DTests
    {
        [Fact]
        public void RoomIsDrawnIntoABitmapThatIsNotBlank()
        {
            // Other tests hand Sketch.Interface's module loader a stand-in; the program sets none.
            Sketch.Interface.Hook.GetModuleExtension = null;
            var wrap = SketchBusiTests.NewSketchWithRoom(out _, out Room room);
            // The estimate's grouping gives a room its group id; the no-op host gives none.
            room.GrpID = 7;

            var bytes = wrap.GetSketchGroupingImageUIElement(new SketchRect(0, 0, 300, 300), room.GrpID, 0, 0) as byte[];

            Assert.NotNull(bytes);
            using (var bmp = new Bitmap(new MemoryStream(bytes)))
            {
                // The image starts white; the room's floor fill covers most of it.
                int drawn = 0;
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                        if (bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                            drawn++;
                Assert.True(drawn > bmp.Width * bmp.Height / 4, "drawn pixels: " + drawn);
            }
        }
    }
}
