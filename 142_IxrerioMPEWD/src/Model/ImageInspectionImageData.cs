/*
 * Bindable state for one inspection image: texture id, viewed and exclude-from-reports flags,
 * notes and a thumbnail. Reading ThumbnailBytes starts a lazy load through the GetAttachmentBytes
 * callback when IsInitialized is true and the held bytes are missing or too short. The load asks
 * for the stored thumbnail first. Failing that, it asks for the full image, builds a thumbnail on
 * the Dispatcher and passes it back through SetAttachmentBytes. Thumbnails that are too short are
 * replaced by a cached placeholder. Notifications are raised on the Dispatcher's thread whenever a
 * Dispatcher is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;
using Ixrerio.Busi;
using Core.Busi;
using Core.Sys.Drawing;

namespace Ixrerio.MP.EWD.Model
{
    public class ImageInspectionImageData : INotifyPropertyChanged
    {
        private bool _viewed;
        private bool _excludeFromReports;
        /// <summary>
        /// Byte arrays shorter than this count as no usable thumbnail, both when assigned and when
        /// returned from the attachment callback.
        /// </summary>
        private const int MINIMUM_JPEG_LENGTH = 631;
        private byte[] _thumbnail;
        private bool _isInitialized;

        // use this only while populating the collection of this class
        // see image grid list view element data binding in image inspection grid and camera view to improve performance.
        public Action<int, byte[], AttachmentType> SetAttachmentBytes;
        /// <summary>
        /// It receives the image doc id, the attachment type and a callback for the bytes.
        /// SetThumbnailBytes nests two of these calls.
        /// </summary>
        public Action<int, AttachmentType, Action<byte[]>> GetAttachmentBytes;

        private byte[] _noImageAvailable;

        public ImageInspectionImageData(){}

        public ImageInspectionImageData(string textureId, bool viewed, bool excludeFromReports, string userNotes)
        {
            TextureId = textureId;
            // This assigns the field directly, so construction raises no Viewed notification,
            // whereas ExcludeFromReports on the next line does notify.
            _viewed = viewed;
            ExcludeFromReports = excludeFromReports;
            UserNotes = userNotes;
        }

        public string TextureId { get; set; }

        public bool ExcludeFromReports
        {
            get => _excludeFromReports;
            set
            {
                _excludeFromReports = value;
                OnPropertyChanged("ExcludeFromReports");
            }
        }

        public string UserNotes { get; set; }

        public bool Viewed
        {
            get => _viewed;
            set
            {
                _viewed = value;
                OnPropertyChanged("Viewed");
            }
        }

        /// <summary>
        /// Thumbnail image as byte array
        /// </summary>
        public byte[] ThumbnailBytes
        {
            get
            {
                // A load starts only while IsInitialized is true. SetThumbnailBytes clears it
                // before loading, so reading the thumbnail during a load does not start another
                // load.
                if (_thumbnail == null || _thumbnail.Length < MINIMUM_JPEG_LENGTH)
                {
                    // check to see if the attachment has the bytes then assign it
                    if (IsInitialized)
                    {
                        SetThumbnailBytes();
                    }
                }

                // A null field is filled with the placeholder here and kept, so later reads return
                // the same placeholder instance.
                return _thumbnail ?? (_thumbnail = GetNoImageAvailablePlaceholder());
            }
            set
            {
                // Example: a 500-byte array is below the 631-byte minimum, so the placeholder is
                // stored instead, and both thumbnail properties are then announced.
                if (value == null || value.Length < MINIMUM_JPEG_LENGTH)
                {
                    _thumbnail = GetNoImageAvailablePlaceholder();
                }
                else
                {
                    _thumbnail = value;
                }


                OnPropertyChanged("ThumbnailBytes");
                OnPropertyChanged("ThumbnailBytesAreEmpty");
            }
        }

        /// <summary>
        /// Use for xaml to watch for changes
        /// </summary>
        public bool ThumbnailBytesAreEmpty => this.ThumbnailBytes == null;

        public bool IsInitialized
        {
            get => _isInitialized;
            set
            {
                _isInitialized = value;
                OnPropertyChanged("IsInitialized");
            }
        }

        public Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Id of image document, used in if thumbnail has not been generated
        /// </summary>
        public int ImageDocId { get; set; }

        /// <summary>
        /// Retrieves thumbnail bytes, if thumbnail does not exist yet, generate it using image attachment and save on the image doc user control
        /// </summary>
        public void SetThumbnailBytes()
        {
            // Without a GetAttachmentBytes callback nothing happens, and IsInitialized keeps its
            // current value.
            if (GetAttachmentBytes != null)
            {
                IsInitialized = false;

                // Thumbnail task
                GetAttachmentBytes.Invoke(
                    this.ImageDocId,
                    AttachmentType.THUMBNAIL,
                    (thumbnailBytes) =>
                    {
                        // A stored thumbnail that is missing or too short moves the load on to
                        // fetch the full image.
                        if (thumbnailBytes == null || thumbnailBytes.Length < MINIMUM_JPEG_LENGTH)
                        {
                            // Image Task
                            GetAttachmentBytes.Invoke(
                                this.ImageDocId,
                                AttachmentType.IMAGE,
                                (imageBytes) =>
                                {
                                    // With no image bytes, IsInitialized is restored and the
                                    // thumbnail is left as it was.
                                    if (imageBytes != null && imageBytes.Length > 0)
                                    {
                                        // Thumbnail creation and the property writes are queued on
                                        // Dispatcher, so Dispatcher must be set before this path
                                        // runs.
                                        Dispatcher.BeginInvoke((Action)(() =>
                                        {
                                            byte[] thumbBytes = XImage.CreateThumbnailImageBytes(imageBytes);

                                            this.ThumbnailBytes = thumbBytes;

                                            // The generated thumbnail is stored back, so the next
                                            // load finds it at the first step.
                                            SetAttachmentBytes?.Invoke(ImageDocId, thumbBytes, AttachmentType.THUMBNAIL);

                                            IsInitialized = true;
                                        }));
                                    }
                                    else
                                    {
                                        IsInitialized = true;
                                    }
                                }
                            );
                        }
                        else
                        {
                            // A usable stored thumbnail is taken as is. OnPropertyChanged marshals
                            // the resulting notifications if this callback runs off the Dispatcher
                            // thread.
                            this.ThumbnailBytes = thumbnailBytes;
                            IsInitialized = true;
                        }
                    }
                );
            }
        }

        private byte[] GetNoImageAvailablePlaceholder()
        {
            if (_noImageAvailable == null)
            {
                _noImageAvailable = ResourceCache.GetNoImageAvailableBytes();
            }

            return _noImageAvailable;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var args = new PropertyChangedEventArgs(propertyName);
            // A call made off the Dispatcher thread re-enters this method through BeginInvoke, and
            // that second call then passes CheckAccess. With no Dispatcher, handlers run on the
            // calling thread.
            if (Dispatcher != null)
            {
                if (Dispatcher.CheckAccess())
                {
                    this.PropertyChanged?.Invoke(this, args);
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action<string>(this.OnPropertyChanged), new object[] { propertyName });
                }
            }
            else
            {
                this.PropertyChanged?.Invoke(this, args);
            }
        }
    }
}
