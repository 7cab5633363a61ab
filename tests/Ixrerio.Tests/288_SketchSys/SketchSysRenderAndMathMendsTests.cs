using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Sketch.Sys mends: a window pane drawn through the 3D-to-2D renderer keeps its own
    /// see-through alpha at Finish; a transform that takes on a turn together with a move still
    /// reports that it rotates; a foot/inch number followed by "&lt;=" leaves the operator as one
    /// token; a colour cluster grows from every member it took in one pass; and the sweep test of a
    /// large outline finds two edges lying along each other that meet only when an edge between
    /// them is taken out.
    /// </summary>
    public class SketchSysRenderAndMathMendsTests
    {
        /// <summary>
        /// The 2D engine the 3D renderer draws into; the primitives it records are read back.
        /// </summary>
        private class Recorded2d : DummyRenderBase2d
        {
            public List<Primitive> Drawn => _primitives.Values.SelectMany(list => list).ToList();
        }

        [Fact]
        public void WindowPaneDrawnIn3dTo2dKeepsItsAlphaAtFinish()
        {
            var engine2d = new Recorded2d();
            var engine = new Render3dTo2d();
            engine.SetRender2d(engine2d);
            engine.ViewPort(new Rect(0, 0, 400, 300));

            // DrawWindow fills at alpha 127 and then puts the caller's opaque alpha back.
            var pane = new Polygon(new PointD(0, 0, 0), new PointD(1, 0, 0), new PointD(1, 1, 0), new PointD(0, 1, 0));
            engine.DrawWindow(pane);
            engine.Finish();

            Primitive drawn = Assert.Single(engine2d.Drawn);
            Assert.Equal(127, drawn.FillAlpha);
        }

        [Fact]
        public void WallTransformTakingOnTurnAndMoveReportsRotation()
        {
            // As Shape places itself on a wall: move, turn and scale, then fold into the wall's
            // transform.
            var trans = new Transform();
            trans.TranslateXY(new PointD(-500, 0, 0));
            trans.RotateXY(Angle.ToTurnDegrees(30.0));
            trans.Scale(new PointD(2, 1, 1));
            trans.TranslateXY(new PointD(1000, 2000, 0));

            var wallTrans = new Transform();
            wallTrans.Multiply(trans);

            Assert.True(wallTrans.DoesRotate());
        }

        [Fact]
        public void FootInchNumberBeforeLessOrEqualLeavesOperatorWhole()
        {
            var tok = new Tokenizer("5'6 <= H");
            var tokens = new List<Tokenizer.TOKEN>();
            var texts = new List<string>();
            for (Tokenizer.TOKEN t = tok.GetNext(); t != Tokenizer.TOKEN.TK_END; t = tok.GetNext())
            {
                tokens.Add(t);
                texts.Add(tok.TokenAsStr);
            }

            Assert.Equal(new[] { Tokenizer.TOKEN.TK_NUMBER, Tokenizer.TOKEN.TK_LESS_EQ, Tokenizer.TOKEN.TK_IDENTIFIER }, tokens.ToArray());
            Assert.Equal("5'6", texts[0]);
        }

        [Fact]
        public void ColourClusterTakesNeighboursOfEveryMemberAddedInOnePass()
        {
            // One image row of colours along the red axis in four leaves of a depth-2 RGB cube:
            // three each in the leaves at 0-0.25, 0.25-0.5 and 0.75-1, twenty in 0.5-0.75.
            var reds = new List<float> { 0.05f, 0.10f, 0.15f, 0.30f, 0.35f, 0.40f, 0.80f, 0.85f, 0.90f };
            for (int i = 1; i <= 20; i++)
                reds.Add(0.5f + 0.01f * i);
            float[] row = reds.SelectMany(r => new[] { r, 0.1f, 0.1f }).ToArray();

            var cube = new RgbCube(new[] { row }, reds.Count, 1, 2, 0, 1, 0, 1, 0, 1);
            // Only the twenty-colour leaf is dense enough to seed; every filled leaf may join.
            List<IRgbCubeComponent> seeds = cube.GetConcentrations(1.0);
            Assert.Single(seeds);
            List<HashSet<FloatColor>> clusters = cube.GetConcentrationClusters(seeds, -1.0, true, true);

            HashSet<FloatColor> cluster = Assert.Single(clusters);
            // The first leaf is reached only through the second, taken in the same pass as the
            // fourth.
            Assert.Contains(new FloatColor(0.05f, 0.1f, 0.1f, false), cluster);
            Assert.Equal(reds.Count, cluster.Count);
        }

        [Fact]
        public void LargeOutlineRunningBackAlongAnEarlierEdgeIsFoundBySweep()
        {
            // Edge 0 runs from (0,0) to (4000,2000); a later edge runs back from (6000,3000) to
            // (2000,1000) along the same line, so the two share the stretch from (2000,1000) to
            // (4000,2000). The far bottom edge is walked in 1400 steps so that the outline goes to
            // the sweep test. The two edges meet in the sweep only when the edge from (3000,200)
            // to (1000,200), which lies between them, is taken out.
            var points = new List<PointD> { new PointD(0, 0), new PointD(4000, 2000) };
            for (int i = 0; i < 1400; i++)
                points.Add(new PointD(-500 + 20500.0 * i / 1400, -100000));
            points.Add(new PointD(20000, -100000));
            points.Add(new PointD(5500, 2500));
            points.Add(new PointD(20000, 3000));
            points.Add(new PointD(6000, 3000));
            points.Add(new PointD(2000, 1000));
            points.Add(new PointD(2400, 1050));
            points.Add(new PointD(3500, 1500));
            points.Add(new PointD(3500, -3000));
            points.Add(new PointD(3000, 200));
            points.Add(new PointD(1000, 200));
            var outline = new Polygon(points);

            Assert.True(outline.SelfIntersect(out int edge0, out int edge1));
            Assert.Equal(new[] { 0, 1405 }, new[] { edge0, edge1 }.OrderBy(e => e));
        }
    }
}
