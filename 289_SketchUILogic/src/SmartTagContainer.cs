using System.Collections.Generic;

using Sketch.Busi;
using Sketch.Sys;


namespace Sketch.UI.Logic
{
    /// <summary>
    /// Holds child components placed by a layout engine. Hit tests and events go to the children in
    /// the order they were added.
    /// </summary>
    internal class SmartTagContainer : SmartTagComponent
    {
        private readonly SmartTagContainerLayoutEngine _layoutEngine;
        private readonly IList<SmartTagComponent> _components;

        public override PointD ScreenSize
        {
            get
            {
                var size = PointD.Origin;
                foreach (var comp in _components)
                {
                    // The scenario where the comp has not been moved from the origin
                    // Do not use comp.isPointInside(origin) because the width and height is 0 by default
                    // so it fails in such scenario
                    if (comp.ScreenAnchor.X < ScreenAnchor.X || comp.ScreenAnchor.Y < ScreenAnchor.Y || comp.ScreenSize.X <= 0 || comp.ScreenSize.Y <= 0)
                    {
                        continue;
                    }

                    // Ignore the comp.anchor at top-right. Generalize to cover all situations.
                    var xDiff = comp.ScreenAnchor + comp.ScreenSize - ScreenAnchor;
                    var maxX = System.Math.Max(size.X, xDiff.X);
                    var maxY = System.Math.Max(size.Y, xDiff.Y);
                    size = new PointD(maxX, maxY);
                }
                return size;
            }
        }

        public override int ChildrenCount => _components.Count;

        public SmartTagContainer(IWorkspaceController wc, SmartTagContainerLayoutEngine? layoutEngine = null, object? id = null)
            : base(id, wc)
        {
            // The default engine does not move children; it only accepts ones already placed
            // inside the container with a positive size.
            _layoutEngine = layoutEngine ?? new UsePresetAnchorsLayoutEngine();
            _components = new List<SmartTagComponent>();
        }

        public bool Add(SmartTagComponent? comp)
        {
            if (comp == null)
            {
                return false;
            }

            // A child that the layout engine rejects is not added, and false is returned.
            if (!_layoutEngine.SetAnchor(this, comp))
            {
                return false;
            }

            _components.Add(comp);
            return true;
        }

        public override SmartTagComponent? GetComponent(object id)
        {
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

        public override void Display(DisplayParams dp, UIInfo info)
        {
            foreach (var comp in _components)
            {
                comp.Display(dp, info);
            }
        }

        // whether these events are handled depend whether the mouse is over the component
        public override bool IsPointInside(PointD screenPt)
        {
            foreach (var comp in _components)
            {
                if (comp.IsPointInside(screenPt))
                {
                    return true;
                }
            }
            return false;
        }

        protected override SmartTagComponent? HandleSetPointer(UIInfo info)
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

        // Special edge case
        // The history MC MADI toolbar has a copy all button that is sensitive only to mouse-move events.
        // Thus do not stop searching for a responder when a responder is found (like handleLButtonUp), but continue
        // to search the entire tree for any other possible sensitive components.
        protected override SmartTagComponent? HandleMouseLocation(UIInfo info)
        {
            SmartTagComponent? response = null;
            foreach (var comp in _components)
            {
                // Only the first responder sets the state "handled"
                if (comp.MouseLocation(info) && response == null)
                {
                    response = comp.LastResponder;
                }
            }
            return response;
        }

        protected override SmartTagComponent? HandleLButtonDown(UIInfo info)
        {
            foreach (var comp in _components)
            {
                if (comp.LButtonDown(info))
                {
                    return comp.LastResponder;
                }
            }
            return null;
        }

        protected override SmartTagComponent? HandleLButtonUp(UIInfo info)
        {
            foreach (var comp in _components)
            {
                if (comp.LButtonUp(info))
                {
                    return comp.LastResponder;
                }
            }
            return null;
        }
    }
}
