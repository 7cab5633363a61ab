using System;
using System.Diagnostics;
using System.Reflection;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    /// <summary>
    /// Summary description for ResourceBuildInfo.
    /// </summary>
    public class ResourceBuildInfo
    {
        #region Public properties

        /// <summary>
        /// Set from the chosen assembly's AssemblyName version rather than from the file version
        /// that won the scan, so the two can differ.
        /// </summary>
        public string BuildNumber { get; private set; }
        public string BuildRevision { get; private set; }
        public string ExeVersion { get; private set; }
        public string MajorVersion { get; private set; }
        public string MinorVersion { get; private set; }
        public string BaseMinorVersion { get; private set; }
        /// <summary>
        /// The XactNet major plus the minor; for example XactNet "9" with minor "1" gives "9.1".
        /// </summary>
        public string XactNetExeVersion { get; private set; }
        public string XactNetMajor { get; private set; }
        public string RevisionControl { get; private set; }
        /// <summary>
        /// Stays null when the chosen assembly carries no AssemblyCopyrightAttribute.
        /// </summary>
        public string CopyrightYears { get; private set; }
        /// <summary>
        /// Loaded lazily from VersionsLookup.xml beside the executing assembly; when that file is
        /// absent, an empty document is kept and is not reloaded later. Setting it clears the
        /// rendered display strings, so they are rebuilt against the new lookup.
        /// </summary>
        public VersionDataDoc VersionDataDoc
        {
            get
            {
                if (_versionDataDoc == null)
                {
                    _versionDataDoc = new VersionDataDoc();
                    var path = System.IO.Path.Combine(Paths.ExecutingAssemblyPath, "VersionsLookup.xml");
                    if (System.IO.File.Exists(path))
                        _versionDataDoc.Load(path, false);
                }
                return _versionDataDoc;
            }
            set
            {
                _versionDataDoc = value;
                ResetDisplay();
            }
        }

        /// <summary>
        /// The five display getters share one scheme: a null backing field means stale, and the
        /// first read of any of them rebuilds all five through InitializeDisplay.
        /// </summary>
        [NotNull]
        public string DisplayApplication
        {
            get
            {
                if (_displayApplication == null)
                    InitializeDisplay();
                return _displayApplication;
            }
        }
        public string DisplayProduct
        {
            get
            {
                if (_displayProduct == null)
                    InitializeDisplay();
                return _displayProduct;
            }
        }
        public string DisplayProductAbbreviated
        {
            get
            {
                if (_displayProductAbbreviated == null)
                    InitializeDisplay();
                return _displayProductAbbreviated;
            }
        }
        public string DisplayProductHistorical
        {
            get
            {
                if (_displayProductHistorical == null)
                    InitializeDisplay();
                return _displayProductHistorical;
            }
        }
        public string DisplayProductHistoricalAbbreviated
        {
            get
            {
                if (_displayProductHistoricalAbbreviated == null)
                    InitializeDisplay();
                return _displayProductHistoricalAbbreviated;
            }
        }
        #endregion

        /// <summary>
        /// Construction does all the resource parsing and the folder scan, so creating an instance
        /// reads from disk.
        /// </summary>
        public ResourceBuildInfo(BuildProductEnum product)
        {
            Initialize(product);
        }

        static readonly XMLTag TAG_MAJOR = XMLTagStrings.GetTag("Major");
        static readonly XMLTag TAG_MINOR = XMLTagStrings.GetTag("Minor");
        static readonly XMLTag TAG_BASE_MINOR = XMLTagStrings.GetTag("BaseMinor");
        static readonly XMLTag TAG_XACTNET = XMLTagStrings.GetTag("XactNet");
        static readonly XMLTag TAG_TYPE = XMLTagStrings.GetTag("Type");
        static readonly XMLTag TAG_DISPLAY_APPLICATION = XMLTagStrings.GetTag("DisplayApplication");
        static readonly XMLTag TAG_DISPLAY_PRODUCT_FULL = XMLTagStrings.GetTag("DisplayProductFull");
        static readonly XMLTag TAG_DISPLAY_PRODUCT_ABBREV = XMLTagStrings.GetTag("DisplayProductAbbreviated");
        static readonly XMLTag TAG_DISPLAY_PRODUCT_DUAL_LICENSE_FULL = XMLTagStrings.GetTag("DisplayProductDualLicenseFull");
        static readonly XMLTag TAG_DISPLAY_DUAL_LICENSE_ABBREV = XMLTagStrings.GetTag("DisplayProductDualLicenseAbbreviated");

        /// <summary>
        /// Each display string has an Original template, as read from the resource, and a rendered
        /// copy; ResetDisplay clears only the rendered copies.
        /// </summary>
        string _displayApplicationOriginal;
        string _displayApplication;

        string _displayProductOriginal;
        string _displayProduct;
        
        string _displayProductAbbreviatedOriginal;
        string _displayProductAbbreviated;

        string _displayProductHistoricalOriginal;
        string _displayProductHistorical;
        
        string _displayProductHistoricalAbbreviatedOriginal;
        string _displayProductHistoricalAbbreviated;
        private VersionDataDoc _versionDataDoc;

        private void Initialize(BuildProductEnum product)
        {
            // Reads from this assembly's embedded resources and calls CleanUp on the ResourceBase
            // once the XML has been read.
            var res = new ResourceBase("Core.Data", typeof(ResourceBuildInfo).Assembly);
            SetFromDoc(product, res.GetXmlResource("xml.BuildNumbers.xml"));
            
            res.CleanUp();
        }

        /// <summary>
        /// Maps a product to the Type text searched for in BuildNumbers.xml; Unknown, or any value
        /// not listed, gives an empty string.
        /// </summary>
        internal static String TypeFromProduct(BuildProductEnum product)
        {
            switch (product)
            {
                case BuildProductEnum.Online:
                    return "Online";
                case BuildProductEnum.Remodelers:
                    return "Remodelers";
                case BuildProductEnum.SolveLio:
                    return "SolveLio";
                case BuildProductEnum.Jalterel:
                    return "Jalterel";
                case BuildProductEnum.Global:
                    return "Global";
                default:
                    return String.Empty;
            }
        }

        private void SetFromDoc(BuildProductEnum product, Document doc)
        {
            var type = TypeFromProduct(product);
            // Takes the first child whose Type text equals the product's type; if none matches,
            // SetFromElement never runs and the version and display fields stay null.
            for (var ele = doc.HeadElement.FirstChild; ele != null; ele = ele.NextSib)
            {
                if (GetElementTextIfExists(ele.GetFirstChildByTag(TAG_TYPE)) == type)
                {
                    SetFromElement(ele);
                    break;
                }
            }
        }

        private static string GetCopyrightYears(string copyright)
        {
            string firstYear = null;
            string year = null;
            foreach (var ele in copyright.Split(' '))
            {
                var years = ele.Split('-');
                int yearValue;
                if (years.Length == 2 && int.TryParse(years[0], out yearValue) && int.TryParse(years[1], out yearValue))
                    firstYear = ele;
                else if (int.TryParse(ele, out yearValue))
                    year = ele;
            }

            // In the event we don't check to see if the thing could be parsed as an int,
            // fallback to system year
            return firstYear ?? year ?? DateTime.Now.Year.ToString();
        }

        private void SetFromElement(Element ele)
        {
            MajorVersion = GetElementTextIfExists(ele[TAG_MAJOR]);
            MinorVersion = GetElementTextIfExists(ele[TAG_MINOR]);
            BaseMinorVersion = GetElementTextIfExists(ele[TAG_BASE_MINOR]);
            XactNetMajor = GetElementTextIfExists(ele[TAG_XACTNET]);

            _displayApplicationOriginal = GetElementTextIfExists(ele[TAG_DISPLAY_APPLICATION]);
            _displayProductOriginal = GetElementTextIfExists(ele[TAG_DISPLAY_PRODUCT_FULL]);
            _displayProductAbbreviatedOriginal = GetElementTextIfExists(ele[TAG_DISPLAY_PRODUCT_ABBREV]);
            _displayProductHistoricalOriginal = GetElementTextIfExists(ele[TAG_DISPLAY_PRODUCT_DUAL_LICENSE_FULL]);
            _displayProductHistoricalAbbreviatedOriginal = GetElementTextIfExists(ele[TAG_DISPLAY_DUAL_LICENSE_ABBREV]);

            // An empty or missing abbreviated template falls back to the full one, so with no
            // DisplayProductAbbreviated element the abbreviated name renders the same as
            // DisplayProductFull.
            if (String.IsNullOrEmpty(_displayProductAbbreviatedOriginal))
                _displayProductAbbreviatedOriginal = _displayProductOriginal;
            if (String.IsNullOrEmpty(_displayProductHistoricalAbbreviatedOriginal))
                _displayProductHistoricalAbbreviatedOriginal = _displayProductHistoricalOriginal;

            // Determine what version string to display at run-time...
            var assembly = GetAssemblyWithLargestBuildNumber(MajorVersion, MinorVersion);
            var copyRight = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (copyRight.Length > 0)
            {
                var copyright = ((AssemblyCopyrightAttribute)copyRight[0]).Copyright;
                CopyrightYears = GetCopyrightYears(copyright);
            }

            var assemblyName = new AssemblyName(assembly.FullName);
            // These must be set before SetMinor runs, because it folds them into ExeVersion.
            BuildNumber = assemblyName.Version.Build.ToString();
            BuildRevision = assemblyName.Version.Revision.ToString();
            SetMinor(MinorVersion);
        }

        /// <summary>
        /// A missing element gives null, so absent tags leave the matching properties null rather
        /// than empty.
        /// </summary>
        private static string GetElementTextIfExists(Element ele)
        {
            if (ele == null)
                return null;
            return ele.Value;
        }

        /// <summary>
        /// Indicates to recalculate the display strings if accessed again
        /// </summary>
        private void ResetDisplay()
        {
            _displayApplication = null;
            _displayProduct = null;
            _displayProductAbbreviated = null;
            _displayProductHistorical = null;
            _displayProductHistoricalAbbreviated = null;
        }

        private void InitializeDisplay()
        {
            // Reading VersionDataDoc here can trigger its lazy load; the version name is looked up
            // once and applied to all five templates.
            string versionName = VersionData.ActualVersionToDisplay(VersionData.CurrentVersionActualValue, VersionDataDoc);

            _displayApplication = ReplaceVariables(_displayApplicationOriginal, versionName);
            _displayProduct = ReplaceVariables(_displayProductOriginal, versionName);
            _displayProductAbbreviated = ReplaceVariables(_displayProductAbbreviatedOriginal, versionName);
            _displayProductHistorical = ReplaceVariables(_displayProductHistoricalOriginal, versionName);
            _displayProductHistoricalAbbreviated = ReplaceVariables(_displayProductHistoricalAbbreviatedOriginal, versionName);
        }

        /// <summary>
        /// Placeholders are literal and case-sensitive: "[Major]", "[Minor]" and "[VersionName]".
        /// For example, "Jalterel [Major]" with Major "28" gives "Jalterel 28".
        /// </summary>
        private string ReplaceVariables(string text, string versionName)
        {
            // A null template becomes an empty string, so every rendered field is non-null after
            // InitializeDisplay and the lazy getters don't rebuild again. String.Replace removes a
            // placeholder whose replacement is null, so a null MajorVersion drops "[Major]" from
            // the text.
            string retVal = text ?? String.Empty;

            retVal = retVal.Replace("[Major]", MajorVersion);
            retVal = retVal.Replace("[Minor]", MinorVersion);
            retVal = retVal.Replace("[VersionName]", versionName);

            return retVal;
        }

        /// <summary>
        /// This function exists for support to be able to quickly change the
        /// version that will be listed in the help->about application window if
        /// the minor value is not right or could not be found.
        /// 
        /// !! Changing the minor will invalidate the value of the ExeVersion
        /// because we have no way of knowing the actual build number and revision
        /// numbers of the .exe that was requiested.
        /// </summary>
        /// <param name="minorVersion"></param>
        internal void SetMinor(string minorVersion)
        {
            // RevisionControl simply mirrors the minor, and the ResetDisplay at the end makes the
            // next display read pick up the new minor.
            MinorVersion = minorVersion;
            RevisionControl = MinorVersion;
            XactNetExeVersion = XactNetMajor + "." + MinorVersion;
            ExeVersion = MajorVersion + "." + MinorVersion + "." + BuildNumber + "." + BuildRevision;
            ResetDisplay();
        }

        private static Assembly GetAssemblyWithLargestBuildNumber(string MajorVersion, string MinorVersion)
        {
            FileVersionInfo versionInfo = null;
            int majorVersion;
            // Unparsable version text counts as 0, so a missing Major only matches files whose
            // file major part is 0.
            if (!int.TryParse(MajorVersion, out majorVersion))
                majorVersion = 0;
            int minorVersion;
            if (!int.TryParse(MinorVersion, out minorVersion))
                minorVersion = 0;

            try
            {
                //The branching logic changed for SU#15 to handle Online instances running in Core.
                //Without this change, Online would grab any random exe/dll, assuming they had the
                //correct Major/Minor version, even if it was ApplyTags.dll or LicCode.dll from OnlineCompanyInstall.
                string dir;
                if (BuildType.Online != BuildOnlineEnum.NotOnline)
                    dir = Paths.ExecutingAssemblyPath; //Use local directory
                else
                    dir = Paths.SoftwareCorePath; //Use Core directory

                // Recurses into every subfolder; an exception while enumerating the folder is
                // swallowed and leads to the fallback below.
                foreach (var filename in System.IO.Directory.GetFiles(dir, "*.*", System.IO.SearchOption.AllDirectories))
                {
                    // A failure on a single file, such as unreadable version info or a binary that
                    // isn't a managed assembly, skips just that file.
                    try
                    {
                        var ext = System.IO.Path.GetExtension(filename);
                        if (ext == null)
                            continue;
                        FileVersionInfo fileVersionInfo;
                        // Only .exe and .dll extensions are considered, compared
                        // case-insensitively; any other extension falls out of the switch.
                        switch (ext.ToLower())
                        {
                            case ".exe":
                            case ".dll":
                                fileVersionInfo = FileVersionInfo.GetVersionInfo(filename);
                                if (fileVersionInfo.FileMajorPart != majorVersion || fileVersionInfo.FileMinorPart != minorVersion)
                                    continue;
                                // Throws for a native binary, so only managed assemblies are kept.
                                AssemblyName.GetAssemblyName(filename);
                                if (versionInfo == null || fileVersionInfo.FileBuildPart > versionInfo.FileBuildPart)
                                    versionInfo = fileVersionInfo;
                                else if (fileVersionInfo.FileBuildPart == versionInfo.FileBuildPart && fileVersionInfo.FilePrivatePart > versionInfo.FilePrivatePart)
                                    versionInfo = fileVersionInfo;
                                break;
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            catch
            {
                // ignored
            }

            // With no matching file, the entry assembly is used, or this library's own assembly
            // when there is no entry assembly; otherwise the winning file is loaded from its path
            // with Assembly.LoadFile.
            if (versionInfo == null)
                return Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return Assembly.LoadFile(versionInfo.FileName);
        }
    }
}
