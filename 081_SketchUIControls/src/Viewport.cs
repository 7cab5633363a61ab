using System;
using System.Drawing;
using System.Windows.Forms;
using Sketch.Sys;
using Sketch.Busi;
using Sketch.Interface;
using Opengl;
using Sketch.Data.Res;
using View = Sketch.Busi.View;

namespace Sketch.UI.Controls
{
    /// <summary>
    /// Panel that draws the document through a private copy of a view; InitializeViewer must run
    /// before the first paint, since OnPaint uses _view, _doc and _iHost unchecked.
    /// </summary>
    public class Viewport : Panel
    {
        #region Constructors / Initialization

        public Viewport()
        {
            SetupMenu();
        }

        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_menu != null)
                {
                    _menu.Dispose();
                }

                // Free up the cloned view
                if (_doc != null)
                {
                    // The view was added to the document as a child in InitializeViewer, so it is
                    // removed here by ID; only done when a document was attached.
                    _doc.DeleteChildByID(_view.ID);
                }
            }

            base.Dispose(disposing);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // ignore the background (we dont want flicker)
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The renderer draws straight onto the device context taken from the paint Graphics;
            // ReleaseHdc at the end must pair with this GetHdc, and Graphics drawing calls are not
            // usable in between.
            RENDER_3D render = new RENDER_3D((int)e.Graphics.GetHdc(), false, _iHost);
            render.SetTextureMode(RenderTextureMode.UNSMOOTHED_TEXTURES);
            render.MakeCurrent(false);

            _view.ConfigureRenderEngine(render);
            render.Start();

            // Document display always starts after Clear, so each paint redraws the whole image
            // over a white background.
            DisplayParams disp_params = new DisplayParams(0, _view, render);
            render.Clear(Color.White.ToArgb());
            _doc.CameraDisplay(disp_params);

            render.Finish();
            render.FlushCurrent();
            // A fresh renderer is built and disposed on every paint, so nothing from the renderer
            // is kept between paints.
            render.Dispose();

            e.Graphics.ReleaseHdc();
        }

        #endregion
        #region Methods

        public void UpdateDocument()
        {
            // we need to recompute wall surface cutouts
            UpdateWallSurfacesVisitor v = new UpdateWallSurfacesVisitor(true);
            // Wall surface cutouts are recomputed before the camera is refit, so the framing uses
            // the updated geometry.
            _doc.Entertain(v);

            // reset the camera position
            InitializeCamera();

            // redraw
            this.Refresh();
        }

        public void InitializeViewer(View defaultView, Document doc)
        {
            // Save off the host reference
            _iHost = doc.GetHost();
            _doc = doc;

            // Copy the default view into the viewer
            _view = new View(defaultView.GetIsMetric());
            // The view is copied so camera changes here do not alter the caller's default view.
            _view.CopyFrom(defaultView);

            // Add the new view to the document
            _doc.AddChild(_view);

            // Setup our initial port to be the entire window
            Rect rect = new Rect(0.0, 0.0, base.Width, base.Height);
            // The viewport is sized from the panel's size at this call; it is not updated here
            // when the panel resizes.
            _view.SetViewPort(rect, false);

            // Set our new view up for display
            _view.SetDisplayFlag(64, true);
            _view.Type = View.ViewType.INIT;

            // Setup our default camera fromt the document geometry
            InitializeCamera();
        }

        private void SetupMenu()
        {
            _menu = new ContextMenu();
            MenuItem item;

            // View Front
            item = new MenuItem();
            item.Tag = ViewType.Front;
            item.Text = RC.GetStr("MENU_VIEW_FRONT");
            item.Click += new EventHandler(this.MenuItemClick);
            _menu.MenuItems.Add(item);

            // View Back
            item = new MenuItem();
            item.Tag = ViewType.Back;
            item.Text = RC.GetStr("MENU_VIEW_BACK");
            item.Click += new EventHandler(this.MenuItemClick);
            _menu.MenuItems.Add(item);

            // View Left
            item = new MenuItem();
            item.Tag = ViewType.Left;
            item.Text = RC.GetStr("MENU_VIEW_LEFT");
            item.Click += new EventHandler(this.MenuItemClick);
            _menu.MenuItems.Add(item);

            // View Right
            item = new MenuItem();
            item.Tag = ViewType.Right;
            item.Text = RC.GetStr("MENU_VIEW_RIGHT");
            item.Click += new EventHandler(this.MenuItemClick);
            _menu.MenuItems.Add(item);

            // View Top
            item = new MenuItem();
            item.Tag = ViewType.Top;
            item.Text = RC.GetStr("MENU_VIEW_TOP");
            item.Click += new EventHandler(this.MenuItemClick);
            _menu.MenuItems.Add(item);

            // On popup we mark the current view direction
            _menu.Popup += new EventHandler(this.MenuPopup);

            this.ContextMenu = _menu;
        }

        /// <summary>
        /// Frames the whole model: the camera looks at the centre of the padded bounds from 76200
        /// units away along the chosen direction. For bounds 0..1000 on each axis, padding gives
        /// -127..1127, target 500, and a Front camera sits at y = 500 - 76200 = -75700.
        /// </summary>
        private void InitializeCamera()
        {
            // Get the global bounding box
            PointD min = new PointD(Double.MaxValue, Double.MaxValue, Double.MaxValue);
            // Start inverted so the document can widen the box; if it adds nothing, min and max
            // stay inverted.
            PointD max = new PointD(Double.MinValue, Double.MinValue, Double.MinValue);

            _doc.GetBoundingCube(ref min, ref max);

            // Bloat the bounds so we have a border around the objects
            min -= new PointD(127.0, 127.0, 127.0);
            max += new PointD(127.0, 127.0, 127.0);

            // We target the center of the bounds and then
            // set the position of the camera along the view
            // direction at a generously long distance
            PointD target = (min + max) * 0.5;

            // The side views keep +Z as up; Top looks along Z, which would be parallel to that up,
            // so it uses +Y as up instead.
            PointD dir;
            PointD up = new PointD(0, 0, 1.0);

            switch (_viewType)
            {
                case ViewType.Front:
                    dir = new PointD(0, -1.0, 0);
                    break;
                case ViewType.Back:
                    dir = new PointD(0, 1.0, 0);
                    break;
                case ViewType.Left:
                    dir = new PointD(-1.0, 0, 0);
                    break;
                case ViewType.Right:
                    dir = new PointD(1.0, 0, 0);
                    break;
                // Top and any other value fall here; _viewType starts at its default Front.
                default:
                    dir = new PointD(0, 0, 1.0);
                    up = new PointD(0, 1.0, 0);
                    break;
            }

            // Set our reference values
            PointD pos = target + dir * 76200.0;
            _view.SetCamera(ref pos, ref target, ref up);
            _view.ZoomTo(ref min, ref max);
        }

        #endregion

        #region Events

        private void MenuItemClick(object sender, EventArgs e)
        {
            // set our current view direction
            if (_viewType != (ViewType)((MenuItem)sender).Tag)
            {
                _viewType = (ViewType)((MenuItem)sender).Tag;
                InitializeCamera();
                this.Refresh();
            }
        }

        private void MenuPopup(object sender, EventArgs e)
        {
            foreach (MenuItem item in _menu.MenuItems)
            {
                // Only the item whose Tag matches the current view is checked.
                item.Checked = ((ViewType)item.Tag == _viewType);
            }
        }

        #endregion 

        #region Members

        enum ViewType
        {
            Front,
            Back,
            Left,
            Right,
            Top,
        }

        ContextMenu     _menu           = null;
        View            _view           = null;
        Document        _doc            = null;
        IHost           _iHost          = null;
        ViewType        _viewType;

        #endregion
    }
}
