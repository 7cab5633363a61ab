/*
 * Drives an aerial-image dialog from sign-in to adding purchased images to the project, keeping
 * all state in the model and raising OnChange for every bound name a setter affects. Initialized
 * starts authentication, and a successful reply stores AuthID and, when the model has an address,
 * fetches a preview. Preview and purchase requests are built by the model's AerialDownloader and
 * sent with AerialImageDownloader.PostAsync. Each reply is passed to the model's UI dispatcher and
 * read as XML whose head element reports success as the attribute value "1". Previews are cached
 * per zoom level, and change-location mode snapshots location and zoom so Cancel can restore them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Core.Data;
using Core.MP;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.UI;

namespace Ixrerio.MP.Proj.Presenter.UI
{
	/// <summary>
	/// Values live in the ImageDownloaderModel passed to the base class, and every adapter property
	/// reads or writes through it, so the model outlives the presenter's bindings.
	/// </summary>
	public class ImageDownloaderPresenter : PresenterDialog<ImageDownloaderModel>
	{
		private const string REGISTER_URL											= @"/imagery/home/register";
		private const string FORGOT_PASSWORD_URL									= @"/imagery/home/forgot";

		/// <summary>
		/// Tags read from the head element of each XML reply. A reply counts as successful only
		/// when the success attribute is exactly "1", and msg carries the server's failure text.
		/// </summary>
		private static XMLTag TAG_ATTR_MSG											= XMLTagStrings.GetTag("msg");
		private static XMLTag TAG_ATTR_SUCCESS										= XMLTagStrings.GetTag("success");
		private static XMLTag TAG_ATTR_AUTH_ID										= XMLTagStrings.GetTag("authID");
		private static XMLTag TAG_IMAGE												= XMLTagStrings.GetTag("IMG");
		private static XMLTag TAG_PROVIDERS											= XMLTagStrings.GetTag("PROVIDERS");
		private static XMLTag TAG_PROVIDER											= XMLTagStrings.GetTag("PROVIDER");

		public event AerialImageDownloadErrorEventHandler AerialImageDownload_Error;
		/// <summary>
		/// The handler receives the disclaimer text, the action to run on confirmation
		/// (ConfirmPurchase_Complete) and the ShowMoreInfo action.
		/// </summary>
		public event AerialImageDownloadConfirmEventHandler ShowConfirmImageDownloadMessage;
		public event AddImageEventHandler AddImage;
		public Action ShowMoreInfo;
		public Action<ImageDownloaderModel> ImagePurchaseComplete;

		public delegate void AerialImageDownloadErrorEventHandler(string errorMsg);
		public delegate void AerialImageDownloadConfirmEventHandler(string msg, Action a, Action showMoreInfo);
		/// <summary>
		/// Called once per purchased image with values read from the purchase reply. Billable is
		/// always true from this class, and timeImported is shared by every image of one purchase.
		/// </summary>
		public delegate void AddImageEventHandler(byte[] imageBytes, string name, string takenBy, string dateTaken, double xScale, double yScale, int groupID, string providerID, bool billable, XWDateTime timeImported, string searchAddress, double latitude, double longitude, double heading);

		#region commands

		[NotNull] public RelayCommand PreviewClickCommand {get; set;}
		[NotNull] public RelayCommand CancelClickCommand {get; set;}
		[NotNull] public RelayCommand CancelDownloadClickCommand {get; set;}
		[NotNull] public RelayCommand ChangeLocationLinkCommand {get; set;}
		[NotNull] public RelayCommand ContinueClickCommand {get; set;}

		#endregion
		#region controls

		[CanBeNull] private ImageDownloaderExplorerPresenter explorerPresenter;

		[CanBeNull]
		public ImageDownloaderExplorerPresenter ExplorerPresenter
		{
			get
			{
				return explorerPresenter;
			}

			private set
			{
				explorerPresenter = value;
			}
		}

		#endregion
		#region model adapters

		public bool IsAuthenticated
		{
			get
			{
				// Becomes true only after a successful authentication reply has set AuthID to a
				// non-empty value.
				return !string.IsNullOrEmpty(_model.AuthID);
			}
		}
		public bool HasPreviewPackageAndIsAuthenticated
		{
			get
			{
				return !string.IsNullOrEmpty(this.PackageID) && IsAuthenticated;
			}
		}

		[NotNull]
		public string AuthID
		{
			get
			{
				return _model.AuthID;
			}

			set
			{
				_model.AuthID = value;
				// Both derived properties depend on AuthID, so their notifications are raised here
				// so bindings re-read them.
				OnChange("AuthID");
				OnChange("IsAuthenticated");
				OnChange("HasPreviewPackageAndIsAuthenticated");
			}
		}

		[NotNull] public AerialImagePreviewData PreviewData
		{
			get
			{
// ReSharper disable JoinNullCheckWithUsage
				if (_model.PreviewData == null)
				{
					// Creates an empty preview on first read, so PackageID, the compass values and
					// PreviewImage can read through it without null checks.
					_model.PreviewData							= new AerialImagePreviewData();
				}
// ReSharper restore JoinNullCheckWithUsage
				return _model.PreviewData;
			}

			set
			{
				_model.PreviewData = value;
				// Replacing the whole preview changes every adapter that reads through
				// PreviewData, so each one is notified.
				OnChange("PreviewData");
				OnChange("PackageID");
				OnChange("Overhead");
				OnChange("ExtendedOverhead");
				OnChange("North");
				OnChange("South");
				OnChange("East");
				OnChange("West");
				OnChange("PreviewImage");
				OnChange("HasPreviewPackageAndIsAuthenticated");
			}
		}

		[NotNull] public string PackageID
		{
			get
			{
				return PreviewData.PackageID;
			}

			set
			{
				PreviewData.PackageID = value;
				OnChange("PackageID");
				OnChange("HasPreviewPackageAndIsAuthenticated");
			}
		}

		public int Overhead
		{
			get
			{
				return PreviewData.Overhead;
			}

			set
			{
				PreviewData.Overhead = value;
				OnChange("Overhead");
			}
		}

		public int North
		{
			get
			{
				return PreviewData.North;
			}

			set
			{
				PreviewData.North = value;
				OnChange("North");
			}
		}

		public int South
		{
			get
			{
				return PreviewData.South;
			}

			set
			{
				PreviewData.South = value;
				OnChange("South");
			}
		}

		public int East
		{
			get
			{
				return PreviewData.East;
			}

			set
			{
				PreviewData.East = value;
				OnChange("East");
			}
		}

		public int West
		{
			get
			{
				return PreviewData.West;
			}

			set
			{
				PreviewData.West = value;
				OnChange("West");
			}
		}

		public int ExtendedOverhead
		{
			get
			{
				return PreviewData.ExtOverhead;
			}

			set
			{
				PreviewData.ExtOverhead = value;
				OnChange("ExtendedOverhead");
			}
		}

		[CanBeNull] public byte[] PreviewImage
		{
			get
			{
				return PreviewData.PreviewImage;
			}

			set
			{
				PreviewData.PreviewImage = value;
				OnChange("PreviewImage");
			}
		}

		[CanBeNull] public List<AerialZoomLevel> ZoomLevels
		{
			get
			{
				return _model.ZoomLevels;
			}

			set
			{
				_model.ZoomLevels = value;
				OnChange("ZoomLevels");
				OnChange("HasZoomLevels");
			}
		}

		public int SelectedZoomLevelId
		{
			get
			{
				return _model.SelectedZoomLevelId;
			}

			set
			{
				// Acts only on a real change. SelectedZoomLevelId is used as an index into
				// ZoomLevels, and the entry's ID is the cache key.
				if(value != _model.SelectedZoomLevelId)
				{
					_model.SelectedZoomLevelId = value;
					if(IsChangeLocationMode)
					{
						// In change-location mode a new zoom fetches straight away without
						// clearing the cache, so a level already loaded for this spot is reused.
						GetImagePreviewAsync(false);
					}
					OnChange("SelectedZoomLevelId");
				}
			}
		}
		public bool HasZoomLevels
		{
			get
			{
				// False both when no list has been set and when the list is empty.
				return ZoomLevels != null && ZoomLevels.Count > 0;
			}
		}
		public Dispatcher UIDispatch
		{
			get
			{
				return _model.UIDispatch;
			}
		}
		public bool IsAddress
		{
			get
			{
				return _model.IsAddress;
			}

			set
			{
				_model.IsAddress = value;
				OnChange("IsAddress");
			}
		}
		public double Longitude
		{
			get
			{
				return _model.Longitude;
			}

			set
			{
				_model.Longitude = value;
				OnChange("Longitude");
			}
		}
		public double Latitude
		{
			get
			{
				return _model.Latitude;
			}

			set
			{
				_model.Latitude = value;
				OnChange("Latitude");
			}
		}
		public bool DownloadCancelled
		{
			get
			{
				return _model.DownloadCancelled;
			}

			set
			{
				// Unlike the other setters, this one raises no change notification.
				_model.DownloadCancelled = value;
			}
		}
		public bool DownloadInProgress
		{
			get
			{
				return _model.DownloadInProgress;
			}

			set
			{
				_model.DownloadInProgress = value;
				OnChange("DownloadInProgress");
			}
		}
		public string DownloadStatus
		{
			get
			{
				return _model.DownloadStatus;
			}

			set
			{
				_model.DownloadStatus = value;
				OnChange("DownloadStatus");
			}
		}
		public string DownloadLocation
		{
			get
			{
				return _model.DownloadLocation;
			}

			set
			{
				_model.DownloadLocation = value;
				OnChange("DownloadLocation");
			}
		}
		public bool ShowDownloadCancelButton
		{
			get
			{
				return _model.ShowDownloadCancelButton;
			}

			set
			{
				_model.ShowDownloadCancelButton = value;
				OnChange("ShowDownloadCancelButton");
			}
		}
		public bool IsChangeLocationMode
		{
			get
			{
				return _model.IsChangeLocationMode;
			}

			set
			{
				_model.IsChangeLocationMode = value;
				OnChange("IsChangeLocationMode");
			}
		}

		#endregion
		#region construction and finalization

		public ImageDownloaderPresenter(ImageDownloaderModel model) : base(model)
		{
			// Each button binding is wired to its private click handler.
			PreviewClickCommand							= new RelayCommand(PreviewButton_Click);
			CancelClickCommand							= new RelayCommand(CancelButton_Click);
			CancelDownloadClickCommand					= new RelayCommand(CancelDownload_Click);
			ChangeLocationLinkCommand					= new RelayCommand(ChangeLocationButton_Click);
			ContinueClickCommand						= new RelayCommand(ContinueButton_Click);
		}

		public override void Initialized()
		{
			// The dialog shows busy while signing in; GetAuthentication_CompleteAction clears the
			// flag whatever the outcome.
			DownloadInProgress = true;
			UpdateImageDownloaderStatus(RS.PROJ_UI_AERIAL_AUTHENTICATING, false);
			// The reply arrives at GetAuthentication_Complete, which passes it to the UI
			// dispatcher.
			_model.AuthenticateUser(GetAuthentication_Complete);
		}

		#endregion
		#region public methods

		/// <summary>
		/// Checks the client's "Property" address. It is valid when street, postal code and city
		/// are set, plus state for North American format or county for UK format. Otherwise it
		/// passes only when useGeoCode is set and both stored coordinates convert to non-zero
		/// values. Example: a UK address with no county, latitude "51.5" and longitude "-0.12"
		/// returns true with useGeoCode, while longitude "0" returns false.
		/// </summary>
		public static bool AerialImagesValidateAddress(ProjectDoc projDoc, bool useGeoCode)
		{
			AddressDoc									address;
			projDoc.Client.Addresses.Get("Property", out address);
			if(address == null)
			{
				return false;
			}

			bool										firstCheck;
			bool										secondCheck;
			firstCheck = string.IsNullOrEmpty(address.Street) ||
				string.IsNullOrEmpty(address.Postal) ||
				string.IsNullOrEmpty(address.City);
			secondCheck = (address.Format == AddressFormats.NorthAmerica && string.IsNullOrEmpty(address.State)) ||
				(address.Format == AddressFormats.UK && string.IsNullOrEmpty(address.County));

			if(firstCheck || secondCheck)
			{
				if(useGeoCode && !string.IsNullOrEmpty(address.Latitude) && !string.IsNullOrEmpty(address.Longitude))
				{
					double								latitude;
					SysConvert.StringToDouble(address.Latitude, out latitude);
					double								longitude;
					SysConvert.StringToDouble(address.Longitude, out longitude);
					if(!SysMathExt.EQ(latitude, 0) && !SysMathExt.EQ(longitude, 0))
					{
						return true;
					}
				}
				return false;
			}

			// ...otherwise Address is valid
			return true;
		}

		/// <summary>
		/// Builds the map presenter, seeded with the current preview when an image is loaded, and
		/// listens for coordinate changes. GetImagePreviewAsync, PreviewButton_Click and the
		/// preview reply read ExplorerPresenter without a null check, so this must run before any
		/// preview is requested.
		/// </summary>
		[NotNull]
		public ImageDownloaderExplorerPresenter CreateImageDownloaderExplorerPresenter()
		{
			ImageDownloaderExplorerModel				model;
			model										= new ImageDownloaderExplorerModel();
			if(PreviewData != null && PreviewData.PreviewImage != null)
			{
				// Reload the preview image
				model.Initialize(PreviewData);
			}
			ImageDownloaderExplorerPresenter			presenter;
			presenter									= new ImageDownloaderExplorerPresenter(model);
			ExplorerPresenter							= presenter;
			ExplorerPresenter.LatitudeLongitude_Changed += new EventHandler(ExplorerPresenterOnLatitudeLongitudeChanged);
			return presenter;
		}

		public override void CleanUpMemory()
		{
			if(ExplorerPresenter != null)
			{
				// A new delegate for the same target and method compares equal, so this removes
				// the handler added in CreateImageDownloaderExplorerPresenter.
				ExplorerPresenter.LatitudeLongitude_Changed -= new EventHandler(ExplorerPresenterOnLatitudeLongitudeChanged);
			}

			base.CleanUpMemory();
		}

		#endregion
		#region private methods

		private void ExplorerPresenterOnLatitudeLongitudeChanged(object sender, EventArgs eventArgs)
		{
			// Once the user moves the map rectangle, the next preview is searched by coordinates
			// instead of by address.
			IsAddress = false;
		}

		/// <summary>
		/// Adopts the map coordinates when they are non-zero, and forces a cache clear if they
		/// moved by more than 0.000001 from the stored values, because cached previews belong to
		/// one location. Example: stored latitude 40.0 and map latitude 40.0005 differ by 0.0005,
		/// so clearCache becomes true and Latitude becomes 40.0005.
		/// </summary>
		private void GetImagePreviewAsync(bool clearCache)
		{
			if(!SysMathExt.EQ(ExplorerPresenter.Latitude, 0, 0.000001))
			{
				clearCache |= !SysMathExt.EQ(Latitude, ExplorerPresenter.Latitude, 0.000001);
				Latitude = ExplorerPresenter.Latitude;
			}
			if(!SysMathExt.EQ(ExplorerPresenter.Longitude, 0, 0.000001))
			{
				clearCache |= !SysMathExt.EQ(Longitude, ExplorerPresenter.Longitude, 0.000001);
				Longitude = ExplorerPresenter.Longitude;
			}
			
			if(clearCache && _model.PreviewCache != null)
			{
				_model.PreviewCache.Clear();
			}

			AerialImagePreviewData						previewData;
			// A cache hit for the selected zoom level's ID shows the stored preview at once and
			// skips the network call.
			if(_model.PreviewCache != null && _model.PreviewCache.TryGetValue(ZoomLevels[SelectedZoomLevelId].ID, out previewData))
			{
				// preview has already been loaded into cache
				PreviewData = previewData;
				ExplorerPresenter.PreviewData = PreviewData;
				return;
			}

			string url;
			string body;
			DownloadData downloadData = GetDownloadDataPreview();
			if(IsAddress)
			{
				if(string.IsNullOrEmpty(downloadData.Street))
				{
					if(string.IsNullOrEmpty(downloadData.Postal) || (string.IsNullOrEmpty(downloadData.City) && string.IsNullOrEmpty(downloadData.State)))
					{
						AerialImageDownloadErrorEventHandler aerialImageDownloadError = AerialImageDownload_Error;
						if(aerialImageDownloadError != null)
						{
							aerialImageDownloadError(RS.CONTACT_ADDRESS_INCOMPLETE);
						}
					}
				}
				_model.AerialDownloader.GetPreviewByAddressUrl(out url, out body, AuthID, downloadData.Street, downloadData.City, downloadData.State, downloadData.Postal, downloadData.Country, ZoomLevels[SelectedZoomLevelId].ID);
			}
			else
			{
				// Coordinate search needs both values non-zero. Otherwise an error is raised and
				// nothing is posted, so DownloadInProgress stays as it was.
				if(SysMathExt.EQ(Latitude, 0) || SysMathExt.EQ(Longitude, 0))
				{
					AerialImageDownloadErrorEventHandler aerialImageDownloadError = AerialImageDownload_Error;
					if(aerialImageDownloadError != null)
					{
						aerialImageDownloadError(RS.PROJ_UI_AERIAL_LAT_LON_INCOMPLETE);
					}
					return;
				}
				_model.AerialDownloader.GetPreviewByLatLonUrl(out url, out body, AuthID, SysConvert.DoubleToString(downloadData.Latitude), SysConvert.DoubleToString(downloadData.Longitude), downloadData.Street, downloadData.City, downloadData.State, downloadData.Postal, downloadData.Country, ZoomLevels[SelectedZoomLevelId].ID);
			}

			// Address and coordinate searches both reply to GetPreviewByAddress_Complete. Busy
			// state is set after the post is queued.
			AerialImageDownloader.PostAsync(GetPreviewByAddress_Complete, url, body, downloadData);
			DownloadInProgress = true;
			UpdateImageDownloaderStatus(RS.PROJ_UI_AERIAL_SEARCHING, false);
		}

		/// <summary>
		/// Joins Street, Street2 and Street3 with single spaces, so "1 Main St" and "Unit 4" give
		/// "1 Main St Unit 4". For UK format the county takes the state slot, and the country is
		/// reduced with CountryCode.GetCode2. Only street falls back to "" when the field is null.
		/// A null document gives empty strings everywhere.
		/// </summary>
		public static void GetAddress([CanBeNull] AddressDoc addressDoc, out string street, out string city, out string state, out string postal, out string country, out string formattedAddress)
		{
			if(addressDoc != null)
			{
				street = addressDoc.Street ?? "";
				if(!string.IsNullOrEmpty(addressDoc.Street2))
				{
					street += " " + addressDoc.Street2;
				}
				if(!string.IsNullOrEmpty(addressDoc.Street3))
				{
					street += " " + addressDoc.Street3;
				}
				city = addressDoc.City;
				state = addressDoc.Format == AddressFormats.UK ? addressDoc.County : addressDoc.State;
				postal = addressDoc.Postal;
				country = CountryCode.GetCode2(addressDoc.Country);
				// Format with no new lines...
				formattedAddress = addressDoc.FullyFormatted(false);
			}
			else
			{
				street = "";
				city = "";
				state = "";
				postal = "";
				country = "";
				formattedAddress = "";
			}
		}

		/// <summary>
		/// Address fields are filled only when the model holds an address. Coordinates always come
		/// from the presenter's current Latitude and Longitude.
		/// </summary>
		[NotNull]
		private DownloadData GetDownloadDataPreview()
		{
			DownloadData								downloadData;
			downloadData								= new DownloadData(null);
			if(_model.Address != null)
			{
                string street;
                string city;
                string state;
                string postal;
                string country;
                string formattedAddress;
				GetAddress(_model.Address, out street, out city, out state, out postal, out country, out formattedAddress);
				downloadData.Street = street;
				downloadData.City = city;
				downloadData.State = state;
				downloadData.Postal = postal;
				downloadData.Country = country;
				downloadData.FormattedAddress = formattedAddress;
			}
			downloadData.Latitude = Latitude;
			downloadData.Longitude = Longitude;
			return downloadData;
		}

		/// <summary>
		/// Snapshot taken on entering change-location mode and restored by CancelButton_Click.
		/// </summary>
		private bool prevIsAddress;
		private double prevLat;
		private double prevLon;
		private int prevZoomLevelID;

		private void ChangeLocationButton_Click()
		{
			IsChangeLocationMode = true;
			prevIsAddress = IsAddress;
			prevLat = Latitude;
			prevLon = Longitude;
			prevZoomLevelID = SelectedZoomLevelId;
		}

		/// <summary>
		/// Leaves change-location mode without a new fetch when the map coordinates are unset
		/// (zero) or unmoved within 0.000001. Unset coordinates also switch back to address search.
		/// Outside that mode, the click simply loads the preview for the selected zoom level.
		/// </summary>
		public void PreviewButton_Click()
		{
			bool wasChangeLocationMode = IsChangeLocationMode;
			if(!IsChangeLocationMode || (
				SysMathExt.EQ(ExplorerPresenter.Latitude, 0, 0.000001) ||
					 SysMathExt.EQ(ExplorerPresenter.Longitude, 0, 0.000001) ||
					(SysMathExt.EQ(ExplorerPresenter.Latitude, Latitude, 0.000001) && SysMathExt.EQ(ExplorerPresenter.Longitude, Longitude, 0.000001))
				))
			{
				// Cancel Location Change if there is no lat/lon on the rectangle
				// or if the rectangle has not been moved...
				IsChangeLocationMode = false;
				if(SysMathExt.EQ(ExplorerPresenter.Latitude, 0, 0.000001) || SysMathExt.EQ(ExplorerPresenter.Longitude, 0, 0.000001))
				{
					// It has not been set, must use the address
					IsAddress = true;
				}
				// Outside change-location mode, load the preview for the selected zoom level;
				// otherwise do not get image preview...
				if(!wasChangeLocationMode && HasZoomLevels)
				{
					GetImagePreviewAsync(false);
				}
				return;
			}

			// Latitude and Longitude are assigned before the fetch, so GetImagePreviewAsync sees
			// no difference. The explicit true argument is what clears the cache for the new spot.
			IsAddress = false;
			Latitude = ExplorerPresenter.Latitude;
			Longitude = ExplorerPresenter.Longitude;
			GetImagePreviewAsync(true);
			IsChangeLocationMode = false;
		}

		private void ContinueButton_Click()
		{
			// PackageID comes only from a successfully loaded preview, so without one there is
			// nothing to order.
			if(string.IsNullOrEmpty(PackageID))
			{
				return;
			}
			// Ask for confirmation of the order

			AerialImageDownloadConfirmEventHandler			aerialImageDownloadConfirm;
			aerialImageDownloadConfirm = ShowConfirmImageDownloadMessage;
			if(aerialImageDownloadConfirm != null)
			{
				string											message;
				// NB: The wording must not differ for US/Canada images in any way!!
				message = RS.PROJ_UI_AERIAL_DISCLAIMER;
				message += "\r\n\r\n" + RS.PROJ_UI_AERIAL_DISCLAIMER_IMAGES_DONT_TRANSFER;
				// The purchase request is sent only if the confirmation handler later runs
				// ConfirmPurchase_Complete.
				aerialImageDownloadConfirm(message, ConfirmPurchase_Complete, ShowMoreInfo);
			}
		}

		private void ConfirmPurchase_Complete()
		{
			string											url;
			string											body;
			// The order uses the auth token, the previewed package and the project code. It passes
			// no DownloadData, and the reply goes to ImagePurchase_Complete.
			_model.AerialDownloader.GetCompletePurchaseUrl(out url, out body, AuthID, PackageID, _model.ProjDoc.Info.ProjCode);
			AerialImageDownloader.PostAsync(ImagePurchase_Complete, url, body, null);
			DownloadInProgress = true;
			UpdateImageDownloaderStatus(RS.PROJ_UI_AERIAL_SAVING_IMAGES, false);
		}

		/// <summary>
		/// In change-location mode this restores the snapshot instead of closing.
		/// IsChangeLocationMode is cleared first, so restoring SelectedZoomLevelId does not start
		/// its own fetch; the fetch is chosen below.
		/// </summary>
		private void CancelButton_Click()
		{
			if(IsChangeLocationMode)
			{
				IsChangeLocationMode = false;
				bool hasChanged = false;
				hasChanged |= !SysMathExt.EQ(Latitude, prevLat, 0.000001);
				hasChanged |= !SysMathExt.EQ(Longitude, prevLon, 0.000001);
				bool zoomChanged = SelectedZoomLevelId != prevZoomLevelID;
				IsAddress = prevIsAddress;
				Latitude = prevLat;
				Longitude = prevLon;
				SelectedZoomLevelId = prevZoomLevelID;

				if(ExplorerPresenter != null)
				{
					// The map must hold the restored coordinates before fetching, or
					// GetImagePreviewAsync would copy the moved coordinates back from it.
					ExplorerPresenter.Latitude = prevLat;
					ExplorerPresenter.Longitude = prevLon;
				}

				// Only a change in position forces a refetch with a cleared cache. A change of
				// zoom alone reloads the preview for the restored zoom level.
				if(hasChanged || zoomChanged)
				{
					// Example: latitude restored from 40.0005 to 40.0 clears the cache. A
					// zoom-only change from 3 back to 1 calls with false, reusing a cached level-1
					// preview if one exists.
					GetImagePreviewAsync(hasChanged);
				}
			}
			else
			{
				CloseWindow();
			}
		}

		private void CancelDownload_Click()
		{
			DownloadCancelled = true;
		}

		/// <summary>
		/// Passing false leaves DownloadInProgress untouched, so callers starting a request set it
		/// to true themselves.
		/// </summary>
		private void UpdateImageDownloaderStatus(string status, bool finished)
		{
			DownloadStatus = status;
			if(finished)
			{
				DownloadInProgress = false;
			}
		}

		private void GetAuthentication_Complete([NotNull] HttpResponseCompleteEventArgs response, [CanBeNull] DownloadData downloadData)
		{
			Action<HttpResponseCompleteEventArgs>				action;
			action = GetAuthentication_CompleteAction;
			// The reply is handed to the model's UI dispatcher with BeginInvoke, so parsing and
			// bound-property changes run on that dispatcher's thread. The downloadData argument is
			// dropped.
			UIDispatch.BeginInvoke(action, response);
		}

		private void GetAuthentication_CompleteAction([NotNull] HttpResponseCompleteEventArgs r)
		{
			// Clears status and busy first, so every exit path below leaves the dialog idle.
			UpdateImageDownloaderStatus(string.Empty, true);

			if(r.StatusCode != System.Net.HttpStatusCode.OK)
			{
				AerialImageDownloadErrorEventHandler			aerialImageDownloadError;
				aerialImageDownloadError = AerialImageDownload_Error;
				if(aerialImageDownloadError != null)
				{
					aerialImageDownloadError(RS.PROJ_UI_AERIAL_CONNECTION_FAILED);
				}
				return;
			}

			try
			{
				string headerTagString = r.Response;
				Document document = new Document();
				document.ReadFromString(headerTagString);
				Element documentHeadElement = document.HeadElement;
				if(documentHeadElement == null)
				{
					AerialImageDownloadErrorEventHandler aerialImageDownloadError = AerialImageDownload_Error;
					if(aerialImageDownloadError != null)
					{
						aerialImageDownloadError(RS.PROJ_UI_AERIAL_CONNECTION_FAILED);
					}
					return;
				}
				// Any value other than "1", including a missing attribute, counts as failure.
				bool success = documentHeadElement.GetAttributeValue(TAG_ATTR_SUCCESS) == "1";
				if(success)
				{
					AuthID = documentHeadElement.GetAttributeValue(TAG_ATTR_AUTH_ID);
					if(_model.Address != null)
					{
						// The cache is cleared because this is the first preview after signing in.
						GetImagePreviewAsync(true);
					}
				}
				else
				{
					AerialImageDownloadErrorEventHandler aerialImageDownloadError = AerialImageDownload_Error;
					string msg = documentHeadElement.GetAttributeValue(TAG_ATTR_MSG);
					// The server's msg is shown when present; otherwise the generic
					// connection-failed text is shown.
					if(aerialImageDownloadError != null && !string.IsNullOrEmpty(msg))
					{
						aerialImageDownloadError(msg);
					}
					else if(aerialImageDownloadError != null)
					{
						aerialImageDownloadError(RS.PROJ_UI_AERIAL_CONNECTION_FAILED);
					}
				}
			}
			catch
			{
				AerialImageDownloadErrorEventHandler aerialImageDownloadError = AerialImageDownload_Error;
				if(aerialImageDownloadError != null)
				{
					aerialImageDownloadError(RS.PROJ_UI_AERIAL_CONNECTION_FAILED);
				}
				return;
			}
		}

		private void GetPreviewByAddress_Complete([NotNull] HttpResponseCompleteEventArgs response, [CanBeNull] DownloadData downloadData)
		{
			Action<HttpResponseCompleteEventArgs>				action;
			action = GetPreviewByAddress_CompleteAction;
			UIDispatch.BeginInvoke(action, response);
		}

		private void GetPreviewByAddress_CompleteAction([NotNull] HttpResponseCompleteEventArgs r)
		{
			UpdateImageDownloaderStatus("", true);

			try
			{
				string headerTagString = r.Response;
				Document document = new Document();
				document.ReadFromString(headerTagString);
				Element documentHeadElement = document.HeadElement;
				if(documentHeadElement == null)
				{
					AerialImageDownloadErrorEventHandler aerialImageDownloadError = AerialImageDownload_Error;
					if(aerialImageDownloadError != null)
					{
						aerialImageDownloadError(RS.PROJ_UI_AERIAL_ERROR_LOADING_IMAGES);
					}
					return;
				}
				// A reply without a head element, a failure flag or a parse exception each raises
				// the loading-images error, with the server msg preferred on a failure flag.
				bool success = documentHeadElement.GetAttributeValue(TAG_ATTR_SUCCESS) == "1";
				if(success)
				{
					PreviewData								= AerialImageDownloader.LoadAerialImagePreview(documentHeadElement);
					ExplorerPresenter.PreviewData			= PreviewData;
					// The cache keeps the first preview stored for a zoom level ID and never
					// overwrites it.
					if(!_model.PreviewCache.ContainsKey(ZoomLevels[SelectedZoomLevelId].ID))
					{
						_model.PreviewCache.Add(ZoomLevels[SelectedZoomLevelId].ID, PreviewData);
					}
					// Shows the formatted address in address mode, otherwise the coordinates text.
					// The same value is later passed to each purchased image.
					DownloadLocation						= IsAddress ? _model.Address.FullyFormatted(false) : RS.PROJ_UI_AERIAL_LAT_LON(Latitude, Longitude);
				}
				else
				{
					// An empty preview clears PackageID, so Continue does nothing until a preview
					// succeeds.
					PreviewData								= new AerialImagePreviewData();
					ExplorerPresenter.PreviewData			= PreviewData;
					AerialImageDownloadErrorEventHandler aerialImageDownloadError = AerialImageDownload_Error;
					string msg = documentHeadElement.GetAttributeValue(TAG_ATTR_MSG);
					if(aerialImageDownloadError != null)
					{
						aerialImageDownloadError(string.IsNullOrEmpty(msg) ? RS.PROJ_UI_AERIAL_ERROR_LOADING_IMAGES : msg);
					}
				}
			}
			catch
			{
				AerialImageDownloadErrorEventHandler aerialImageDownloadError = AerialImageDownload_Error;
				if(aerialImageDownloadError != null)
				{
					aerialImageDownloadError(RS.PROJ_UI_AERIAL_ERROR_LOADING_IMAGES);
				}
				return;
			}
		}

		private void ImagePurchase_Complete([NotNull] HttpResponseCompleteEventArgs response, [CanBeNull] DownloadData downloadData)
		{
			if(ImagePurchaseComplete != null)
			{
				// Runs on the thread that delivered the reply, before the dispatcher step and
				// whatever the reply contains.
				ImagePurchaseComplete(_model);
			}
			Action<HttpResponseCompleteEventArgs>				action;
			action = ImagePurchase_CompleteAction;
			UIDispatch.BeginInvoke(action, response);
		}

		private void ImagePurchase_CompleteAction([NotNull] HttpResponseCompleteEventArgs response)
		{
			UpdateImageDownloaderStatus("", true);

			string headerTagString = response.Response;
			Document document = new Document();
			document.ReadFromString(headerTagString);
			Element documentHeadElement = document.HeadElement;
			if(documentHeadElement == null)
			{
				AerialImageDownloadErrorEventHandler aerialImageDownloadError = AerialImageDownload_Error;
				if(aerialImageDownloadError != null)
				{
					aerialImageDownloadError(RS.PROJ_UI_AERIAL_CONNECTION_FAILED);
				}
				return;
			}
			
			// When success is not "1", the method returns with the dialog still open and raises no
			// error event.
			bool success = documentHeadElement.GetAttributeValue(TAG_ATTR_SUCCESS) == "1";
			if(success)
			{
				Element providers = documentHeadElement.GetFirstChildByTag(TAG_PROVIDERS);
                int providerEleCount = providers.GetChildEleCount();
				DateTime dateTime = DateTime.Now;
				// The timestamp is taken once and truncated to seconds, so every image in this
				// purchase shares it.
				XWDateTime timeImported = new XWDateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second, SaveFormat.DateTime);
				for(int index = 0; index < providerEleCount; ++index)
				{
					Element provider = providers.GetNthChild(index);
					if(provider.Tag == TAG_PROVIDER)
					{
						int imageEleCount = provider.GetChildEleCount();
						ProviderData providerData = AerialImageDownloader.LoadImageProvider(provider);
						int groupID = 0;
						if(_model.ProjDoc != null)
						{
							// The group ID is read once per provider; without a project document
							// it stays 0.
							groupID = _model.ProjDoc.Info.AerialImages.NextAvailGroupID;
						}
						for(int regionEleIndex = 0; regionEleIndex < imageEleCount; ++regionEleIndex)
						{
							Element images = provider.GetNthChild(regionEleIndex);
							if(images.Tag == TAG_IMAGE)
							{
								AerialImageData aerialImage = AerialImageDownloader.LoadAerialImage("0", DownloadLocation, images);
								// Each IMG child becomes one AddImage call carrying the provider's
								// name and ID. Non-IMG children are skipped.
								AddImage(aerialImage.Image, aerialImage.Name, providerData.Name, aerialImage.DateTime, aerialImage.XScale, aerialImage.YScale, groupID, providerData.ID, true, timeImported, aerialImage.SearchAddress, aerialImage.Lat, aerialImage.Lon, aerialImage.Heading);
							}
						}
					}
				}

				CloseWindow();
			}
		}

		#endregion
	}
}
