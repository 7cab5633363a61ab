/*
 * Lays out a row or column of child components inside a padded background, with optional separator
 * bars between neighbours. Add places each new child after the ones already present, using their
 * current sizes and the ribbon's current screen anchor, and makes the ribbon the child's
 * container. ScreenSize sums child sizes along the axis and takes the largest across it. Display
 * draws the background and then each child, followed by a separator when one is due. The 2D path
 * works in world coordinates and the 3D path in screen coordinates. Mouse events go to the
 * children in insertion order.
 */
using System.Collections.Generic;

using Sketch.Busi;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    internal class SmartTagRibbon : SmartTagComponent
    {
        /// <summary>
        /// Padding, spacing and separator thickness are clamped to 0. The separator colour is fixed
        /// at half-alpha white.
        /// </summary>
        public SmartTagRibbon(IWorkspaceController wc, int backgroundColor, double padding, double spacing, bool horizontal, float separatorThickness = 0)
           : base(null, wc)
        {
            _components = new List<SmartTagComponent>();
            _backgroundColor = backgroundColor;
            _padding = System.Math.Max(0, padding);
            _spacing = System.Math.Max(0, spacing);
            _horizontal = horizontal;
            _separatorThickness = System.Math.Max(0, separatorThickness);
            _separatorColor = Color.GetColorFromArgb(128, 255, 255, 255);
        }

        public void Clear()
        {
            // Only the list is emptied; the removed children keep their anchors and Container.
            _components.Clear();
        }
        #region Width and Height

        public override PointD ScreenSize
        {
            get
            {
                double Width = 0;
                double Height = 0;
                // There is one separator slot between each pair of neighbours.
                var separatorCount = _components.Count - 1;

                if (_horizontal)
                {
                    foreach (var comp in _components)
                    {
                        var size = comp.ScreenSize;
                        // Worked case, horizontal: children 20x16, 30x18 and 20x16, spacing 2,
                        // thickness 1, padding 4 give width 70+2*3+8=84 and height 18+8=26.
                        Width += size.X;
                        Height = System.Math.Max(Height, size.Y);
                    }
                    Width += (_separatorThickness + _spacing) * separatorCount;
                }
                else
                {
                    foreach (var comp in _components)
                    {
                        var size = comp.ScreenSize;
                        Height += size.Y;
                        Width = System.Math.Max(Width, size.X);
                    }
                    Height += (_separatorThickness + _spacing) * separatorCount;
                }

                // add the padding
                Width += 2 * _padding;
                Height += 2 * _padding;
                return new PointD(Width, Height);
            }
        }

        public void Add(SmartTagComponent component)
        {
            // The ribbon's anchor is read now, so it should be placed before children are added;
            // moving it later needs UpdateComponentPositions.
            var parentPosition = ScreenAnchor;
            var compX = parentPosition.X + _padding; // left aligned
            var compY = parentPosition.Y + _padding; // top aligned

            if (_horizontal)
            {
                foreach (var comp in _components)
                {
                    var compSize = comp.ScreenSize;
                    // Each earlier child advances the slot by its size plus spacing plus separator
                    // thickness. With anchor (100,50), padding 4 and earlier widths 20 and 30,
                    // spacing 2 and thickness 1, the new child lands at (160,54).
                    compX += compSize.X + _spacing + _separatorThickness;
                }
            }
            else
            {
                foreach (var comp in _components)
                {
                    var compSize = comp.ScreenSize;
                    compY += compSize.Y + _spacing + _separatorThickness;
                }
            }

            component.ScreenAnchor = new PointD(compX, compY);
            // Setting Container makes the child's MenuAnchor defer to this ribbon.
            component.Container = this;
            _components.Add(component);
        }

        public void UpdateComponentPositions()
        {
            var parentPosition = ScreenAnchor;
            var compX = parentPosition.X + _padding; // left aligned
            var compY = parentPosition.Y + _padding; // top aligned

            if (_horizontal)
            {
                foreach (var comp in _components)
                {
                    // Each child's anchor is assigned before its size is read, following the same
                    // advance rule as Add.
                    comp.ScreenAnchor = new PointD(compX, compY);
                    var compSize = comp.ScreenSize;
                    compX += compSize.X + _spacing + _separatorThickness;
                }
            }
            else
            {
                foreach (var comp in _components)
                {
                    var compSize = comp.ScreenSize;
                    compY += compSize.Y + _spacing + _separatorThickness;
                }
            }
        }

        public override int ChildrenCount { get { return _components.Count; } }

        #endregion

        #region Display

        private bool IsSeparator()
        {
            return _separatorThickness > 0;
        }

        private bool IsLastChildComponent(SmartTagComponent component)
        {
            // This compares by reference against the final list element; callers pass only
            // components taken from this list.
            return component == _components[ChildrenCount - 1];
        }

        // Get the SmartTagComponent inside this SmartTagRibbon that comes after the input component.
        private SmartTagComponent GetNextComponent(SmartTagComponent component)
        {
            // Returns null for the last child or a non-member; the separator methods exclude the
            // last child before calling.
            if (_components.Contains(component) && !IsLastChildComponent(component))
            {
                var indexOfComponent = _components.IndexOf(component);
                return _components[indexOfComponent + 1];
            }
            return null;
        }

        public override void Display(DisplayParams dp, UIInfo info)
        {
            // The view mode decides the coordinate system: world coordinates in 2D, screen
            // coordinates in 3D.
            if (_wc.ViewIs3D)
            {
                Display3D(dp, info);
            }
            else
            {
                Display2D(dp, info);
            }
        }

        private void Display2D(DisplayParams dp, UIInfo info)
        {
            // Display 2D ribbon background
            var ribbonSize = GetWorldSize();
            // The background quad starts at the world anchor as top-left, then extends right by
            // the world width and down in world Y by the world height, listed clockwise.
            var worldAnchor = WorldAnchor;
            var topRight = new PointD(worldAnchor.X + ribbonSize.X, worldAnchor.Y, worldAnchor.Z);
            var bottomRight = new PointD(worldAnchor.X + ribbonSize.X, worldAnchor.Y - ribbonSize.Y, worldAnchor.Z);
            var bottomLeft = new PointD(worldAnchor.X, worldAnchor.Y - ribbonSize.Y, worldAnchor.Z);
            Polygon ribbon = new Polygon(new List<PointD> { worldAnchor, topRight, bottomRight, bottomLeft });

            // Z order 11 matches the value SmartTagObject sets for its 2D drawing. The fill is
            // drawn fully opaque.
            dp.engine.SetZOrder(11);
            dp.engine.SetFillAlpha(255);
            dp.engine.SetFillColor(_backgroundColor);
            dp.engine.Polygon(ribbon, RenderFillType.RFT_FILL);

            // Children are drawn after the background.
            Display2DComponents(dp, info, ribbonSize, worldAnchor);
        }

        private void Display2DComponents(DisplayParams dp, UIInfo info, PointD ribbonSize, PointD anchor)
        {
            var size = _components.Count;
            for (var indexOfComponent = 0; indexOfComponent < size; indexOfComponent++)
            {
                var comp = _components[indexOfComponent];
                comp.Display(dp, info);

                // Draw separator line
                Display2DSeparator(dp, ribbonSize, anchor, comp);
            }
        }

        /// <summary>
        /// The separator belongs to the gap after this child. The last child draws none, and
        /// nothing is drawn when the thickness is 0.
        /// </summary>
        private void Display2DSeparator(DisplayParams dp, PointD ribbonSize, PointD anchor, SmartTagComponent component)
        {
            if (!IsSeparator() || IsLastChildComponent(component))
            {
                return;
            }

            var compWorldAnchor = component.WorldAnchor;
            var compWorldSize = component.GetWorldSize();
            var nextCompWorldAnchor = GetNextComponent(component).WorldAnchor;

            dp.engine.SetLineWidth(1);
            dp.engine.SetPenColor(_separatorColor);
            dp.engine.SetZOrder(11);

            if (_horizontal)
            {
                // The line sits halfway between this child's right edge and the next child's left
                // edge: world X 10, width 6 and next X 18 give x=17.
                var startX = (compWorldAnchor.X + compWorldSize.X + nextCompWorldAnchor.X) / 2;
                // The ends are inset by 15% of the ribbon height, so a height of 20 runs from
                // anchor.Y-3 to anchor.Y-17.
                var startY = anchor.Y - VER_SEPARATOR_Y_OFFSET_IN_PERCENTAGE * ribbonSize.Y;
                var endY = anchor.Y - ribbonSize.Y + VER_SEPARATOR_Y_OFFSET_IN_PERCENTAGE * ribbonSize.Y;
                dp.engine.Line(new PointD(startX, startY, compWorldAnchor.Z), new PointD(startX, endY, compWorldAnchor.Z), _separatorThickness);
            }
            else
            {
                // Vertical case: halfway between this child's bottom (Y minus height) and the next
                // child's top, inset by 15% of the width at each side.
                var startY = (compWorldAnchor.Y - compWorldSize.Y + nextCompWorldAnchor.Y) / 2;
                var startX = anchor.X + HOR_SEPARATOR_X_OFFSET_IN_PERCENTAGE * ribbonSize.X;
                var endX = anchor.X + ribbonSize.X - HOR_SEPARATOR_X_OFFSET_IN_PERCENTAGE * ribbonSize.X;
                dp.engine.Line(new PointD(startX, startY, compWorldAnchor.Z), new PointD(endX, startY, compWorldAnchor.Z), _separatorThickness);
            }
        }

        /// <summary>
        /// Nothing is drawn in 3D unless the engine is a RenderBase3d.
        /// </summary>
        private void Display3D(DisplayParams dp, UIInfo info)
        {
            // The main sketcher engine
            if (dp.engine is RenderBase3d engine3D)
            {
                // Display 3D ribbon background
                var screenAnchor = ScreenAnchor; // This is the top-left
                var ribbonSize = ScreenSize;
                // The rectangle is specified by its centre: anchor (100,50) and size (84,26) give
                // centre (142,63).
                var ribbonScreenCenter = screenAnchor + ribbonSize * 0.5; // convert to ribbon center coordinate
                dp.engine.SetFillColor(_backgroundColor);
                engine3D.Rectangle(this, ribbonScreenCenter, ribbonSize.X, ribbonSize.Y, 0, V3DTYPE_PLAN);

                Display3DComponents(dp, info, engine3D, ribbonSize);
            }
        }

        private void Display3DComponents(DisplayParams dp, UIInfo info, RenderBase3d engine3D, PointD ribbonSize)
        {
            var size = _components.Count;
            for (var indexOfComponent = 0; indexOfComponent < size; indexOfComponent++)
            {
                var comp = _components[indexOfComponent];
                comp.Display(dp, info);

                // Draw separator line
                Display3DSeparator(engine3D, ribbonSize, comp);
            }
        }

        private void Display3DSeparator(RenderBase3d engine3D, PointD ribbonSize, SmartTagComponent component)
        {
            if (!IsSeparator() || IsLastChildComponent(component))
            {
                return;
            }

            var compAnchor = component.ScreenAnchor;
            var compSize = component.ScreenSize;
            var nextCompAnchor = GetNextComponent(component).ScreenAnchor;
            // The midpoint lies between this child's far corner and the next child's anchor.
            // Anchor (104,54), size (20,16) and next anchor (127,54) give (125.5,62), which
            // centres the bar in the gap.
            var midPoint = PointD.GetMidPoint(compAnchor + compSize, nextCompAnchor);
            if (_horizontal)
            {
                engine3D.SetFillColor(_separatorColor);
                // The bar is 70% of the ribbon height (1-2*0.15) and as wide as the separator
                // thickness.
                engine3D.Rectangle(component, midPoint, _separatorThickness, ribbonSize.Y * (1 - 2 * VER_SEPARATOR_Y_OFFSET_IN_PERCENTAGE), 0, V3DTYPE_FRONT);
            }
            else
            {
                engine3D.SetFillColor(_separatorColor);
                engine3D.Rectangle(component, midPoint, ribbonSize.X * (1 - 2 * HOR_SEPARATOR_X_OFFSET_IN_PERCENTAGE), _separatorThickness, 0, V3DTYPE_FRONT);
            }
        }

        #endregion

        // use depth-first search to get the respective component with given id
        public override SmartTagComponent GetComponent(object id)
        {
            // The constructor passes a null ID, so a lookup for null matches the ribbon itself
            // before any child is searched.
            if (ID == id || (ID != null && ID.Equals(id)))
            {
                return this;
            }

            foreach (var comp in _components)
            {
                var result = comp.GetComponent(id);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        public override PointD MenuAnchor()
        {
            if (Container != null)
            {
                return Container.MenuAnchor();
            }

            var screenAnchor = ScreenAnchor;
            // A root horizontal ribbon opens its menu at its bottom-left corner; a vertical one
            // opens at its top-right corner.
            if (_horizontal)
            {
                // The menu shows just below the ribbon
                return screenAnchor + new PointD(0, ScreenSize.Y, 0);
            }

            // The vertical ribbon only happens in 2D, not 3D
            // The menu shows to the right of the ribbon
            return screenAnchor + new PointD(ScreenSize.X, 0, 0);
        }

        #region Handle Mouse Events

        // whether these events are handled depend whether the mouse is over the component
        public override bool IsPointInside(PointD screenPt)
        {
            // Use BoundingCube to determine whether a point is inside the component
            var ribbonSize = ScreenSize;
            // The box spans from the ribbon's top-left anchor across the ribbon size.
            var point1 = ScreenAnchor;
            // The hit box spans the whole padded ribbon, gaps included, not only the children.
            var point2 = ScreenAnchor + ribbonSize;
            var ribbonCube = new BoundingCube(point1, point2);
            return ribbonCube.IsPtInsideXY(screenPt);
        }

        /// <summary>
        /// The first child that handles the event ends the search, and that child's own responder
        /// is passed upward.
        /// </summary>
        protected override SmartTagComponent HandleSetPointer(UIInfo info)
        {
            foreach (var comp in _components)
            {
                if (comp.SetPointer(info))
                {
                    return comp.LastResponder;
                }
            }
            return null;
        }

        protected override SmartTagComponent HandleMouseLocation(UIInfo info)
        {
            // For the History MD MADI toolbar, the Copy All Up button is mouse sensitive but not
            // mouse down or up sensitive. Hence, it does not make sense to return at the first responder. Continue
            // to search for more possible responder to respond to the mouse over event.
            SmartTagComponent response = null;
            // Every child sees the move so each can update its hover state, but only the first
            // responder is reported.
            foreach (var comp in _components)
            {
                if (comp.MouseLocation(info) && response == null)
                {
                    response = comp.LastResponder;
                }
            }
            return response;
        }

        protected override SmartTagComponent HandleLButtonDown(UIInfo info)
        {
            foreach (var comp in _components)
            {
                // Same first-handler-wins rule as HandleSetPointer.
                if (comp.LButtonDown(info))
                {
                    return comp.LastResponder;
                }
            }
            return null;
        }

        protected override SmartTagComponent HandleLButtonUp(UIInfo info)
        {
            foreach (var comp in _components)
            {
                // Same first-handler-wins rule for the button release.
                if (comp.LButtonUp(info))
                {
                    return comp.LastResponder;
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// This is the fraction of the ribbon's height or width left empty at each end of a
        /// separator.
        /// </summary>
        private const double VER_SEPARATOR_Y_OFFSET_IN_PERCENTAGE = 0.15;
        private const double HOR_SEPARATOR_X_OFFSET_IN_PERCENTAGE = 0.15;
        /// <summary>
        /// These values are passed to RenderBase3d.Rectangle: separators use the front type and the
        /// background uses the plan type.
        /// </summary>
        private const uint V3DTYPE_FRONT = 2;
        private const uint V3DTYPE_PLAN = 3;

        private readonly IList<SmartTagComponent> _components;
        private int _backgroundColor;
        private double _padding;
        private double _spacing;
        private bool _horizontal;
        private float _separatorThickness;
        private readonly int _separatorColor;
    }
}
