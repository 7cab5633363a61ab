/*
 * Lets a user pick a geographic point on an aerial preview image and shows it as a pin. A click in
 * the zoom box becomes latitude and longitude by linear interpolation between the preview's
 * upper-left and lower-right corner coordinates. Loading a preview does the reverse, placing the
 * pin at the stored latitude and longitude, or at the image centre when that mapping fails.
 * Whenever a zoom box presenter is attached, every PinPoint assignment redraws the pin into an
 * overlay bitmap. Latitude, longitude, pin and overlay are stored on the model, and this class
 * raises the change notifications.
 */
using System;
using System.IO;
using Core.MP.Presenter.UI;
using Core.Sys;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.Busi;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Media;



namespace Ixrerio.MP.Proj.Presenter.UI{
	public class ImageDownloaderExplorerPresenter : Presenter<ImageDownloaderExplorerModel> {
		const int PIN_BALL_DIAMETER = 20;
		const int PIN_POINT_LEN = 25;
		const float PIN_ROTATE_ANGLE = 30f;

		public event EventHandler LatitudeLongitude_Changed;

		public ImageDownloaderExplorerPresenter([NotNull] ImageDownloaderExplorerModel model) : base (model) {
		}

		public override void Initialized() {
		}

		/// <summary>
		/// Latitude and Longitude are updated only when a preview exists and its corners allow a
		/// mapping; on false both keep their old values.
		/// </summary>
		bool SetNewLatLon(AerialImagePreviewData imgData, Point clickVec) {
			double lat, lon;
			if (imgData != null && CalcLatLonLocation(imgData, clickVec, out lat, out lon)) {
				Latitude = lat;
				Longitude = lon;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Interpolates linearly between the upper-left and lower-right corners, with ptVec given
		/// as fractions of the image (0 at upper-left, 1 at lower-right). For example, ULLat 40,
		/// LRLat 39 and Y 0.25 give 40 + (-1 × 0.25) = 39.75. A corner value equal to zero counts
		/// as missing: both outputs stay 0 and false is returned.
		/// </summary>
		public static bool CalcLatLonLocation([NotNull]AerialImagePreviewData image, Point ptVec, out double lat, out double lon) {
			lat = 0;
			lon = 0;
			double PreviewULLat = image.ULLat;
			double PreviewULLon = image.ULLon;
			double PreviewLRLat = image.LRLat;
			double PreviewLRLon = image.LRLon;

			if (!SysMathExt.EQ(PreviewULLat, 0.0) && !SysMathExt.EQ(PreviewULLon, 0) && !SysMathExt.EQ(PreviewLRLat, 0) && !SysMathExt.EQ(PreviewLRLon, 0)) {
				double latDelta = PreviewLRLat - PreviewULLat;
				double lonDelta = PreviewLRLon - PreviewULLon;

				lat = PreviewULLat + (latDelta*ptVec.Y);
				lon = PreviewULLon + (lonDelta*ptVec.X);

				return true;
			}
			return false;
		}

		/// <summary>
		/// Inverts CalcLatLonLocation but returns fractions, not pixels. With ULLat 40, LRLat 39
		/// and lat 39.75, latPercent = (40 − 39.75)/(40 − 39) = 0.25. A zero lat or lon is also
		/// treated as unset and returns false, which makes the caller centre the pin.
		/// </summary>
		static bool CalcPinPointFromLatLon([NotNull]AerialImagePreviewData image, double lat, double lon, out Point ptVec) {
			double PreviewULLat = image.ULLat;
			double PreviewULLon = image.ULLon;
			double PreviewLRLat = image.LRLat;
			double PreviewLRLon = image.LRLon;

			if (!SysMathExt.EQ(PreviewULLat, 0.0) && !SysMathExt.EQ(PreviewULLon, 0) && !SysMathExt.EQ(PreviewLRLat, 0) && !SysMathExt.EQ(PreviewLRLon, 0) &&
				!SysMathExt.EQ(lat, 0) && !SysMathExt.EQ(lon, 0)) {
				double latDelta = PreviewULLat - PreviewLRLat;
				double lonDelta = PreviewULLon - PreviewLRLon;
				double latPercent = (PreviewULLat - lat)/latDelta;
				double lonPercent = (PreviewULLon - lon)/lonDelta;

				ptVec = new Point(lonPercent, latPercent);
				return true;
			}
			ptVec = new Point();
			return false;
		}

		/// <summary>
		/// Renders one pin into ZoomImageOverlay. The bitmap is reused when its size already
		/// matches width and height, and is otherwise recreated at the zoom image's DPI. Nothing is
		/// drawn when zoomImage is null.
		/// </summary>
		public void DrawPin(int width, int height, BitmapImage zoomImage, Point pinPt) {
			if (zoomImage != null) {
				if (ZoomImageOverlay == null || !SysMathExt.EQ(ZoomImageOverlay.Width, width) || !SysMathExt.EQ(ZoomImageOverlay.Height, height)) {
					RenderTargetBitmap bmp = new RenderTargetBitmap(width, height, zoomImage.DpiX, zoomImage.DpiY, PixelFormats.Pbgra32);
					ZoomImageOverlay = bmp;
				}

				System.Windows.Shapes.Path path = new System.Windows.Shapes.Path();
				EllipseGeometry ellipse = new EllipseGeometry();
				ellipse.Center = pinPt;
				ellipse.RadiusX = PIN_BALL_DIAMETER/2.0;
				ellipse.RadiusY = PIN_BALL_DIAMETER/2.0;
				path.Data = ellipse;

				GradientStopCollection gradStops = new GradientStopCollection();
				GradientStop gs = new GradientStop();
				gs.Color = Colors.White;
				gs.Offset = 0;

				gradStops.Add(gs);

				gs = new GradientStop();
				gs.Color = Colors.Red;
				gs.Offset = .5;

				gradStops.Add(gs);

				RadialGradientBrush sunburstBrush = new RadialGradientBrush(gradStops);
				sunburstBrush.Center = new Point(.66, .33);
				path.Fill = sunburstBrush;
				path.Stroke = new SolidColorBrush(Colors.Black);


				TransformGroup tg = new TransformGroup();
				TranslateTransform tt = new TranslateTransform();
				tt.X = 0;
				// Lifts the ball by 25 + 10 = 35 pixels, so its lower edge sits 25 pixels above
				// pinPt and leaves room for the needle.
				tt.Y = -PIN_POINT_LEN - (PIN_BALL_DIAMETER / 2.0);
				RotateTransform rt = new RotateTransform();
				rt.Angle = PIN_ROTATE_ANGLE;
				rt.CenterX = pinPt.X;
				rt.CenterY = pinPt.Y;

				tg.Children.Add(tt);
				// TransformGroup applies its children in order: first the lift, then a 30°
				// rotation about pinPt. The tip therefore stays on the chosen point while the head
				// tilts.
				tg.Children.Add(rt);

				DrawingVisual visual = new DrawingVisual();
				using (DrawingContext context = visual.RenderOpen()) {
					ellipse.Transform = tg;
					context.DrawGeometry(sunburstBrush, new Pen(new SolidColorBrush(Colors.Black), 1), ellipse);

					//make a fake line that shows the point of the circle.
					LineGeometry lg = new LineGeometry(new Point(pinPt.X, pinPt.Y - 25), new Point(pinPt.X, pinPt.Y), rt);
					// Both 25-pixel needle lines use the same rotation, so they join pinPt to the
					// ball's lower edge; this second, dark-gray line sits one pixel to the right
					// of the white one.
					LineGeometry lg2 = new LineGeometry(new Point(pinPt.X + 1, pinPt.Y - 25), new Point(pinPt.X + 1, pinPt.Y), rt);
					context.DrawGeometry(sunburstBrush, new Pen(new SolidColorBrush(Colors.White), 2), lg);
					context.DrawGeometry(sunburstBrush, new Pen(new SolidColorBrush(Colors.DarkGray), 2), lg2);
				}

				((RenderTargetBitmap)ZoomImageOverlay).Clear();
				((RenderTargetBitmap)ZoomImageOverlay).Render(visual);
			}
		}

		/// <summary>
		/// The raw ptVec feeds the lat/lon calculation as image fractions, while the translated
		/// point places the pin in image coordinates. The pin moves and LatitudeLongitude_Changed
		/// fires only when a new location was computed.
		/// </summary>
		public void ZoomImageBox_Clicked([NotNull]object sender, Point ptVec) {
			ZoomImageBoxPresenter presenter = sender as ZoomImageBoxPresenter;
			if (presenter != null) {
				Point ptImg = presenter.TranslatePointToImageVec(ptVec, false);

				if (SetNewLatLon(_model.PreviewData, ptVec)) {
					PinPoint = new Point(ptImg.X, ptImg.Y);

					EventHandler tmp = LatitudeLongitude_Changed;
					if (tmp != null) {
						tmp(this, new EventArgs());
					}
				}
			}
		}

		[CanBeNull] public ZoomImageBoxPresenter ZoomImageBoxPresenter { get; set; }

		/// <summary>
		/// The setter stores the point, refreshes bindings and, when a zoom box presenter is
		/// attached, redraws the overlay from that presenter's ZoomImage, which is dereferenced
		/// without a null check.
		/// </summary>
		public Point PinPoint { get { return _model.PinPoint; } set { _model.PinPoint = value; OnChange(() => PinPoint); OnChange(() => ShowImageToolTip); 
																if (ZoomImageBoxPresenter != null)
																	DrawPin(ZoomImageBoxPresenter.ZoomImage.PixelWidth, ZoomImageBoxPresenter.ZoomImage.PixelHeight, ZoomImageBoxPresenter.ZoomImage, PinPoint); } }

		public double Latitude { get { return _model.Latitude; } set { _model.Latitude = value; OnChange(() => Latitude); } }
		public double Longitude { get { return _model.Longitude; } set { _model.Longitude = value; OnChange(() => Longitude); } }

		public AerialImagePreviewData PreviewData {
			[CanBeNull]
			get {return _model.PreviewData;}
			[CanBeNull]
			set {
				_model.PreviewData = value;
				OnChange(() => PreviewImage);

				if (_model.PreviewData == null)
					return;
				
				// The bytes are decoded only to learn the pixel size, which turns the fractional
				// pin position into pixels.
				var imgBitmap = new BitmapImage();
				var memstream = new MemoryStream(_model.PreviewData.PreviewImage);
				imgBitmap.BeginInit();
				imgBitmap.StreamSource = memstream;
				imgBitmap.EndInit();

				Point pt;
				// When the latitude and longitude cannot be mapped, the pin goes to the image
				// centre, for example (400, 300) for an 800×600 preview.
				PinPoint = CalcPinPointFromLatLon(PreviewData, Latitude, Longitude, out pt)
					? new Point(pt.X * imgBitmap.PixelWidth, pt.Y * imgBitmap.PixelHeight)
					: new Point(imgBitmap.PixelWidth / 2.0, imgBitmap.PixelHeight / 2.0);
			}
		}
		public byte[] PreviewImage { [CanBeNull] get { return (PreviewData != null ? PreviewData.PreviewImage : null); } }

		public BitmapSource ZoomImageOverlay { 
			[CanBeNull] get {return  _model.ZoomImageOverlay;}
			[CanBeNull] set {_model.ZoomImageOverlay = value; OnChange(() => ZoomImageOverlay);}
		}

		/// <summary>
		/// True only when both coordinates are positive, so a pin at the origin, or at any zero or
		/// negative coordinate, shows no tooltip.
		/// </summary>
		public bool ShowImageToolTip { get { return (this.PinPoint.X > 0 && this.PinPoint.Y > 0); } }
	}
}
