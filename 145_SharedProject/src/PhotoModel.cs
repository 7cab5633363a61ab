using Core.Sys;
using Core.Sys.XactDocs;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using System;
using System.IO.Abstractions;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;

namespace Shared.Project
{
	/// <summary>
	/// Edit wrapper around one ProjImageDoc: metadata is copied in at construction and written back
	/// only by Save/SaveDataFields, and image data is written to disk only when dirty.
	/// </summary>
	public class PhotoModel : IPhotoModel, IMediaModel
	{
		private readonly string _projectGUID;
		private readonly ProjImageDoc _image;
		private readonly IFileSystem _fileSystem;
		private readonly string _attachmentsPath;
		private readonly IEstimateSaver _estimateSaver;

		private byte[] _imageBytes;
		private byte[] _annotationBytes;
		private byte[] _thumbnailBytes;

		/// <summary>
		/// Gets a value indicating whether this instance has unsaved changes.
		/// </summary>
		public bool IsDirty
		{
			get; private set;
		}

		/// <summary>
		/// Gets a value indicating whether this image has an annotation file.
		/// </summary>
		public bool HasAnnotation
		{
			get
			{
				return !string.IsNullOrEmpty(_image.ExtAnnotationImageName);
			}
		}

		public bool AnnotationIsDirty
		{
			get; private set;
		}

		public int ID
		{
			get
			{
				return _image.ID;
			}
		}

		public string FilterID
		{
			get
			{
				return _image.FilterID;
			}
		}
		
		/// <summary>
		/// Gets or sets the name of the image file, if available. This does not contain the image bytes.
		/// </summary>
		public string FileName
		{
		    get
		    {
		        // True lets the doc produce a file name when the image has none yet.
		        return this._image.GetImageFile(true);
		    }
		    set
		    {
		        this._image.SetImageFile(value);
		    }
		}

		public string ExternalAnnotationFileName
		{
			get
			{
				return this._image.GetAnnotationImageFile(true);
			}
		}

		public string ExistingAnnotationFileName
		{
			get
			{
				return _image.GetAnnotationImageFile(false);
			}
		}

		public string ExistingThumbnailFileName => _image.GetThumbnailImageFile(false);

		public string ThumbnailFileName
		{
		    get
		    {
		        // The built image doc names the thumbnail file itself when it has none yet.
                return this._image.GetThumbnailImageFile(true);
		    }
		    set
		    {
		        this._image.SetThumbnailImageFile(value);
		    }
        }

	    public void SetThumbnailFileName(string name)
	    {
			this._image.SetThumbnailImageFile(name);
		}

		/// <summary>
		/// Gets the complete path to the image, if available.
		/// </summary>
		public string Path
		{
			get
			{
				return _fileSystem.Path.Combine(_attachmentsPath, FileName);
			}
		}

		public string ThumbnailPath => _fileSystem.Path.Combine(_attachmentsPath, ThumbnailFileName);

		public string AnnotationPath
		{
			get
			{
				return _fileSystem.Path.Combine(_attachmentsPath, ExternalAnnotationFileName);
			}
		}
		/// <summary>
		/// Gets or sets the bytes of the image. Setting this propagates the IsDirty flag.
		/// </summary>
		public byte[] Bytes
		{
			get
			{
				return _imageBytes;
			}

			set
			{
				_imageBytes = value;
				IsDirty = true;
			}
		}

		public byte[] AnnotationBytes
		{
			set
			{
				_annotationBytes = value;
				AnnotationIsDirty = true;
			}
		}

		public byte[] ThumbnailBytes
		{
			get
			{
				// Loaded lazily from disk once; a missing file gives null and is read again on the
				// next access.
				return _thumbnailBytes ?? (_thumbnailBytes = GetThumbnailBytes());
			}
			set
			{
				_thumbnailBytes = value;
			}
		}

		/// <summary>
		/// Gets or sets the date this image was Taken.
		/// </summary>
		public XWDateTime DateTaken { get; set; }

		/// <summary>
		/// Gets or sets who this was taken by.
		/// </summary>
		public string TakenBy { get; set; }

		/// <summary>
		/// Gets or sets the description of this photo.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the name of this photo.
		/// </summary>
		public string Name { get; set; }

		public bool FileExists
		{
			get
			{
				return _fileSystem.File.Exists(this.Path);
			}
		}

		public bool AnnotationFileExists
		{
			get
			{
				return !string.IsNullOrEmpty(this.ExistingAnnotationFileName) && _fileSystem.File.Exists(this.AnnotationPath);
			}
		}

		internal ProjImageDoc ImageDoc
		{
			get
			{
				return _image;
			}
		}

		public PhotoModel(string projectGUID, ProjImageDoc image, IFileSystem fileSystem, string attachmentsPath, IEstimateSaver estimateSaver = null)
		{
			_projectGUID = projectGUID;
			_image = image;
			_fileSystem = fileSystem;
			_attachmentsPath = attachmentsPath;
			_estimateSaver = estimateSaver;

		    // Fields are copied so edits stay local until SaveDataFields writes them back.
		    this.DateTaken = new XWDateTime(this._image.DateTaken);
            this.TakenBy = this._image.TakenBy;
            this.Description = this._image.Desc;
            this.Name = this._image.Type;
        }

		public void Save(bool saveToEstimate = true)
		{
			// Metadata goes first so the doc is current before the files are queued for sync.
			this.SaveDataFields();
			this.SaveImageIfDirty();
			this.SaveAnnnotationIfDirty();

			if (saveToEstimate)
			{
				_estimateSaver?.SaveEstimate();
			}
		}

		public void RemoveAnnotationFile()
		{
			// Both the stored reference and the external name are cleared before deleting the
			// file.
			this._image.RemoveAnnotationImageFile();
			this._image.ExtAnnotationImageName = null;
			this.DeleteAnnotationFile();
		}

		public void DeleteFile()
		{
			if (FileExists)
			{
				_fileSystem.File.Delete(this.Path);
			}
		}

		public void DeleteAnnotationFile()
		{
			if (this.AnnotationFileExists)
			{
				_fileSystem.File.Delete(this.AnnotationPath);
			}
		}

        public void SaveDataFields()
        {
            this._image.DateTaken = this.DateTaken;
            this._image.TakenBy = this.TakenBy;
            this._image.Desc = this.Description;
            this._image.Type = this.Name;
        }

		private void SaveImageIfDirty()
		{
			if (IsDirty)
			{
				// A changed image must be saved with its thumbnail; without one, nothing is
				// written and the dirty flag stays set.
				if (this.ThumbnailBytes == null)
				{
					throw new InvalidOperationException("Dirty Image Bytes requires new Thumbnail bytes");
				}

				WriteBytes(this.Path, _imageBytes);
				WriteBytes(this.ThumbnailPath, this.ThumbnailBytes);
				// The upload is queued only after both files are written, and the flag is cleared
				// only if every step succeeds.
				AddMediaToSyncQueue(FileName);
				IsDirty = false;
			}
		}

		private void SaveAnnnotationIfDirty()
		{
			if (AnnotationIsDirty)
			{
				WriteBytes(AnnotationPath, _annotationBytes);
				AddMediaToSyncQueue(ExternalAnnotationFileName);
				AnnotationIsDirty = false;
			}
		}

		private byte[] GetThumbnailBytes()
		{
		    string thumbnailImageFileName = this._image.GetThumbnailImageFile(false);

		    if (!string.IsNullOrEmpty(thumbnailImageFileName))
		    {
		        string imageFileName = _fileSystem.Path.Combine(_attachmentsPath, thumbnailImageFileName);

		        if (_fileSystem.File.Exists(imageFileName))
		        {
		            return _fileSystem.File.ReadAllBytes(imageFileName);
		        }
		    }

			return null;
		}

		public void AddMediaToSyncQueue(string fileName)
		{
			// Resolved from the global container on each call, so the queue services must be
			// registered before any save.
			IQueueManager<IEstimateQueueItem> queueManager = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
			IEstimateQueueTaskBuilder taskBuilder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();

			taskBuilder.ProjectGUID = _projectGUID;
			taskBuilder.AddAttachmentTask(fileName, Core.Data.AttachmentTypeEnum.Image, false);
			var addAttachmentToSyncQueueItem = taskBuilder.Build();
			queueManager.Enqueue(addAttachmentToSyncQueueItem);
		}

		private void WriteBytes(string path, byte[] bytes)
		{
			IDirectory directory = _fileSystem.Directory;
			// Missing attachment folders are created so the first photo of a project can be
			// written.
			var parent = directory.GetParent(path);
			if (!directory.Exists(parent.FullName))
			{
				directory.CreateDirectory(parent.FullName);
			}

			_fileSystem.File.WriteAllBytes(path, bytes);
		}
	}
}
