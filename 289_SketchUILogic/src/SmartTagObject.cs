using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.Busi;
using Sketch.Data.Res;
using Sketch.Sys;
using static Sketch.Sys.SysCore;


namespace Sketch.UI.Logic
{
    // Each SmartTagWidget are placed at their respective anchor.
    // The anchor is the top-left corner of the widget.

    internal class NoOpSmartTagComponent : SmartTagComponent
    {
        /// <summary>
        /// Null-object component with zero size. It never draws, never hits and never handles an
        /// event.
        /// </summary>
        public NoOpSmartTagComponent(IWorkspaceController wc)
            : base(null, wc) { }

        public override PointD ScreenSize => PointD.Origin;
        public override int ChildrenCount => 0;
        public override SmartTagComponent? GetComponent(object id) => null;
        public override void Display(DisplayParams dp, UIInfo info) { }
        public override bool IsPointInside(PointD screenPt) => false;

        // They are just no-op handlers
        protected override SmartTagComponent? HandleSetPointer(UIInfo info) => null;
        protected override SmartTagComponent? HandleMouseLocation(UIInfo info) => null;
        protected override SmartTagComponent? HandleLButtonDown(UIInfo info) => null;
        protected override SmartTagComponent? HandleLButtonUp(UIInfo info) => null;
    }

    /// <summary>
    /// Leaf icon button. It draws an image, sets a cursor on hover, shows a tooltip once per entry
    /// and runs optional handlers on hover and on clicks.
    /// </summary>
    internal class SmartTagObject : SmartTagComponent
    {
        // properties
        private string? _imageResourceID;
        public ImageTags ImageTagForOpenglCache { get; private set; }
        public string ImageResourceID { set { _imageResourceID = value; } }
        public RC.SketchCursors Cursor { get; private set; }  // the cursor when mouse hovers over

        // Allows callers to specify the objects to highlight when the mouse is over the component
        // Inside the mouse over handler, callers should update this list as the mouse moves.
        // This class only displays objects inside this list and does not do anything else.
        public IList<Base> MouseOverTempObjects { get => _mouseOverTempObjects ?? new List<Base>(); set => _mouseOverTempObjects = value; }

        public bool PreviousMouseLocationWasOver { get; private set; }

        public override PointD WorldAnchor
        {
            get => _worldAnchor;
            set
            {
                _worldAnchor = value;
                if (_wc != null && _wc.Engine != null)
                {
                    _screenAnchor = _wc.Engine.Project(_worldAnchor);
                }
                else
                {
                    _screenAnchor = _worldAnchor;
                }

                // Integer division. The constructor forces the dimension to be even, so the half
                // size is exact, e.g. 24 gives 12.
                var halfSize = _imageDimension / 2;
                _screenCenter = ScreenAnchor + new PointD(halfSize, halfSize, 0);
            }
        }

        public override PointD ScreenAnchor
        {
            get => base.ScreenAnchor;
            set
            {
                // The base setter also updates the world anchor; the center follows the new screen
                // anchor.
                base.ScreenAnchor = value;

                var halfSize = _imageDimension / 2;
                _screenCenter = ScreenAnchor + new PointD(halfSize, halfSize, 0);
            }
        }

        // Usually, the ScreenAnchor is recalculated from ScreenCenter so the two are equivalents.
        // There can be edge cases, e.g. SmartTagRibbon, where the component width and height are 3.76
        // instead of 4. The ScreenAnchor is then 2.36 instead of 2, resulting in inconsistent
        // calculations. Therefore, if a caller needs to reference the ScreenCenter, it should
        // get it from ScreenCenter to avoid this subtle bug.
        public PointD ScreenCenter
        {
            get => _screenCenter;
            set
            {
                // Sets the anchor through the base setter so the center keeps the value given here
                // and is not recomputed from the anchor.
                _screenCenter = value;
                var halfSize = _imageDimension / 2;
                base.ScreenAnchor = _screenCenter - new PointD(halfSize, halfSize, 0);
            }
        }

        public string ToolTipText
        {
            get => _toolTipText;
            set => _toolTipText = RC.RemoveMnemonics(value);
        }

        public int ToolTipDuration
        {
            get => _toolTipDuration;
            // Negative durations are clamped to 0. The value is in seconds and is multiplied by
            // 1000 when the tooltip is sent.
            set => _toolTipDuration = Math.Max(0, value);
        }

        public object? RefObject { get; set; }
        public override PointD ScreenSize => new PointD(_imageDimension, _imageDimension);
        public override int ChildrenCount => 0;

        public SmartTagObject(
            object id,
            IWorkspaceController wc,
            ImageTags imageTagForOpenglCache,
            string imageResourceID,
            int imageDimension,
            RC.SketchCursors cursor,
            object? refObject = null)
            : base(id, wc)
        {
            ImageTagForOpenglCache = imageTagForOpenglCache;
            ImageResourceID = imageResourceID;

            // half-integer dimensions, e.g. 1.5, causes graphics to be drawn from positions not at integer boundaries
            // so ensure the dimension is an integer
            _imageDimension = imageDimension < 2 ? 2 : imageDimension + (imageDimension % 2);

            Cursor = cursor;
            ToolTipDuration = 2;
            // The tooltip stays off until the mouse first enters; HandleMouseLocation then enables
            // it.
            _allowToolTip = false;
            RefObject = refObject;
        }

        public SmartTagObject SetMouseOverHandler(SmartTagActionImpl handler)
        {
            _mouseOverHandler = handler;
            return this;
        }

        public SmartTagObject SetMouseLButtonDownHandler(SmartTagActionImpl handler)
        {
            _mouseLButtonDownHandler = handler;
            return this;
        }

        public SmartTagObject SetMouseLButtonUpHandler(SmartTagActionImpl handler)
        {
            _mouseLButtonUpHandler = handler;
            return this;
        }

        private string? _toolTipText;
        private int _toolTipDuration; // Unit = seconds
        private PointD _screenCenter;
        private readonly int _imageDimension;
        private bool _allowToolTip;
        private IList<Base>? _mouseOverTempObjects;
        private SmartTagActionImpl? _mouseOverHandler;
        private SmartTagActionImpl? _mouseNotOverHandler;
        private SmartTagActionImpl? _mouseLButtonDownHandler;
        private SmartTagActionImpl? _mouseLButtonUpHandler;

        public override SmartTagComponent? GetComponent(object id)
        {
            // Checks reference equality first so a null ID matches a null id; otherwise it falls
            // back to Equals.
            if (ID == id || (ID != null && ID.Equals(id)))
            {
                return this;
            }
            return null;
        }

        public override void Display(DisplayParams dp, UIInfo info)
        {
            if (_wc == null || dp == null || dp.engine == null)
            {
                return;
            }

            // In read-only mode nothing is drawn, and IsPointInside also reports no hit, so the
            // tag is effectively gone.
            if (_wc.ReadOnly)
            {
                return;
            }

            var isMouseOver = IsPointInside(info.PosWin);
            if (MouseOverTempObjects.Count > 0 && isMouseOver)
            {
                foreach (var tempObject in MouseOverTempObjects)
                {
                    if (_wc.ViewIs3D)
                    {
                        tempObject.CameraDisplay(dp);
                    }
                    else
                    {
                        tempObject.PlanDisplay(dp);
                    }
                }
            }

            if (!_wc.ViewIs3D)
            {
                // Only 2D sets the Z order, so the tag draws above plan content.
                dp.engine.SetZOrder(11);
            }

            dp.engine.SetImageID((int)ImageTagForOpenglCache);

            if (isMouseOver && _allowToolTip && !string.IsNullOrWhiteSpace(ToolTipText))
            {
                // Sent on every repaint while hovering and allowed; the duration is converted from
                // seconds to milliseconds.
                _wc.SendUINotification(UINotification.SHOW_TOOL_TIP, new List<object> { ToolTipText, ToolTipDuration * 1000 });
            }
        }

        #region Handle Mouse Events

        // whether these events are handled depend whether the mouse is over the component
        public override bool IsPointInside(PointD screenPt)
        {
            if (_wc == null)
            {
                return false;
            }

            if (_wc.ReadOnly)
            {
                return false;
            }

            // The world coordinate system is different in 2D mode and 3D mode.
            // In 2D mode, the origin is at TOP-LEFT of the screen and point Y coordinates INCREASES DOWNWARD.
            // In 3D mode, the origin is at the BOTTOM-LEFT of the screen and point Y coordinates increases UPWARD.
            Rect worldRect;
            PointD worldPoint;

            // In 3D the rectangle is built in screen units, with the top edge at anchor Y plus
            // height, matching the Y-up convention. In 2D the cursor is unprojected and tested
            // against the world-space rectangle.
            if (_wc.ViewIs3D)
            {
                worldRect = new Rect(ScreenAnchor.X, ScreenAnchor.Y + ScreenSize.Y, ScreenSize.X, ScreenSize.Y);
                worldPoint = screenPt;
            }
            else
            {
                var worldSize = GetWorldSize();
                worldRect = new Rect(WorldAnchor.X, WorldAnchor.Y, worldSize.X, worldSize.Y);
                worldPoint = _wc.Engine.UnProject(screenPt);
            }

            var result = worldRect.PointIn(worldPoint);
            return result;
        }

        protected override SmartTagComponent? HandleSetPointer(UIInfo info)
        {
            if (_wc == null || info == null)
            {
                return null;
            }

            if (!IsPointInside(info.PosWin))
            {
                return null;
            }

            _wc.SendUINotification(UINotification.SET_CURSOR, (int)Cursor);
            return this;
        }

        private void HideToolTip()
        {
            _allowToolTip = false;
        }

        protected override SmartTagComponent? HandleMouseLocation(UIInfo info)
        {
            if (_wc == null || info == null)
            {
                return null;
            }

            // Leaving the tag runs the not-over handler, and a repaint is requested only on the
            // over-to-not-over transition so the tooltip disappears.
            if (!IsPointInside(info.PosWin))
            {
                _mouseNotOverHandler?.Invoke(this, info);

                if (PreviousMouseLocationWasOver)
                {
                    HideToolTip();
                    _wc.SendUINotification(UINotification.INVALIDATE);
                }
                PreviousMouseLocationWasOver = false;

                return null;
            }

            _mouseOverHandler?.Invoke(this, info);

            // The tooltip is enabled and a repaint requested only on entry, not on every move
            // inside the tag.
            if (!PreviousMouseLocationWasOver)
            {
                _allowToolTip = true;
                _wc.SendUINotification(UINotification.INVALIDATE);
            }
            PreviousMouseLocationWasOver = true;

            return this;
        }

        protected override SmartTagComponent? HandleLButtonDown(UIInfo info)
        {
            if (_wc == null || info == null)
            {
                return null;
            }

            if (!IsPointInside(info.PosWin))
            {
                return null;
            }

            // Clicking hides the tooltip until the mouse leaves and enters again.
            HideToolTip();

            _mouseLButtonDownHandler?.Invoke(this, info);
            return this;
        }

        protected override SmartTagComponent? HandleLButtonUp(UIInfo info)
        {
            if (_wc == null || info == null)
            {
                return null;
            }

            if (!IsPointInside(info.PosWin))
            {
                return null;
            }

            HideToolTip();

            _mouseLButtonUpHandler?.Invoke(this, info);
            return this;
        }

        #endregion
    }
}
