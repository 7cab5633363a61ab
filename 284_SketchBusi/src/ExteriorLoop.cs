/*
 * An exterior loop entity that draws its outline polygon as a fill in plan views and as a floor
 * with vertical side walls in camera views. Both display paths check IsValidInteractionState first
 * and fall back to the base display when it fails. Both take their geometry from
 * GetOutlinePolygon, which offsets ExtentsPolygon by one amount at every vertex. Camera display
 * builds its render list only when it is empty, then draws the wall set in a shifted color and the
 * floor in the fill color. Draw properties are snapshotted first and restored before the base
 * display runs.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;

namespace Sketch.Busi 
{
    public class ExteriorLoop : Labeled, Sys.IDumpableObject
    {
        /// <summary>
        /// Null or empty disables the custom drawing and makes DumpPoints return an empty string.
        /// </summary>
        public Sys.Polygon ExtentsPolygon { get; set; }
        /// <summary>
        /// Walls span from FloorElevation - JoistHeight up to FloorElevation + CeilingHeight; e.g.
        /// floor 100, joist 10, ceiling 96 gives walls from 90 to 196, with the floor drawn at 100.
        /// </summary>
        public double FloorElevation { get; set; }
        public double CeilingHeight { get; set; }
        public double JoistHeight { get; set; }

        #region Factory stuff

        /// <summary>
        /// Hides the base static method; the base IDs are added before this type's own ID.
        /// </summary>
        protected new static void AddToTypeIDs(TypeIDs typeIDs) 
        {
            Labeled.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.ExteriorLoop);
        }

        private static TypeIDs InitTypeIDs() 
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        /// <summary>
        /// Built once at static initialization and shared by every instance.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs(); 
        public ExteriorLoop(ObjectsContainer container, SktID objID) : base(container, TypeID.ExteriorLoop, objID, false, _typeIDs)
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// GUI debugging aid
        /// </summary>
        /// <returns></returns>
        public string DumpPoints() 
        {
            if (ExtentsPolygon == null) return "";
            return ExtentsPolygon.DumpPoints();
        }

        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
        {
            hide = SelectiveViewFlags.EXTERIORSURFACES_HIDE;
            outline = SelectiveViewFlags.EXTERIORSURFACES_OUTLINE;
            return true;
        }

        /// <summary>
        /// Used as a stepping-stone to get rid of render lists for plan span display.
        /// </summary>
        public override void PlanDisplay(DisplayParams dp)
        {
            // With no usable polygon, state or engine, only the base display is drawn.
            if (!IsValidInteractionState(dp) || dp.engine == null)
            {
                base.PlanDisplay(dp);
                return;
            }
            // The snapshot is restored before base.PlanDisplay, so the base outline is drawn with
            // the original properties.
            var oldProps = new Sys.DrawProps(dp.engine);

            // Fill color:
            StandardSetDrawProps(dp, Sys.DrawingProps.EXTERIOR_LOOP, out var fillType);
            dp.engine.SetLineStyle(Sys.DrawProps.GetDrawProp(Sys.DrawingProps.EXTERIOR_LOOP).LineStyle);
            dp.engine.SetZOrder(3);

            // In plan views the fill uses the offset polygon, not the raw extents.
            var polygon = GetOutlinePolygon(dp); 
            if (polygon != null) {
                // fill the entire thing:
                dp.engine.Polygon(polygon, fillType);
            }
            oldProps.SetProps(dp.engine);
            // Outline if selected etc.
            base.PlanDisplay(dp);
        }

        /// <summary>
        /// Draws the side walls in a visually distinct shade of the fill color,
        /// then the floor in the fill color itself.
        /// </summary>
        public override void CameraDisplay(DisplayParams dp)
        {
            // A hidden loop draws nothing, not even the base display.
            if (GetSelectiveViewMode(null, null, dp, false) == SelectiveViewMode.HIDE) return;

            if (!IsValidInteractionState(dp) || dp.engine == null)
            {
                base.CameraDisplay(dp);
                return;
            }
            // The geometry is built once and reused on later calls while the list stays non-empty.
            if (RenderListIsEmpty()) {
                FillRenderList(dp);
            }
            if (!RenderList.ResetWasRenderedAlreadyCalled()) { 
                RenderList.ResetWasRendered(); // reset for each size span to render. Otherwise, when we render the same exterior loop twice, the Render call will do nothing.
            }

            var oldProps = new Sys.DrawProps(dp.engine);

            // Fill color:
            StandardSetDrawProps(dp, Sys.DrawingProps.EXTERIOR_LOOP, out var fillType);
            
            var c = dp.engine.GetFillColor();

            int currRed = Sys.SysCore.GetRed(c);
            int currGreen = Sys.SysCore.GetGreen(c);
            int currBlue = Sys.SysCore.GetBlue(c);
            // This is true only when every channel is above 191 (255 - 64).
            bool lighten = currRed + RGB_VISUALLY_DISTINCT_GAP > ARGB_MAX
                            && currGreen + RGB_VISUALLY_DISTINCT_GAP > ARGB_MAX
                            && currBlue + RGB_VISUALLY_DISTINCT_GAP > ARGB_MAX;
                            
            // When lighten is true, AdjustColorValue gets false and subtracts 64, so near-white
            // fills are darkened: (200,220,230) becomes (136,156,166). Otherwise 64 is added with
            // clamping: (100,50,0) becomes (164,114,64).
            int red = AdjustColorValue(currRed, ! lighten);
            int green = AdjustColorValue(currGreen, ! lighten);
            int blue = AdjustColorValue(currBlue, ! lighten);

            int tempColor = Sys.SysCore.MakeArgb(0, red, green, blue);
            dp.engine.SetFillColor(tempColor);

            // The walls use the shifted color, and the original fill is restored before the floor
            // so the floor keeps the true fill color.
            RenderList.Render( -1 /* side walls */, dp.engine, dp.dispFlags, Sys.RenderFillType.RFT_FILL);
            
            dp.engine.SetFillColor(c);

            RenderList.Render( 0 /* floor */, dp.engine, dp.dispFlags, Sys.RenderFillType.RFT_FILL);
            oldProps.SetProps(dp.engine);
            base.CameraDisplay(dp);
        }

        const int WALL_GEOM_SET_ID = -1;
        /// <summary>
        /// Below this plan scale no offset is applied.
        /// </summary>
        const double MIN_SCALE_FOR_OFFSET = 0.0005;
        /// <summary>
        /// The plan offset is this value divided by the scale; e.g. a scale of 0.01 gives 400.
        /// </summary>
        const double INV_SCALE_FACTOR_NOT_3D = 4;

        const int ARGB_MAX = 255;
        const int ARGB_MIN = 0;
        const int RGB_VISUALLY_DISTINCT_GAP = 64;

        /// <summary>
        /// A false flag subtracts the gap and a true flag adds it; either way the result is clamped
        /// to 0..255.
        /// </summary>
        private static int AdjustColorValue(int v, bool lighten)
        {
            if (! lighten)
                return ClampColorValue(v - RGB_VISUALLY_DISTINCT_GAP);
            return ClampColorValue(v + RGB_VISUALLY_DISTINCT_GAP);
        }

        private static int ClampColorValue(int v)
        {
            if (v < ARGB_MIN)
                return ARGB_MIN;

            if (v > ARGB_MAX)
                return ARGB_MAX;

            return v;
        }

        private void FillRenderList(DisplayParams dp)
        {
            Sys.Polygon polygon = GetOutlinePolygon(dp);
            if (polygon == null)
                return;

            // The winding decides which end of each side comes first, so every wall quad is built
            // in one consistent direction around the loop.
            bool cwPoly = polygon.IsCWXY();

            // For each side, build a vertical wall face from below the floor
            // (by the joist height) up to the ceiling:
            //
            //                  P0(hi)           P1(hi)
            //
            //                  P0(lo)           P1(lo)
            int count = polygon.Count;
            for (int r = 0; r < count; r++)
            {
                var side = polygon.GetSide(r);
                // The point order depends on the polygon's handedness.
                int p0Index = cwPoly ? 0 : 1;
                int p1Index = cwPoly ? 1 : 0;

                Sys.PointD p0 = side.GetPoint(p0Index);
                Sys.PointD side1 = side.GetPoint(p1Index) - p0;

                // The bottom edge sits the joist height below the floor elevation.
                double floor = FloorElevation - JoistHeight;
                Sys.PointD p0Lo = p0.SetZ(floor);
                Sys.PointD p1Lo = (p0 + side1).SetZ(floor);

                double ceil = FloorElevation + CeilingHeight;
                Sys.PointD p1Hi = (p0 + side1).SetZ(ceil);
                Sys.PointD p0Hi = p0.SetZ(ceil);
               
                // Points go low-low-high-high, so the quad is traversed without crossing itself.
                var sidePoly = new Sys.Polygon(p0Lo, p1Lo, p1Hi, p0Hi);
                RenderList.Polygon(sidePoly, WALL_GEOM_SET_ID);
            }

            // Do the main floor
            polygon.SetZs(FloorElevation);
            // Geometry set 0 is the floor; set -1 is the walls, matching the two Render calls.
            RenderList.Polygon(polygon, 0);
        }

        /// <summary>
        /// Zero-size extents are still accepted; only a null or empty polygon, a null dp, a set
        /// display flag bit, a selective mode other than SHOW, or a set extended view flag rejects
        /// the state.
        /// </summary>
        private bool IsValidInteractionState(DisplayParams dp)
        {
            // We're okay with zero size spans (because this only does display, and so we need to show them)
            if (Sys.Polygon.NullOrEmpty(ExtentsPolygon))
                return false;

            if (dp == null)
                return false;

            SelectiveViewMode svm = GetSelectiveViewMode(null, null, dp, false);
            return SktMath.IsFlagOff(dp.dispFlags, 16u)
                && svm == SelectiveViewMode.SHOW
                && ! dp.view.IsExtDisplayFlagOn(4u);
        }

        /// <summary>
        /// Returns null with no extents, and the unoffset extents when there is no engine or the
        /// plan scale is too small.
        /// </summary>
        private Sys.Polygon GetOutlinePolygon(DisplayParams dp)
        {
            if (Sys.Polygon.NullOrEmpty(ExtentsPolygon))
                return null;

            if (dp == null || dp.engine ==  null)
                return ExtentsPolygon;          // no offsets.
                            
            // Plan Display:
            double whiskerAmt = 127;
            bool ok;
            // Camera views keep the fixed offset of 127, while plan views scale it inversely with
            // the zoom.
            if (dp.view.Type != View.ViewType.Camera) 
            {
                double scale = dp.engine.GetScale(out ok);
                if (scale < MIN_SCALE_FOR_OFFSET) 
                {
                    return ExtentsPolygon;
                }
                whiskerAmt = INV_SCALE_FACTOR_NOT_3D / scale;
            } 
            
            double[] ptOffsets = new double[ExtentsPolygon.Count];
            for (int ii = 0; ii < ptOffsets.Length; ii++) 
            {
                ptOffsets[ii] = whiskerAmt;
            }

            // Every vertex gets the same offset, and the ok result is not checked.
            return Sys.Polygon.CalcOffsetPoly(ExtentsPolygon, ptOffsets, out ok);
        }
        #endregion
    }
} // end namespace
