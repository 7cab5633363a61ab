/*
 * Panel showing a 3D perspective of the document, with a right-click menu to look from the front,
 * back, left, right or top. InitializeViewer copies a given view into a new view that it adds to
 * the document, sizes it to the panel and frames the camera. UpdateDocument refreshes wall
 * surfaces and frames again. Each framing zooms to the document's bounding cube and then places
 * the camera on the chosen side of the target. InitializeViewer must run before UpdateDocument or
 * a menu pick, since both use the view and document it stores, and DeleteView removes the added
 * view from the document again.
 */
using System;
using System.Windows.Controls;

using Sketch.Interface;
using Sketch.Sys;
using Sketch.Busi;
using Sketch.Data.Res;
using Core.Sys;
using Telerik.Windows.Controls;
using System.Windows;

namespace Sketch.UI
{
    public class Viewport : Panel
    {
        public Viewport()
        {
            // The menu is attached at construction, before any view exists.
            SetupMenu();
        }

        // initialize the 3D rendering system
        public void InitializeViewer([NotNull] View defaultView, [NotNull] Document doc)
        {
            _iHost = doc.GetHost();
            _doc = doc;

            // View
            _view = new View(doc.GetIsMetric());
            _view.CopyFrom(defaultView);
            // The copy becomes a child of the document, which is why DeleteView removes it by ID.
            _doc.AddChild(_view);

            Sketch.Sys.Rect viewport = new Sketch.Sys.Rect(0, 0, Width, Height);
            _view.SetViewPort(viewport, false);

            // Always show trees
            _view.SetDisplayFlag(64, true);
            // Set after CopyFrom so it overrides the type copied from the default view.
            _view.Type = View.ViewType.PERSPECTIVE_3D;
            InitializeCamera();
        }

        public void UpdateDocument()
        {
            UpdateWallSurfacesVisitor updateWallSurface = new UpdateWallSurfacesVisitor(true);
            _doc.Entertain(updateWallSurface);

            InitializeCamera();
        }

        /// <summary>
        /// Inside this class ViewType means this enum; the view's own type is written as
        /// View.ViewType.
        /// </summary>
        enum ViewType { Front, Back, Left, Right, Top };

        RadContextMenu _menu;
        View _view;
        Document _doc;
        IHost _iHost;


        /// <summary>
        /// Defaults to Front, the first member, until a menu item is picked.
        /// </summary>
        ViewType _viewType;

        private void SetupMenu()
        {
            _menu = new RadContextMenu();

            RadMenuItem item = new RadMenuItem();
            item.Tag = ViewType.Front;
            item.Header = RC.GetStr("MENU_VIEW_FRONT");
            item.Click += new Telerik.Windows.RadRoutedEventHandler(MenuItemClick);
            _menu.Items.Add(item);

            item = new RadMenuItem();
            item.Tag = ViewType.Back;
            item.Header = RC.GetStr("MENU_VIEW_BACK");
            item.Click += new Telerik.Windows.RadRoutedEventHandler(MenuItemClick);
            _menu.Items.Add(item);

            item = new RadMenuItem();
            item.Tag = ViewType.Left;
            item.Header = RC.GetStr("MENU_VIEW_LEFT");
            item.Click += new Telerik.Windows.RadRoutedEventHandler(MenuItemClick);
            _menu.Items.Add(item);

            item = new RadMenuItem();
            item.Tag = ViewType.Right;
            item.Header = RC.GetStr("MENU_VIEW_RIGHT");
            item.Click += new Telerik.Windows.RadRoutedEventHandler(MenuItemClick);
            _menu.Items.Add(item);

            item = new RadMenuItem();
            item.Tag = ViewType.Top;
            item.Header = RC.GetStr("MENU_VIEW_TOP");
            item.Click += new Telerik.Windows.RadRoutedEventHandler(MenuItemClick); ;
            _menu.Items.Add(item);

            _menu.Opened += new RoutedEventHandler(MenuPopup);
            RadContextMenu.SetContextMenu(this, _menu);
        }

        public void CleanUp()
        {
            if (_menu != null)
            {
                foreach (RadMenuItem item in _menu.Items)
                {
                    // A new delegate for the same method and target compares equal, so this
                    // removes the handler added in SetupMenu.
                    item.Click -= new Telerik.Windows.RadRoutedEventHandler(MenuItemClick);
                }

                _menu.Opened -= new RoutedEventHandler(MenuPopup);

                _menu = null;
            }
        }

        private void InitializeCamera()
        {
            PointD min = new PointD(double.MaxValue, double.MaxValue, double.MaxValue);
            PointD max = new PointD(double.MinValue, double.MinValue, double.MinValue);

            // calculate the bounding cube of the entire building
            _doc.GetBoundingCube(ref min, ref max);
            _view.ZoomTo(ref min, ref max);
            _view.InitCamera(true);

            // set the camera positions
            PointD target = default(PointD), look = default(PointD), up = default(PointD);
            // look is the camera position and target the point it looks at.
            _view.GetCamera(ref look, ref target, ref up);

            // reset up 
            up = new PointD(0, 0, 1);

            // make camera look direction (adjust viewpoint)
            PointD dir;
            switch (_viewType)
            {
                case ViewType.Front: dir = new PointD(0, -1, 0); break;
                case ViewType.Back: dir = new PointD(0, 1, 0); break;
                case ViewType.Left: dir = new PointD(-1, 0, 0); break;
                case ViewType.Right: dir = new PointD(1, 0, 0); break;
                default:
                    // For the top view the camera sits above the target, so up switches to +Y; it
                    // cannot stay +Z, which would be parallel to the view direction.
                    dir = new PointD(0, 0, 1);
                    up = new PointD(0, 1, 0);
                    break;
            }

            // Move camera position in dir-direction from target position
            const double CUBE_MARGIN = 15240; // in mm
            // Keeps the current eye-to-target distance and adds the margin: with a distance of
            // 20000 mm, Front puts the camera at target + (0, -35240, 0).
            dir = dir.Multiply(look.Distance(target) + CUBE_MARGIN);
            look = target;
            look = look.Add(dir);
            _view.SetCamera(ref look, ref target, ref up);
        }

        private void MenuItemClick(object sender, EventArgs e)
        {
            // Picking the side that is already checked leaves the camera where it is.
            if (_viewType != (ViewType)((RadMenuItem)sender).Tag)
            {
                _viewType = (ViewType)((RadMenuItem)sender).Tag;
                InitializeCamera();
            }
        }

        private void MenuPopup(object sender, EventArgs e)
        {
            foreach (RadMenuItem item in _menu.Items)
            {
                // Checks only the entry for the current side.
                item.IsChecked = ((ViewType)item.Tag == _viewType);
            }
        }


        public void DeleteView()
        {
            // Does nothing before InitializeViewer has stored a document.
            if (_doc != null)
            {
                _doc.DeleteChildByID(_view.ID);
            }
        }
    }
}
