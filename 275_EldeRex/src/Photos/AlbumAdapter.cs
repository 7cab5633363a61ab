/*
 * Feeds a RecyclerView with a flat list built from album sections, where each section can add a
 * title header, an add-album tile and one row per album. SetSections rebuilds the backing list
 * from section models and then notifies the view. GetItemViewType works out each row's kind from
 * the object stored at that position, OnCreateViewHolder picks a holder for that kind, and
 * OnBindViewHolder fills it. Album rows load thumbnails through Glide and send taps to
 * IAlbumClickListener. What a tap means depends on the adapter's editing flag and on whether the
 * album came from the custom section.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Load;
using Com.Bumptech.Glide.Load.Engine;
using Com.Bumptech.Glide.Request;
using Com.Bumptech.Glide.Request.Target;
using Com.Bumptech.Glide.Signature;

using Core.Sys;

using Shared.Res;

using EldeRex.Photos.ViewModels.DisplayData;

using Exception = Java.Lang.Exception;

namespace EldeRex.Photos
{
    public class AlbumAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type codes that GetItemViewType returns and OnCreateViewHolder switches on.
        /// </summary>
        private const int Header = 0;
        private const int Album = 1;
        private const int AddAlbum = 2;

        public IAlbumClickListener AlbumClickListener { get; set; }
        /// <summary>
        /// Holders copy this flag only while binding, so a change shows once the rows are bound
        /// again.
        /// </summary>
        public bool IsEditing { get; set; }

        private readonly int _thumbnailWidth;
        /// <summary>
        /// Holds a mix of HeaderData and AlbumData; an AlbumData whose Model is null stands for the
        /// add-album tile.
        /// </summary>
        private readonly List<object> _listItems = new List<object>();

        private class AlbumData
        {
            public IAlbumDisplayData Model { get; set; }
            /// <summary>
            /// True for albums from the custom section, and only those rows can enter editing mode.
            /// </summary>
            public bool Editable { get; set; }
        }

        private class HeaderData
        {
            public string Title { get; set; }
        }

        /// <summary>
        /// Holder for an album row that also acts as the Glide request listener for its own
        /// thumbnail load.
        /// </summary>
        private class AlbumViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, IRequestListener
        {
            protected readonly IAlbumClickListener _albumClickListener;

            private readonly int _thumbnailWidth;

            public ImageView Thumbnail { get; }
            public TextView Title { get; }
            public TextView PhotoCount { get; }
            public ImageView DeleteIcon { get; }
            public IAlbumDisplayData Album { get; set; }
            public bool IsEditing { get; set; }

            public AlbumViewHolder(View view, IAlbumClickListener clickListener, int thumbnailWidth) : base(view)
            {
                _albumClickListener = clickListener;
                _thumbnailWidth = thumbnailWidth;

                Thumbnail = view.FindViewById<ImageView>(Resource.Id.thumbnailImageView);
                Title = view.FindViewById<TextView>(Resource.Id.albumTitle);
                PhotoCount = view.FindViewById<TextView>(Resource.Id.photo_count);
                DeleteIcon = view.FindViewById<ImageView>(Resource.Id.deleteButton);
                DeleteIcon.SetOnClickListener(this);

                IsEditing = false;

                view.SetOnClickListener(this);
            }

            /// <summary>
            /// In editing mode, a tap on the delete icon asks to delete and a tap elsewhere asks to
            /// rename if the album allows it. Otherwise, and whenever editing is off, the tap opens
            /// the album. CanChangeName is read only in editing mode.
            /// </summary>
            public virtual void OnClick(View v)
            {
                if (IsEditing && v == DeleteIcon)
                {
                    _albumClickListener?.OnDeleteAlbumClick(Album);
                }
                else if (IsEditing && Album.CanChangeName)
                {
                    _albumClickListener?.OnEditAlbumClick(Album);
                }
                else
                {
                    _albumClickListener?.OnAlbumClick(Album);
                }
            }

            /// <summary>
            /// Shows a bundled drawable in place of a photo thumbnail.
            /// </summary>
            public void SetImage(int resId)
            {
                // Cancels any photo load still pending for a recycled holder, so it cannot replace
                // the resource image when it finishes.
                Glide.With(Thumbnail.Context).Clear(Thumbnail);
                SetCustomImage(resId);
            }

            public void SetImage(string thumbnailImagePath)
            {
                Thumbnail.SetScaleType(ImageView.ScaleType.CenterCrop);

                var photoFile = new Java.IO.File(thumbnailImagePath);

                // Skips the disk cache and keys the request on the file's modification time, so a
                // changed file at the same path is not served from an older cached bitmap. The
                // image is decoded at a square of the thumbnail width.
                var options = new RequestOptions()
                    .InvokeDiskCacheStrategy(DiskCacheStrategy.None)
                    .InvokeSignature(new MediaStoreSignature("", photoFile.LastModified(), 0))
                    .Override(_thumbnailWidth, _thumbnailWidth);

                // Registers this holder as the listener, so a failed load falls back to the
                // placeholder drawable.
                Glide.With(Thumbnail.Context)
                    .Load(thumbnailImagePath)
                    .Apply(options)
                    .Listener(this)
                    .Into(Thumbnail);
            }

            /// <summary>
            /// Shows the drawable unscaled in the centre and sets the view's existing layout
            /// parameters to a square of the thumbnail width.
            /// </summary>
            private void SetCustomImage(int resId)
            {
                Thumbnail.SetImageDrawable(ContextCompat.GetDrawable(Thumbnail.Context, resId));
                Thumbnail.SetScaleType(Android.Widget.ImageView.ScaleType.Center);

                var param = Thumbnail.LayoutParameters;

                param.Width = param.Height = _thumbnailWidth;
            }

            /// <summary>
            /// Returning false leaves Glide to finish its own failure handling on the target after
            /// the placeholder has been set.
            /// </summary>
            public bool OnLoadFailed(GlideException exception, Java.Lang.Object model, ITarget target, bool isFirstResource)
            {
                SetCustomImage(Resource.Drawable.placeholder);

                return false;
            }

            /// <summary>
            /// Returning false lets Glide place the loaded image into the ImageView as usual.
            /// </summary>
            public bool OnResourceReady(Java.Lang.Object resource, Java.Lang.Object model, ITarget target, DataSource dataSource, bool isFirstResource)
            {
                return false;
            }
        }

        /// <summary>
        /// Holder for the add-album tile, reusing the album row's layout and views.
        /// </summary>
        private class AddAlbumViewHolder : AlbumViewHolder
        {
            public AddAlbumViewHolder(View view, IAlbumClickListener clickListener, int thumbnailWidth) : base(view, clickListener, thumbnailWidth)
            {
            }

            /// <summary>
            /// Any tap means add, including one on the hidden delete icon. No album is bound to
            /// this holder.
            /// </summary>
            public override void OnClick(View v)
            {
                _albumClickListener?.OnAddCustomAlbumClick();
            }
        }

        private class AlbumHeaderViewHolder : RecyclerView.ViewHolder
        {
            public TextView Title { get; }

            public AlbumHeaderViewHolder(View view) : base(view)
            {
                Title = view.FindViewById<TextView>(Resource.Id.albumSectionTitle);
            }
        }

        /// <summary>
        /// Receives the taps routed by AlbumViewHolder.OnClick and AddAlbumViewHolder.OnClick.
        /// </summary>
        public interface IAlbumClickListener
        {
            void OnAlbumClick(IAlbumDisplayData photoAlbumModel);
            void OnEditAlbumClick(IAlbumDisplayData photoAlbumModel);
            void OnDeleteAlbumClick(IAlbumDisplayData photoAlbumModel);
            void OnAddCustomAlbumClick();
        }

        public AlbumAdapter(int thumbnailWidth)
        {
            _thumbnailWidth = thumbnailWidth;
            IsEditing = false;
        }

        /// <summary>
        /// Rebuilds the list with section headers and the add-album tile, then refreshes every row.
        /// </summary>
        public void SetSections(params IAlbumDisplayData[] sections)
        {
            SetSections(true, sections);

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Rebuilds the list without headers or the add tile and drops the first album whose Id
        /// equals excludeAlbumId. If none matches, FirstOrDefault yields null and nothing is
        /// removed. Every row left has a Model, so the Id lookup meets no null Model.
        /// </summary>
        public void SetSections(string excludeAlbumId, params IAlbumDisplayData[] sections)
        {
            SetSections(false, sections);

            _listItems.Remove(_listItems.OfType<AlbumData>().FirstOrDefault(x => x.Model.Id == excludeAlbumId) as AlbumData);

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Clears and refills _listItems without notifying; both public overloads notify
        /// afterwards. Example with headers on: a section named Trips that is an album of albums
        /// and holds two albums gives a header and two rows. If Trips were not an album of albums,
        /// the section itself would add a third row ahead of its two albums.
        /// </summary>
        private void SetSections(bool showHeaders, params IAlbumDisplayData[] sections)
        {
            _listItems.Clear();

            foreach (var album in sections)
            {
                // The custom section gets its header and add tile even when it holds no albums.
                if (album.IsCustomAlbumsSection && showHeaders)
                {
                    AppendAlbumHeader(album.Name);
                    AppendAddCustomAlbum();
                }
                else if (showHeaders && !String.IsNullOrEmpty(album.Name) && album.PhotoAlbums.Any())
                {
                    AppendAlbumHeader(album.Name);
                }

                // A section that is not an album of albums is listed as an album of its own, ahead
                // of its children.
                if (!album.IsAlbumOfAlbums)
                {
                    AppendAlbum(album, album.IsCustomAlbumsSection);
                }

                AppendAlbums(album.PhotoAlbums, album.IsCustomAlbumsSection);
            }
        }

        private void AppendAlbums(IList<IAlbumDisplayData> albumList, bool isCustom)
        {
            albumList.ForEach(album =>
            {
                AppendAlbum(album, isCustom);
            });
        }

        private void AppendAlbum(IAlbumDisplayData album, bool isCustom)
        {
            _listItems.Add(new AlbumData
            {
                Model = album,
                Editable = isCustom,
            });
        }

        /// <summary>
        /// An AlbumData without a Model is what GetItemViewType reports as the add-album tile.
        /// </summary>
        private void AppendAddCustomAlbum()
        {
            _listItems.Add(new AlbumData());
        }

        private void AppendAlbumHeader(string title)
        {
            _listItems.Add(new HeaderData
            {
                Title = title
            });
        }

        /// <summary>
        /// Inserts the new album at the add tile's index, which pushes the tile down one row, so
        /// the album appears just ahead of it. If the list has no add tile, as after the excluding
        /// SetSections overload, nothing is added or notified.
        /// </summary>
        public void AddCustomAlbum(IAlbumDisplayData album)
        {
            for (int i = 0; i < _listItems.Count; i++)
            {
                if (GetItemViewType(i) == AddAlbum)
                {
                    _listItems.Insert(i, new AlbumData
                    {
                        Model = album,
                        Editable = true
                    });
                    NotifyItemInserted(i);
                    return;
                }
            }
        }

        public override int ItemCount => _listItems.Count;

        /// <summary>
        /// Branch order matters here. AddAlbumViewHolder is also an AlbumViewHolder, so it must be
        /// matched first, or the tile's null Model would be read in the last branch.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (_listItems[position] is HeaderData headerModel
                && holder is AlbumHeaderViewHolder vh)
            {
                vh.Title.Text = headerModel.Title;
                return;
            }
            else if (_listItems[position] is AlbumData && holder is AddAlbumViewHolder avh)
            {
                avh.SetImage(Resource.Drawable.add_custom_album);
                avh.Title.Text = RS.ADD_ALBUM;
                avh.DeleteIcon.Visibility = ViewStates.Gone;
                return;
            }
            else if (_listItems[position] is AlbumData albumModel
                && holder is AlbumViewHolder vh2)
            {
                var album = albumModel.Model;
                vh2.Album = album;

                // Empty albums and albums without a thumbnail path show the placeholder. Otherwise
                // Glide loads the file and falls back to the placeholder if the load fails.
                if (album.MediaCount < 1 || album.AlbumThumbnailPath == null)
                {
                    vh2.SetImage(Resource.Drawable.placeholder);
                }
                else
                {
                    vh2.SetImage(album.AlbumThumbnailPath);
                }

                vh2.Title.Text = album.Name;
                // A count of 1 uses the singular text; 0, 5 and every other count use the plural
                // text.
                var countText = (album.MediaCount.ToString()) + " " + (album.MediaCount == 1 ? RS.ITEM : RS.ITEMS);
                vh2.PhotoCount.Text = countText;
                // Editing applies only to editable albums while the adapter is in editing mode,
                // and the delete icon's visibility follows that.
                vh2.IsEditing = albumModel.Editable && IsEditing;
                vh2.DeleteIcon.Visibility = vh2.IsEditing ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Album and add-album rows share the photo_album layout. The click listener is handed over
        /// here, so setting AlbumClickListener later does not reach holders already created.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = null;
            if (viewType == Header)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.album_section_header, parent, false);
                return new AlbumHeaderViewHolder(view);
            }

            view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.photo_album, parent, false);
            if (viewType == AddAlbum)
            {
                return new AddAlbumViewHolder(view, AlbumClickListener, _thumbnailWidth);
            }

            return new AlbumViewHolder(view, AlbumClickListener, _thumbnailWidth);
        }

        /// <summary>
        /// Anything that is not AlbumData maps to Header, and here that can only be HeaderData.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var listItem = _listItems[position];
            if (listItem is AlbumData albumData)
            {
                return albumData.Model != null ? Album : AddAlbum;
            }
            else
            {
                return Header;
            }
        }

        /// <summary>
        /// True for section title rows.
        /// </summary>
        public bool IsHeader(int position)
        {
            return GetItemViewType(position) == Header;
        }
    }
}
