/*
 * Shows an imported picture or CAD file in a zoom box. The user clicks two points on it and types
 * the real length of that segment, and from this the window works out sketch units per pixel. CAD
 * files go through ReloadCADFile and ConvertCadFileAsync, which store the view index, view count
 * and size and then set ZoomImage. Mouse clicks move through a two-step sequence tracked by
 * _settingScale, _drawStartCross, _drawEndCross and _lineLengthSku. EndSettingScale measures the
 * pixel distance and queues the scale dialog, whose result sets SkuPerPixel. DrawDimensionLine
 * renders the cross hairs and the length label into an overlay bitmap, and OK only closes once
 * SkuPerPixel is nonzero.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Core.Data;
using Core.MP.Model;
using MP = Sketch.MP;
using Core.Sys;
using Sketch.Data.Res;
using Sketch.UI.Controls;
using Core.UI;
using Sketch.MP.Presenter;
using Sketch.MP.Model;

namespace Sketch.UI
{
	public partial class ImportImageUnderlay
		: ImportImageUnderlayWrapper
	{
		/// <summary>
		/// Distance in overlay pixels from the cross-hair centre to the outer end of each arm.
		/// </summary>
		const int CROSS_HAIR_HALF_SIZE = 14;
		/// <summary>
		/// Offset from the centre where the inner end of each arm stops.
		/// </summary>
		const int CROSS_HAIR_CENTER_SPACE = 4;

		#region Dependency properties

		/// <summary>
		/// Bitmap holding the cross hairs, guide line and length label, drawn over the image;
		/// replaced whenever DrawDimensionLine has to recreate refZoom.
		/// </summary>
		public static readonly DependencyProperty ZoomImageOverlayProperty =
						DependencyProperty.Register("ZoomImageOverlay", typeof(RenderTargetBitmap), typeof(ImportImageUnderlay),
						new PropertyMetadata(null));

		/// <summary>
		/// Encoded bytes of the image or CAD view being shown; set by LoadImage(byte[]) and by each
		/// successful CAD conversion.
		/// </summary>
		public static readonly DependencyProperty ZoomImageProperty =
						DependencyProperty.Register("ZoomImage", typeof(byte[]), typeof(ImportImageUnderlay),
						new PropertyMetadata(null));

		#endregion Dependency properties


		#region Variables
		/// <summary>
		/// Ends of the scale segment in image coordinates, since TransformPoint is called with
		/// true. While a segment is being set, _lastPoint follows the mouse.
		/// </summary>
		Point _firstPoint = new Point();
		Point _lastPoint = new Point();
		/// <summary>
		/// Copies of the last segment whose scale was accepted; mouse moves redraw these once
		/// setting is over.
		/// </summary>
		Point _savedFirstPoint = new Point();
		Point _savedLastPoint = new Point();


		/// <summary>
		/// Real length typed into the scale dialog. Zero means no accepted scale, and Escape and
		/// ResetScaleSetting branch on this.
		/// </summary>
		private double _lineLengthSku = 0;
		/// <summary>
		/// Pixel length of the current segment, computed in EndSettingScale and used as the divisor
		/// for SkuPerPixel.
		/// </summary>
		private double _lineLenPixels = 0;

		private bool _settingScale = false;
		private bool _drawStartCross = false;
		private bool _drawEndCross = false;
		private bool _initialized = false;
		public Workspace Wksp;

		/// <summary>
		/// Overlay bitmap that is reused while its pixel size matches the zoom box.
		/// </summary>
		RenderTargetBitmap refZoom;
		
		System.Windows.Media.Pen CrossHairPen;

		/// <summary>
		/// One-based index of the CAD view shown; it stays 0 for plain images.
		/// </summary>
		private int _cadViewIdx = 0;
		/// <summary>
		/// Stays 0 for plain images, which hides the view and resolution buttons in SetViewButtons.
		/// </summary>
		private int _cadViewsCount = 0;
		private Size _cadSize = new Size();

		#endregion Variables

		// Dialogs
		private SetScaleDlg _scaleDlg;
		private ResolutionDlg _adjustResolutionDlg;

		public string CadFileName { get; set; }

		public bool UseMetric { get; set; }
		/// <summary>Red Cross hair edges</summary>
		public RenderTargetBitmap ZoomImageOverlay
		{
			get
			{
				return (RenderTargetBitmap)GetValue(ZoomImageOverlayProperty);
			}
			set
			{
				SetValue(ZoomImageOverlayProperty, value);
			}
		}

		public byte[] ZoomImage
		{
			get
			{
				return (byte[])GetValue(ZoomImageProperty);
			}
			set
			{
				SetValue(ZoomImageProperty, value);
			}
		}

		#region Constructor and initialization

		public ImportImageUnderlay()
		{
			InitializeComponent();
			CrossHairPen = new Pen(new SolidColorBrush(Colors.Red), 2);
		}

		/// <summary>
		/// The file name decides the path. For plain images the bytes are shown at once and
		/// complete is called with true and no error; for CAD files complete runs after conversion.
		/// </summary>
		public void LoadImage(byte[] fileBytes, string fileName, Action<bool, string> complete)
		{
			if (ImageBytes.IsCadFile(fileName))
			{
				this.LoadCadImage(fileBytes, fileName, complete);
			}
			else // must be normal image type
			{
				this.LoadImage(fileBytes);
				complete(true, null);
			}
		}

		public void LoadCadImage(byte[] fileBytes, string fileName, Action<bool, string> complete)
		{
			this.CadFileName = fileName;

			// First selects view 1. The -1 sizes go to the converter by ref, and the width and
			// height left after the call become _cadSize.
			ReloadCADFile(CadViewEnum.First, -1, -1, complete);
		}

		public void LoadImage(byte[] imageBytes)
		{
			this.ZoomImage = imageBytes;
		}

		/// <summary>
		/// Guarded by _initialized so the handlers are hooked only once, even if Loaded fires
		/// again.
		/// </summary>
		private void Init()
		{
			if (!_initialized)
			{
				_initialized = true;

				SetViewButtons();

				_zoomBox.AllowPan = false;
				_zoomBox.ZoomImageBox_LeftMouseButtonDown += new MouseButtonEventHandler(ZoomBox_LButtonDown);
				_zoomBox.ZoomImageBox_MouseWheelFired += new MouseEventHandler(ZoomBox_MouseWheelFired);

				_tipBox.TipText = RC.GetStr(StringId.IMPORT_IMAGE_SET_SCALE_FIRST_END);
			}
		}

		#endregion Constructor and initialization

		/// <summary>Sketch units per pixel.</summary>
		public double SkuPerPixel { get; private set; }

		#region Methods

		private void SetViewButtons()
		{
			// Show next view
			if (_cadViewsCount > 1)
			{
				_prevViewBtn.Visibility = System.Windows.Visibility.Visible;
				_nextViewBtn.Visibility = System.Windows.Visibility.Visible;

				// View numbers are one-based. With 3 views, index 2 enables both buttons, and
				// index 3 disables Next.
				_prevViewBtn.IsEnabled = _cadViewIdx > 1;
				_nextViewBtn.IsEnabled = _cadViewIdx < _cadViewsCount;
			}
			else
			{
				_prevViewBtn.Visibility = System.Windows.Visibility.Hidden;
				_nextViewBtn.Visibility = System.Windows.Visibility.Hidden;
			}

			// Adjust resolution
			if (_cadViewsCount >= 1)
			{
				_changeResBtn.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				_changeResBtn.Visibility = System.Windows.Visibility.Hidden;
			}

			if (_cadViewsCount >= 1)
			{
				// Fixed margins of 4 + 30 + 4 plus both panels' widths. For example, panels of 200
				// and 150 give 388, which only ever raises MinWidth.
				double minWidth = 4d // margin 4
					+ _btnsStkPnl.ActualWidth + 30 // button stack panel visible or not
					+ _OkCanStkPnl.ActualWidth + 4; // margin 4
				if (minWidth > this.MinWidth)
				{
					this.MinWidth = minWidth;
				}
			}
		}

		private void EndSettingScale()
		{
			// Build the  pixal edge length
			double dx = _lastPoint.X - _firstPoint.X;
			double dy = _lastPoint.Y - _firstPoint.Y;

			_lineLenPixels = Math.Sqrt(dx * dx + dy * dy);

			// Two clicks on the same spot give 0, which shows a warning instead of a dialog.
			bool invalidDistance = SysMathExt.LE(_lineLenPixels, 0);
			if (!invalidDistance)
			{
				// Queued through the dispatcher so the modal dialog opens after the current mouse
				// handler returns.
				this.Dispatcher.BeginInvoke(new Action(OpenScaleDialog));
			}

			if (invalidDistance)
			{
				MessageBoxNew.Warning(this, RC.GetStr(StringId.IMPORT_IMAGE_INVALID_SCALE));
			}
		}

		private void OpenScaleDialog()
		{
			_scaleDlg = new SetScaleDlg()
			{
				UseMetric = this.UseMetric
			};

			if (this.Wksp != null)
			{
				_scaleDlg.InitializePresenter(this.Wksp.Presenter.SetScalePresenter);
			}

			_scaleDlg.SetOwner(this);

			_scaleDlg.Closed += new EventHandler(ScaleDlgResult);

			// Prefilled with _lineLengthSku, which the first click of a segment resets to zero.
			_scaleDlg.Length = _lineLengthSku;

			_scaleDlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			_scaleDlg.ShowDialog();

		}

		void ScaleDlgResult(object sender, EventArgs e)
		{
			// Guards against a repeated Closed event after the dialog reference has been dropped.
			if (_scaleDlg == null)
			{
				return;
			}

			_scaleDlg.Closed -= new EventHandler(ScaleDlgResult);

			if (_scaleDlg.DialogResult == true)
			{
				bool invalidScale = false;

				_lineLengthSku = _scaleDlg.Length;

				// For example, 120 units over 50 pixels gives 2.4. A zero pixel length would make
				// this infinity or NaN, which the next check rejects.
				SkuPerPixel = _lineLengthSku / _lineLenPixels;

				if (SysMathExt.LE(this.SkuPerPixel, 0) || double.IsInfinity(this.SkuPerPixel) || double.IsNaN(this.SkuPerPixel))
				{
					invalidScale = true;
					// Resetting to zero makes the OK button refuse to close and makes
					// ResetScaleSetting clear the overlay.
					_lineLengthSku = 0;
					SkuPerPixel = 0;
				}
				else
				{
					// Saved only for a valid scale, so later mouse-move redraws keep showing the
					// accepted segment.
					_savedFirstPoint = _firstPoint;
					_savedLastPoint = _lastPoint;
				}

				if (invalidScale)
				{
					ResetScaleSetting();

					MessageBoxNew.Warning(this, RC.GetStr(StringId.IMPORT_IMAGE_INVALID_SCALE));
				}
				else
				{
					// Display dimensions
					DrawDimensionLine(_savedFirstPoint, _savedLastPoint, false);
				}
			}
			else // cancelled
			{
				ResetScaleSetting();
			}

			_scaleDlg = null;
		}

		/// <summary>
		/// With no accepted length, the start cross is dropped and the overlay is wiped. Otherwise
		/// the end cross stays on, so the accepted dimension keeps drawing.
		/// </summary>
		private void ResetScaleSetting()
		{
			_settingScale = false;
			if (_lineLengthSku <= 0.0d)		// cross setting not over yet
			{
				_drawStartCross = false;

				if (refZoom != null)
				{
					refZoom.Clear();
				}
			}
			else
			{
				_drawEndCross = true;
			}
		}

		private void Zoom(bool zoomIn)
		{
			// Steps of 0.1 with a floor of 0.1. For example, 0.15 zoomed out becomes 0.05 and is
			// raised to 0.1.
			_zoomBox.Zoom = Math.Max(0.1f, _zoomBox.Zoom + (zoomIn ? 0.1f : -0.1f));
			_zoomBox.RepositionImage(_zoomBox.ImageClientRect);
		}

		private void AdjustResolution()
		{
			_adjustResolutionDlg = new ResolutionDlg();

			// The dialog starts from the size of the current CAD render.
			_adjustResolutionDlg.InitializeSizes((int)_cadSize.Width, (int)_cadSize.Height);
			_adjustResolutionDlg.SetOwner(this);

			_adjustResolutionDlg.Closed += new EventHandler(ResolutionDlgResult);
			_adjustResolutionDlg.ShowDialog();
		}

		void ResolutionDlgResult(object sender, EventArgs e)
		{

			if (_adjustResolutionDlg == null) return;

			if (_adjustResolutionDlg.DialogResult == true)
			{
				int width = _adjustResolutionDlg.ResolutionWidth;
				int height = _adjustResolutionDlg.ResolutionHeight;

				// Re-converts only when the size changed. Resize keeps the current view index.
				if (width != _cadSize.Width || height != _cadSize.Height)
				{
					ReloadCADFile(CadViewEnum.Resize, width, height, null);
				}
			}

			_adjustResolutionDlg.Closed -= new EventHandler(ResolutionDlgResult);
			_adjustResolutionDlg = null;
		}

		#endregion Methods

		private enum CadViewEnum
		{
			First,
			Previous,
			Next,
			Resize
		}

		private void ReloadCADFile(CadViewEnum loadType)
		{
			ReloadCADFile(loadType, (int)_cadSize.Width, (int)_cadSize.Height, null);
		}

		private void ReloadCADFile(CadViewEnum loadType, int resWidth, int resHeight, Action<bool, string> complete)
		{
			// Previous and Next shift the current index, First jumps to 1 and Resize leaves it
			// unchanged.
			int idx = this._cadViewIdx;

			switch (loadType)
			{
				case CadViewEnum.First:
					idx = 1;
					break;

				case CadViewEnum.Next:
					idx = idx + 1;
					break;

				case CadViewEnum.Previous:
					idx = idx - 1;
					break;
			}

			ConvertCadFileAsync(loadType == CadViewEnum.Resize, resWidth, resHeight, idx, (result, imageBytes, width, height, viewCount, errorMsg) =>
			{
				if (result)
				{
					// Index, count, image and size are stored only on success, so a failed Next or
					// Previous leaves the current view in place.
					this._cadViewIdx = idx;
					this._cadViewsCount = viewCount;

					this.ZoomImage = imageBytes;

					_cadSize = new System.Windows.Size(width, height);

					this.SetViewButtons();
				}
				else if (loadType != CadViewEnum.First && errorMsg != null) // loading first view failed before dialog is loaded
				{
					MessageBoxNew.SeriousError(this, RC.GetStr(StringId.IMPORT_IMAGE_ERROR_LOADING_IMAGE_FILE) + "\n" + errorMsg, null);
				}

				if (complete != null)
				{
					complete(result, errorMsg);
				}
			});
		}

		private void ConvertCadFileAsync(bool resize, int resWidth, int resHeight, int idx, Action<bool, byte[], int, int, int, string> complete)
		{

			int viewCount = 0;
			byte[] imageBytes;
			string errorMsg;

			// The converter runs on the calling thread, and complete is invoked before this method
			// returns. The sizes passed back are the values the converter left in the ref
			// arguments.
			bool result = ImageBytes.ConvertCADFileStatic(
				this.CadFileName,
				resize,
				ref resWidth,
				ref resHeight,
				idx,
				out imageBytes,
				out viewCount,
				out errorMsg);

			complete(result, imageBytes, resWidth, resHeight, viewCount, errorMsg);
		}

		public void ZoomBox_LButtonDown(object sender, MouseButtonEventArgs e)
		{
			_zoomBox_LButtonDown(sender, e);
		}

		/// <summary>Draw the dimension line</summary>
		/// <param name="startPoint">Start point of dimension line</param>
		/// <param name="endPoint">End point of dimension line</param>
		/// <param name="settingScale">Whether to setting scale</param>
		private void DrawDimensionLine(Point startPoint, Point endPoint, bool settingScale)
		{
			// Image coordinates are mapped back to zoom-box coordinates (false), so the drawing
			// follows the current zoom and pan.
			Point pt1 = _zoomBox.TransformPoint(startPoint, false);
			Point pt2 = _zoomBox.TransformPoint(endPoint, false);

			// Redraw the visual
			DrawingVisual visual = new DrawingVisual();
			using (DrawingContext dctx = visual.RenderOpen())
			{
				if (_drawStartCross)
				{
					dctx.DrawLine(CrossHairPen, new Point(pt1.X, pt1.Y), new Point(pt2.X, pt2.Y));
					DrawCrossHair(dctx, pt1.X, pt1.Y);
				}

				// While the second point is still moving, only the start cross and the guide line
				// are drawn. The end cross and label appear once setting ends.
				if (!settingScale)
				{
					if (_drawEndCross)
					{
						DrawCrossHair(dctx, pt2.X, pt2.Y);
						DrawDimension(dctx, pt1.X, pt1.Y, pt2.X, pt2.Y);
					}
				}

				dctx.Close();
			}

			// Display the edge of red cross hair
			if (refZoom == null || refZoom.PixelWidth != (int)_zoomBox.ActualWidth || refZoom.PixelHeight != (int)_zoomBox.ActualHeight)
			{
				try
				{
					refZoom = new RenderTargetBitmap(
						(int)_zoomBox.ActualWidth,
						(int)_zoomBox.ActualHeight,
						96, 96,
						PixelFormats.Pbgra32);

					this.ZoomImageOverlay = refZoom;
				}
				catch (Exception ex)
				{
					// If the bitmap cannot be created, the exception text is shown and the window
					// closes.
					MessageBoxNew.Warning(this, ex.Message, null);
					Close();
				}
			}
			else
			{
				refZoom.Clear();
			}

			refZoom.Render(visual);
		}

		private void DrawDimension(DrawingContext bmp, double startX, double startY, double endX, double endY)
		{

			// The length is cast to int before formatting. Metric output rounds to millimetres;
			// imperial output uses reduced fractions.
			UnitConvert uc = new UnitConvert();		
			uc.ConvertUnits = SketchDimensionUnit.FeetAndInches;

			string lenStr;
			if (this.UseMetric)
			{
				uc.MetricRounding = UnitConvert.MetricRoundingEnum.Milimeter;
				lenStr = uc.MakeString((int)_lineLengthSku, UnitConvert.ConvertFormat.Standard);
			}
			else
			{
				lenStr = uc.MakeString((int)_lineLengthSku, UnitConvert.ConvertFormat.FractionReduced);
			}

			Point pos = new Point();
			double dx = endX - startX;
			double dy = endY - startY;

			TextBlock tb = new TextBlock();
			tb.Text = lenStr;
			tb.Foreground = new SolidColorBrush(Colors.Red); 

			pos.X = startX + dx / 2 - tb.ActualWidth / 2;
			pos.Y = startY + dy / 2 - tb.ActualHeight / 2;

			System.Windows.Media.FormattedText ft =
				new FormattedText(
					lenStr,
					CultureInfo.CurrentCulture,
					FlowDirection.LeftToRight,
					new Typeface(tb.FontFamily, tb.FontStyle, tb.FontWeight, tb.FontStretch),
					tb.FontSize,
					tb.Foreground);

			// White backing rectangle with 2 pixels of padding, so the red label stays readable
			// over the image.
			Rect rect = new Rect(pos.X - 2, pos.Y - 2, ft.Width + 4, ft.Height + 4);
			RectangleGeometry gr = new RectangleGeometry(rect);
			bmp.DrawGeometry(new SolidColorBrush(Colors.White), null, gr);

			bmp.DrawText(ft, new Point(pos.X, pos.Y));
		}

		private void DrawCrossHair(DrawingContext bmp, double centerX, double centerY)
		{
			// draw up section of crosshair
			bmp.DrawLine(CrossHairPen, new Point(centerX, centerY - CROSS_HAIR_HALF_SIZE), new Point(centerX, centerY - CROSS_HAIR_CENTER_SPACE));

			// draw down section of crosshair
			bmp.DrawLine(CrossHairPen, new Point(centerX, centerY + CROSS_HAIR_HALF_SIZE), new Point(centerX, centerY + CROSS_HAIR_CENTER_SPACE));

			// draw left section of crosshair
			bmp.DrawLine(CrossHairPen, new Point(centerX - CROSS_HAIR_HALF_SIZE, centerY), new Point(centerX + CROSS_HAIR_CENTER_SPACE, centerY));

			// draw right section of crosshair
			bmp.DrawLine(CrossHairPen, new Point(centerX + CROSS_HAIR_HALF_SIZE, centerY), new Point(centerX + CROSS_HAIR_CENTER_SPACE, centerY));
		}

		#region Event handler

		private void ImportImageUnderlay_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Space)
			{
				// Space toggles panning. While panning is on, left clicks do not set points.
				_zoomBox.AllowPan = !_zoomBox.AllowPan;
			}
			else if (e.Key == Key.Escape)
			{
				// Escape matches ResetScaleSetting and also restores the first-point tip.
				_settingScale = false;

				if (_lineLengthSku <= 0.0d)		// cross setting not over yet
				{
					_drawStartCross = false;
					if (refZoom != null)
					{
						refZoom.Clear();
					}
				}
				else
				{
					_drawEndCross = true;
				}
				
				_tipBox.TipText = RC.GetStr(StringId.IMPORT_IMAGE_SET_SCALE_FIRST_END);
			}
		}

		private void _btnZoomIn_Click(object sender, RoutedEventArgs e)
		{
			Zoom(true);

			// redraw rect transform
			if (_drawStartCross)
			{
				DrawDimensionLine(this._firstPoint, this._lastPoint, false);
			}
		}

		private void _btnZoomOut_Click(object sender, RoutedEventArgs e)
		{
			Zoom(false);

			// redraw rect transform
			if (_drawStartCross)
			{
				DrawDimensionLine(this._firstPoint, this._lastPoint, false);
			}
		}

		private void _changeResBtn_Click(object sender, RoutedEventArgs e)
		{
			AdjustResolution();
		}

		private void _prevViewBtn_Click(object sender, RoutedEventArgs e)
		{
			ReloadCADFile(CadViewEnum.Previous);
		}

		private void _nextViewBtn_Click(object sender, RoutedEventArgs e)
		{
			ReloadCADFile(CadViewEnum.Next);
		}

		private void Form_Loaded(object sender, RoutedEventArgs e)
		{
			Init();
		}

		private void _btnOK_Click(object sender, RoutedEventArgs e)
		{
			// must close with valid scale set
			if (SysMath.CompareDoubles(this.SkuPerPixel, 0) == 0)
			{
				MessageBoxNew.Warning(this, RC.GetStr(StringId.IMPORT_IMAGE_NEED_TO_SET_SCALE));
				return;
			}

			this.DialogResult = true;
			Close();
		}

		private void _btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			Close();
		}

		private void _zoomBox_LButtonDown(object sender, MouseButtonEventArgs e)
		{
			Form_LButtonDown(sender, e);
		}

		private void Form_LButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Check mouse point inside/outside of image
			bool ptInImage = false;

			Rect rect = _zoomBox.ImageClientRect;
			Point ptMouse = e.GetPosition(_zoomBox);
			// Strict comparisons, so clicks exactly on the image border count as outside.
			if (ptMouse.X > rect.Left && ptMouse.X < rect.Right
				&& ptMouse.Y > rect.Top && ptMouse.Y < rect.Bottom)
			{
				ptInImage = true;
			}

			// Pan image
			if (!_zoomBox.AllowPan)
			{
				if (ptInImage)
				{
					// Set scale mode
					if (_settingScale)
					{
						_drawEndCross = true;

						// Remember last scale setting point
						this._lastPoint = _zoomBox.TransformPoint(e.GetPosition(_zoomBox), true);

						EndSettingScale();

						_settingScale = false;

						_tipBox.TipText = RC.GetStr(StringId.IMPORT_IMAGE_SET_SCALE_FIRST_END);
					}
					else
					{
						// Draw scale setting start point cross
						_drawStartCross = true;
						_drawEndCross = false;

						// Init scale setting values
						this._lineLengthSku = 0;
						this._lineLenPixels = 0;

						// Remember start setting point
						this._settingScale = true;

						this._firstPoint = _zoomBox.TransformPoint(e.GetPosition(_zoomBox), true);
						this._lastPoint = this._firstPoint;

						_tipBox.TipText = RC.GetStr(StringId.IMPORT_IMAGE_SET_SCALE_OTHER_END);
					}

				}
			}
		}

		private void _zoomBox_LButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Releasing the button turns off a pan that Space turned on.
			if (_zoomBox.AllowPan)
			{
				this._zoomBox.AllowPan = false;
			}
		}

		private void _zoomBox_MouseEnter(object sender, MouseEventArgs e)
		{
			this._zoomBox.Focus();
		}

		private void ZoomBox_MouseWheelFired(object sender, MouseEventArgs e)
		{
		}

		private void _zoomBox_MouseMove(object sender, MouseEventArgs e)
		{
			if (!_zoomBox.AllowPan)
			{
				// Convert the current point to original bitmap point coordinate
				if (this._settingScale)
				{
					this._lastPoint = _zoomBox.TransformPoint(e.GetPosition(_zoomBox), true);
				}
			}
			
			// While setting, the guide line follows the mouse. Afterwards, every move redraws the
			// accepted segment, so it keeps tracking zoom and pan.
			if (_settingScale)
			{
				DrawDimensionLine(_firstPoint, _lastPoint, true);
			}
			else if (this._lineLengthSku > 0.0d)
			{
				DrawDimensionLine(_savedFirstPoint, _savedLastPoint, false);
			}

		}

		private void _zoomBox_MouseLeave(object sender, MouseEventArgs e)
		{
			LayoutRoot.Cursor = Cursors.Arrow;
		}

		#region Just for design

		private void _root_Closed(object sender, EventArgs e)
		{
			// Removes the two handlers that Init attached to the zoom box.
			_zoomBox.ZoomImageBox_LeftMouseButtonDown -= new MouseButtonEventHandler(ZoomBox_LButtonDown);
			_zoomBox.ZoomImageBox_MouseWheelFired -= new MouseEventHandler(ZoomBox_MouseWheelFired);
		}
		#endregion Just for design

		#endregion Event hanler
	}
}
