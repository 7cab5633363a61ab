using System;
using System.Collections.Generic;
using Core.Data.Imports;
using Core.Sys;

namespace Core.Data
{
    public class BuildType
    {
        /// <summary>
        /// Unknown means "not yet resolved". The Product getter replaces it on first read.
        /// </summary>
        private static BuildProductEnum _product = BuildProductEnum.Unknown;
        public const string JALTEREL_PRODUCT = "JalterelUS";
        public const string JALTEREL_GLOBAL_PRODUCT = "JalterelGlobal";
        public const string JALTEREL_REMODELER = "JalterelRemodeler";
        public const string JALTEREL_SOLVELIO = "SolveLio";
        public const string JALTEREL_ONLINE = "Online";
        // Named by 010 (XV) as the values of its item hierarchy's TN (build) test; no version held them.
        public const string EldaVio = "EldaVio";
        public const string XactContract = "XactContract";
        private static BuildOnlineEnum _online = BuildOnlineEnum.NotOnline;
        private static InstanceType _instanceType = InstanceType.Full;

        /// <summary>
        /// R&R Keyset MODULEID
        /// </summary>
        public const int SUITE_ID_RMXM8 = 86;

        /// <summary>
        /// Remodeler PriceList's SUITE_ID.
        /// </summary>
        public const int SUITE_ID_PRMXM8 = 245;

        /// <summary>
        /// The key that identifies an Jalterel keySet file.
        /// </summary>
        public const int SUITE_ID_JALTEREL = 1;

        /// <summary>
        /// Soldefen.
        /// </summary>
        public const int SUITE_ID_SOLDEFEN = 69;

        /// <summary>
        /// This is the primary key used to determine the Build of Jalterel.
        /// </summary>
        /// <remarks>
        /// 10/27/2015 the setting of this property has been moved to the constructor of
        /// Core.Sys.BaseApp.  Any executable that uses Core.Data but is not a BaseApp
        /// will have to set the value to an explicit value or BuildProductEnum.Jalterel
        /// will be assumed.  Also it should be noted that there are places where we
        /// get the product from the BaseRegIni file, specifically for JobCentral and
        /// Jalterel.exe overrides.
        /// </remarks>
        public static BuildProductEnum Product
        {
            // The first read resolves the product from the base install settings and caches it.
            // Later changes to those settings are not seen unless an override is applied.
            get
            {
                // Using a secondary method because we do not really want anyone in the code taking currency in BuildProduct.Unknown.
                if (_product == BuildProductEnum.Unknown)
                    _product = GetUncachedProduct();

                // GetUncachedProduct never returns Unknown in the shown code, so this guard only
                // matters if that lookup changes.
                if (_product == BuildProductEnum.Unknown)
                    throw new Exception("Product must be set at the beginning of the life of the program");
                
                return _product;
            }
        } 
        
        /// <summary>
        /// Returns the product for the requested BaseRegIni file path,
        /// no logic is applied for if the volume is active or not.
        /// </summary>
        public static BuildProductEnum GetUncachedProduct(string baseRegIniPath = null)
        {
            string app, path;
            // With no base install entry, the product defaults to Jalterel. An unrecognised app
            // name throws from StringToBuildProductEnum.
            if (BaseRegIni.GetBaseInstall(baseRegIniPath, out app, out path))
            {
                return StringToBuildProductEnum(app);
            }
            return BuildProductEnum.Jalterel;
        }

        /// <summary>
        /// Indicates if Jalterel instance type is Standard or Test.
        /// </summary>
        public static InstanceType InstanceType
        {
            get { return _instanceType; }
            set { _instanceType = value; }
        }

        /// <summary>
        /// Jalterel Online Build indicates if it is a Subscription or Insync build of Jalterel Online.
        /// </summary>
        public static BuildOnlineEnum Online
        {
            get { return _online; }
            set { _online = value; }
        }

        /// <summary>
        /// Indicates whether the build is for an online service, although it may not run in the Rennerol Commerce Container environment.  For this case, the the FIPER service do not run in the Commerce Container.
        /// Therefore, we need another indicator to indicate the online service is running.
        /// </summary>
        public static bool OnlineService { get; set; }

        //  Whenever changing data here regarding BuildType json file changes, make sure to update BuildTypeProvider.cs
        public static BuildProductEnum StringToBuildProductEnum(string productString)
        {
            // Set Default to Jalterel
            if (string.IsNullOrWhiteSpace(productString) || productString == JALTEREL_PRODUCT)
                return BuildProductEnum.Jalterel;
            switch (productString)
            {
                case JALTEREL_GLOBAL_PRODUCT:
                    return BuildProductEnum.Global;
                case JALTEREL_REMODELER:
                    return BuildProductEnum.Remodelers;
                case JALTEREL_SOLVELIO:
                    return BuildProductEnum.SolveLio;
                case JALTEREL_ONLINE:
                    return BuildProductEnum.Online;
                case JALTEREL_PRODUCT:
                    return BuildProductEnum.Jalterel;
                default:
                    throw new ArgumentException(string.Format(@"{0} is not a valid BuildProduct", productString), nameof(productString));
            }
        }

        /// <summary>
        /// Only to be used in utility applciations for overriding basereg.ini, etc
        /// </summary>
        public static void UtilityApplicationOverrideProduct(string productString)
        {
            UtilityApplicationOverrideProduct(StringToBuildProductEnum(productString));
        }

        /// <summary>
        /// Only to be used in utility applciations for overriding basereg.ini, etc
        /// </summary>
        public static void UtilityApplicationOverrideProduct(BuildProductEnum product)
        {
            // Unknown is rejected because it would make the Product getter re-resolve from the
            // install settings.
            if (product == BuildProductEnum.Unknown)
                throw new Exception(@"Can't set to product must be set at the beginning of the life of the program");

            _product = product;
        }

        private static bool _isEldaVio;
        /// <summary>
        /// Determine weather or not EldaVio is enabled for the build. This is mostly to block from the online UI.
        /// </summary>
        public static bool IsEldaVio
        {
            get { return _isEldaVio; }
            set { _isEldaVio = value; }
        }

        /// <summary>
        /// Only Remodelers and Jalterel are licensed products. Every other edition is licensed as
        /// Jalterel.
        /// </summary>
        public static readonly Dictionary<int, BuildProductEnum> LicensedProductIDs = new Dictionary<int, BuildProductEnum>
        {
           {SUITE_ID_RMXM8, BuildProductEnum.Remodelers},
           {SUITE_ID_JALTEREL, BuildProductEnum.Jalterel}
        };

        public static bool IsRemodeler(BuildProductEnum buildProduct)
        {
            return buildProduct == BuildProductEnum.Remodelers;
        }

        /// <summary>
        /// Global, SolveLio, Online and Unknown all map to the Jalterel license.
        /// </summary>
        public static BuildProductEnum GetLicensedProduct(BuildProductEnum instanceProduct)
        {
            if (instanceProduct == BuildProductEnum.Remodelers)
                return BuildProductEnum.Remodelers;

            return BuildProductEnum.Jalterel;
        }

        public static int GetLicensedProductID(BuildProductEnum instanceProduct)
        {
            var licProd = GetLicensedProduct(instanceProduct);

            // Returns the first key mapped to the licensed product, falling back to the Jalterel
            // suite ID. For example, Remodelers gives 86 and Online gives 1.
            foreach (var item in LicensedProductIDs)
            {
                if (item.Value == licProd)
                    return item.Key;
            }
            return SUITE_ID_JALTEREL;
        }

    }
}
