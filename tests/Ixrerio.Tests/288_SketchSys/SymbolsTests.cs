using System.Linq;
using System.Xml;
using Sketch.Interface;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Sketch.Sys's symbol library: a symbol's SVG, once the host has put it in the symbol cache,
    /// is read into the symbol that SvgDraw draws.
    /// </summary>
    public class SymbolsTests
    {
        private static Symbols.Symbol Load(int id, string svg)
        {
            var doc = new XmlDocument();
            doc.LoadXml(svg);
            SymbolCache.CreateNewCacheSymbol(id, new SymObject { Id = id, Name = "test", Xml = new SketchXMLElement(doc.DocumentElement) });
            return Symbols.GetSymbol(id, null);
        }

        [Fact]
        public void GetSymbol_ReadsViewBoxShapesStylesAndPath()
        {
            Symbols.Symbol symbol = Load(900001,
                "<svg viewBox=\"1 2 30 40\">" +
                "<g stroke=\"#ff0000\" stroke-width=\"2\" transform=\"translate(5,6)\">" +
                "<rect x=\"0\" y=\"0\" width=\"10\" height=\"4\" fill=\"none\"/>" +
                "</g>" +
                "<path d=\"M1,1 l2,0 Q5,1 5,3 z\"/>" +
                "</svg>");

            Assert.NotNull(symbol);
            Assert.Equal(900001, symbol.Id);
            Assert.Equal(new[] { 1.0, 2.0, 30.0, 40.0 }, new[] { symbol.X, symbol.Y, symbol.Width, symbol.Height });
            Assert.Equal(2, symbol.renderList.Count);

            var rect = Assert.IsType<Symbols.Rectangle>(symbol.renderList[0]);
            Assert.Equal(10.0, rect.width);
            Assert.Equal(2.0, rect.penWidth);
            Assert.Equal(SysCore.STDCOLOR_TRANSPARENT, rect.fillColor);
            Assert.True(rect.hasTransform);
            Assert.Equal(5.0, rect.Transform[0, 3]);
            Assert.Equal(6.0, rect.Transform[1, 3]);

            var path = Assert.IsType<Symbols.Path>(symbol.renderList[1]);
            Assert.Equal(new[] { Symbols.Path.PathPrimitiveType.Move, Symbols.Path.PathPrimitiveType.LineTo,
                Symbols.Path.PathPrimitiveType.CubicCurve, Symbols.Path.PathPrimitiveType.ClosePath },
                path.Prims.Select(p => p.TypeID).ToArray());
            // The relative line ends at (3,1); the quadratic curve starts there and ends at (5,3);
            // close runs back to the move point.
            Assert.Equal(new[] { 1.0, 1.0, 3.0, 1.0 }, path.Prims[1].Params.ToArray());
            Assert.Equal(8, path.Prims[2].Params.Count);
            Assert.Equal(new[] { 3.0, 1.0 }, path.Prims[2].Params.Take(2).ToArray());
            Assert.Equal(new[] { 5.0, 3.0 }, path.Prims[2].Params.Skip(6).ToArray());
            Assert.Equal(new[] { 5.0, 3.0, 1.0, 1.0 }, path.Prims[3].Params.ToArray());
            // No stroke named: the path is filled black and has no outline.
            Assert.Equal(0.0, path.penWidth);
            Assert.Equal(SysCore.STDCOLOR_BLACK, path.fillColor);
        }

        [Fact]
        public void GetSymbol_UnknownIdWithoutHostIsMissing()
        {
            Assert.Null(Symbols.GetSymbol(900002, null));
        }
    }
}
