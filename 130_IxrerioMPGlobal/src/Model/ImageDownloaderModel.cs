using SysMathExt = Core.Sys.SysMathExt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Global.Model
{
    /// <summary>
    /// Model class to handle interactions with the downloader.
    /// </summary>
    public class ImageDownloaderModel : Core.Sys.IModel
    {
        /// <summary>
        /// The maximum value for the zoom level, if changed remember to change on the web server.
        /// </summary>
        private const Int32 MAX_ZOOM = 23;

        /// <summary>
        /// The minimum value for the zoom level, if changed remember to change on the web server.
        /// </summary>
        private const Int32 MIN_ZOOM = 15;

        /// <summary>
        /// The default value for the zoom level, if changed remember to change on the web server.
        /// </summary>
        private const Int32 DEFAULT_ZOOM = 19;

        /// <summary>
        /// The zoom level offset, if changed remember to change on the web server.
        /// </summary>
        private const Int32 ZOOM_LEVEL_OFFSET = 14;

        /// <summary>
        /// Method used to create AerialImageDownloader object only once.
        /// </summary>
        private readonly Action<Action<AerialImageDownloader>> _aerialImageDownloaderCreator;

        /// <summary>
        /// Gets or sets a cache of street level names and urls downloaded from the server.
        /// </summary>
        [CanBeNull]
        public Dictionary<string, AerialImagePreviewData> PreviewCache { get; [CanBeNull] private set; }

        /// <summary>
        /// Gets or sets an encrypted XID profile authentication ID.
        /// </summary>
        [NotNull]
        public String AuthID { get; [NotNull] set; }

        /// <summary>
        /// Gets or sets the data used to preview the aerial image.
        /// </summary>
        [CanBeNull]
        public AerialImagePreviewData PreviewData { get; [CanBeNull] set; }

        /// <summary>
        /// Gets or sets the address of the property.
        /// </summary>
        [CanBeNull]
        public AddressDoc Address { get; [CanBeNull] set; }

        /// <summary>
        /// Gets or sets the aerial image downloader class object.
        /// </summary>
        public AerialImageDownloader AerialDownloader { get; private set; }

        /// <summary>
        /// Gets or sets the list of zoom levels for the aerial image downloader.
        /// </summary>
        public List<AerialZoomLevel> ZoomLevels { get; set; }

        /// <summary>
        /// Gets or sets the current zoom id for the aerial image downloader.
        /// </summary>
        public Int32 SelectedZoomLevelId { get; set; }

        /// <summary>
        /// Gets or sets the UI thread to run all the image downloads on.
        /// </summary>
        public Dispatcher UIDispatch { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether is address.
        /// </summary>
        public Boolean IsAddress { get; set; }

        /// <summary>
        /// Gets or sets the longitude for the image being downloaded.
        /// </summary>
        public Double Longitude { get; set; }

        /// <summary>
        /// Gets or sets the latitude for the image being downloaded.
        /// </summary>
        public Double Latitude { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the current download should be canceled.
        /// </summary>
        public Boolean DownloadCancelled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether there is currently a download in progress.
        /// </summary>
        public Boolean DownloadInProgress { get; set; }

        /// <summary>
        /// Gets or sets the current status of the downloader.
        /// </summary>
        public String DownloadStatus { get; set; }

        /// <summary>
        /// Gets or sets the current download location.
        /// </summary>
        public String DownloadLocation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether cancel button should be shown.
        /// </summary>
        public Boolean ShowDownloadCancelButton { get; set; }

        /// <summary>
        /// Gets or sets the data for the estimate model.
        /// </summary>
        [NotNull]
        public ProjectDoc ProjDoc { get; private set; }

        /// <summary>
        /// Gets or sets an ESTData class object.
        /// </summary>
        public EstData EstData { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether change city/state text should be shown.
        /// </summary>
        public Boolean IsChangeLocationMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Login information should be saved between connections.
        /// </summary>
        public Boolean IsSaveLogin { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether use geo code for downloads.
        /// </summary>
        public Boolean UseGeoCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDownloaderModel" /> class.
        /// </summary>
        /// <param name="estData">The Estimate data object.</param>
        public ImageDownloaderModel([NotNull] EstData estData)
        {
            // The first constructor reads the project document and the geo-code default from the
            // estimate data; the downloader itself is only created later, asynchronously, when
            // AuthenticateUser runs.
            this.ProjDoc = estData.EstimateDoc;
            this.UseGeoCode = estData.Xm8State.ProjDefaults.UseGeoCodeDownloadAerialImages;
            this.PreviewCache = new Dictionary<String, AerialImagePreviewData>();
            this.LoadZoomLevels();
            // Deferred so no downloader is built until sign-in; each call to this creator starts a
            // new asynchronous creation.
            this._aerialImageDownloaderCreator = onComplete => AerialImageDownloader.CreateAerialImageDownloaderAsync(estData, onComplete);
            this.EstData = estData;
            // Captures the dispatcher of the constructing thread, so the model must be built on
            // the UI thread for downloads to be marshalled there.
            this.UIDispatch = Dispatcher.CurrentDispatcher;
        }

#if false // No caller; Ixrerio.Busi's AerialImageDownloader takes an IP address where this passes a UrlHelper, and Core.Data's BuildProductEnum.
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDownloaderModel" /> class.
        /// </summary>
        /// <param name="projDoc">The project document from the estimate.</param>
        /// <param name="estData">The estimate data.</param>
        /// <param name="useGeoCode">A value indicating whether to use the geographic code to locate the property.</param>
        /// <param name="profileCode">The profile code of the chosen profile.</param>
        /// <param name="version">The version of the chosen profile.</param>
        /// <param name="buildType">The build type for the program.</param>
        /// <param name="keyCode">The registration key for the XMF.</param>
        /// <param name="xid">The xid of the user logging into the application.</param>
        /// <param name="xnAddress">The email address of the user logging into the application.</param>
        /// <param name="cultureCode">The user culture code.</param>
        /// <param name="mfn">The project MFN.</param>
        /// <param name="claimNum">The claim number for the claim loaded into the estimate.</param>
        /// <param name="env">The assignment source.</param>
        /// <param name="projGuid">THe project guide for the current estimate.</param>
        /// <param name="url">The url help for the current estimate.</param>
        public ImageDownloaderModel(
            [NotNull] ProjectDoc projDoc,
            EstData estData,
            Boolean useGeoCode,
            String profileCode,
            String version,
            BuildProductEnum buildType,
            String keyCode,
            Int64 xid,
            String xnAddress,
            String cultureCode,
            String mfn,
            String claimNum,
            String env,
            String projGuid,
            UrlHelper url)
        {
            this.ProjDoc = projDoc;
            this.UseGeoCode = useGeoCode;
            this.EstData = estData;
            // This constructor builds the downloader synchronously from the supplied sign-in
            // values but still reports it through the callback, so AuthenticateUser behaves the
            // same for both constructors.
            this._aerialImageDownloaderCreator = onComplete =>
                {
                    var aerialDownloader = new AerialImageDownloader(profileCode, version, buildType, keyCode, xid, xnAddress, cultureCode, mfn, claimNum, env, projGuid, url);
                    SysAction.RunAction(onComplete, aerialDownloader);
                };

            this.PreviewCache = new Dictionary<String, AerialImagePreviewData>();
            this.LoadZoomLevels();
            this.UIDispatch = Dispatcher.CurrentDispatcher;
        }
#endif

        /// <summary>
        /// Initializes the model with start up information.
        /// </summary>
        public void Initialize()
        {
            this.IsAddress = true;
            // Without a project document there is no address to load, so the model stays in
            // address mode with no coordinates.
            if (ProjDoc == null)
            {
                return;
            }

            AddressDoc addressDoc;
            // Finds the client's address typed "Property"; when absent, one is added to the
            // project document so later edits have somewhere to land.
            ProjDoc.Contacts.Client.Addresses.Get("Property", out addressDoc);
            if (addressDoc == null)
            {
                addressDoc = new AddressDoc { Type = "Property" };
                ProjDoc.Contacts.Client.Addresses.Add(addressDoc);
            }

            this.Address = addressDoc;
            if (this.UseGeoCode)
            {
                // Coordinates only replace address mode when geo-coding is enabled and both values
                // are non-zero.
                this.LoadLatLonFromAddress();
            }
        }

        /// <summary>
        /// Loads the latitude and longitude from the address
        /// </summary>
        private void LoadLatLonFromAddress()
        {
            Double latitude;
            // Missing values parse as an empty string, which leaves the coordinate at zero and
            // keeps address mode.
            SysConvert.StringToDouble(Address.Latitude ?? String.Empty, out latitude);

            Double longitude;
            SysConvert.StringToDouble(Address.Longitude ?? String.Empty, out longitude);

            // Zero is treated as "not set", so a property exactly on the equator or prime meridian
            // is also located by address.
            if (SysMathExt.EQ(latitude, 0.0) || SysMathExt.EQ(longitude, 0.0))
            {
                return;
            }

            this.Latitude = latitude;
            this.Longitude = longitude;
            this.IsAddress = false;
        }

        /// <summary>
        /// Loads in the list of zoom levels.
        /// </summary>
        public void LoadZoomLevels()
        {
            this.ZoomLevels = new List<AerialZoomLevel>();
            // Builds one entry per zoom from 15 to 23 inclusive, nine in all; the displayed value
            // is shifted by the offset, so zoom 15 shows as 1 and zoom 23 as 9.
            for (int i = MIN_ZOOM; i < (MAX_ZOOM + 1); i++)
            {
                AerialZoomLevel zoomLevel = new AerialZoomLevel(SysConvert.IntToString(i - ZOOM_LEVEL_OFFSET), SysConvert.IntToString(i));
                this.ZoomLevels.Add(zoomLevel);
                if (i == DEFAULT_ZOOM)
                {
                    // The selection is a list index, not a zoom value: the default 19 sits at
                    // index 4 (19 - 15).
                    this.SelectedZoomLevelId = this.ZoomLevels.Count - 1;
                }
            }
        }

        /// <summary>
        /// Authenticates the user with our download server.
        /// </summary>
        /// <param name="getAuthenticationComplete">The action to call when the authentication is completed.</param>
        internal void AuthenticateUser([NotNull] Action<HttpResponseCompleteEventArgs, DownloadData> getAuthenticationComplete)
        {
            SysAction.RunAction(this._aerialImageDownloaderCreator, aerialDownloader =>
            {
                // A failed creation surfaces as an exception inside the callback rather than a
                // silent no-op.
                if (aerialDownloader == null)
                {
                    throw new ArgumentNullException(nameof(aerialDownloader));
                }

                // Stored before posting so later requests reuse the same authenticated downloader.
                this.AerialDownloader = aerialDownloader;
                this.AerialDownloader.GetAuthenticationUrl(out var url, out var data);
                AerialImageDownloader.PostAsync(getAuthenticationComplete, url, data, null);
            });
        }
    }
}
