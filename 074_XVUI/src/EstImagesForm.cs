/*
 * Connects an image viewer to an estimate's image collection, its annotation settings and its
 * aerial image downloads. Initialize applies the annotation defaults from user settings, hooks the
 * close and aerial download events, and calls the base Init with a flag that decides whether the
 * imagery tools tab is shown. The overridden members map loading, saving, removing and reordering
 * onto the estimate's images. They touch only editable docs: those not from a photo report, with a
 * non-zero ID and a non-empty external image name. Aerial downloads open a downloader window whose
 * AddImage events add image docs and record the provider. On close, the viewer's annotation
 * settings are written back to user settings.
 */
using System;

using Core.Sys;
using Core.UI;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.UI.Global;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.EDPL;

namespace XV.UI
{
	public class EstImagesForm : ImageViewer
	{
		private EstData _estData;
		/// <summary>
		/// Set while a downloader window is open and cleared by that window's closed event.
		/// </summary>
		private Ixrerio.MP.Proj.Presenter.UI.ImageDownloaderPresenter _imageDownloaderPresenter;
		private bool _isReadOnly;

		public EstImagesForm() {}

		/// <summary>
		/// Order: the base is initialized with the state, then annotation defaults are applied and
		/// events hooked, and only then is base.Init called.
		/// </summary>
		public void Initialize(EstData estData, bool isDialog, int id, bool isReadOnly)
		{
			base.Initialize(estData.Xm8State);
			_estData = estData;
			_isReadOnly = isReadOnly;

			SetAnnotationControlDefaults();
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(EstImagesForm_FormClosed);
			_imageViewer.AerialDownloadClicked += new EventHandler(_imageViewer_AerialDownloadClicked);

			//get xactnet address from inifile
			bool overridden = false;
			string xmlAddress = Core.Interface.ITables.IniFileRecord.GetXactNetAddress(_estData.Xm8State.CoreTables, out overridden);
			// The tab shows if the override flag is true (null counts as false), or if aerial
			// imagery is available, the address is non-empty and the address is not overridden.
			bool showImageryToolsTab = (Core.Interface.ITables.AvailableOverrides.AerialImageryTools ?? false) || (_estData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.AERIALIMAGERY) && !String.IsNullOrEmpty(xmlAddress) && !overridden);
			base.Init(isDialog, id, _estData.GetDefTakenByForImage(), isReadOnly, _estData.Adm.DateInspected, showImageryToolsTab);
		}

		/// <summary>
		/// Zero or empty stored values count as unset: line colour 0 becomes black, fill 0 becomes
		/// white, font size 0 becomes 12 and an empty font name becomes Arial. A stored ARGB of 0
		/// is therefore never read back as a colour.
		/// </summary>
		void SetAnnotationControlDefaults() 
		{
			ImageAnnotationSettingsDoc defaults = _estData.Xm8State.UserSettings.ImageAnnotationSettings;
			int line = defaults.LineColorARGB;
			if (line == 0)
			{
				_imageViewer.AnnotationLineColor = System.Drawing.Color.Black;
			}
			else
			{
				_imageViewer.AnnotationLineColor = System.Drawing.Color.FromArgb(line);
			}

			int fill = defaults.FillColorARGB; 
			if (fill == 0)
			{
				_imageViewer.AnnotationFillColor = System.Drawing.Color.White;
			}
			else
			{
				_imageViewer.AnnotationFillColor = System.Drawing.Color.FromArgb(defaults.FillColorARGB);
			}

			// A stored width of 0 or less becomes 1.
			_imageViewer.AnnotationLineWidth = Math.Max(defaults.LineWidth, 1);

			if (defaults.FontName == null || defaults.FontName.Length == 0)
			{
				_imageViewer.AnnotationFontName = "Arial";
			}
			else
			{
				_imageViewer.AnnotationFontName = defaults.FontName;
			}
			if (defaults.FontSize == 0)
			{
				_imageViewer.AnnotationFontSize = 12;
			}
			else
			{
				_imageViewer.AnnotationFontSize = defaults.FontSize;
			}

			// An empty text background leaves the viewer's own setting in place.
			if (defaults.TextBackground != null && defaults.TextBackground.Length > 0)
			{
				_imageViewer.AnnotationTextBackground = defaults.TextBackground;
			}
		}

		/// <summary>
		/// The snapshot replaces the user's settings, so the next Initialize reads it back through
		/// SetAnnotationControlDefaults.
		/// </summary>
		void EstImagesForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			ImageAnnotationSettingsDoc doc = new ImageAnnotationSettingsDoc();
			doc.LineColorARGB = _imageViewer.AnnotationLineColor.ToArgb();
			doc.LineWidth = _imageViewer.AnnotationLineWidth;
			doc.FillColorARGB = _imageViewer.AnnotationFillColor.ToArgb();
			doc.FontName = _imageViewer.AnnotationFontName;
			doc.FontSize = _imageViewer.AnnotationFontSize;
			doc.TextBackground = _imageViewer.AnnotationTextBackground;

			_estData.Xm8State.UserSettings.ImageAnnotationSettings = doc;
		}

		/// <summary>
		/// A doc found by oldId is updated, if editable and changed, and then moved to position
		/// index; an unknown ID adds a new doc instead.
		/// </summary>
		protected override void SaveImage(byte[] bArray, byte[] annotationBytes, string type, string description, string takenBy, bool exclude, XWDateTime imageDate, uint index, bool isXpert, uint oldId, int grpID)
		{
			Ixrerio.Data.ProjDoc.ProjImageDoc savingDoc;
			if (_estData.Images.GetFromID((int)oldId, out savingDoc))
			{
				if (!savingDoc.FromPhotoReport && savingDoc.ID != 0 && savingDoc.ExtImageName.Length != 0)	//ID==0 is possibly an inspection photo, and we don't want to change those.
				{
					//was different the last time we checked it against the UI
					if (type != savingDoc.Type ||
						description != savingDoc.Desc ||
						imageDate != savingDoc.DateTaken ||
						takenBy != savingDoc.TakenBy ||
						exclude != savingDoc.ExcludeFromReports ||
						savingDoc.AnnotationImage != annotationBytes)
					{
						savingDoc.Type = type;
						savingDoc.DateTaken = imageDate;
						savingDoc.FromPhotoReport = isXpert;
						savingDoc.Desc = description;
						savingDoc.TakenBy = takenBy;
						savingDoc.ExcludeFromReports = exclude;

						// A null annotation keeps the existing annotation.
						if (annotationBytes != null)
						{
							savingDoc.AnnotationImage = annotationBytes;
						}
					}
				}
				// Reordering happens even for docs that failed the editable test.
				savingDoc.MoveToNth(index);
			}
			else
			{
				AddNewProjImageDoc(bArray, annotationBytes, type, description, takenBy, exclude, imageDate, isXpert, grpID, (int)index);
			}
		}

		/// <summary>
		/// Adds a new image doc to the document
		/// </summary>
		/// <param name="index">index into the image doc</param>
		Ixrerio.Data.ProjDoc.ProjImageDoc AddNewProjImageDoc(byte[] bArray, byte[] annotationBytes, string type, string description, string takenBy, bool exclude, XWDateTime imageDate, bool isXpert, int grpID, int index)
		{
			Ixrerio.Data.ProjDoc.ProjImageDoc newImageDoc = new Ixrerio.Data.ProjDoc.ProjImageDoc();

			int newImageID = _estData.Images.NextAvailID;
			newImageDoc.ID = newImageID;
			newImageDoc.GroupID = grpID;
			newImageDoc.Type = type;
			newImageDoc.DateTaken = imageDate;
			newImageDoc.FromPhotoReport = isXpert;
			newImageDoc.Desc = description;
			newImageDoc.TakenBy = takenBy;
			newImageDoc.ExcludeFromReports = exclude;

			_estData.Images.Add(newImageDoc);
			newImageDoc.Image = bArray;
			if (annotationBytes != null)
			{
				newImageDoc.AnnotationImage = annotationBytes;
			}
			Ixrerio.Data.ProjDoc.ProjImageDoc addedImage;
			if (_estData.Images.GetFromID(newImageID, out addedImage))
			{
				int count = _estData.Images.Count;
				if (index < 0 || index >= count - 1)
				{
					addedImage.MoveToNth((uint)newImageID - 1);
				}
				else
				{
					addedImage.MoveToNth((uint)index);
				}
				return addedImage;
			}
			return newImageDoc;
		}


		/// <summary>
		/// Walks every doc and loads only the editable ones; a doc counts as aerial when its group
		/// ID matches any of the estimate's aerial image records.
		/// </summary>
		protected override void PopulateControl()
		{
			Ixrerio.Data.ProjDoc.ProjImageDoc doc;
			int i = 1;
			bool success = _estData.Images.GetFirst(out doc);

			while (success)
			{
				bool isAerial = false;
				foreach (AerialImageDoc aerialDoc in _estData.Info.AerialImages)
				{
					if (doc.GroupID == aerialDoc.GroupID)
					{
						isAerial = true;
						break;
					}
				}

				if (!doc.FromPhotoReport && doc.ID != 0 && doc.ExtImageName.Length != 0)
				{
					string type = doc.Type;
					string desc = doc.Desc;
					string takenBy = doc.TakenBy;
					bool excludeFromReports = doc.ExcludeFromReports;
					XWDateTime dateTaken = doc.DateTaken;
					int imageID = doc.ID;
					this.LoadImageFromDoc(doc.Image, doc.AnnotationImage, type, desc, takenBy, excludeFromReports, dateTaken, (uint)imageID, isAerial, doc.GroupID);
					i++;
				}
				success = _estData.Images.GetNext(ref doc);
			}
		}

		/// <summary>
		/// Loads the bytes of the first editable doc whose ID matches, then stops; if nothing
		/// matches, nothing is loaded.
		/// </summary>
		protected override void GetSingleImageBytes(uint id)
		{
			Ixrerio.Data.ProjDoc.ProjImageDoc doc;
			bool success = _estData.Images.GetFirst(out doc);

			while (success)
			{
				if (!doc.FromPhotoReport && doc.ID != 0 && doc.ExtImageName.Length != 0 && id == doc.ID)
				{
					this.LoadSingleImageBytesFromDoc(doc.Image, id);
					break;
				}
				success = _estData.Images.GetNext(ref doc);
			}
		}

		/// <summary>
		/// The same index is used both for the collection lookup and as the old index sent with new
		/// index 0.
		/// </summary>
		protected override void RemoveImageFromDoc(int index)
		{
			Ixrerio.Data.ProjDoc.ProjImageDoc removingDoc = _estData.Images[index];
			if (removingDoc != null)
			{
				if (!removingDoc.FromPhotoReport && removingDoc.ID != 0 && removingDoc.ExtImageName.Length != 0)
				{
					_estData.Images.Remove(index);
					_estData.UIExchange.EDCommPhotosModified(index, 0);
				}
			}
		}

		/// <summary>
		/// Remove all the image docs out because we are deleting the image.
		/// </summary>
		/// <param name="dontNotifyOthers">ids not to call EDCommPhotosModified on
		/// These are the ids that were already modified 
		/// by a RemoveImageFromDoc but haven't been
		/// removed yet.  This prevents an infinite loop.</param>
		protected override void RemoveAllItemsFromDoc(int[] dontNotifyOthers)
		{
			Ixrerio.Data.ProjDoc.ProjImageDoc doc;
			int id = -1;
			bool success = _estData.Images.GetFirst(out doc);
			if (success)
			{
				bool hadNext = false;
				do
				{
					Ixrerio.Data.ProjDoc.ProjImageDoc nextDoc = null;
					// The next doc is fetched before any removal, so the walk can continue after
					// the current doc is gone.
					hadNext = _estData.Images.GetNext(doc, ref nextDoc);
					if (!IntArrayContains(dontNotifyOthers, doc.ID) &&
						!doc.FromPhotoReport && doc.ID != 0 && doc.ExtImageName.Length != 0)
					{
						id = doc.ID;
						// This advances doc before removing by the saved ID; when there is no next
						// doc, it removes the last one and stops.
						if (_estData.Images.GetNext(ref doc))
						{
							_estData.Images.Remove(id);
							_estData.UIExchange.EDCommPhotosModified(id, 0);
						}
						else
						{
							_estData.Images.Remove(id);
							_estData.UIExchange.EDCommPhotosModified(id, 0);
							break;
						}
					}
					else if (hadNext)
					{
						// Skipped docs move the cursor forward by copying the reference of the
						// next doc.
						doc.CloneReferenceFrom(nextDoc);
					}
				} while (hadNext);
			}
		}

		/// <summary>
		/// Linear search; a null array throws when Length is read.
		/// </summary>
		private bool IntArrayContains(int[] array, int num)
		{
			for (int i = 0, count = array.Length; i < count; i++)
			{
				if (array[i] == num)
				{
					return true;
				}
			}
			return false;
		}
		
		protected override void ModifiedPhotos(uint oldIndex, uint newIndex)
		{
			_estData.UIExchange.EDCommPhotosModified((int)oldIndex, (int)newIndex);
		}


		protected override void FinishedSavingPhotos(bool aerialAdded)
		{
			// Remove all the old undos so we don't get two photos after closing after doing am undo.
			_estData.UIExchange.EDCommRemoveUndos();

			// With aerial images added, the estimate is saved asynchronously and the changed flag
			// is reset in the callback; otherwise it is only marked changed.
			_estData.UIExchange.EDCommNewPhotosAttached(aerialAdded);
            if (aerialAdded)
			{
				_estData.UIExchange.EDCommSaveEstimateAsync(() => _estData.UIExchange.EDCommResetChanged());
			}
			else
			{
				_estData.UIExchange.EDCommSetChanged(); 
			}
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// _okBtn
			// 
			this._okBtn.Location = new System.Drawing.Point(504, 577);
			// 
			// _cncelBtn
			// 
			this._cncelBtn.Location = new System.Drawing.Point(584, 577);
			// 
			// _imageViewer
			// 
			this._imageViewer.Size = new System.Drawing.Size(752, 559);
			// 
			// EstImagesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(762, 609);
			this.Name = "EstImagesForm";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Null input keeps the default built from true, an empty string clears the date to
		/// MinValue, and a parseable string is stored in display format. Unparseable text keeps the
		/// default.
		/// </summary>
		private void ParseDate(string imgDate, out XWDateTime newDate)
		{
			newDate = new XWDateTime(true);
			if (imgDate != null)
			{
				if (imgDate.Length == 0)
				{
					//clear out the date
					newDate = XWDateTime.MinValue;
				}
				else
				{
          DateTime tmp;
          if (DateTime.TryParse(imgDate, out tmp))
          {
            newDate = new XWDateTime(tmp, SaveFormat.Display);
          }
				}
			}
		}

		public void Save()
		{
			base.SaveImageViewer();
		}

    /// <summary>
    /// Each click builds a new model and presenter, replacing any earlier one; the WPF view is
    /// shown modeless, and the keyboard interop lets it receive key input from this Windows Forms
    /// host.
    /// </summary>
    void _imageViewer_AerialDownloadClicked(object sender, EventArgs e)
    {
      Ixrerio.MP.Proj.Model.UI.ImageDownloaderModel model = new Ixrerio.MP.Proj.Model.UI.ImageDownloaderModel(_estData);
      model.Initialize();

      _imageDownloaderPresenter = new Ixrerio.MP.Proj.Presenter.UI.ImageDownloaderPresenter(model);
      _imageDownloaderPresenter.WindowClosedEvent += PresenterOnWindowClosedEvent;
      _imageDownloaderPresenter.AddImage += id_AddImage;
      Ixrerio.UI.Proj.ImageDownloaderView id = new Ixrerio.UI.Proj.ImageDownloaderView();
      id.Initialize(_imageDownloaderPresenter);
      System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(id);
      id.Show();
    }

    /// <summary>
    /// Unsubscribes both handlers so the closed presenter no longer adds images; the null check
    /// tolerates a repeated close event.
    /// </summary>
    void PresenterOnWindowClosedEvent(Ixrerio.MP.Proj.Model.UI.ImageDownloaderModel model)
    {          
      if (_imageDownloaderPresenter != null)
      {
        _imageDownloaderPresenter.AddImage -= id_AddImage;
        _imageDownloaderPresenter.WindowClosedEvent -= PresenterOnWindowClosedEvent;
        _imageDownloaderPresenter = null;
      }
    }
    
    /// <summary>
    /// Index -1 makes AddNewProjImageDoc position the doc by its ID. Scale, heading and coordinates
    /// are set on the doc after it is added. An aerial record is added only when the provider ID
    /// and import time are not already listed.
    /// </summary>
    void id_AddImage(byte[] imageBytes, string type, string takenBy, string dateTaken, double xScale, double yScale, int groupID, string providerID, bool billable, XWDateTime timeImported, string searchAddress, double latitude, double longitude, double heading)
		{
			XWDateTime newDate;
			string photoAddress = Ixrerio.Data.ProjDoc.ProjImageDoc.FormatAddressForDesc(searchAddress, latitude, longitude);

			ParseDate(dateTaken, out newDate);
			ProjImageDoc imgDoc = AddNewProjImageDoc(imageBytes, null, type, photoAddress, takenBy, false, newDate, false, groupID, -1);
			imgDoc.Xscale = xScale;
			imgDoc.Yscale = yScale;
			imgDoc.Heading = heading;
			imgDoc.Latitude = latitude;
			imgDoc.Longitude = longitude;

			//mark image as non-reportable if imported from a non-transferable provider
			if (groupID != 0 && Ixrerio.Data.ProjDoc.AerialImageDoc.IsNonTransferableProvider(providerID))
			{
				imgDoc.ExcludeFromReports = true;
			}

			if (!_estData.Info.AerialImages.ProviderIDExists(providerID, timeImported))
			{
				Ixrerio.Data.ProjDoc.AerialImageDoc aerialImages = new Ixrerio.Data.ProjDoc.AerialImageDoc();
				aerialImages.Provider = takenBy;
				aerialImages.ProviderID = providerID;
				aerialImages.Billable = billable;
				aerialImages.GroupID = groupID;
				aerialImages.DateImported = timeImported;
				
				_estData.Info.AerialImages.Add(aerialImages);
			}

			// Loads into the viewer as aerial, using the doc's ID and its possibly changed report
			// exclusion.
			base.LoadImageFromDoc(imageBytes, null, type, photoAddress, takenBy, imgDoc.ExcludeFromReports, newDate, (uint)imgDoc.ID, true, groupID);
		}

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Removing with new delegate instances works because delegates compare equal by target and
        // method.
        this.FormClosed -= new System.Windows.Forms.FormClosedEventHandler(EstImagesForm_FormClosed);
        if (_imageViewer != null)
        {
          _imageViewer.AerialDownloadClicked -= new EventHandler(_imageViewer_AerialDownloadClicked);
        }
      }
      base.Dispose(disposing);
    }

  }
}
