/*
 * Holds the shared state and event plumbing for one node in a tree of on-screen tag widgets. Each
 * node keeps a world anchor and a screen anchor, and setting either one recomputes the other
 * through the workspace engine. Subclasses supply the size, lookup by id, drawing, hit testing and
 * four mouse handlers. The public event methods call those handlers, store the returned responder
 * and report whether anything handled the event.
 */
using Sketch.Busi;
using Sketch.Data.Res;
using Sketch.Sys;


namespace Sketch.UI.Logic
{
    internal abstract class SmartTagComponent
    {
        /// <summary>
        /// May be null; the anchor setters then copy one anchor into the other unchanged.
        /// </summary>
        protected readonly IWorkspaceController _wc;
        protected PointD _worldAnchor;
        protected PointD _screenAnchor;

        public virtual PointD WorldAnchor
        {
            get => _worldAnchor;
            set
            {
                // The screen anchor is projected from the new world anchor; with no controller or
                // engine both anchors hold the same point, e.g. world (10,20) gives screen
                // (10,20).
                _worldAnchor = value;
                if (_wc != null && _wc.Engine != null)
                {
                    _screenAnchor = _wc.Engine.Project(_worldAnchor);
                }
                else
                {
                    _screenAnchor = _worldAnchor;
                }
            }
        }

        public virtual PointD ScreenAnchor
        {
            get => _screenAnchor;
            set
            {
                // Mirror of the WorldAnchor setter: the world anchor is unprojected from the new
                // screen anchor.
                _screenAnchor = value;
                if (_wc != null && _wc.Engine != null)
                {
                    _worldAnchor = _wc.Engine.UnProject(_screenAnchor);
                }
                else
                {
                    _worldAnchor = _screenAnchor;
                }
            }
        }

        public abstract PointD ScreenSize { get; }
        /// <summary>
        /// Written by each public event method with whatever the handler returned; null means the
        /// event went unhandled.
        /// </summary>
        public SmartTagComponent? LastResponder { get; protected set; }
        public abstract int ChildrenCount { get; }

        protected SmartTagComponent(object id, IWorkspaceController wc)
        {
            ID = id;
            _wc = wc;
        }

        // access methods
        public SmartTagComponent? Container { get; set; }
        public abstract SmartTagComponent? GetComponent(object id);

        public object ID { get; private set; }

        public virtual PointD MenuAnchor()
        {
            // A contained node defers to its container, so the menu anchor comes from the
            // outermost node in the chain.
            if (Container != null)
            {
                return Container.MenuAnchor();
            }
            return ScreenAnchor;
        }

        public PointD GetWorldSize()
        {
            if (_wc == null)
            {
                return PointD.Origin;
            }

            var worldOrigin = PointD.Origin;
            var screenSize = ScreenSize;

            // The screen origin and the screen-size point are both unprojected and subtracted. Y
            // is negated so that a height whose world Y decreases comes out positive: (0,100) and
            // (20,90) give a world size of (20,10).
            var worldMin = _wc.Engine.UnProject(worldOrigin);
            var worldMax = _wc.Engine.UnProject(screenSize);
            var worldWidth = worldMax.X - worldMin.X;
            var worldHeight = -(worldMax.Y - worldMin.Y);

            return new PointD(worldWidth, worldHeight);
        }

        public abstract void Display(DisplayParams dp, UIInfo info);

        #region Handle hit testing and mouse events

        public abstract bool IsPointInside(PointD screenPt);

        protected abstract SmartTagComponent? HandleSetPointer(UIInfo info);
        protected abstract SmartTagComponent? HandleMouseLocation(UIInfo info);
        protected abstract SmartTagComponent? HandleLButtonDown(UIInfo info);
        protected abstract SmartTagComponent? HandleLButtonUp(UIInfo info);

        // these functions return whether the event has been handled
        public bool SetPointer(UIInfo info)
        {
            // Storing the responder lets a parent return the deepest child that handled the event,
            // not only the child itself.
            LastResponder = HandleSetPointer(info);
            return LastResponder != null;
        }

        public bool MouseLocation(UIInfo info)
        {
            LastResponder = HandleMouseLocation(info);
            return LastResponder != null;
        }

        public bool LButtonDown(UIInfo info)
        {
            LastResponder = HandleLButtonDown(info);
            return LastResponder != null;
        }

        public bool LButtonUp(UIInfo info)
        {
            LastResponder = HandleLButtonUp(info);
            return LastResponder != null;
        }

        #endregion
    }
}
