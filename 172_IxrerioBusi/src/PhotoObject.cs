/*
 * Holds one photo's image bytes, annotation bytes and descriptive fields, and raises
 * PropertyChanged so bound views follow changes. Image data comes in through one of the Initialize
 * overloads. A file is decoded and saved again as JPEG into a memory stream; that stream, like a
 * caller's stream, goes to XImage to read the taken date and produce the stored bytes, retrying
 * after a forced garbage collection when memory runs out. The thumbnail is made lazily from the
 * image bytes and discarded whenever ImageBytes is set. Report exclusion is forced on for photos
 * that MustExcludeFromReport flags, and hosts plug in FilterChanged and the attachment delegates.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Threading;

using Core.Sys;
using Core.Sys.Drawing;
using Core.Data.Res;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
	public class PhotoObject : IPhotoObject, INotifyPropertyChanged
    {
        private byte[] _imageBytes;
        private byte[] _thumbnail;
        public  XWDateTime Date { get; set; }
        private string _filterID;
        /// <summary>Invoked when <see cref="FilterID"/> will change, with that old value, the new value and current PhotoObject</summary>
        public Action<string, string, PhotoObject> FilterChanged;
        // Named by Ixrerio.MP.Proj's annotation presenter (and set by hosts such as the claim manager's sketch photos):
        // how the host reads and writes this photo's image, annotation or thumbnail attachment, and whether the photo
        // was rotated since its attachments were last written.
        public Action<PhotoObject, AttachmentType, Action<byte[]>> GetAttachmentBytes;
        public Action<PhotoObject, byte[], AttachmentType> SetAttachmentBytes;
        public bool WasRotated { get; set; }
        private string _title;
        public string Title { get { return _title; } set { _title = value; OnChange("Title"); } }
        public string Description { get; set; }		
        public string FileName { get; set; }
        public string TakenBy { get; set; }
        public string ProviderID { get; set; }
        public bool IsAerial { get; set; }
        public int DocImageIndex { get; set; }	    
  	    public uint ID { get; set; }	    
	    public uint OldID { get; set; }

        private bool _ExcludeFromReports;
        /// <summary>
        /// The setter turns a requested false into true when MustExcludeFromReport holds, that is
        /// when GroupID is nonzero and ProviderID is a non-transferable provider; the check uses
        /// GroupID and ProviderID as they are at assignment and is not repeated when they change.
        /// </summary>
        public bool ExcludeFromReports
        {
            get => _ExcludeFromReports;

            set
            {
                _ExcludeFromReports = value;
                if ( !value && this.MustExcludeFromReport() ) {
                    _ExcludeFromReports = true; // Forces exclusion
                }
            }
        }

        public string FilterID // Chosen "Codes" filter for the Photolog Webservice. Codes resolved on the Port
        {
            get { return _filterID; }
            // FilterChanged runs before the field is replaced, so a handler receives the old value
            // both as its first argument and from FilterID itself; PropertyChanged is raised only
            // afterwards.
            set
            {
                if (FilterChanged != null) {
                    FilterChanged.Invoke(_filterID, value, this);
                }
                _filterID = value;
                OnChange("FilterID");
            }
        }

        private byte[] _annotationBytes;
        public byte[] ImageBytes
        { 
            get { return _imageBytes; } 
            // ThumbnailBytes is announced as changed here, and the cached _thumbnail is
            // cleared so that it is built again from the new image bytes.
            set 
            { 
                _imageBytes = value; 
                _thumbnail = null;
                OnChange("ImageBytes");
                OnChange("ImageBytesAreEmpty");
                OnChange("ThumbnailBytes");
                OnChange("ThumbnailBytesAreEmpty");
            }
        }

        /// <summary>
        /// Only null counts as empty; a zero-length array does not.
        /// </summary>
        public bool ImageBytesAreEmpty { get { return ImageBytes == null; } }
        public bool HasError { get; set; }

        public byte[] ThumbnailBytes
        {
            get
            {
                // Built on first read and cached until ImageBytes or ThumbnailBytes is set again;
                // while _imageBytes is null the result stays null and the build is tried again on
                // each read.
                if (_thumbnail == null) {
                    _thumbnail = GetThumbnailImage(_imageBytes); // NOTE: unfortunately the identifier "GetThumbnailImage" already exists and this is NOT the same.
                }
                return _thumbnail;
            }
            set
            {
                _thumbnail = value;
                OnChange("ThumbnailBytes");
                OnChange("ThumbnailBytesAreEmpty");
            }
        }

        /// <summary>
        /// Reads through the ThumbnailBytes getter, so asking whether it is empty can itself build
        /// and cache the thumbnail.
        /// </summary>
        public bool ThumbnailBytesAreEmpty { get { return ThumbnailBytes == null; } }

        /// <summary>
        /// Null in gives null out; otherwise XImage makes the thumbnail bytes.
        /// </summary>
        public static byte[] GetThumbnailImage(byte[] imageBytes)
        {
            if (imageBytes == null) {
                return null;
            }

            byte[] rv = XImage.CreateThumbnailImageBytes(imageBytes);
            return rv;
        }

        public byte[] AnnotationBytes
        { 
            get { return _annotationBytes; } 
            set 
            { 
                _annotationBytes = value; 
                OnChange("AnnotationBytes");
                OnChange("AnnotationBytesAreEmpty");
            }
        }

        public bool AnnotationBytesAreEmpty { get { return AnnotationBytes == null; } }
        public AnnotationLayer AnnotationLayer { get; set; }

        public bool IsGeneric { get; set; }
        public bool IsLoadFromDoc { get; set; }
        public bool IsLoadFromFile { get; set; }
        public bool WasAnnotated { get; set; }
        public int GroupID { get; set; }
        public int Rotation { get; set; } // Only used to rotate back Aerial Photos
        // Where and at what scale the photo was taken; ImportVendorXml fills them from a vendor's image
        // and AttachmentHelper writes them to the estimate's image document.
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double XScale { get; set; }
        public double YScale { get; set; }

        public byte[] MyImageBytes
        {
            get
            {
                if (IsLoadFromFile) {
                    return _imageBytes;
                }
                return _imageBytes;
            }
        }

        public PhotoObject()
        {
        }

        public PhotoObject(string title, string description, string takenby, XWDateTime date, uint ID, int grpID) 
		{
            Title = title;
			Description = description;
            TakenBy = takenby;
            Date = date;
			this.ID = ID;
            GroupID = grpID;
        }

		public PhotoObject(string title, string description, string takenby, bool exclude, XWDateTime date, uint oldID, uint ID, int grpID, string filterID = "")
		{
            Title          = title;
            Description    = description;
            TakenBy        = takenby;
            ExcludeFromReports = exclude;
            Date           = date;
		    OldID          = oldID;
			this.ID        = ID;
            GroupID        = grpID;
			// FilterChanged has not been attached during construction, so this assignment only
			// raises PropertyChanged, which has no subscribers yet either.
			FilterID       = filterID;
		}

		/// <summary>
		/// Each Initialize overload writes _imageBytes directly rather than through ImageBytes, so
		/// no PropertyChanged is raised and a cached thumbnail is not cleared. The file and stream
		/// forms return false with a user-facing reason on failure.
		/// </summary>
		public bool Initialize(string fileName, out string reason)
		{
            FileName   = fileName;
			return LoadFromFile(out _imageBytes, out reason);
        }

		public bool Initialize([NotNull] Stream imgStream, out string reason)
		{
          return LoadFromStream(out _imageBytes, imgStream, out reason);
        }

        public void Initialize(byte[] imageBytes)
        {
          _imageBytes = imageBytes;
        }

        private bool LoadFromFile(out byte[] imageBytes, out string reason)
        {
            imageBytes = null;

	        if (!File.Exists(FileName))
	        {
		        reason = RS.FILE_NOT_FOUND + "  " +FileName;
	            return false;
	        }
	        reason = String.Empty;
	        // Fails at once on ArgumentException, which Image.FromFile throws for data it cannot
	        // decode. Only OutOfMemoryException loops: each one forces a collection and waits, and
	        // the third gives IMAGE_TOO_LARGE, so at most three attempts are made.
	        short tryCount = 0;
	        for(;;)
	        {
				try
				{
					using (Image img = Image.FromFile(FileName))
						using (Stream imgStream = new MemoryStream())
						{
							// Saving as JPEG into a memory stream lets any format Image.FromFile
							// can open go through the same stream path; the result and reason of
							// LoadFromStream become this method's result.
							img.Save(imgStream, ImageFormat.Jpeg);
							return LoadFromStream(out imageBytes, imgStream, out reason);
                        }
				}
				catch (ArgumentException)
				{
					reason = RS.INVALID_FILE_FORMAT + FileName;
					return false;
				}
				catch (OutOfMemoryException)
				{
					// Getting exception "System.OutOfMemoryException: Out of memory" when loading GDI+
					GCCollect();
					if (++tryCount >= 3) 
					{
						reason = RS.IMAGE_TOO_LARGE;
						return false;
					}
				}
	        } // end for...
	    }
		

	    /// <summary>
	    /// Sets Date from the stream's taken date through the auto-property, so no change notice is
	    /// raised, then converts the stream with XImage.ConvertToStdPhoto and closes it. On success
	    /// reason is null; ArgumentException fails at once, and OutOfMemoryException is retried for
	    /// up to three attempts in all, as in LoadFromFile.
	    /// </summary>
	    private bool LoadFromStream(out byte[] imageBytes, [NotNull] Stream imgStream, out string reason)
		{
			imageBytes = null;

			short tryCount = 0;
			for(;;)
	        { // BEGIN TRY...
				try
				{
					Date           = XImage.GetDateTakenFromStream(imgStream);
					imageBytes     = XImage.ConvertToStdPhoto(imgStream);
					imgStream.Close();
			        reason = null;
					return true;
				}
				catch (ArgumentException) 
				{
					reason = RS.INVALID_FILE_FORMAT + FileName;
					return false;
				}
				catch (OutOfMemoryException)
				{
					// Getting exception "System.OutOfMemoryException: Out of memory" when loading GDI+
					GCCollect();
					if (++tryCount >= 3) 
					{
						reason = RS.IMAGE_TOO_LARGE;
						return false;
					}
				}
			} // end for...
		} // LoadFromStream


		/// <summary>
		/// Collects, runs pending finalizers, then collects again so that objects released by those
		/// finalizers are reclaimed too; the one-second sleep blocks the calling thread before the
		/// next load attempt.
		/// </summary>
		private void GCCollect()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			Thread.Sleep(1000); // allow GC to run
		} // GCCollect
		
		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null name becomes an empty string, which under INotifyPropertyChanged tells listeners
        /// that every property may have changed.
        /// </summary>
        private void OnChange([CanBeNull] string name)
		{
            Dispatcher dc = Dispatcher.CurrentDispatcher;
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name ?? String.Empty));
            }
		}

        #endregion
        /// <summary>
        /// Static form usable without an instance; true only when groupid is nonzero and
        /// AerialImageDoc reports the provider as non-transferable. The instance overload passes
        /// GroupID and ProviderID.
        /// </summary>
        public static bool MustExcludeFromReport(int groupid, string providerid)
        {
            return groupid != 0 && AerialImageDoc.IsNonTransferableProvider(providerid);
        }

        public bool MustExcludeFromReport()
        {
            return MustExcludeFromReport(GroupID, ProviderID);
        }
    }
}
