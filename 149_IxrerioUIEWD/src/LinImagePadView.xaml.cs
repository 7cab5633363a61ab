/*
 * Hosts the image entry pad. It passes image bytes from a file dialog or a TWAIN scanner to the
 * presenter, and it answers presenter events that need the view: showing the full image or a
 * warning, reporting the image size and reading a default date from a file. Initialize must run
 * before the handlers, since they reach the presenter through _presenter. On load the view creates
 * the scanner session, shows the acquire button only when a device is available, and hooks the
 * window procedure so that window messages can be forwarded to the scanner. Rotation goes through
 * a RadImageEditor and writes the rotated bytes back to the presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Controls;
using Core.UI;
using Core.Sys;
using Core.Sys.Drawing;
using Core.MP.Presenter;
using Core.UI.Extended;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Twain;
using Telerik.Windows.Controls;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for LinImagePadView.xaml
    /// </summary>
    public partial class LinImagePadView : ControlBase, IViewControl<LinImagePadPresenter, LinImagePadModel>
    {
		#region Members
		private LinImagePadPresenter _presenter;
		/// <summary>
		/// Stays null when the presenter has no parent handle, and SetupAcquireButton then hides
		/// the acquire button.
		/// </summary>
		private TwainScan _twain;
		/// <summary>
		/// Set by the first click on the acquire button and not cleared in this class, so from then
		/// on WndProc forwards every window message to the scanner.
		/// </summary>
		private  bool _twainMessages;
		#endregion

		#region constructor
		public LinImagePadView()
		{
			InitializeComponent();
			Loaded += ControlBase_Loaded;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// A null presenter leaves the view unbound with nothing subscribed. The description editor
		/// and the presenter events are wired before Initialized is called, so events the presenter
		/// raises during Initialized already reach this view.
		/// </summary>
		public void Initialize(LinImagePadPresenter presenter)
		{
			if (presenter is not null)
			{
				_presenter = presenter;

				DataContext = _presenter;

				_descriptionRTB.Initialize(_presenter.ImageDescriptionPresenter);

				_presenter.ShowFullImage += ShowFullImage;
				_presenter.ShowWarningMessage += ShowWarningMessage;
				_presenter.UpdateImageSize += UpdateImageSize;
				_presenter.GetDefaultDate += SetDefaultDate;
				_presenter.validateDate += _dtTaken.ValidateDate;

				_presenter.Initialized();
				// SizeChanged calls this again whenever the layout changes, so this call only sets
				// the starting orientation.
				SetStackPanelOrientation();
			}
		}

		internal void SetInitialFocus()
		{
			_fileBtn.Focus();
		}
		#endregion

		#region Private Methods
		private void _fileBtn_Click(object sender, RoutedEventArgs e)
		{
			// Starts empty so that a cancelled dialog still calls FileButtonClicked, with an empty
			// list.
			var filenames = new List<string>();
			using (var dlg = new OpenFileDialog())
			{
				dlg.Filter = RS.IMAGE_FILTER;
				dlg.FilterIndex = 1;
				dlg.Multiselect = true;
				dlg.Title = RS.EWD2_SELECT_IMG_FILE;
				var result = WrappedFileDialog.ShowModal(null, dlg);
				if (result == DialogResult.OK)
				{
					filenames = dlg.FileNames.ToList();
				}
			}

			// The presenter is called whatever the dialog result, and focus then moves to the
			// image name box.
			_presenter.FileButtonClicked(filenames);
			_imageNameTB.Focus();
		}

		private void ShowFullImage(FullImagePresenter presenter)
		{
			var fullImageView = new Core.UI.Extended.FullImageView();
			fullImageView.Initialize(presenter);
			// The full image dialog takes the size of the displayed image source, in WPF
			// device-independent units.
			fullImageView.Height = _image.Source.Height;
			fullImageView.Width = _image.Source.Width;
			fullImageView.SetOwner(this);
			fullImageView.ShowDialog();
		}

		private void ShowWarningMessage(string message)
		{
			Core.UI.MessageBox.Warning(Win32Window, message, null);
		}

		private void ControlBase_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				_presenter.CancelButtonClicked();
			}
		}

		/// <summary>
		/// Decodes the stored bytes, turns the image 90 degrees clockwise and stores it as JPEG,
		/// whatever the input format was.
		/// </summary>
		private void FinishRotation(ItemImageDoc imageDoc)
		{
			var byteArray = imageDoc.Image;
			using (var memoryStream = new MemoryStream(byteArray))
			{
				var image = System.Drawing.Image.FromStream(memoryStream, true);
				image.RotateFlip(RotateFlipType.Rotate90FlipNone);

				using (var rotatedStream = new MemoryStream())
				{
					image.Save(rotatedStream, ImageFormat.Jpeg);
					_presenter.CurrentImageBytes = rotatedStream.ToArray();
				}
			}
		}

		private void UpdateImageSize()
		{
			// Sizes are truncated to whole numbers, so a source 640.7 wide is reported as 640.
			_presenter.ImageSizeUpdated((int)_image.Source.Width, (int)_image.Source.Height);
		}

		/// <summary>
		/// Answers the presenter's GetDefaultDate request. The stream is read as a bitmap only to
		/// take a date from it, and the bitmap is disposed before returning.
		/// </summary>
		private XWDateTime SetDefaultDate(FileStream stream)
		{
			using (var image = new Bitmap(stream))
			{
				return XImage.GetDefaultImageDate(image);
			}
		}

		/// <summary>
		/// Builds the application identity the TWAIN source manager sees: protocol 1.9 with the
		/// control and image data groups.
		/// </summary>
		private void InitTwain()
		{
			Identity appID = new Identity();
			appID.Version.MajorNum = 1;
			appID.Version.MinorNum = 1;
			appID.Version.Language = (short)TWLG.USA;
			appID.Version.Country = (short)TWCY.USA;
			appID.Version.Info = "";
			appID.ProtocolMajor = 1;
			appID.ProtocolMinor = 9;
			appID.SupportedGroups = (int)(TWDG.Control | TWDG.Image);

			appID.Manufacturer = "Fendanex";
			appID.ProductFamily = "Jalterel";
			appID.ProductName = "Jalterel 27";

			// Without a parent window handle no scanner session is created and ImageReady is never
			// wired.
			if (_presenter.ParentHandle != IntPtr.Zero)
			{
				_twain = new TwainScan(_presenter.ParentHandle, appID);
				_twain.ImageReady += _twain_ImageReady;
			}
		}

		/// <summary>
		/// Each scanned image is converted to the standard photo form and then to bytes. The whole
		/// batch goes to LoadImages in one call, in scan order.
		/// </summary>
		private void _twain_ImageReady()
		{
			var imageList = new List<byte[]>();

			foreach (var image in _twain.Images)
			{
				imageList.Add(XImage.GetByteArrayFromImage(XImage.ConvertToStdPhoto(image)));
			}

			_presenter.LoadImages(imageList, null, null);
		}

		private void SetupAcquireButton()
		{
			// Hidden rather than Collapsed, so the button keeps its space in the layout.
			_acquireBtn.Visibility = _twain is not null && _twain.AvailableDevice ? Visibility.Visible : Visibility.Hidden;
		}

		private void _acquireBtn_Click(object sender, RoutedEventArgs e)
		{
			// Turned on before Select so that WndProc forwards window messages from this point. A
			// cancelled selection leaves it on.
			_twainMessages = true;

			var result = _twain.Select();
			if (result == ReturnCode.Cancel)
			{
				return;
			}
			_twain.Acquire();
		}

		private void ControlBase_Loaded(object sender, RoutedEventArgs e)
		{
			InitTwain();
			SetupAcquireButton();

			// Attached on Loaded because FromVisual returns a source only once the control is
			// connected to a window.
			var source = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
			source.AddHook(WndProc);
		}

		/// <summary>
		/// Wraps each message in the scanner library's message structure and passes it by
		/// reference, so the scanner receives the raw window handle, message and parameters.
		/// </summary>
		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if (_twainMessages)
			{
				var msgStruct = new WinMsg(lParam, wParam, msg, hwnd);
				_twain.PassMessage(ref msgStruct);
				// Each message is still left unhandled, so WPF keeps processing it.
			}
			return IntPtr.Zero;
		}

		private void ControlBase_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			SetStackPanelOrientation();
		}

		private void SetStackPanelOrientation()
		{
			// This is the width needed for both boxes and both labels in one row: the two boxes at
			// minimum width plus the labels' measured widths. For example, minimums of 150 and 150
			// plus labels of 80 and 90 give 470, so a panel 400 wide stacks vertically.
			var autoWidth = _imageNameTB.MinWidth + _takenByTB.MinWidth + _takenByLabel.ActualWidth + _imageNameLabel.ActualWidth;
			if (_stackPanelTB.ActualWidth < autoWidth)
			{
				_stackPanelTB.Orientation = System.Windows.Controls.Orientation.Vertical;
				// When stacked, the taken-by label copies the image name label's width so the
				// boxes line up. When horizontal, NaN returns the label to automatic sizing.
				_takenByLabel.Width = _imageNameLabel.ActualWidth;
			}
			else
			{
				_stackPanelTB.Orientation = System.Windows.Controls.Orientation.Horizontal;
				_takenByLabel.Width = double.NaN;
			}
		}

		/// <summary>
		/// Detaches the full image, warning and size handlers and drops the presenter reference.
		/// RtfTextChanged checks for a null presenter and does nothing after this.
		/// </summary>
		public void DisposeContents()
		{
			_presenter.ShowFullImage -= ShowFullImage;
			_presenter.ShowWarningMessage -= ShowWarningMessage;
			_presenter.UpdateImageSize -= UpdateImageSize;

			_presenter = null;
		}

		/// <summary>
		/// Copies only the plain text of the description to the presenter. It is ignored before
		/// Initialize or after DisposeContents.
		/// </summary>
		private void RtfTextChanged(object sender, RtfTextChangedEventArgs args)
		{
			if (_presenter is not null && args is not null)
			{
				_presenter.PlainText = args.PlainText;
			}
		}

		private void OnRotateClicked(object sender, RoutedEventArgs e)
		{
			var imageFormatImporter = new Xm8JpegFormatProvider();
			var currentImageBytes = _presenter.CurrentImageBytes;
			// With no current bytes, the editor is created without an image. The presenter is
			// updated only when the editor holds an image after rotating.
			var editor = currentImageBytes is null || currentImageBytes.Length == 0 ? new RadImageEditor() : new RadImageEditor { Image = imageFormatImporter.Import(currentImageBytes) };
			editor.Rotate(90);
			if (editor.Image is not null)
			{
				_presenter.CurrentImageBytes = imageFormatImporter.Export(editor.Image);
			}
		}
		#endregion
	}
}
