/*
 * A recycler view holder that shows one media thumbnail through Glide, with a progress spinner, an
 * optional label and a selection circle. Bind stores the data, tags the item view with its
 * identifier, resets the retry count and starts the load. The holder is the Glide request
 * listener, so OnResourceReady and OnLoadFailed drive everything after that. A load that fails
 * with a missing file shows the spinner and is retried every two seconds, up to a limit, while the
 * item view still carries the same tag. Any other failure ends at once. Selection appearance and
 * margins come from the shared ISelectionStateHandler.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Load;
using Com.Bumptech.Glide.Load.Engine;
using Com.Bumptech.Glide.Request;
using Com.Bumptech.Glide.Request.Target;
using Com.Bumptech.Glide.Signature;
using Java.IO;
using Android.Support.V4.Content;
using Android.Graphics;
using EldeRex.Photos.ViewModels.DisplayData;
using Exception = Java.Lang.Exception;

namespace EldeRex.Photos.MediaList
{
    public class PhotoViewHolder : global::Android.Support.V7.Widget.RecyclerView.ViewHolder, IRequestListener
    {
        /// <summary>
        /// These listeners are attached to the item view only once a load succeeds, or once it
        /// fails while clicks on failed images are allowed.
        /// </summary>
        private View.IOnClickListener _onClickListener;
        private View.IOnLongClickListener _onLongClickListener;

        private ISelectionStateHandler _selectionHandler;
        /// <summary>
        /// Glide's Override gets this value for both width and height, so thumbnails are decoded at
        /// this square size.
        /// </summary>
        private int _imageOverridePixels;
        private IThumbnailDisplayData _data;

        /// <summary>
        /// Counts the retries after file-not-found failures since the last Bind, which resets it.
        /// </summary>
        private int _loadImageExceptionRetryCount;
        private bool _allowClickOnLoadingOrFailedImage;

        /// <summary>
        /// With 15 retries at 2000 ms each, a missing file keeps being retried for about 30 seconds
        /// before the holder gives up.
        /// </summary>
        private const int MaxImageLoadRetryCount = 15;
        private const int CheckIntervalMilliseconds = 2000;

        public ImageView ImageView { get; }
        public ImageView SelectionCircle { get; }
        public ProgressBar ProgressBar { get; }
        public TextView Label { get; }

        /// <summary>
        /// Null outside selection mode; otherwise it holds whether this item is selected.
        /// </summary>
        public bool? Selected { get; set; }

        public int Margin
        {
            // Only the top margin is read, because the setter puts the same value on all four
            // sides. It is 0 when the layout parameters are not RelativeLayout ones.
            get => ((ViewGroup.MarginLayoutParams)ImageView.LayoutParameters as RelativeLayout.LayoutParams)?.TopMargin  ?? 0;
            set
            {
                var layoutParameters = ImageView.LayoutParameters as RelativeLayout.LayoutParams;
                if (layoutParameters != null)
                {
                    layoutParameters.SetMargins(value, value, value, value);
                    // Asks for a new layout pass so the changed margins take effect.
                    ImageView.RequestLayout();
                }
            }
        } 

        public PhotoViewHolder(View itemView, View.IOnClickListener onClickListener, View.IOnLongClickListener onLongClickListener, ISelectionStateHandler selectionHandler, int imageOverridePixels) : base(itemView)
        {
            ImageView = itemView.FindViewById<ImageView>(Resource.Id.thumbnailImageView);
            SelectionCircle = itemView.FindViewById<ImageView>(Resource.Id.selectionCircleImageView);
            ProgressBar = itemView.FindViewById<ProgressBar>(Resource.Id.thumbnailProgressBar);
            Label = itemView.FindViewById<TextView>(Resource.Id.thumbnailLabelTextView);

            _onClickListener = onClickListener;
            _onLongClickListener = onLongClickListener;

            _selectionHandler = selectionHandler;
            _imageOverridePixels = imageOverridePixels;
        }

        public void Bind(IThumbnailDisplayData data, bool allowClickOnLoadingOrFailedImage)
        {
            _allowClickOnLoadingOrFailedImage = allowClickOnLoadingOrFailedImage;
            _data = data;
            // Delayed retries compare against this tag, so a holder recycled for another item does
            // not reload the old image.
            ItemView.Tag = _data.Identifier;
            _loadImageExceptionRetryCount = 0;
            LoadImage();
            UpdateSelectionState();
        }

        public bool OnLoadFailed(GlideException exception, Java.Lang.Object model, ITarget target, bool isFirstResource)
        {
            // After a failure the item stays clickable only if the caller allows it. Otherwise
            // both listeners are removed and the selection circle is hidden.
            if (_allowClickOnLoadingOrFailedImage)
            {
                ItemView.SetOnClickListener(_onClickListener);
                ItemView.SetOnLongClickListener(_onLongClickListener);
            }
            else
            {
                ItemView.SetOnClickListener(null);
                ItemView.SetOnLongClickListener(null);
                SelectionCircle.Visibility = ViewStates.Gone; //If we can't click on the image there is no purpose for the selection icon
            }

            // Only failures whose root causes include FileNotFoundException are retried; any other
            // failure finishes at once.
            if (exception.RootCauses.Any(e => e is FileNotFoundException))
            {
                // Post-increment: counts 0 to 14 pass and schedule a retry. On the failure after
                // that the count is 15, so the holder stops and returns false.
                if (_loadImageExceptionRetryCount++ >= MaxImageLoadRetryCount)
                {
                    OnLoadFailedFinished();
                    return false;
                }

                // The spinner replaces the image while a retry is pending.
                SetImageProcessing(true);

                var imageIdWhenExceptionOccurred = ItemView.Tag.ToString();

                // The retry runs on the main looper after CheckIntervalMilliseconds.
                new Handler(Looper.MainLooper).PostDelayed(() =>
                {
                     //Re-load the image only if this view still shows the same image
                    if (ItemView != null && ImageView != null && imageIdWhenExceptionOccurred == ItemView.Tag.ToString())
                    {
                        // Any exception thrown while starting the retried load is swallowed.
                        try
                        {
                            LoadImage();
                        }
                        catch
                        {
                        }
                    }
                }, CheckIntervalMilliseconds);
                // Returning true tells Glide the failure is handled, so it does not put the error
                // drawable on the target during a retry.
                return true;
            }
            
            OnLoadFailedFinished();
            return false;
        }

        public bool OnResourceReady(Java.Lang.Object resource, Java.Lang.Object model, ITarget target, DataSource dataSource, bool isFirstResource)
        {
            // On success the spinner is hidden, clicks are enabled, and the label and selection
            // are refreshed. Returning false lets Glide set the image on the view.
            SetImageProcessing(false);
            ItemView?.SetOnClickListener(_onClickListener);
            ItemView?.SetOnLongClickListener(_onLongClickListener);

            UpdateLabel();
            UpdateSelectionState();

            return false;
        }

        public void UpdateSelectionState()
        {
            // A null handler counts as not being in selection mode.
            if (_selectionHandler?.InSelectionMode ?? false)
            {
                var isPhotoSelected = _selectionHandler?.IsPhotoSelected(this, _data) ?? false;
                int imageId;
                int borderWidthId;
                Color color;

                // A selected item gets the accept circle with a transparent color filter and the
                // with-border margin. An unselected item gets a plain circle tinted with the
                // accent color.
                if (isPhotoSelected)
                {
                    imageId = Resource.Drawable.circle_accept_regular;
                    borderWidthId = Resource.Dimension.circle_with_border_size;
                    color = Color.Transparent;
                }
                else
                {
                    imageId = Resource.Drawable.circle_regular;
                    borderWidthId = Resource.Dimension.circle_without_border_size;
                    color = new Color(ContextCompat.GetColor(ItemView.Context, Resource.Color.accentColor));
                }
                
                Selected = isPhotoSelected;
                SelectionCircle.Visibility = ViewStates.Visible;
                SelectionCircle.SetImageResource(imageId);
                SelectionCircle.SetColorFilter(color);

                // The pixel dimension is rounded to the nearest integer by adding .5 and
                // truncating, e.g. 3.6 becomes 4.1 and then 4.
                var margin = (int)(ItemView.Context.Resources.GetDimension(borderWidthId) + .5f);
                Margin = margin;
            }
            else
            {
                Selected = null;
                SelectionCircle.Visibility = ViewStates.Gone;
                var margin = (int)(ItemView.Context.Resources.GetDimension(Resource.Dimension.circle_without_border_size) + .5f);
                Margin = margin;
            }
        }

        public void UpdateLabel()
        {
            // The label is hidden when it is null or empty.
            Label.Visibility = string.IsNullOrEmpty(_data.Label) ? ViewStates.Gone : ViewStates.Visible;
            Label.Text = _data.Label;
        }

        private void LoadImage()
        {
            // A missing Uri gives an empty path. File.LastModified then returns 0, which ends up
            // in the signature.
            var file = new File(_data.Uri?.Path ?? string.Empty);

            // The disk cache is off, and the signature is keyed on the file's modification time,
            // so a changed file is not served from Glide's memory cache.
            var options = new RequestOptions()
                .InvokeDiskCacheStrategy(DiskCacheStrategy.None)
                .InvokeSignature(new MediaStoreSignature(string.Empty, file.LastModified(), 0))
                .Override(_imageOverridePixels, _imageOverridePixels)
                .Error(Resource.Drawable.ic_broken_image_black_36dp);

            Glide.With(ImageView.Context)
                .Load(_data.Uri)
                .Apply(options)
                .Listener(this)
                .Into(ImageView);
        }

        private void OnLoadFailedFinished()
        {
            // Final failure: the spinner is hidden so the error drawable shows. The selection
            // circle is then either refreshed or hidden, following the click permission.
            SetImageProcessing(false);

            if (_allowClickOnLoadingOrFailedImage)
            {
                UpdateSelectionState();
            }
            else
            {
                SelectionCircle.Visibility = ViewStates.Gone;
            }
        }

        private void SetImageProcessing(bool isProcessing)
        {
            // Exactly one of the image and the spinner is visible at a time.
            if (isProcessing)
            {
                ImageView.Visibility = ViewStates.Gone;
                ProgressBar.Visibility = ViewStates.Visible;
            }
            else
            {
                ImageView.Visibility = ViewStates.Visible;
                ProgressBar.Visibility = ViewStates.Gone;
            }
        }
    }
}
