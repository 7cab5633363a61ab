/*
 * Shows an image in one shared top-most popup form held in the static _instance field.
 * ModelessDisplayInit builds the form on first use or after disposal, switches it to a sizable,
 * zoomable, pannable single-image view and, on first opening, applies bounds saved in ClientRect.
 * Closing a single-image view writes its bounds back to ClientRect, so the next new form reopens
 * in the same place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Core.UI.Extended;
using Core.Data;
using Core.Win32;
using Sketch.Busi;
using Sketch.Data.Res;
using System.Drawing.Imaging;

namespace Sketch.UI
{
  // From Microsoft: You cannot implement window to message mappings within windows that will be off-screen at any time.
  // Windows must always be showing (i.e.on the current screen).
  public class ImagePopup : Core.UI.FormBase, IMessageFilter  
  {
    #region Public Properties
    /// <summary>
    /// False before the first ModelessDisplayInit, after CloseDisplay, and while the form is
    /// disposed or hidden.
    /// </summary>
    public static bool IsVisible { get { return _instance != null && _instance.IsDisposed == false && _instance.Visible == true; }  }
    #endregion

    #region Public Members
    public int CurrentImgID = -1;
    public ImagePopup()
    {
      InitializeComponent();

      // Attach the Sketch Language MEF Language Component for this form
      ReplaceLanguage();

      // Starts transparent unless fading is off; ModelessDisplayInit sets Opacity back to 1.
      if (Core.Data.ApplicationData.NoFade == false)
       Opacity = 0;

      _imageBox.Image = null;
      _imageBox.AllowPan = false;

      _singleViewImage = false;
    }
    public static void ModelessDisplayInit(System.Drawing.Image image, int id, string type)
    {
      bool firstTimeOpening = false;

      // A disposed form cannot be shown again, so a new one is built and treated as a first
      // opening.
      if (_instance != null && _instance.IsDisposed == true) // we were closed by the parent window and now were re-opening - so reinitialize
      {
        CloseDisplay();
        _instance = new ImagePopup();
        firstTimeOpening = true;
      }
      else if (_instance == null)
      {
        _instance = new ImagePopup();
        firstTimeOpening = true;
      }

      _instance._singleViewImage = true;
      _instance._toolTip.SetToolTip(_instance._imageBox, RC.GetStr("AERIAL_IMAGE_VIEW_ZOOM_MESSAGE"));

      _instance.ShowIcon = true;
      _instance.Size = new System.Drawing.Size(600, 600);
      _instance._imageBox.AllowPan = true;

      // An already open form keeps its position, though it is still resized to 600 by 600 above.
      if (firstTimeOpening == true)  
        {
          // An all-zero rectangle means nothing has been saved yet, so the default size and start
          // position stay.
          if (ClientRect.Width != 0 || ClientRect.Height != 0)
          {
            _instance.StartPosition = FormStartPosition.Manual;
            _instance.Width = ClientRect.Width;
            _instance.Height = ClientRect.Height;
            _instance.DesktopLocation = new System.Drawing.Point(ClientRect.X, ClientRect.Y);
          }
        }

      _instance.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      _instance.Text = type;
      _instance.ControlBox = true;
      _instance.Opacity = 1;
      _instance.SetImage(image, id);
      _instance.Show();
      _instance.Focus();
    }
    /// <summary>
    /// Does nothing when no form exists; afterwards the next ModelessDisplayInit builds a new form.
    /// </summary>
    public static void CloseDisplay()
    {
      if (_instance != null)
      {
        _instance.Close();
        _instance = null;
      }
    }

    public static void SaveClientRect(ImagePopup instance)
    {
      Point p = instance.DesktopLocation;
      int L = p.X;
      int T = instance.DesktopLocation.Y;
      ClientRect = new Rectangle(L, T, instance.Width, instance.Height);
    }
    /// <summary>
    /// Registers the message filter before showing; HideForm removes it, so the two calls pair.
    /// </summary>
    public void ShowForm(IWin32Window parent)
    {
      Application.AddMessageFilter(this);
      base.Show(parent);
    }

    public void HideForm()
    {
      Application.RemoveMessageFilter(this);
      base.Hide();
    }
    /// <summary>
    /// The popup owns each image it holds and disposes the previous one, so callers must not reuse
    /// an image after it is replaced.
    /// </summary>
    public void SetImage(Image image, int id)
    {
      if (_imageBox.Image != null)  // Dispose of any previous image
      {
        _imageBox.Image.Dispose();
        _imageBox.Image = null;
      }

      _imageBox.Image = image;

      if (_singleViewImage == true)
        _imageBox.AllowZoom = true;
      else
        _imageBox.AllowZoom = false;

      _imageBox.ZoomImageToFillWindow(false);
      CurrentImgID = id;
    }
    /// <summary>
    /// Pulls the form left or up so it fits the working area; with area X 0, width 1920 and form
    /// width 300, loc.X 1800 becomes 1620. Left and top edges are not clamped.
    /// </summary>
    public void SetLocation(Point loc)  // Adjust the camera view window position to keep it on the active screen
    {     
      Rectangle workingArea = Screen.GetWorkingArea(loc);
      if ((loc.X + Size.Width) > (workingArea.X + workingArea.Width))
        loc.X = workingArea.X + workingArea.Width - Size.Width;
      if ((loc.Y + Size.Height) > (workingArea.Y + workingArea.Height))
          loc.Y = workingArea.Y + workingArea.Height - Size.Height;

      Location = loc;
    }
    #endregion

    #region Protected Members
    protected override bool ShowWithoutActivation
    {
      // Prevent form from taking focus when shown
      get { return true; }
    }
    protected override void WndProc(ref System.Windows.Forms.Message m)
    {
      const int WM_NCHITTEST = 132;

      switch (m.Msg)
      {
        case WM_NCHITTEST:  // Ignore hit tests over the popup unless it is shown as a single image view
          // The message returns without reaching the base handler here.
          if (DesktopBounds.Contains(Cursor.Position) && _singleViewImage == false) // we are over the popup
            return;           
          break;
      }
      base.WndProc(ref m);
    }
    #endregion

    #region IMessageFilter Members
    /// <summary>
    /// Returning false lets every message continue to its target.
    /// </summary>
    public bool PreFilterMessage(ref Message m)
    {
      return false;
    }
    #endregion

    #region Private Members
    private bool _singleViewImage;
    public static Rectangle ClientRect;
    public static ImagePopup _instance;

    private System.ComponentModel.IContainer components;
    private Core.UI.ZoomImageBox _imageBox;
    private System.Windows.Forms.ToolTip _toolTip;

    /// <summary>
    /// Saves bounds only in single-image view, for the next newly built form.
    /// </summary>
    private void ImagePopup_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (_singleViewImage)
        SaveClientRect(this);
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._imageBox = new Core.UI.ZoomImageBox();
      this._toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.SuspendLayout();
      // 
      // _imageBox
      // 
      this._imageBox.AllowPan = false;
      this._imageBox.AllowZoom = true;
      this._imageBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this._imageBox.Image = null;
      this._imageBox.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
      this._imageBox.Location = new System.Drawing.Point(-1, -1);
      this._imageBox.Name = "_imageBox";
      this._imageBox.Size = new System.Drawing.Size(285, 265);
      this._imageBox.TabIndex = 1;
      this._imageBox.Zoom = 1F;
      // 
      // _toolTip
      // 
      this._toolTip.IsBalloon = true;
      // 
      // ImagePopup
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(284, 262);
      this.ControlBox = false;
      this.Controls.Add(this._imageBox);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Name = "ImagePopup";
      this.TopMost = true;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImagePopup_FormClosing);
      this.ResumeLayout(false);

    }
    #endregion
  }

}
