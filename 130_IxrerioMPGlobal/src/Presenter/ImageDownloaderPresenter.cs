/*
 * Drives a dialog that signs in to an aerial imagery web service, fetches a preview package for
 * the project address or a latitude/longitude at a chosen zoom level, and, once the user confirms,
 * completes the purchase and hands each returned image to subscribers. The flow runs Initialized →
 * Authenticate → GetAuthentication_Complete, which stores AuthID and may call
 * GetImagePreviewAsync. That posts a request whose reply GetPreviewByAddress_Complete turns into
 * PreviewData and a per-zoom cache entry. ContinueButton_Click asks for confirmation,
 * ConfirmPurchase_Complete posts the purchase, and ImagePurchase_Complete raises AddImage per
 * image before closing. Every web reply is re-posted through UIDispatch.BeginInvoke, so the
 * handlers that touch bound properties run on the dispatcher's thread.
 */
#region

using CountryCode = Core.Sys.CountryCode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Threading;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.Windows;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.AerialImageDoc;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Busi;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;

#endregion

namespace Ixrerio.MP.Global.Presenter
{
	///<summary>
	/// Presenter for the Image Downloader
	///</summary>
	///<seealso cref="PresenterDialog{TModel}"/>>
	public class ImageDownloaderPresenter : Core.Sys.PresenterDialog<ImageDownloaderModel>
	{
		#region Events
		/// <summary>
		/// Passed unchanged as the third argument of ShowConfirmImageDownloadMessage in
		/// ContinueButton_Click, so it may be null there.
		/// </summary>
		public Action ShowMoreInfo;
		/// <summary>
		/// Raised after a successful purchase with the model and the number of IMG elements
		/// processed, only when that number is above zero.
		/// </summary>
		public Action<ImageDownloaderModel, int> ImagePurchaseComplete;

		/// <summary>
		/// The last parameter lets a subscriber draw external IDs lazily from GetNextExtID, one per
		/// call, instead of receiving a fixed ID.
		/// </summary>
		public delegate void AddImageEventHandler(byte[] imageBytes, string name, string takenBy, string dateTaken, double xScale, double yScale, int groupID, string providerID, bool billable, XWDateTime timeImported, string searchAddress, double latitude, double longitude, double heading, Func<string> getNextAvailExtID);
		/// <summary>
		/// The Action argument is ConfirmPurchase_Complete; the subscriber runs it only if the user
		/// accepts the disclaimer.
		/// </summary>
		public delegate void AerialImageDownloadConfirmEventHandler(string msg, Action a, Action showMoreInfo);
		public delegate void AerialImageDownloadErrorEventHandler(string errorMsg);

		/// <summary>
		/// Each failure path raises this with a resource message and checks for null first, so the
		/// presenter works without subscribers.
		/// </summary>
		public event AerialImageDownloadErrorEventHandler AerialImageDownload_Error;
		public event AerialImageDownloadConfirmEventHandler ShowConfirmImageDownloadMessage;
		public event AddImageEventHandler AddImage;

		/// <summary>
		/// Raised only after a preview reply that has at least one image and has been cached.
		/// </summary>
		public event Action PreviewImageUpdatedEvent;

		#endregion


		#region Constants

		private const string REGISTER_URL = "/imagery/home/register";
		private const string FORGOT_PASSWORD_URL = "/imagery/home/forgot";

		/// <summary>
		/// Attributes read from the head element of every server reply; success is compared to the
		/// exact string "1".
		/// </summary>
		private static readonly XMLTag TAG_ATTR_MSG = XMLTagStrings.GetTag("msg");
		private static readonly XMLTag TAG_ATTR_SUCCESS = XMLTagStrings.GetTag("success");
		private static readonly XMLTag TAG_ATTR_AUTH_ID = XMLTagStrings.GetTag("authID");

		/// <summary>
		/// Structure of the purchase reply: a PROVIDERS child of the head, PROVIDER elements under
		/// it, and IMG elements under each provider.
		/// </summary>
		private static readonly XMLTag TAG_IMAGE = XMLTagStrings.GetTag("IMG");
		private static readonly XMLTag TAG_PROVIDERS = XMLTagStrings.GetTag("PROVIDERS");
		private static readonly XMLTag TAG_PROVIDER = XMLTagStrings.GetTag("PROVIDER");

		#endregion


		#region Constructor

		public ImageDownloaderPresenter(ImageDownloaderModel model)
			: base(model)
		{
			PreviewClickCommand = new RelayCommand(PreviewButton_Click);
			CancelClickCommand = new RelayCommand(CancelButton_Click);
			CancelDownloadClickCommand = new RelayCommand(CancelDownload_Click);
			ChangeLocationLinkCommand = new RelayCommand(ChangeLocationButton_Click);
			ContinueClickCommand = new RelayCommand(ContinueButton_Click);
			// Lets the first Authenticate call go through; the flag is never reset in this class,
			// so sign-in happens once per presenter.
			_authAttempted = false;
		}

		#endregion


		#region Initialization Methods

		/// <summary>
		/// With DelayAuth set, nothing is sent here and the host must call Authenticate itself.
		/// </summary>
		public override void Initialized()
		{
			if (!DelayAuth)
			{
				Authenticate();
			}
		}

		#endregion


		#region Properties

		#region Commands

		[NotNull]
		public RelayCommand PreviewClickCommand { get; set; }

		[NotNull]
		public RelayCommand CancelClickCommand { get; set; }

		[NotNull]
		public RelayCommand CancelDownloadClickCommand { get; set; }

		[NotNull]
		public RelayCommand ChangeLocationLinkCommand { get; set; }

		[NotNull]
		public RelayCommand ContinueClickCommand { get; set; }

		#endregion


		#region General

		public bool DelayAuth { get; set; }

		/// <summary>
		/// Set only by CreateImageDownloaderExplorerPresenter; until then it is null and the
		/// explorer-dependent steps are skipped or return early.
		/// </summary>
		public ImageDownloaderExplorerPresenter ExplorerPresenter
		{
			[CanBeNull]
			get { return _explorerPresenter; }

			[CanBeNull]
			private set { _explorerPresenter = value; }
		}

		public bool IsAuthenticated
		{
			// Authentication is judged only by a non-empty AuthID, which
			// GetAuthentication_CompleteAction sets on success.
			get { return !string.IsNullOrEmpty(_model.AuthID); }
		}

		public bool HasPreviewPackageAndIsAuthenticated
		{
			// The Continue state needs a package ID, an AuthID and at least one non-zero image
			// count.
			get { return !string.IsNullOrEmpty(PackageID) && IsAuthenticated && !NoImagesAvail; }
		}

		[NotNull]
		public string AuthID
		{
			get { return _model.AuthID; }
			// Raises the derived properties too, since IsAuthenticated and
			// HasPreviewPackageAndIsAuthenticated read AuthID.
			set
			{
				_model.AuthID = value;
				OnChange("AuthID");
				OnChange("IsAuthenticated");
				OnChange("HasPreviewPackageAndIsAuthenticated");
			}
		}

		[NotNull]
		public AerialImagePreviewData PreviewData
		{
			// The getter creates an empty preview on first read, so the properties below can read
			// PreviewData members without null checks.
			get { return _model.PreviewData ?? (_model.PreviewData = new AerialImagePreviewData()); }
			// The value is always stored, but notifications fire only when some image count is
			// non-zero; after an empty package the bound UI keeps showing the previous values.
			set
			{
				_model.PreviewData = value;
				if (!NoImagesAvail)
				{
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
		}

		/// <summary>
		/// True when all five direction counts are zero; ExtOverhead is not checked. For example,
		/// Overhead 1 with the rest 0 gives false.
		/// </summary>
		private bool NoImagesAvail
		{
			get
			{
				return PreviewData != null &&
				       PreviewData.Overhead == 0 &&
				       PreviewData.East == 0 &&
				       PreviewData.West == 0 &&
				       PreviewData.South == 0 &&
				       PreviewData.North == 0;
			}
		}

		/// <summary>
		/// Kept on PreviewData, so assigning a new PreviewData also replaces the package ID.
		/// </summary>
		[NotNull]
		public string PackageID
		{
			get { return PreviewData.PackageID; }
			set
			{
				PreviewData.PackageID = value;
				OnChange("PackageID");
				OnChange("HasPreviewPackageAndIsAuthenticated");
			}
		}

		public int Overhead
		{
			get { return PreviewData.Overhead; }
			set
			{
				PreviewData.Overhead = value;
				OnChange("Overhead");
			}
		}

		public int North
		{
			get { return PreviewData.North; }
			set
			{
				PreviewData.North = value;
				OnChange("North");
			}
		}

		public int South
		{
			get { return PreviewData.South; }
			set
			{
				PreviewData.South = value;
				OnChange("South");
			}
		}

		public int East
		{
			get { return PreviewData.East; }
			set
			{
				PreviewData.East = value;
				OnChange("East");
			}
		}

		public int West
		{
			get { return PreviewData.West; }
			set
			{
				PreviewData.West = value;
				OnChange("West");
			}
		}

		public int ExtendedOverhead
		{
			get { return PreviewData.ExtOverhead; }
			set
			{
				PreviewData.ExtOverhead = value;
				OnChange("ExtendedOverhead");
			}
		}

		[CanBeNull]
		public byte[] PreviewImage
		{
			get { return PreviewData.PreviewImage; }
			set
			{
				PreviewData.PreviewImage = value;
				OnChange("PreviewImage");
			}
		}

		/// <summary>
		/// SelectedZoomLevelId is used as an index into this list, and the entry's ID is what the
		/// server and the preview cache receive.
		/// </summary>
		public List<AerialZoomLevel> ZoomLevels
		{
			get { return _model.ZoomLevels; }
			set
			{
				_model.ZoomLevels = value;
				OnChange("ZoomLevels");
				OnChange("HasZoomLevels");
			}
		}

		public int SelectedZoomLevelId
		{
			get { return _model.SelectedZoomLevelId; }
			// Acts only on a real change; in change-location mode it requests a new preview at the
			// new zoom, keeping the cache, before notifying.
			set
			{
				if (value != _model.SelectedZoomLevelId)
				{
					_model.SelectedZoomLevelId = value;
					if (IsChangeLocationMode)
					{
						GetImagePreviewAsync(false);
					}
					OnChange("SelectedZoomLevelId");
				}
			}
		}

		public bool HasZoomLevels
		{
			get { return ZoomLevels != null && ZoomLevels.Count > 0; }
		}

		/// <summary>
		/// Dispatcher that all web callbacks are marshalled through before they update properties.
		/// </summary>
		public Dispatcher UIDispatch
		{
			get { return _model.UIDispatch; }
		}

		public bool IsAddress
		{
			get { return _model.IsAddress; }
			set
			{
				_model.IsAddress = value;
				OnChange("IsAddress");
			}
		}

		public double Longitude
		{
			get { return _model.Longitude; }
			set
			{
				_model.Longitude = value;
				OnChange("Longitude");
			}
		}

		public double Latitude
		{
			get { return _model.Latitude; }
			set
			{
				_model.Latitude = value;
				OnChange("Latitude");
			}
		}

		#endregion


		#region Status Controls

		/// <summary>
		/// Raises no change notification; CancelDownload_Click sets it and nothing in this class
		/// clears it.
		/// </summary>
		public bool DownloadCancelled
		{
			get { return _model.DownloadCancelled; }
			set { _model.DownloadCancelled = value; }
		}

		public bool DownloadInProgress
		{
			get { return _model.DownloadInProgress; }
			set
			{
				_model.DownloadInProgress = value;
				OnChange("DownloadInProgress");
			}
		}

		public string DownloadStatus
		{
			get { return _model.DownloadStatus; }
			set
			{
				_model.DownloadStatus = value;
				OnChange("DownloadStatus");
			}
		}

		public string DownloadLocation
		{
			get { return _model.DownloadLocation; }
			set
			{
				_model.DownloadLocation = value;
				OnChange("DownloadLocation");
			}
		}

		public bool ShowDownloadCancelButton
		{
			get { return _model.ShowDownloadCancelButton; }
			set
			{
				_model.ShowDownloadCancelButton = value;
				OnChange("ShowDownloadCancelButton");
			}
		}

		public bool IsChangeLocationMode
		{
			get { return _model.IsChangeLocationMode; }
			set
			{
				_model.IsChangeLocationMode = value;
				OnChange("IsChangeLocationMode");
			}
		}

		#endregion

		#endregion

		#region Privates

		/// <summary>
		/// Snapshot taken by ChangeLocationButton_Click and restored by CancelButton_Click when the
		/// user backs out of change-location mode.
		/// </summary>
		private bool prevIsAddress;
		private double prevLat;
		private double prevLon;
		private Point _prevPinPt;
		private int prevZoomLevelID;
		/// <summary>
		/// Zero means not yet seeded from the estimate's external file ID start point.
		/// </summary>
		private uint _nextExtID;
		private bool _authAttempted;
		private ImageDownloaderExplorerPresenter _explorerPresenter;

		#endregion


		#region Static Methods

		/// <summary>
		/// Returns true when the client's "Property" address has street, postal code and city, plus
		/// a state for NorthAmerica or a county for CanadaFormat. Otherwise it returns true only if
		/// useGeoCode is set and both coordinate strings convert to non-zero values. For example,
		/// an empty street with latitude "45.1" and longitude "0" returns false.
		/// </summary>
		public static bool AerialImagesValidateAddress(ProjectDoc projDoc, bool useGeoCode)
		{
			AddressDoc addressDoc;
			projDoc.Contacts.Client.Addresses.Get("Property", out addressDoc); // can still return null
			if (addressDoc == null)
			{
				return false;
			}

			//red this minium address to get whether for which we could download imagery for
			bool cantDownloadImagery = string.IsNullOrEmpty(addressDoc.Street) || string.IsNullOrEmpty(addressDoc.Postal) || string.IsNullOrEmpty(addressDoc.City);
			bool formatRestrictions =
				(addressDoc.Format == Core.Data.AddressFormats.NorthAmerica && string.IsNullOrEmpty(addressDoc.State))
				||
				(addressDoc.Format == Core.Data.AddressFormats.CanadaFormat && string.IsNullOrEmpty(addressDoc.County));

			//If the address doesn't fit some minimum businesses requirements than check for the geocode
			//since we can still use that to get a picture
			if (cantDownloadImagery || formatRestrictions)
			{
				if (useGeoCode && !string.IsNullOrEmpty(addressDoc.Latitude) && !string.IsNullOrEmpty(addressDoc.Longitude))
				{
					double lat, lon;
					SysConvert.StringToDouble(addressDoc.Latitude, out lat);
					SysConvert.StringToDouble(addressDoc.Longitude, out lon);
					//valid lat/long
					if (!lat.EQ(0) && !lon.EQ(0))
					{
						return true;
					}
				}
				return false;
			}
			return true;
		}

		#endregion


		#region Public Methods

		/// <summary>
		/// Each call builds a fresh explorer model, seeding it from PreviewData only when an image
		/// is present, replaces ExplorerPresenter and subscribes to its coordinate changes. A
		/// second call leaves the handler attached to the earlier presenter.
		/// </summary>
		[NotNull]
		public ImageDownloaderExplorerPresenter CreateImageDownloaderExplorerPresenter()
		{
			ImageDownloaderExplorerModel model = new ImageDownloaderExplorerModel();
			if (PreviewData != null && PreviewData.PreviewImage != null)
			{
				model.Initialize(PreviewData);
			}

			ImageDownloaderExplorerPresenter presenter = new ImageDownloaderExplorerPresenter(model);

			ExplorerPresenter = presenter;
			ExplorerPresenter.LatitudeLongitude_Changed += ExplorerPresenterOnLatitudeLongitudeChanged;
			return presenter;
		}

		public override void CleanUpMemory()
		{
			// Only the event subscription is removed, so the explorer stops calling back into this
			// presenter.
			if (ExplorerPresenter != null)
			{
				// Do not dispose the ExplorerPresenter or its model, because
				// its properties --PreviewData and PreviewData.PreviewImage--
				// will be kept alive and be used later by another instance of
				// this very same ImageDownloaderExplorerPresenter's class.
				ExplorerPresenter.LatitudeLongitude_Changed -= ExplorerPresenterOnLatitudeLongitudeChanged;
			}

			base.CleanUpMemory();
		}

		/// <summary>
		/// Any coordinate change made in the explorer switches previews to the latitude/longitude
		/// request.
		/// </summary>
		private void ExplorerPresenterOnLatitudeLongitudeChanged(object sender, EventArgs eventArgs)
		{
			IsAddress = false;
		}

		//gets the image for the explorer view from the web server
		//leave this as a public method because ProjExport queries this
		//seeing if it has an image that it can add to the project
		public void GetImagePreviewAsync(bool clearCache)
		{
			//get the correct lat and long from the image explorer
			if (ExplorerPresenter != null && !ExplorerPresenter.Latitude.EQ(0, 0.000001))
			{
				// Marks the cache stale when the explorer latitude differs by more than 0.000001;
				// a zero explorer value is ignored. For example, 45.0 against 45.00001 differs by
				// 0.00001, so the cache is cleared.
				clearCache |= !Latitude.EQ(ExplorerPresenter.Latitude, 0.000001);
				Latitude = ExplorerPresenter.Latitude;
			}

			if (ExplorerPresenter != null && !ExplorerPresenter.Longitude.EQ(0, 0.000001))
			{
				clearCache |= !Longitude.EQ(ExplorerPresenter.Longitude, 0.000001);
				Longitude = ExplorerPresenter.Longitude;
			}

			// Cache entries are keyed only by zoom level ID, so they stand for one location and
			// must go when the location moves.
			if (clearCache && _model.PreviewCache != null)
			{
				_model.PreviewCache.Clear();
			}

			//look in the cache to see if we already have the data sitting around
			AerialImagePreviewData data;
			// A cache hit is used only when an explorer exists to show it; otherwise a download is
			// made even for a cached zoom level.
			if (_model.PreviewCache != null && _model.PreviewCache.TryGetValue(ZoomLevels[SelectedZoomLevelId].ID, out data) && ExplorerPresenter != null)
			{
				//update the image now
				PreviewData = data;
				ExplorerPresenter.PreviewData = PreviewData;
			}
			else
			{
				//download the image
				string uri;
				string postData;
				// Carries the address parts and current coordinates; it is also passed to
				// PostAsync as the state handed back to the callback.
				DownloadData zoomData = GetDownloadDataPreview();

				//using the address
				if (IsAddress)
				{
					// An address with no street and neither a postal code nor a city or state
					// raises the error, yet the request below is still built and posted.
					if (string.IsNullOrEmpty(zoomData.Street) &&
					    (string.IsNullOrEmpty(zoomData.Postal) || (string.IsNullOrEmpty(zoomData.City) && string.IsNullOrEmpty(zoomData.State))))
					{
						if (AerialImageDownload_Error != null) AerialImageDownload_Error(RS.CONTACT_ADDRESS_INCOMPLETE);
					}

					_model.AerialDownloader.GetPreviewByAddressUrl(out uri, out postData,
						AuthID,
						zoomData.Street,
						zoomData.City,
						zoomData.State,
						zoomData.Postal,
						zoomData.Country, ZoomLevels[SelectedZoomLevelId].ID);
				}
					//using the lat/lon
				else
				{
					//only download the image if we have a correct latitude and longitude
					if (Latitude.EQ(0) || Longitude.EQ(0))
					{
						// A zero latitude or longitude stops here, so no request is posted and
						// DownloadInProgress stays unchanged.
						if (AerialImageDownload_Error != null) AerialImageDownload_Error(RS.PROJ_UI_AERIAL_LAT_LON_INCOMPLETE);
						return;
					}
					_model.AerialDownloader.GetPreviewByLatLonUrl(out uri, out postData,
						AuthID,
						SysConvert.DoubleToString(zoomData.Latitude),
						SysConvert.DoubleToString(zoomData.Longitude),
						zoomData.Street,
						zoomData.City,
						zoomData.State,
						zoomData.Postal,
						zoomData.Country, ZoomLevels[SelectedZoomLevelId].ID);
				}

				//download using the posted information given
				AerialImageDownloader.PostAsync(GetPreviewByAddress_Complete, uri, postData, zoomData);
				// Set after PostAsync is called; UpdateImageDownloaderStatus clears it when the
				// reply is handled.
				DownloadInProgress = true;
				UpdateImageDownloaderStatus(RS.PROJ_UI_AERIAL_SEARCHING, false);
			}
		}

		/// <summary>
		/// Joins the street lines with single spaces and uses County as the state for CanadaFormat
		/// addresses. For example, Street "12 Main" and Street2 "Unit 3" give "12 Main Unit 3". A
		/// null address yields empty strings for every output.
		/// </summary>
		public static void GetAddress([CanBeNull] AddressDoc addressDoc, out string street, out string city, out string state, out string postal, out string country, out string formattedAddress)
		{
			if (addressDoc != null)
			{
				street = addressDoc.Street ?? "";
				if (!string.IsNullOrEmpty(addressDoc.Street2))
				{
					street = street + " " + addressDoc.Street2;
				}

				if (!string.IsNullOrEmpty(addressDoc.Street3))
				{
					street = street + " " + addressDoc.Street3;
				}

				city = addressDoc.City;

				state = addressDoc.Format == Core.Data.AddressFormats.CanadaFormat ? addressDoc.County : addressDoc.State;

				postal = addressDoc.Postal;
				// The country goes out as a two-letter code, while the formatted address uses the
				// full country name.
				country = CountryCode.GetCode2(addressDoc.Country);
				formattedAddress = addressDoc.FullyFormatted(false, Core.Data.Country.GetName(addressDoc.Country));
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
		/// The coordinates are copied even when the model has no address, so lat/lon requests work
		/// without one.
		/// </summary>
		[NotNull]
		private DownloadData GetDownloadDataPreview()
		{
			DownloadData data = new DownloadData(null);

			if (_model.Address != null)
			{
				string street;
				string city;
				string state;
				string postal;
				string country;
				string formattedAddress;

				GetAddress(_model.Address, out street, out city, out state, out postal, out country, out formattedAddress);

				data.Street = street;
				data.City = city;
				data.State = state;
				data.Postal = postal;
				data.Country = country;
				data.FormattedAddress = formattedAddress;
			}

			data.Latitude = Latitude;
			data.Longitude = Longitude;

			return data;
		}
		//background file input/output methods

		#region Web Server Communication

		//authenticate the user with the web server
		public void Authenticate()
		{
			if (!_authAttempted)
			{
				_authAttempted = true;
				DownloadInProgress = true;
				UpdateImageDownloaderStatus(RS.PROJ_UI_AERIAL_AUTHENTICATING, false);
				// The reply arrives in GetAuthentication_Complete; the in-progress flag set above
				// is cleared there.
				_model.AuthenticateUser(GetAuthentication_Complete);
			}
		}

		//move the pin on the map
		private void ChangeLocationButton_Click()
		{
			// The state is saved right after entering the mode, so CancelButton_Click can restore
			// the address mode, coordinates, pin and zoom.
			IsChangeLocationMode = true;

			//save the current address data in case we need to restore it later
			prevIsAddress = IsAddress;
			prevLat = Latitude;
			prevLon = Longitude;
			_prevPinPt = ExplorerPresenter == null ? new Point() : ExplorerPresenter.PinPoint;
			prevZoomLevelID = SelectedZoomLevelId;
		}

		//go into the edit mode for the aerials
		public void PreviewButton_Click()
		{
			// A new preview is requested only in change-location mode when both explorer
			// coordinates are non-zero and one differs from the current value by more than
			// 0.000001. The mode then ends either way.
			if (ExplorerPresenter == null)
			{
				return;
			}

			//only update the image if we somehow get a correct lat
			if (IsChangeLocationMode && !ExplorerPresenter.Latitude.EQ(0, 0.000001) && !ExplorerPresenter.Longitude.EQ(0, 0.000001) && (!ExplorerPresenter.Latitude.EQ(Latitude, 0.000001) || !ExplorerPresenter.Longitude.EQ(Longitude, 0.000001)))
			{
				//Didn't use the address
				IsAddress = false;
				//get image now
				Latitude = ExplorerPresenter.Latitude;
				Longitude = ExplorerPresenter.Longitude;
				GetImagePreviewAsync(true);
			}
			IsChangeLocationMode = false;

			//if the latitude or longitude is 0.0, fall back to the address
			if (ExplorerPresenter.Latitude.EQ(0, 0.000001) || ExplorerPresenter.Longitude.EQ(0, 0.000001))
			{
				// A zero explorer coordinate means no usable point was chosen, so the address is
				// used again.
				IsAddress = true;
			}
		}

		//go to the next mode, get the final purchase conformation from the web server and load the images into the project
		public void ContinueButton_Click()
		{
			// Without a package there is nothing to buy; without a confirm subscriber the purchase
			// is never started.
			if (string.IsNullOrEmpty(PackageID))
			{
				return;
			}

			if (ShowConfirmImageDownloadMessage != null)
			{
				string msg = RS.PROJ_UI_AERIAL_DISCLAIMER;
				msg += "\r\n\r\n" + RS.PROJ_UI_AERIAL_DISCLAIMER_IMAGES_DONT_TRANSFER;
				ShowConfirmImageDownloadMessage(msg, ConfirmPurchase_Complete, ShowMoreInfo);
			}
		}

		/// <summary>
		/// Runs only after the user accepts; sends the AuthID, the package ID and the project code,
		/// so _model.ProjDoc must be set by now.
		/// </summary>
		private void ConfirmPurchase_Complete()
		{
			//download the images
			string uri;
			string postData;
			_model.AerialDownloader.GetCompletePurchaseUrl(out uri, out postData,
				AuthID,
				PackageID,
				_model.ProjDoc.Info.ProjCode);
			AerialImageDownloader.PostAsync(ImagePurchase_Complete, uri, postData, null);
			DownloadInProgress = true;
			UpdateImageDownloaderStatus(RS.PROJ_UI_AERIAL_SAVING_IMAGES, false);
		}

		//cancel the aerial downloader
		private void CancelButton_Click()
		{
			if (IsChangeLocationMode)
			{
				IsChangeLocationMode = false;

				//switch the variables back to their previous states
				int changed = 0;
				// Each flag is 1 when the value moved by more than 0.000001. For example, a
				// latitude moving from 45.0 to 45.1 gives changed = 1, so a fresh preview is
				// fetched.
				changed |= Latitude.EQ(prevLat, 0.000001) ? 0 : 1;
				changed |= Longitude.EQ(prevLon, 0.000001) ? 0 : 1;
				//Restore UI state from History
				IsAddress = prevIsAddress;
				Latitude = prevLat;
				Longitude = prevLon;
				// IsChangeLocationMode was cleared first, so restoring the zoom here does not
				// start its own preview request.
				SelectedZoomLevelId = prevZoomLevelID;
				if (ExplorerPresenter != null)
				{
					ExplorerPresenter.Latitude = prevLat;
					ExplorerPresenter.Longitude = prevLon;
					ExplorerPresenter.PinPoint = _prevPinPt;
				}

				if (changed > 0)
				{
					GetImagePreviewAsync(true); //which also updates the PreviewImage
				}
			}
			else
			{
				// Outside change-location mode, Cancel closes the dialog.
				CloseWindow();
			}
		}

		//cancel as aerial image download
		private void CancelDownload_Click()
		{
			// Only sets the model flag; requests are not stopped from this class.
			DownloadCancelled = true; //kill all the web request in progress
		}

		//update the image downloader status strings
		private void UpdateImageDownloaderStatus(string status, bool finished)
		{
			// A finished status clears DownloadInProgress; this method never sets it to true.
			DownloadStatus = status;
			if (finished)
			{
				DownloadInProgress = false;
			}
		}

		//process the result from the web server when the user authenticates
		private void GetAuthentication_Complete([NotNull] HttpResponseCompleteEventArgs response, [CanBeNull] Ixrerio.Busi.DownloadData downloadData)
		{
			// The downloadData argument is dropped; only the response is forwarded to the
			// dispatcher.
			UIDispatch.BeginInvoke(
				(Action<HttpResponseCompleteEventArgs>)GetAuthentication_CompleteAction, response);
		}

		private void GetAuthentication_CompleteAction([NotNull] HttpResponseCompleteEventArgs r)
		{
			// The status is cleared before any check, so the progress indicator stops on every
			// outcome, errors included.
			UpdateImageDownloaderStatus(string.Empty, true);

			if (r.StatusCode != HttpStatusCode.OK)
			{
				if (AerialImageDownload_Error != null) AerialImageDownload_Error(RS.PROJ_UI_AERIAL_CONNECTION_FAILED);
				return;
			}

			//get the response and load it into a scaledXML Document
			try
			{
				string response = r.Response;
				Document xml = new Document();

				xml.ReadFromString(response, false);

				Element head = xml.HeadElement;
				if (head == null)
				{
					if (AerialImageDownload_Error != null) AerialImageDownload_Error(RS.PROJ_UI_AERIAL_CONNECTION_FAILED);
					return;
				}

				// On success the AuthID is stored, and a preview is fetched automatically only
				// when the model has an address.
				if (head.GetAttributeValue(TAG_ATTR_SUCCESS) == "1")
				{
					AuthID = head.GetAttributeValue(TAG_ATTR_AUTH_ID);
					if (_model.Address != null)
					{
						//use the passed in project address
						GetImagePreviewAsync(true);
					}
				}
				else
				{
					//if there is a authi error message, display it with the error event
					AerialImageDownloadErrorEventHandler d = AerialImageDownload_Error;
					// The server's message is preferred; an empty one falls back to the generic
					// connection failure text.
					string msg = head.GetAttributeValue(TAG_ATTR_MSG);
					if (d != null && !string.IsNullOrEmpty(msg))
					{
						d(msg);
					}
					else if (d != null) d(RS.PROJ_UI_AERIAL_CONNECTION_FAILED);
				}
			}
			catch
			{
				// Any exception while reading the reply is reported as a connection failure.
				if (AerialImageDownload_Error != null) AerialImageDownload_Error(RS.PROJ_UI_AERIAL_CONNECTION_FAILED);
			}
		}

		//process the result from the web server when the user wants to preview a map
		private void GetPreviewByAddress_Complete([NotNull] HttpResponseCompleteEventArgs response, [CanBeNull] Ixrerio.Busi.DownloadData downloadData)
		{
			UIDispatch.BeginInvoke(
				(Action<HttpResponseCompleteEventArgs>)GetPreviewByAddress_CompleteAction, response);
		}

		private void GetPreviewByAddress_CompleteAction([NotNull] HttpResponseCompleteEventArgs r)
		{
			UpdateImageDownloaderStatus("", true);

			//process the response
			try
			{
				string response = r.Response;
				Document xml = new Document();

				xml.ReadFromString(response, false);

				Element head = xml.HeadElement;
				if (head == null)
				{
					if (AerialImageDownload_Error != null) AerialImageDownload_Error(RS.PROJ_UI_AERIAL_ERROR_LOADING_IMAGES);
					return;
				}

				if (head.GetAttributeValue(TAG_ATTR_SUCCESS) == "1")
				{
					//make sure we have all four images
					PreviewData = AerialImageDownloader.LoadAerialImagePreview(head);
					if (NoImagesAvail)
					{
						AerialImageDownloadErrorEventHandler d = AerialImageDownload_Error;
						if (d != null) d(RS.PROJ_UI_AERIAL_IMAGES_NOT_AVAILABLE);
						return;
					}

					//update the image downloader image
					if (ExplorerPresenter != null)
					{
						ExplorerPresenter.PreviewData = PreviewData;
					}

					//Now save the PreviewData to the Cache
					if (!_model.PreviewCache.ContainsKey(ZoomLevels[SelectedZoomLevelId].ID))
					{
						_model.PreviewCache.Add(ZoomLevels[SelectedZoomLevelId].ID, PreviewData);
					}

					//update the download location
					DownloadLocation = IsAddress ? _model.Address.FullyFormatted(false, Core.Data.Country.GetName(_model.Address.Country)) : RS.PROJ_UI_AERIAL_LAT_LON(Latitude, Longitude);
					if (PreviewImageUpdatedEvent != null)
					{
						PreviewImageUpdatedEvent();
					}
				}
			}
			catch
			{
				if (AerialImageDownload_Error != null) AerialImageDownload_Error(RS.PROJ_UI_AERIAL_ERROR_LOADING_IMAGES);
			}
		}

		//process the images from the web server when the user wants to purchase a map
		private void ImagePurchase_Complete([NotNull] HttpResponseCompleteEventArgs response, [CanBeNull] Ixrerio.Busi.DownloadData downloadData)
		{
			UIDispatch.BeginInvoke(
				(Action<HttpResponseCompleteEventArgs>)ImagePurchase_CompleteAction, response);
		}

		/// <summary>
		/// Returns null when there is no estimate or its start point does not parse. The first call
		/// seeds from the start point with "EXT" removed and returns it unchanged, and later calls
		/// increment. For example, "EXT41" gives "EXT41", then "EXT42".
		/// </summary>
		private string GetNextExtID()
		{
			// could be called from AddImage before we have an estimate
			if (_model.EstData == null)
			{
				return null;
			}
			if (_nextExtID == 0)
			{
				// TryParse leaves _nextExtID at zero on failure, so the next call tries seeding
				// again.
				if (!uint.TryParse(_model.EstData.EstimateDoc.GetExtFileIDStartPoint().Replace("EXT", ""), out _nextExtID)) return null;
				return "EXT" + _nextExtID;
			}
			return "EXT" + (++_nextExtID);
		}

		private void ImagePurchase_CompleteAction([NotNull] HttpResponseCompleteEventArgs response)
		{
			UpdateImageDownloaderStatus("", true);

			//load the information into a scaledXML document
			string responseXML = response.Response;
			Document xml = new Document();
			xml.ReadFromString(responseXML, false);
			Element head = xml.HeadElement;
			if (head == null)
			{
				if (AerialImageDownload_Error != null) AerialImageDownload_Error(RS.PROJ_UI_AERIAL_CONNECTION_FAILED);
				return;
			}

			if (head.GetAttributeValue(TAG_ATTR_SUCCESS) == "1")
			{
				//loop through all the images
				Element providers = head.GetFirstChildByTag(TAG_PROVIDERS);
				int providerCount = providers.GetChildEleCount();
				// One import time, to the second, is shared by every image in this purchase.
				DateTime cur_DateTime = DateTime.Now;
				XWDateTime timeImported = new XWDateTime(cur_DateTime.Year, cur_DateTime.Month, cur_DateTime.Day, cur_DateTime.Hour, cur_DateTime.Minute, cur_DateTime.Second, SaveFormat.TwoDigitsMilliseconds);
				int imagesCount = 0; //count the number of images actually imported
				for (int provider = 0; provider < providerCount; provider++)
				{
					Element provider_ele = providers.GetNthChild(provider);
					// Children that are not PROVIDER elements are skipped; imageCount counts all
					// child elements, and non-IMG ones are skipped below.
					if (provider_ele.Tag != TAG_PROVIDER) continue;
					int imageCount = provider_ele.GetChildEleCount();
					ProviderData providerData = AerialImageDownloader.LoadImageProvider(provider_ele);
					int groupID = 0;
					if (_model.ProjDoc != null)
					{
						// One group ID per provider, taken from the project document, or 0 when
						// there is none.
						groupID = _model.ProjDoc.Info.AerialImages.NextAvailGroupID(); // first time this will be 0
					}

					for (int imageIndex = 0; imageIndex < imageCount; imageIndex++)
					{
						Element image = provider_ele.GetNthChild(imageIndex);
						if (image.Tag != TAG_IMAGE) continue;
						AerialImageData imageData = AerialImageDownloader.LoadAerialImage("0", DownloadLocation, image);

						// Adds the project information
						if (AddImage != null) AddImage(
							// ReSharper disable once PossibleNullReferenceException
							imageData.Image,
							imageData.Name,
							providerData.Name,
							imageData.DateTime,
							imageData.XScale,
							imageData.YScale,
							groupID,
							providerData.ID,
							true,
							timeImported,
							imageData.SearchAddress,
							imageData.Lat,
							imageData.Lon,
							imageData.Heading,
							GetNextExtID);

						// Counts each IMG element processed, whether or not AddImage has
						// subscribers.
						imagesCount++;
					}
				}

				if (imagesCount > 0 && ImagePurchaseComplete != null)
				{
					ImagePurchaseComplete(_model, imagesCount);
				}

				// The dialog closes only on a success reply; any other reply leaves it open
				// without raising an error.
				CloseWindow();
			}
		}

		#endregion

		#endregion
	}
}
