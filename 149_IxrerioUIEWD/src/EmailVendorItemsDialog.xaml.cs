/*
 * Dialog for emailing vendor items that supplies its presenter with work needing WPF: scaling
 * image bytes and showing message boxes that run a callback afterward. The handlers are attached
 * to presenter events in OnInitialize and detached in OnClosedCleanUp. Image scaling decodes the
 * bytes at a target height, re-encodes them as PNG and returns null on any failure.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Binds the generic window base to this dialog's concrete presenter and model types.
    /// </summary>
    public class EmailVendorItemsDialogWrapper : WindowBase<EmailVendorItemsDialogPresenter, EmailVendorItemsModel>
    {
        public EmailVendorItemsDialogWrapper()
        {
        }
    }

    public partial class EmailVendorItemsDialog : EmailVendorItemsDialogWrapper
    {
        public EmailVendorItemsDialog()
        {
            InitializeComponent();
            WindowStyle        = WindowStyle.ToolWindow;
            SizeToContent      = SizeToContent.Manual;
        }

        protected override void OnClosedCleanUp()
        {
            if (_presenter != null)
            {
                // Detaching drops the presenter's references to this window's handlers once it
                // closes.
                _presenter.ScaleImageBytes             -= ScaleImageBytes;
                _presenter.SendMessageWithCallback     -= SendMessageWithCallback;
            }

            base.OnClosedCleanUp();
        }

        protected override void OnInitialize([Core.Sys.NotNull] EmailVendorItemsDialogPresenter presenter)
        {
            presenter.ScaleImageBytes         += ScaleImageBytes;
            presenter.SendMessageWithCallback += SendMessageWithCallback;

            // Handlers are attached before the base initialization runs.
            base.OnInitialize(presenter);
        }

        private void SendMessageWithCallback(String message, Boolean isWarning, Action callback)
        {
            if (isWarning)
            {
                // The callback runs once the box is dismissed, whatever result the user picks.
                MessageBoxNew.Warning(this, message, (mbResult, mbModel) => callback());
            }
            else
            {
                MessageBoxNew.Info(this, message, (mbResult, mbModel) => callback());
            }
        }

        /// <summary>
        /// Returns null when decoding or encoding throws, including when the input array is null,
        /// since the MemoryStream constructor then throws.
        /// </summary>
        [Core.Sys.CanBeNull]
        private static Byte[] ScaleImageBytes([Core.Sys.CanBeNull] Byte[] origImageBytes, Int32 width, Int32 height)
        {
            MemoryStream imageStream = null;
            MemoryStream memoryStream = null;

            try
            {
                var origImage = new BitmapImage();
                origImage.BeginInit();
                // Only the height is set, so WPF keeps the aspect ratio: a 400x200 image with
                // height 100 decodes at 200x100.
                origImage.DecodePixelHeight = height;  // scale image
                imageStream = new MemoryStream(origImageBytes); // get image data
                origImage.StreamSource = imageStream;
                origImage.CacheOption = BitmapCacheOption.Default;
                origImage.CreateOptions = BitmapCreateOptions.None;
                origImage.EndInit();

                // write to new stream
                var newImageEncoder = new PngBitmapEncoder();
                newImageEncoder.Frames.Add(BitmapFrame.Create(origImage));
                memoryStream = new MemoryStream();
                newImageEncoder.Save(memoryStream);
                memoryStream.Seek(0, SeekOrigin.Begin);

                // cleanup and return
                Byte[] imageBytes = memoryStream.ToArray();
                // The source stream is closed only after Save, since the bitmap may still read
                // from it until encoding finishes. Nulling both variables afterward stops the
                // finally block from closing them again.
                memoryStream.Close();
                imageStream.Close();
                imageStream.Dispose();
                memoryStream.Dispose();
                memoryStream = null;
                imageStream = null;
                return imageBytes;
            }
            catch
            {
                return null;
            }
            finally
            {
                // cleanup 
                if (imageStream != null)
                {
                    // Reached with non-null streams only when an exception skipped the cleanup
                    // above.
                    imageStream.Close();
                    imageStream.Dispose();
                }
                if (memoryStream != null)
                {
                    memoryStream.Close();
                    memoryStream.Dispose();
                }
            }
        }
    }
}
