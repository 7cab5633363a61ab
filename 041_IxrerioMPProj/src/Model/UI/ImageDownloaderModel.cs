using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Core.Data;
using System.Windows.Threading;


namespace Ixrerio.MP.Proj.Model.UI
{
    /// <summary>
    /// Screen model for the aerial image download dialog: holds the property location, the zoom
    /// choices and the downloader used to sign in to the imaging service.
    /// </summary>
    public class ImageDownloaderModel : IModel
    {
        //creates AerialImageDownloader. Allows for easier testing
        private readonly Action<Action<AerialImageDownloader>> _aerialImageDownloaderCreator;

        private const int MAX_ZOOM = 23;
        private const int MIN_ZOOM = 15;
        private const int DEFAULT_ZOOM = 19;
        /// <summary>
        /// Subtracted from each service zoom level to get the number shown in the combobox, so 15
        /// shows as 1 and 23 shows as 9.
        /// </summary>
        private const int ZOOM_LEVEL_OFFSET = 14;

        /// <summary>
        /// AerialImage preview images keyed by Id/Zoom (returned from AerialImage REST service)
        /// </summary>
        [CanBeNull]
        public Dictionary<string, AerialImagePreviewData> PreviewCache { get; [CanBeNull]private set; }
        
        /// <summary>
        /// Json authentication string received from server (must recv prior to using services)
        /// </summary>
        [NotNull]
        public string AuthID { get; [NotNull]set; }

        /// <summary>
        /// Entire response received from aerial preview service call (returned from AerialImage REST service)
        /// </summary>
        [CanBeNull]
        public AerialImagePreviewData PreviewData { get; [CanBeNull]set; }

        /// <summary>
        /// The property address to download aerial images for
        /// </summary>
        [CanBeNull]
        public AddressDoc Address { get; [CanBeNull]set; }



        /// <summary>
        /// Stays null until AuthenticateUser's callback runs, so nothing may use it before
        /// authentication has started and the downloader has been delivered.
        /// </summary>
        public AerialImageDownloader AerialDownloader { get; private set; }

        /// <summary>
        /// Zoom levels for combobox (UI level). Includes both
        /// magnification and the right-aligned zoom level # to show
        /// </summary>
        public List<AerialZoomLevel> ZoomLevels { get; set; }

        /// <summary>
        /// Index of currently selected zoom level
        /// </summary>
        public int SelectedZoomLevelId { get; set; }


        #region Properties

        public Dispatcher UIDispatch { get; private set; }

        public bool IsAddress { get; set; }

        public double Longitude { get; set; }

        public double Latitude { get; set; }

        public bool DownloadCancelled { get; set; }

        public bool DownloadInProgress { get; set; }

        public string DownloadStatus { get; set; }

        public string DownloadLocation { get; set; }

        public bool ShowDownloadCancelButton { get; set; }

        [NotNull]
        public ProjectDoc ProjDoc { get; private set; }

        public bool IsChangeLocationMode { get; set; }

        public bool IsSaveLogin { get; set; }
        public bool UseGeoCode { get; set; }
        #endregion Properties

        /// <summary>
        /// Builds the downloader asynchronously from the estimate data; the dispatcher captured
        /// here is whichever thread constructs the model, so construct it on the UI thread.
        /// </summary>
        public ImageDownloaderModel([NotNull] EstData estData)
        {
            ProjDoc = estData;
            UseGeoCode = estData.Xm8State.ProjDefaults.UseGeoCodeDownloadAerialImages;
            PreviewCache = new Dictionary<string, AerialImagePreviewData>();
            LoadZoomLevels();
            _aerialImageDownloaderCreator =  onComplete  => AerialImageDownloader.CreateAerialImageDownloaderAsync(estData, onComplete);
            UIDispatch = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Overload that takes every connection value directly and builds the downloader
        /// synchronously instead of going through the estimate, which lets it be used without an
        /// EstData.
        /// </summary>
        public ImageDownloaderModel([NotNull] ProjectDoc projDoc,
            bool useGeoCode,
            string profileCode,
            string version,
            BuildProductEnum buildType,
            string keyCode,
            long xid,
            string xnAddress,
            string cultureCode,
            string mfn,
            string claimNum,
            string ipAddress,
            string env,
            string projGuid)
        {
            ProjDoc = projDoc;
            UseGeoCode = useGeoCode;
            _aerialImageDownloaderCreator = onComplete => {
                var downloader = new AerialImageDownloader(
                    profileCode,
                    version,
                    buildType,
                    keyCode,
                    xid,
                    xnAddress,
                    cultureCode,
                    mfn,
                    claimNum,
                    ipAddress,
                    env,
                    projGuid);
                // The callback runs immediately on the calling thread, unlike the estimate-based
                // constructor where it runs when the asynchronous creation finishes.
                onComplete.RunAction(downloader);
            };
            PreviewCache = new Dictionary<string, AerialImagePreviewData>();
            LoadZoomLevels();
            UIDispatch = Dispatcher.CurrentDispatcher;
        }


        public void Initialize()
        {
            // Defaults to address mode; LoadLatLonFromAddress turns this off only when usable
            // coordinates are stored.
            IsAddress = true;

            // Set the address object (there is only one)
            if (ProjDoc != null)
            {
                AddressDoc address;
                // Only one "Property" address is kept per client; if none exists an empty one is
                // created and added to the project so the dialog always has an address to edit.
                ProjDoc.Client.Addresses.Get("Property", out address);
                if (address == null)
                {
                    address = new AddressDoc()
                        {
                            Type = "Property"
                        };
                    ProjDoc.Client.Addresses.Add(address);
                }
                Address = address;
                // With geocoding off, any stored latitude and longitude are ignored and the
                // download is driven by the street address.
                if (UseGeoCode)
                {
                    LoadLatLonFromAddress();
                }
            }
        }

        /// <summary>
        /// Reads the stored coordinates as strings; a null string is passed as empty so the
        /// conversion gets a value.
        /// </summary>
        private void LoadLatLonFromAddress()
        {
            double lat ;
            SysConvert.StringToDouble(Address.Latitude==null?string.Empty:Address.Latitude, out lat);
            double lon;
            SysConvert.StringToDouble(Address.Longitude == null ? string.Empty : Address.Longitude, out lon);
            // Zero counts as "no coordinate", so an address with either value missing or 0 stays
            // in address mode and Latitude/Longitude are left unchanged.
            if (lat.EQ(0) || lon.EQ(0))
            {
                return;
            }
            Latitude = lat;
            Longitude = lon;
            IsAddress = false;
        }

        /// <summary>
        /// Load zoom levels (15 thru 23)
        /// </summary>
        public void LoadZoomLevels()
        {
            // Rebuilds the list from scratch, so calling this again does not duplicate entries.
            ZoomLevels = new List<AerialZoomLevel>();
            var currIndex = -1;
            // Upper bound is MAX_ZOOM + 1 so that 23 is included, giving nine levels from 15 to
            // 23.
            for (int i = MIN_ZOOM; i < MAX_ZOOM + 1; ++i)
            {
                // Show right aligned numbers 1 thru 9 for aerial image service (could change)
                var level =new AerialZoomLevel(SysConvert.IntToString(i - ZOOM_LEVEL_OFFSET), SysConvert.IntToString(i));
                ZoomLevels.Add(level);
                ++currIndex;

                // Select the default zoom level
                if (i == DEFAULT_ZOOM)
                {
                    // DEFAULT_ZOOM 19 is the fifth level, so the selected index becomes 4; the
                    // index points into ZoomLevels, not a zoom number.
                    SelectedZoomLevelId = currIndex;
                }
            }
        }


        /// <summary>
        /// Authenticate user and set AerialDownloader
        /// Use <see ref="GetAuthenticationComplete"/> for the callback
        /// which contains authenticationResult and downloadData
        /// </summary>
        /// <param name="GetAuthenticationComplete">Will contain the necessary authenticationResult (key) and downloadData needed for additional requests</param>
        internal void AuthenticateUser([NotNull] Action<HttpResponseCompleteEventArgs, DownloadData> GetAuthenticationComplete)
        {
            // The downloader may arrive later on another callback, so AerialDownloader is set, and
            // the sign-in request posted, only inside this continuation.
            _aerialImageDownloaderCreator.RunAction(aerialDownloader =>
            {
               if (aerialDownloader == null)
               {
                   throw new ArgumentNullException("aerialDownloader");
               }

               AerialDownloader = aerialDownloader;

               string url;
               string method;
               AerialDownloader.GetAuthenticationUrl(out url, out method);


               // The authentication URL and HTTP method come from the downloader, and the response
               // goes straight to the caller's callback.
               AerialImageDownloader.PostAsync(GetAuthenticationComplete, url,method, null);
            });
        }
    }
}
