/*
 * Shows a picture fetched from a URL, or a status text, in an owner-drawn WinForms tooltip under
 * an optional bold header. A show call sets the current URL, image and text fields. BeginGetImage
 * then either takes the image from an ImageCache or starts a background thread that issues an
 * asynchronous HTTP request. GetImageComplete keeps a response only if its URL still matches
 * _currUrl, caches the image and shows the tip again, either by toggling Active or at a stored
 * point on the owner control's thread. Popup sizes the tip from the image scaled to fit 400
 * pixels, or from the text, and Draw paints the header and then the image or the text.
 */
using System;
using System.IO;
using System.Net;
using Core.UI;
using Core.Sys;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD
{
    public class ImageTooltip : ToolTip
    {
        /// <summary>
        /// _syncRoot is static, so GetImageFromURL calls from every ImageTooltip instance run their
        /// request setup one at a time.
        /// </summary>
        private static object _syncRoot = new object();

        public ImageTooltip()
        {
            // With OwnerDraw the Draw handler paints the whole tip, and the Popup handler sets its
            // size beforehand.
            this.OwnerDraw = true;
            this.UseFading = true;
            // A 30-second AutoPopDelay, which PerformShowTipInLocation also passes as the show
            // duration.
            this.AutoPopDelay = 30000;
            this.InitialDelay = 1;
            this.ReshowDelay = 1;

            _currUrl = string.Empty;

            this.Draw += this.ImageTooltip_Draw;
            this.Popup += this.ImageTooltip_Popup;

            _loading = RS.EWD2_IMAGE_LOADING;
            _notFound = RS.EWD2_UNABLE_TO_RETRIEVE_IMAGE;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // _currImg is only dropped here, not disposed; images fetched by this tooltip are
                // disposed with the cache below.
                _currImg = null;
                _owner = null;

                if (_imageCache != null)
                {
                    _imageCache.Dispose();
                    _imageCache = null;
                }
            }

            base.Dispose(disposing);
        }

        private const int MAX_WIDTH_HEIGHT = 400;
        private const int HEADER_HEIGHT = 25;
        private const int TEXT_PADDING = 2;

        private Image _currImg;
        private string _currTipText;
        private string _currUrl;
        private string _headerText;
        private string _loading;
        private string _notFound;
        private IWin32Window _owner;
        /// <summary>
        /// An empty point means the tip is reshown by toggling Active; a non-empty one means it is
        /// shown at this point relative to _owner. Draw resets it to empty after painting an image.
        /// </summary>
        private Point _locationOfTooltip;//Leaving non-readonly to avoid creating Point
        private ImageCache _imageCache = new ImageCache();//Not read-only
        /// <summary>
        /// Serialises GetImageComplete callbacks of this instance while they read _currUrl and set
        /// _currImg.
        /// </summary>
        private object _imageLock = new object();

        public IWin32Window OwnerWindow
        {
            get { return _owner; }
        }

        public void ShowImageTooltip(string imageURL)
        {
            this.BeginGetImage(imageURL);

            // Active is switched off and on again so the tip shows afresh with the fields just
            // set.
            this.Active = false;
            this.Active = true;
        }

        public void ShowImageTooltip(Image image)
        {
            // A null _currUrl no longer matches a response to an earlier request, so such a
            // response neither replaces this image nor shows the tip again.
            _currUrl = null;
            _currImg = image;

            this.Active = false;
            this.Active = true;
        }

        public void ShowImageTooltip(string imageURL, string headerText, Point location, IWin32Window owner)
        {
            // Owner and location are stored first so that later reshows, including those from the
            // fetch callback, go through ShowTipInLocation.
            _owner = owner;
            _headerText = headerText;
            _locationOfTooltip = location;

            this.BeginGetImage(imageURL);
            // Shows at once with the cached image or the loading text; a fetched image shows the
            // tip again later.
            this.ShowTipInLocation();
        }

        /// <summary>
        /// Shows only the header text at a location. The null URL is passed on, and no lookup or
        /// fetch is made for it.
        /// </summary>
        public void ShowImageTooltip(string headerText, Point location, IWin32Window owner)
        {
            _currImg = null;
            _currUrl = null;
            _owner = owner;
            _headerText = headerText;
            _locationOfTooltip = location;

            // For a null URL BeginGetImage sets the text to one space, so only the header and a
            // blank content area appear.
            this.BeginGetImage(_currUrl);
            this.ShowTipInLocation();
        }

        /// <summary>
        /// On a cache hit the picture is used with no network call and its URL becomes the current
        /// URL. On a miss the loading text is shown and the fetch runs on its own thread.
        /// </summary>
        private void BeginGetImage(string imageURL)
        {
            if (imageURL == null)
            {
                _currImg = null;
                _currTipText = " ";
                return;
            }

            Image tempImg;
            if (_imageCache.GetImage(imageURL, out tempImg))
            {
                _currUrl = imageURL;
                _currImg = tempImg;
                return;
            }

            // The image is cleared before the thread starts, so Popup sizes the tip for the
            // loading text.
            _currImg = null;
            _currTipText = _loading;

            // GetImageFromURL takes the URL as an object, matching the argument given here.
            CoreThread.Start("Image Tooltip", imageURL, this.GetImageFromURL);
        }

        /// <summary>
        /// Returns Size.Empty when there is no header; callers test for that to decide whether to
        /// reserve HEADER_HEIGHT.
        /// </summary>
        private Size HeaderTextSize()
        {
            if (!string.IsNullOrEmpty(_headerText))
            {
                using (Font headerFont = new Font("Tahoma", 9F, FontStyle.Bold))
                {
                    return TextRenderer.MeasureText(_headerText, headerFont);
                }
            }

            return Size.Empty;
        }

        private Size GetToolTipSize()
        {
            Size size = new Size();
            if (_currImg != null)
            {
                Size iSize = GetResizedImageSize(_currImg);
                size.Width += iSize.Width;
                size.Height += iSize.Height;
            }
            else
            {
                using (Font f = new Font("Tahoma", 9F))
                {
                    // Text is measured with the same 9 pt Tahoma that Draw uses, plus TEXT_PADDING
                    // on each side.
                    Size txSize = TextRenderer.MeasureText(_currTipText, f);
                    size.Width += (txSize.Width + TEXT_PADDING * 2);
                    size.Height += (txSize.Height + TEXT_PADDING * 2);
                }
            }
            // The header widens the tip only when it is wider than the content, and it adds
            // HEADER_HEIGHT rather than its measured height. For example, 300x50 content and a
            // header 350 wide give a width of max(300, 354) = 354 and a height of 50 + 25 = 75.
            Size sz = this.HeaderTextSize();

            if (sz != Size.Empty)
            {
                size.Width = Math.Max(size.Width, sz.Width + TEXT_PADDING * 2);
                size.Height += HEADER_HEIGHT;
            }

            return size;
        }

        private void ImageTooltip_Popup(object sender, PopupEventArgs e)
        {
            // The size set here must match the layout that ImageTooltip_Draw paints into e.Bounds.
            e.ToolTipSize = this.GetToolTipSize();
        }

        private void ImageTooltip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.Clear(Color.Transparent);

            Size headerStrSize = this.HeaderTextSize();
            Point graphicsLocation = e.Bounds.Location;

            Rectangle contentRect;
            if (headerStrSize != Size.Empty)
            {
                Rectangle rect = new Rectangle(e.Bounds.Location, new Size(e.Bounds.Width, HEADER_HEIGHT));
                e.Graphics.FillRectangle(SystemBrushes.Control, rect);

                using (Font headerFont = new Font("Tahoma", 9F, FontStyle.Bold))
                {
                    // Centres the header text vertically in the 25 px band: a string 14 px high
                    // gets a top offset of (25 - 14) / 2 = 5 px.
                    int vHeightDiff = (HEADER_HEIGHT - headerStrSize.Height) / 2;
                    e.Graphics.DrawString(_headerText, headerFont, Brushes.Black, e.Bounds.X + TEXT_PADDING, e.Bounds.Y + vHeightDiff);
                }

                graphicsLocation.Y += HEADER_HEIGHT;
                // The content area sits below the header band and keeps the full tip width.
                contentRect = new Rectangle(graphicsLocation, new Size(e.Bounds.Width, e.Bounds.Height - HEADER_HEIGHT));
            }
            else
            {
                contentRect = e.Bounds;
            }

            if (_currImg != null)
            {
                e.Graphics.FillRectangle(Brushes.White, contentRect);
                //Make the region smaller
                Size resizedSize = GetResizedImageSize(_currImg);
                Point imageLocation = graphicsLocation;

                // Only horizontal centring is done, and the image sits at the top of the content
                // area. For example, a 354 px tip and a 300 px image give an offset of 27 px.
                if (e.Bounds.Width > resizedSize.Width)
                {
                    //Center it here
                    imageLocation.X += (e.Bounds.Width - resizedSize.Width) / 2;
                }
                Rectangle imageRect = new Rectangle(imageLocation, resizedSize);
                e.Graphics.DrawImage(_currImg, imageRect);
                e.DrawBorder();
                // Clearing the location after an image is drawn makes later reshows use the Active
                // toggle instead of ShowTipInLocation.
                _locationOfTooltip = Point.Empty;
            }
            else
            {
                // With no image, the content area shows _currTipText centred on one line, and
                // HotkeyPrefix None draws an ampersand as itself.
                e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, contentRect);
                e.DrawBorder();

                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;

                    using (Font textFont = new Font("Tahoma", 9F))
                    {
                        e.Graphics.DrawString(_currTipText, textFont, SystemBrushes.ActiveCaptionText, contentRect, stringFormat);
                    }
                }
            }
        }

        private void GetImageFromURL(object url)
        {
            // Runs on the background thread; the static lock orders only the request setup, and
            // the response is handled later in GetImageComplete.
            lock (_syncRoot)
            {
                _currUrl = (string)url;
                HttpWebRequest webRequest;

                try
                {
                    webRequest = HttpUtils.CreateWebRequest(_currUrl);
                    // _currUrl becomes the request's absolute URI, the same form GetImageComplete
                    // reads back from the request, so the two can be compared; the cache is filled
                    // under this form too.
                    _currUrl = webRequest.RequestUri.AbsoluteUri;
                    webRequest.Timeout = 5000;
                    webRequest.ReadWriteTimeout = 20000;
                    webRequest.BeginGetResponse(new AsyncCallback(GetImageComplete), webRequest);
                }
                catch
                {
                    // Any failure while creating or starting the request shows the not-found text
                    // through the same two reshow paths that GetImageComplete uses.
                    _currTipText = _notFound;
                    _currImg = null;

                    if (_locationOfTooltip.IsEmpty)
                    {
                        Active = false;
                        Active = true;
                    }
                    else
                    {
                        ShowTipInLocation();
                    }
                }         
            }
        }

        private void GetImageComplete(IAsyncResult asyncResult)
        {
            // A callback whose result is not complete is ignored.
            if (!asyncResult.IsCompleted)
            {
                return;
            }

            string tempUrl = string.Empty;

            try
            {
                lock (_imageLock)
                {
                    HttpWebRequest request = (HttpWebRequest)asyncResult.AsyncState;
                    tempUrl = request.RequestUri.AbsoluteUri;

                    // Only the response for the latest request, matched by absolute URL in any
                    // case, is decoded and shown; other responses are closed below.
                    if (tempUrl.Equals(_currUrl, System.StringComparison.OrdinalIgnoreCase))
                    {
                        HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(asyncResult);

                        using (response)
                        {
                            HttpUtils.CheckResponse(response.StatusCode);

                            using (Stream responseStream = response.GetResponseStream())
                            {
                                using (Image remoteImage = Image.FromStream(responseStream))
                                {
                                    // The image returned by Images.GetIndependentImage is what
                                    // gets kept and cached, because remoteImage is disposed when
                                    // this block ends.
                                    _currImg = Images.GetIndependentImage(remoteImage);
                                    // The cache now owns this image and disposes it when it is
                                    // evicted or when the cache is disposed.
                                    _imageCache.AddImage(tempUrl, _currImg);
                                }
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            // A stale response is still ended and closed so its connection is
                            // released, and the error response of a WebException is closed as
                            // well.
                            request.EndGetResponse(asyncResult).Close();
                        }
                        catch (WebException ex)
                        {
                            if (ex.Response != null)
                            {
                                ex.Response.Close();
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception while ending, checking or decoding the response leaves the
                // not-found text to be shown.
                _currTipText = _notFound;
            }
            finally
            {
                //Multiple tooltips could kill each other unless some constraint is set
                if (tempUrl.Equals(_currUrl, System.StringComparison.OrdinalIgnoreCase))
                {
                    // The tip is shown again only for the current URL, whether it loaded or
                    // failed; a stored location sends it back to that point.
                    if (_locationOfTooltip.IsEmpty)
                    {
                        Active = false;
                        Active = true;
                    }
                    else
                    {
                        ShowTipInLocation();
                    }
                }
            }
        }

        private void ShowTipInLocation()
        {
            // With no owner, nothing is shown.
            if (_owner != null)
            {
                // Callbacks arrive on a non-UI thread, so the show is marshalled onto the owner's
                // thread with Invoke. _owner must be a Control, since it is cast to one here.
                if (((Control)_owner).InvokeRequired)
                {
                    ((Control)_owner).Invoke(new MethodInvoker(this.PerformShowTipInLocation));
                }
                else
                {
                    this.PerformShowTipInLocation();
                }
            }
        }

        private void PerformShowTipInLocation()
        {
            if (_currImg != null)
            {
                Size imageSize = this.GetResizedImageSize(_currImg);
                // Centres the tip vertically on the given point; for example, a 200 px high image
                // moves the point 100 px up.
                _locationOfTooltip.Y -= imageSize.Height / 2;

                //Y-movement only
                Rectangle workingArea = Screen.GetWorkingArea((Control)_owner);
                Point absMouseLoc = ((Control)_owner).PointToScreen(_locationOfTooltip);
                Rectangle tooltipRegion = new Rectangle(absMouseLoc, imageSize);

                // px1 is negative when the tip runs past the bottom of the working area, and px2
                // is positive when the tip starts above its top; each moves the point back inside.
                // For example, a bottom of 1040 and a tip bottom of 1100 give px1 = -60, so the
                // tip moves up 60 px.
                int px1 = workingArea.Bottom - tooltipRegion.Bottom;
                int px2 = workingArea.Top - tooltipRegion.Top;

                if (px1 < 0)
                {
                    _locationOfTooltip.Y += px1;
                }

                if (px2 > 0)
                {
                    _locationOfTooltip.Y += px2;
                }
            }

            // The tip is shown at the adjusted point relative to the owner for AutoPopDelay, 30
            // seconds.
            this.Show(_currTipText, _owner, _locationOfTooltip, this.AutoPopDelay);
        }

        private Size GetResizedImageSize(Image image)
        {
            Size size = new Size();
            float ratio = 1F;

            //Shrink
            if (image.Size.Width > MAX_WIDTH_HEIGHT || image.Size.Height > MAX_WIDTH_HEIGHT)
            {
                // The smaller of the two ratios is used so both sides fit 400 px and the aspect
                // ratio holds; 800x600 gives min(0.5, 0.667) = 0.5 and so 400x300. Images that
                // already fit keep their size.
                ratio = Math.Min((float)MAX_WIDTH_HEIGHT / (float)image.Size.Width, (float)MAX_WIDTH_HEIGHT / (float)image.Size.Height);
            }
            // The int cast truncates, so a side can come out one pixel under the exact scaled
            // value.
            size.Width = (int)(ratio * image.Width);
            size.Height = (int)(ratio * image.Height);
            return size;
        }
    }
}
