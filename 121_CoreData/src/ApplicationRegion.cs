namespace Core.Data
{
    using System;
    using Core.Sys;

    public class ApplicationRegion
    {
        #region Fields

        public const string APPLICATION_REGION_NORTH_AMERICA = "NorthAmerica";
        public const string APPLICATION_REGION_EUROPE = "Europe";
        public const string APPLICATION_REGION_AUSTRALIA = "Australia";
        public const string APPLICATION_REGION_KEY_G0 = "G0";
        public const string APPLICATION_REGION_KEY_G1 = "G1";
        public const string APPLICATION_REGION_KEY_G2 = "G2";

        private static ApplicationRegionEnum _applicationRegion = 
            ApplicationRegionEnum.Unknown;

        private static ApplicationRegionEnum _applicationRegionOverride =
            ApplicationRegionEnum.Unknown;

        private static BuildProductEnum _productWhenCacheLoaded
            = BuildProductEnum.Unknown;

        #endregion // Fields

        #region Methods

        public static ApplicationRegionEnum StringToApplicationRegion(string text)
        {
            switch (text)
            {
                case APPLICATION_REGION_NORTH_AMERICA:
                    return ApplicationRegionEnum.NorthAmerica;

                case APPLICATION_REGION_EUROPE:
                    return ApplicationRegionEnum.Europe;

                case APPLICATION_REGION_AUSTRALIA:
                    return ApplicationRegionEnum.Australia;

                default:
                    return ApplicationRegionEnum.Unknown;
            }
        }

        public static string ApplicationRegionToString(ApplicationRegionEnum applicationRegion)
        {
            switch (applicationRegion)
            {
                case ApplicationRegionEnum.NorthAmerica:
                    return APPLICATION_REGION_NORTH_AMERICA;

                case ApplicationRegionEnum.Europe:
                    return APPLICATION_REGION_EUROPE;

                case ApplicationRegionEnum.Australia:
                    return APPLICATION_REGION_AUSTRALIA;

                default:
                    return string.Empty;
            }
        }

        public static ApplicationRegionEnum KeyToApplicationRegion(string text)
        {
            switch (text)
            {
                case APPLICATION_REGION_KEY_G0:
                    return ApplicationRegionEnum.NorthAmerica;

                case APPLICATION_REGION_KEY_G1:
                    return ApplicationRegionEnum.Europe;

                case APPLICATION_REGION_KEY_G2:
                    return ApplicationRegionEnum.Australia;

                default:
                    return ApplicationRegionEnum.Unknown;
            }
        }

        public static string ApplicationRegionToKey(ApplicationRegionEnum applicationRegion)
        {
            switch (applicationRegion)
            {
                case ApplicationRegionEnum.NorthAmerica:
                    return APPLICATION_REGION_KEY_G0;

                case ApplicationRegionEnum.Europe:
                    return APPLICATION_REGION_KEY_G1;

                case ApplicationRegionEnum.Australia:
                    return APPLICATION_REGION_KEY_G2;

                default:
                    return string.Empty;
            }
        }

        ///<summary>
        ///Return the region for which the application should be built.
        ///This should be the dominant geo for the product, unless the
        ///user has overridden this in the First Time Install
        ///customization dialog.
        ///</summary>
        ///
        public static ApplicationRegionEnum GetApplicationRegion(BuildProductEnum product)
        {
            // An override other than Unknown wins over both the cache and the product; setting
            // Unknown turns it off again.
            if (_applicationRegionOverride != ApplicationRegionEnum.Unknown)
                return _applicationRegionOverride;

            // The cached region is reloaded whenever it was never loaded or when a different
            // product is asked for, so switching products does not return a stale region.
            if ((_applicationRegion == ApplicationRegionEnum.Unknown)
                || (product != _productWhenCacheLoaded))
            {
                _applicationRegion = GetUncachedApplicationRegion(product);
                _productWhenCacheLoaded = product;
            }

            return _applicationRegion;
        }

        /// <summary>
        /// The region of the product this build is (BuildType.Product); named without the product
        /// by Core.Busi's Urls and the later parts.
        /// </summary>
        public static ApplicationRegionEnum GetApplicationRegion()
        {
            return GetApplicationRegion(BuildType.Product);
        }

        /// <summary>
        ///Return the region for which the application should be built.
        ///This should be the dominant geo for the product, unless the
        ///user has overridden this in the First Time Install
        ///customization dialog.
        ///<para>
        ///This version of the method does not cache the value.
        ///</para>
        /// </summary>
        ///
        public static ApplicationRegionEnum GetUncachedApplicationRegion(BuildProductEnum product)
        {
            // Only Unknown and Global read the first-time settings file. Online must call
            // OverrideApplicationRegion beforehand or this throws, and any other product is always
            // North America.
            switch (product)
            {
                case BuildProductEnum.Unknown:
                case BuildProductEnum.Global:
                    break;

                case BuildProductEnum.Online:
                    throw new Exception("Online needs to set an ApplicationRegion override");

                default:
                    return ApplicationRegionEnum.NorthAmerica;
            }

            //  Attempt to get the application region from the customized first-time
            //  initialization settings.
            return GetUncachedApplicationRegionFromFirstTimeIniPath(product, null);
        }

        public static ApplicationRegionEnum GetUncachedApplicationRegionFromFirstTimeIniPath(BuildProductEnum product, [CanBeNull] string path)
        {
            FirstTimeIni ini = new FirstTimeIni();
            string reason;
            bool result = string.IsNullOrEmpty(path) ? ini.Load(out reason) :
                ini.Load(path, out reason);

            // A region string in the file that is not recognized gives Unknown rather than falling
            // back to the product default.
            if (result && !string.IsNullOrEmpty(ini.ApplicationRegion))
            {
                //  There is an application region set in the individualized
                //  initialization file, so apply that override to the
                //  default region.
                return StringToApplicationRegion(ini.ApplicationRegion);
            }

            return GetApplicationRegionFromProduct(product);
        }

        public static void OverrideApplicationRegion(ApplicationRegionEnum applicationRegion)
        {
            _applicationRegionOverride = applicationRegion;
        }

        public static ApplicationRegionEnum GetApplicationRegionFromProduct(BuildProductEnum product)
        {
            switch (product)
            {
                case BuildProductEnum.Unknown:
                    return GetApplicationRegionFromLocation();

                case BuildProductEnum.Global:
                    //  Use the current geographic location to determine what default
                    //  region to use.
                    return GetApplicationRegionFromLocation() == ApplicationRegionEnum.Australia ?
                        ApplicationRegionEnum.Australia : ApplicationRegionEnum.Europe;

                default:
                    return ApplicationRegionEnum.NorthAmerica;
            }
        }

        public static ApplicationRegionEnum GetApplicationRegionFromLocation()
        {
            int id = SysRegion.GetGeoID();

            // Windows GeoIDs; any location not listed, including an unset one, falls back to
            // Europe.
            switch (id)
            {
                case 12:   //  Australia
                case 183:  //  New Zealand
                    return ApplicationRegionEnum.Australia;

                case 39:   //  Canada
                case 166:  //  Mexico
                case 244:  //  United States
                    return ApplicationRegionEnum.NorthAmerica;

                default:
                    return ApplicationRegionEnum.Europe;
            }
        }

        #endregion // Methods
    }
}
