/*
 * Builds form-encoded POST requests for an aerial imagery service and turns its XML response
 * elements into data objects. An instance captures user, key, network and project values in one of
 * two ways: synchronously from the ini tables, or through CreateAerialImageDownloaderAsync, which
 * waits for four asynchronous lookups before creating it. The Get*Url methods pair a base URL with
 * a request body, and the preview and purchase bodies carry a caller-supplied authID. Post and
 * PostAsync send those bodies. The static Load* methods parse returned elements into ProviderData,
 * AerialImageData and AerialImagePreviewData.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Core.Sys;
using System.IO.Compression;
using Core.Sys.ScaledXML;
using System.IO;
using System.Text;
using System.Web;
using System.Threading;
using RetVal = System.Collections.Generic.KeyValuePair<bool, string>;
using Doc = System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Core.Interface.ITables.InstanceDataType, string>>;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Core.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Core.Interface.IDatabase;

namespace Ixrerio.Busi
{
    public class AerialImageDownloader
    {
        #region Private Properties
        
        /// <summary>
        /// Each Get*Url method puts one of these paths onto the helper URL from Urls.GetUrlHelper.
        /// </summary>
        private const string AUTH_URL = "/imagery/v3/authenticate";
        private const string PREVIEW_LAT_LON_URL = "/imagery/v3/getpreviewbylatlng";
        private const string PREVIEW_ADDRESS_URL = "/imagery/v3/getpreviewbyaddr";
        private const string CREATE_PURCHASE_URL = "/imagery/v3/createpurchase";

        /// <summary>
        /// These are the attribute names the Load* methods read from response elements. The parsing
        /// below turns a null attribute value into 0 or leaves the field unset.
        /// </summary>
        private static Core.Sys.XMLTag TAG_ATTRIBUTE_NAME = XMLTagStrings.GetTag("name");
        private static Core.Sys.XMLTag TAG_ATTRIBUTE_ID = XMLTagStrings.GetTag("id");
        private static Core.Sys.XMLTag TAG_ATTRIBUTE_XSCALE = XMLTagStrings.GetTag("xScale");
        private static Core.Sys.XMLTag TAG_ATTRIBUTE_YSCALE = XMLTagStrings.GetTag("yScale");
        private static Core.Sys.XMLTag TAG_ATTRIBUTE_HEADING = XMLTagStrings.GetTag("heading");
        private static Core.Sys.XMLTag TAG_ATTR_LATITUDE = XMLTagStrings.GetTag("lat");
        private static Core.Sys.XMLTag TAG_ATTR_LONGITUDE = XMLTagStrings.GetTag("lng");
        private static Core.Sys.XMLTag TAG_ATTR_UL_LAT = XMLTagStrings.GetTag("ulLat");
        private static Core.Sys.XMLTag TAG_ATTR_UL_LON = XMLTagStrings.GetTag("ulLng");
        private static Core.Sys.XMLTag TAG_ATTR_LR_LAT = XMLTagStrings.GetTag("lrLat");
        private static Core.Sys.XMLTag TAG_ATTR_LR_LON = XMLTagStrings.GetTag("lrLng");
        private static Core.Sys.XMLTag TAG_ATTR_DT = XMLTagStrings.GetTag("dt");
        private static Core.Sys.XMLTag TAG_ATTR_PACKAGE_ID = XMLTagStrings.GetTag("packageID");
        private static Core.Sys.XMLTag TAG_ATTR_OVERHEAD = XMLTagStrings.GetTag("overhead");
        private static Core.Sys.XMLTag TAG_ATTR_EXT_OVERHEAD = XMLTagStrings.GetTag("extOverhead");
        private static Core.Sys.XMLTag TAG_ATTR_NORTH = XMLTagStrings.GetTag("north");
        private static Core.Sys.XMLTag TAG_ATTR_SOUTH = XMLTagStrings.GetTag("south");
        private static Core.Sys.XMLTag TAG_ATTR_EAST = XMLTagStrings.GetTag("east");
        private static Core.Sys.XMLTag TAG_ATTR_WEST = XMLTagStrings.GetTag("west");
        /// <summary>
        /// These per-instance request values are set by a constructor and afterwards only read by
        /// the Get*Url methods.
        /// </summary>
        private long _xid;
        private string _profileCode;
        private string _version;
        private BuildProductEnum _buildType;
        private string _keyCode;
        private string _xnAddress;
        private string _cultureCode;
        private string _mfn;
        private string _claimNum;
        private string _projGUID;
        private string _xnEnvironment;
        /// <summary>
        /// Holds one or more ini values joined with '|' by GetXAIPAddressFromRecords.
        /// </summary>
        private string _ipAddresses;
        #endregion
        #region Constructors

        /// <summary>
        /// Reads the network address, environment, key and IP list synchronously from the ini
        /// tables. The temporary-address flag is discarded.
        /// </summary>
        public AerialImageDownloader(EstData estData, ICoreState coreState)
        {
            var projInfo = estData.Info;
            _profileCode = projInfo.ProfileCode;
            _version = projInfo.Version;
            _buildType = projInfo.BuildType;
            _cultureCode = coreState.CultureCode;
            _mfn = estData.XNetInfo.TransactionID;
            _claimNum = estData.Adm.CoverageLossInfo.Claim;
            _projGUID = projInfo.ProjectGUID;
            bool isTemporary;
            var iniFile = coreState.CoreTables;
            _xnAddress = IniFileRecord.GetXactNetAddress(iniFile, out isTemporary);
            IniFileRecord.GetXactNetEnvironment(iniFile, out _xnEnvironment);
            _keyCode = IniFileRecord.FormatCDKey(IniFileRecord.GetCDKey(iniFile));
            _ipAddresses = GetXAIPAddress(coreState);        
        }
        
        /// <summary>
        /// Takes every value ready-made. CreateAerialImageDownloaderAsync calls it once all its
        /// asynchronous lookups have reported.
        /// </summary>
        public AerialImageDownloader(string profileCode, string version, BuildProductEnum buildType, string keyCode, long xid,string xnAddress, 
                                     string cultureCode, string mfn,string claimNum, string ipAddress, string env, string projguid)
        {
            _profileCode = profileCode;
            _version = version;
            _buildType = buildType;
            _keyCode = keyCode;
            _xid = xid;
            _xnAddress = xnAddress;
            _cultureCode = cultureCode;
            _mfn = mfn;
            _claimNum = claimNum;
            _ipAddresses = ipAddress;
            _xnEnvironment = env;
            _projGUID = projguid;
        }
     
        /// <summary>
        /// Reads the plain values from estData up front, then starts four asynchronous ini lookups
        /// whose callbacks may arrive in any order. The downloader is created only after all four
        /// have reported. The xid cast requires state.UserRecord to be a UserSelectionItem.
        /// </summary>
        public static void CreateAerialImageDownloaderAsync(
            [NotNull]EstData estData, [NotNull]Action<AerialImageDownloader> onComplete)
        {
            var projInfo = estData.Info;
            var state = estData.Xm8State;
            var iniFile = state.CoreTables;
            string profileCode = projInfo.ProfileCode;
            string version = projInfo.Version;
            BuildProductEnum buildType = projInfo.BuildType;
            string cultureCode = state.CultureCode;
            string mfn = estData.XNetInfo.TransactionID;
            string claimNum = estData.Adm.CoverageLossInfo.Claim;
            string projGUID = projInfo.ProjectGUID;
            long xid = ((UserSelectionItem)state.UserRecord).Xid;
            // These single-element arrays are shared slots: each callback writes its result into
            // one, and the final constructor call reads them.
            var xnAddress = new string[1];
            var keyCode = new string[1];
            var ipAddress = new string[1];
            string[] xnEnv = new string[1];
            // Counts the reports. Interlocked.Increment keeps the count exact if callbacks run on
            // different threads, so when each lookup reports once, only the fourth report builds
            // the downloader. If any lookup never calls back, onComplete is never invoked.
            long actualCallbacks = 0;
            var createAndCallOnComplete = new Action(delegate()
                {
                    if (Interlocked.Increment(ref actualCallbacks) == 4)
                    {
                        SysAction.RunAction(onComplete, new AerialImageDownloader(profileCode, version, buildType, keyCode[0], xid,
                        xnAddress[0], cultureCode, mfn, claimNum, ipAddress[0], xnEnv[0], projGUID));
                    }                        
                });

            // As in the synchronous constructor, the temporary-address flag is ignored.
            IniFileRecord.GetXactNetAddressAsync(iniFile, delegate(string address, bool isTemporary)
                {
                    xnAddress[0] = address;
                    createAndCallOnComplete();
                });
            IniFileRecord.GetCDKeyAsync(iniFile, delegate(string cdKey)
                {
                    keyCode[0] = cdKey;
                    createAndCallOnComplete();
                });

            GetXAIPAddressAsync(state, delegate(string ipAddresses)
                {
                    ipAddress[0] = ipAddresses;
                    createAndCallOnComplete();
                });

            IniFileRecord.GetXactNetEnvironmentAsync(iniFile, delegate(bool o, string env)
                {
                    xnEnv[0] = env;
                    createAndCallOnComplete();
                });
        }
        #endregion
        
        #region Public Methods
        
        /// <summary>
        /// Each value is URL-encoded, and every pair but the last ends with '&amp;', so culture
        /// always closes the body. baseUrl is the helper URL with its path replaced by AUTH_URL.
        /// </summary>
        public void GetAuthenticationUrl([NotNull]out string baseUrl, [NotNull]out string postData)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("xid={0}&", HttpUtility.UrlEncode(_xid.ToString()));
            sb.AppendFormat("env={0}&", HttpUtility.UrlEncode(_xnEnvironment));
            sb.AppendFormat("keycode={0}&", HttpUtility.UrlEncode(_keyCode));
            sb.AppendFormat("xnAddr={0}&", HttpUtility.UrlEncode(_xnAddress));
            // The build type is sent as its integer enum value, not its name.
            sb.AppendFormat("buildType={0}&", HttpUtility.UrlEncode(SysConvert.IntToString((int)_buildType)));
            sb.AppendFormat("version={0}&", HttpUtility.UrlEncode(_version));
            sb.AppendFormat("profileCode={0}&", HttpUtility.UrlEncode(_profileCode));
            sb.AppendFormat("ip={0}&", HttpUtility.UrlEncode(_ipAddresses));
            sb.AppendFormat("culture={0}", HttpUtility.UrlEncode(_cultureCode));
            var url = Urls.GetUrlHelper(UrlEnum.ProfitEstPlus,BuildProductEnum.Unknown);
            url.Path = AUTH_URL;
            baseUrl = url.ToString();
            postData = sb.ToString();
        }

        /// <summary>
        /// Uses the same body scheme as GetAuthenticationUrl, with lat and lng passed as the
        /// caller's strings, not parsed numbers. zoom is added only for a non-null zoomID. It goes
        /// before culture so culture stays the last pair, with no trailing '&amp;'.
        /// </summary>
        public void GetPreviewByLatLonUrl(
            [NotNull]out string baseUrl, [NotNull]out string postData, [NotNull]string authID, [NotNull]string lat, 
            [NotNull]string lon, [NotNull]string street, [NotNull]string city, [NotNull]string state, [NotNull]string postal,
            [NotNull]string country, [NotNull]string zoomID)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("authID={0}&", HttpUtility.UrlEncode(authID));
            sb.AppendFormat("lat={0}&", HttpUtility.UrlEncode(lat));
            sb.AppendFormat("lng={0}&", HttpUtility.UrlEncode(lon));
            sb.AppendFormat("street={0}&", HttpUtility.UrlEncode(street));
            sb.AppendFormat("city={0}&", HttpUtility.UrlEncode(city));
            sb.AppendFormat("state={0}&", HttpUtility.UrlEncode(state));
            sb.AppendFormat("postal={0}&", HttpUtility.UrlEncode(postal));
            sb.AppendFormat("country={0}&", HttpUtility.UrlEncode(country));
            if (zoomID != null)
            {
                sb.AppendFormat("zoom={0}&", HttpUtility.UrlEncode(zoomID));
            }

            sb.AppendFormat("culture={0}", HttpUtility.UrlEncode(_cultureCode));
            var url = Urls.GetUrlHelper(UrlEnum.ProfitEstPlus,BuildProductEnum.Unknown);
            url.Path = PREVIEW_LAT_LON_URL;
            baseUrl = url.ToString();
            postData = sb.ToString();
        }
        
        /// <summary>
        /// Builds the same body as GetPreviewByLatLonUrl without the lat and lng pairs, and posts
        /// it to PREVIEW_ADDRESS_URL.
        /// </summary>
        public void GetPreviewByAddressUrl(
            [NotNull]out string baseUrl, [NotNull]out string postData, [NotNull]string authID, 
            [NotNull]string street, [NotNull]string city, [NotNull]string state, [NotNull]string postal,
            [NotNull]string country, [CanBeNull]string zoomID)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("authID={0}&", HttpUtility.UrlEncode(authID));
            sb.AppendFormat("street={0}&", HttpUtility.UrlEncode(street));
            sb.AppendFormat("city={0}&", HttpUtility.UrlEncode(city));
            sb.AppendFormat("state={0}&", HttpUtility.UrlEncode(state));
            sb.AppendFormat("postal={0}&", HttpUtility.UrlEncode(postal));
            sb.AppendFormat("country={0}&", HttpUtility.UrlEncode(country));
            if (zoomID != null)
            {
                sb.AppendFormat("zoom={0}&", HttpUtility.UrlEncode(zoomID));
            }

            sb.AppendFormat("culture={0}", HttpUtility.UrlEncode(_cultureCode));
            var url = Urls.GetUrlHelper(UrlEnum.ProfitEstPlus,BuildProductEnum.Unknown);
            url.Path = PREVIEW_ADDRESS_URL;
            baseUrl = url.ToString();
            postData = sb.ToString();
        }

        /// <summary>
        /// Combines the caller's authID, packageID and estname with the mfn, project GUID, claim
        /// number and profile code captured at construction.
        /// </summary>
        public void GetCompletePurchaseUrl(
            [NotNull]out string baseUrl, [NotNull]out string postData, [NotNull]string authID, [NotNull]string packageID, 
            [NotNull]string estname)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("authID={0}&", HttpUtility.UrlEncode(authID));
            sb.AppendFormat("packageID={0}&", HttpUtility.UrlEncode(packageID));
            sb.AppendFormat("mfn={0}&", HttpUtility.UrlEncode(_mfn));
            sb.AppendFormat("projguid={0}&", HttpUtility.UrlEncode(_projGUID));
            sb.AppendFormat("claimnum={0}&", HttpUtility.UrlEncode(_claimNum));
            sb.AppendFormat("estname={0}&", HttpUtility.UrlEncode(estname));
            sb.AppendFormat("profcode={0}&", HttpUtility.UrlEncode(_profileCode));
            sb.AppendFormat("culture={0}", HttpUtility.UrlEncode(_cultureCode));
            var url = Urls.GetUrlHelper(UrlEnum.ProfitEstPlus,BuildProductEnum.Unknown);
            url.Path = CREATE_PURCHASE_URL;
            baseUrl = url.ToString();
            postData = sb.ToString();
        }
        
        /// <summary>
        /// Synchronous counterpart of GetXAIPAddressAsync. Both read the same ini file, section and
        /// key, and share the joining logic.
        /// </summary>
        [NotNull]
        private static string GetXAIPAddress([NotNull]ICoreState coreState)
        {
            IIniFile iniFile = coreState.CoreTables.IniFile;
            var recs = iniFile.GetRecords("xcentral.ini", "XactNet", "IP Address");
            return GetXAIPAddressFromRecords(recs);
        }

        private static void GetXAIPAddressAsync([NotNull]ICoreState coreState, [NotNull]Action<string> onComplete)
        {
            IIniFile iniFile = coreState.CoreTables.IniFile;
            iniFile.GetRecordsAsync("xcentral.ini", "XactNet", "IP Address", delegate(IniFileRecord[] iniRecs)
                {
                    SysAction.RunAction(onComplete, GetXAIPAddressFromRecords(iniRecs));
                });            
        }

        /// <summary>
        /// Joins record values with '|' in enumeration order: A, B, C gives "A|B|C", and null
        /// records give an empty string. The separator is added only once the result is non-empty,
        /// so an empty leading value vanishes: "", B gives "B".
        /// </summary>
        [NotNull]
        private static string GetXAIPAddressFromRecords([CanBeNull]IEnumerable<IniFileRecord> iniRecs)
        {
            string ipAddresses = string.Empty;
            if (iniRecs != null)
            {
                foreach (IniFileRecord rec in iniRecs)
                {
                    if (ipAddresses.Length > 0)
                    {
                        ipAddresses = ipAddresses + "|" + rec.Value;
                    }
                    else
                    {
                        ipAddresses = rec.Value;
                    }
                }
            }

            return ipAddresses;
        }

        /// <summary>
        /// Reads only the name and id attributes. The provider returned starts with an empty Images
        /// list.
        /// </summary>
        [CanBeNull]
        public static ProviderData LoadImageProvider([CanBeNull]Element child)
        {
            if (child == null)
            {
                return null;
            }

            string name = child.GetAttributeValue(TAG_ATTRIBUTE_NAME);
            string id = child.GetAttributeValue(TAG_ATTRIBUTE_ID);

            return new ProviderData(name, id);
        }

        /// <summary>
        /// zoom and searchAddr come from the caller and everything else from the element. A missing
        /// or unparsable xScale, yScale or heading leaves 0. The element text must be valid base64,
        /// because Convert.FromBase64String throws otherwise, so a bad image body fails the whole
        /// load instead of yielding a partial object.
        /// </summary>
        [CanBeNull]
        public static AerialImageData LoadAerialImage(string zoom, string searchAddr, [CanBeNull]Element child)
        {
            if (child != null)
            {
                string id = child.GetAttributeValue(TAG_ATTRIBUTE_ID);
                string name = child.GetAttributeValue(TAG_ATTRIBUTE_NAME);

                string xScaleValue = child.GetAttributeValue(TAG_ATTRIBUTE_XSCALE);
                string yScaleValue = child.GetAttributeValue(TAG_ATTRIBUTE_YSCALE);

                string heading = child.GetAttributeValue(TAG_ATTRIBUTE_HEADING);

                string dt = child.GetAttributeValue(TAG_ATTR_DT);

                byte[] image = Convert.FromBase64String(child.Value);

                double xScale = 0;
                double yScale = 0;
                double headingVal = 0;

                double value;
                if (xScaleValue != null && SysConvert.StringToDouble(xScaleValue, out value))
                {
                    xScale = value;
                }

                if (yScaleValue != null && SysConvert.StringToDouble(yScaleValue, out value))
                {
                    yScale = value;
                }

                if (heading != null && SysConvert.StringToDouble(heading, out value))
                {
                    headingVal = value;
                }

                // ZoomLevelID receives the caller's zoom, and DateTime receives the raw dt string
                // without parsing.
                var ai = new AerialImageData(name, image, xScale, yScale, id, zoom, dt);
                ai.SearchAddress = searchAddr;
                ai.Heading = headingVal;
                
                // The server may also send lat/lon as part of the download, not only with the preview
                ai.LoadLatLon(
                    child.GetAttributeValue(TAG_ATTR_LATITUDE),
                    child.GetAttributeValue(TAG_ATTR_LONGITUDE),
                    child.GetAttributeValue(TAG_ATTR_UL_LAT),
                    child.GetAttributeValue(TAG_ATTR_UL_LON),
                    child.GetAttributeValue(TAG_ATTR_LR_LAT),
                    child.GetAttributeValue(TAG_ATTR_LR_LON));

                return ai;
            }

            return null;
        }

        /// <summary>
        /// Counts and bounds go through the AerialImagePreviewData helpers, so a missing or
        /// unparsable attribute becomes 0. The preview image text must be valid base64, just like
        /// the full image.
        /// </summary>
        [CanBeNull]
        public static AerialImagePreviewData LoadAerialImagePreview([CanBeNull]Element child)
        {
            if (child == null)
            {
                return null;
            }

            return new AerialImagePreviewData()
            {
                PackageID = child.GetAttributeValue(TAG_ATTR_PACKAGE_ID),
                PreviewImage = Convert.FromBase64String(child.Value),
                Overhead = AerialImagePreviewData.GetImageTypeCount(child.GetAttributeValue(TAG_ATTR_OVERHEAD)),
                ExtOverhead = AerialImagePreviewData.GetImageTypeCount(child.GetAttributeValue(TAG_ATTR_EXT_OVERHEAD)),
                North = AerialImagePreviewData.GetImageTypeCount(child.GetAttributeValue(TAG_ATTR_NORTH)),
                South = AerialImagePreviewData.GetImageTypeCount(child.GetAttributeValue(TAG_ATTR_SOUTH)),
                East = AerialImagePreviewData.GetImageTypeCount(child.GetAttributeValue(TAG_ATTR_EAST)),
                West = AerialImagePreviewData.GetImageTypeCount(child.GetAttributeValue(TAG_ATTR_WEST)),
                ULLat = AerialImagePreviewData.GetLatLonBound(child.GetAttributeValue(TAG_ATTR_UL_LAT)),
                ULLon = AerialImagePreviewData.GetLatLonBound(child.GetAttributeValue(TAG_ATTR_UL_LON)),
                LRLat = AerialImagePreviewData.GetLatLonBound(child.GetAttributeValue(TAG_ATTR_LR_LAT)),
                LRLon = AerialImagePreviewData.GetLatLonBound(child.GetAttributeValue(TAG_ATTR_LR_LON)),
            };
        }

        /// <summary>
        /// Posts synchronously through a new HttpUtils. If the post fails and no body came back,
        /// response becomes an empty string so callers need no null check. A successful call passes
        /// response through unchanged. statusCode is read after the post finishes.
        /// </summary>
        public static bool Post(string url, string postData, out string response, out HttpStatusCode statusCode)
        {
            HttpUtils httpUtil = new HttpUtils();

            bool result = httpUtil.Post(url, postData, out response);

            if (!result && response == null)
            {
                response = string.Empty;
            }

            statusCode = httpUtil.StatusCode;

            return result;
        }
        
        /// <summary>
        /// The handler is attached before the request starts so the completion event is not missed.
        /// dd is handed back with the response, so the callback can tell which request it belongs
        /// to. The return value is the one from HttpUtils.PostAsync.
        /// </summary>
        public static bool PostAsync(
            [NotNull]Action<HttpResponseCompleteEventArgs, DownloadData> OnComplete, string url, string postData, 
            DownloadData dd)
        {
            HttpUtils httpUtil = new HttpUtils();

            httpUtil.ResponseComplete += delegate(HttpResponseCompleteEventArgs r)
            {
                OnComplete(r, dd);
            };
            
            return httpUtil.PostAsync(url, postData);
        }

        /// <summary>
        /// Fetches a help URL template from instance data and fills {0}, {1} and {2} with product
        /// code, company type and profile code. A failed lookup, or any exception while filling the
        /// template, falls back to the Helps HTTPS URL, so onComplete always receives a URL.
        /// </summary>
        public static void GetMoreDetailsURL(EstData estData, Action<string> onComplete)
        {
            var state = estData.Xm8State;
            int productCode = (int) state.InstanceProduct;
            int companyType = (int)state.CompanyType;
            // A null profile code becomes empty, so its placeholder formats as nothing.
            string profileCode = state.ProfileCode ?? string.Empty;

            state.CoreTables.InstanceData.GetAsync(InstanceDataType.EstPlusHelpURL, string.Empty,
            delegate(bool retVal, string desc, byte[] doc)
            {
                string url = null;
                if (retVal)
                {
                    url = desc;
                    try
                    {
                        // This swap must come before string.Format: with only three arguments,
                        // Format would throw on an unreplaced {3}.
                        if (url.Contains("v={3}")) // V value has to dynamine according to current EE version. So replacing that with current build version.
                        {
                            // Format of current version is 2.24.1456341500728, so replace . with _
                            string version = VersionData.CurrentVersionActualValue;
                            version = version.Replace('.', '_');
                            url = url.Replace("v={3}", "v=" + version);
                        }
                        // An unmatched brace, or a placeholder index above 2, makes string.Format
                        // throw and sends control to the fallback below.
                        url = string.Format(url, productCode, companyType, profileCode);
                    }
                    catch (Exception)
                    {
                        url = Urls.GetURL(UrlEnum.Helps, UrlPrefixEnum.HTTPS, BuildProductEnum.Unknown);
                    }
                }
                else
                {
                    url = Urls.GetURL(UrlEnum.Helps, UrlPrefixEnum.HTTPS, BuildProductEnum.Unknown);
                }
                onComplete(url);
            });        
        }
        #endregion
    }
}
