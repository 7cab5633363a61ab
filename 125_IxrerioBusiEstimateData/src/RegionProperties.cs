using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// The construction region settings of the profile (system) or of the user: a new estimate takes the region
    /// whose postal code range holds its address, else the default region. The settings are the profile's when
    /// the profile defines the construction defaults, the user's otherwise; where none are stored yet, a default
    /// region is made from the sketch options and stored, as the preference service does.
    /// </summary>
    public static class RegionProperties
    {
        /// <summary>
        /// Finds the region (not the default one) of the given country whose postal code range holds the postal
        /// code; each bound is compared with as many leading characters of the code as it has.
        /// </summary>
        public static bool GetRegionSettingsDoc([NotNull] IXm8State xm8State, CountryType country, [NotNull] string postal, out RegionSettingsDoc doc)
        {
            string countryCode = CountryCode.GetCode(country);
            RegionSettingsContainerDoc container = GetRegionSettingsContainerDoc(xm8State, IsSystem(xm8State));
            if (container.GetFirst(out doc))
            {
                do
                {
                    if (!doc.IsDefaultRegion && doc.Country == countryCode && doc.ZipStart.Length > 0 && doc.ZipEnd.Length > 0
                        && Prefix(postal, doc.ZipStart).CompareTo(doc.ZipStart) >= 0 && Prefix(postal, doc.ZipEnd).CompareTo(doc.ZipEnd) <= 0)
                        return true;
                } while (container.GetNext(ref doc));
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Hands onComplete the region of the given name (matched on Name, as the region settings page's rollback
        /// matches it) from the container, or from the stored profile or user settings when no container is given;
        /// null when no region has that name. Named by Ixrerio.MP.Proj's region properties; it answers at once.
        /// </summary>
        public static void GetRegionSettingsDocAsync([NotNull] IXm8State xm8State, [NotNull] string regionName, bool isSystem,
            [CanBeNull] RegionSettingsContainerDoc container, [NotNull] System.Action<RegionSettingsDoc> onComplete)
        {
            onComplete(Find(container ?? GetRegionSettingsContainerDoc(xm8State, isSystem), doc => doc.Name == regionName));
        }

        // Named by Ixrerio.MP.Proj's preference dialog and region settings pages, like GetRegionSettingsDocAsync;
        // each answers at once, from the container given or else from the stored profile or user settings.

        /// <summary>Hands onComplete the stored profile (isSystem) or user region settings.</summary>
        public static void GetRegionSettingsContainerDocAsync([NotNull] IXm8State xm8State, bool isSystem,
            [NotNull] System.Action<RegionSettingsContainerDoc> onComplete)
        {
            onComplete(GetRegionSettingsContainerDoc(xm8State, isSystem));
        }

        /// <summary>Hands onComplete the sketch options of the region of the given name; null when there is none.</summary>
        public static void GetSketchOptionsDocAsync([NotNull] IXm8State xm8State, [NotNull] string regionName, bool isSystem,
            [CanBeNull] RegionSettingsContainerDoc container, [NotNull] System.Action<SketchOptionsDoc> onComplete)
        {
            GetRegionSettingsDocAsync(xm8State, regionName, isSystem, container, doc => onComplete(doc == null ? null : doc.SketchOptionsDoc));
        }

        /// <summary>
        /// Stores the doc given (saved compressed) as the stored profile (isSystem) or user region settings and hands
        /// onComplete whether the settings were written. A whole region settings container (the region lists' delete,
        /// the region settings window) replaces the stored one; one region (Ixrerio.MP.Proj's region properties page)
        /// replaces, in place, the stored one with the same Created time (kept through a rename; a region without one
        /// is matched on Name), else it is added. It answers at once.
        /// </summary>
        public static void AddOrUpdateRegionSettingsAsync([NotNull] IXm8State xm8State, [NotNull] byte[] regionDoc, bool isSystem,
            [NotNull] System.Action<bool> onComplete)
        {
            RegionSettingsDoc doc = new RegionSettingsDoc();
            if (!doc.Load(regionDoc, true))
            {
                onComplete(false);
                return;
            }
            RegionSettingsContainerDoc container = new RegionSettingsContainerDoc();
            if (doc.DocTag == container.DocTag)
            {
                container.CloneReferenceFrom(doc);
                onComplete(AddOrUpdateRegionSettings(xm8State, container, isSystem));
                return;
            }
            container = GetRegionSettingsContainerDoc(xm8State, isSystem);
            RegionSettingsDoc match = Find(container,
                stored => doc.Created != default(System.DateTime) ? stored.Created == doc.Created : stored.Name == doc.Name);
            if (match != null)
            {
                container.Add(match, doc);
                container.Remove(match);
            }
            else
            {
                container.Add(doc);
            }
            onComplete(AddOrUpdateRegionSettings(xm8State, container, isSystem));
        }

        // Named by Ixrerio.UI.Setup's region settings window, like the asynchronous forms above; each reads or writes
        // the stored profile (isSystem) or user settings.

        /// <summary>The stored region of the given name (matched on Name); null when there is none.</summary>
        public static RegionSettingsDoc GetRegionSettingsDoc([NotNull] IXm8State xm8State, [NotNull] string regionName, bool isSystem)
        {
            return Find(GetRegionSettingsContainerDoc(xm8State, isSystem), doc => doc.Name == regionName);
        }

        /// <summary>The sketch options of the stored region of the given name; null when there is none.</summary>
        public static SketchOptionsDoc GetSketchOptionsDoc([NotNull] IXm8State xm8State, [NotNull] string regionName, bool isSystem)
        {
            RegionSettingsDoc doc = GetRegionSettingsDoc(xm8State, regionName, isSystem);
            return doc == null ? null : doc.SketchOptionsDoc;
        }

        /// <summary>Stores the region settings as the profile's (isSystem) or the user's; true when they were written.</summary>
        public static bool AddOrUpdateRegionSettings([NotNull] IXm8State xm8State, [NotNull] RegionSettingsContainerDoc container, bool isSystem)
        {
            return isSystem
                ? xm8State.Xm8Tables.ProfileData.AddOrUpdate(null, ProfileDataTypes.RegionSettings, container)
                : xm8State.Xm8Tables.UserProfileData.AddOrUpdate(null, xm8State.UserCode, UserProfileDataType.RegionSettings, container);
        }

        /// <summary>Hands onComplete the default region, or a new default region made from the sketch options.</summary>
        public static void GetDefaultRegionSettingsDocAsync([NotNull] IXm8State xm8State, bool isSystem,
            [CanBeNull] RegionSettingsContainerDoc container, [NotNull] System.Action<RegionSettingsDoc> onComplete)
        {
            onComplete(Find(container ?? GetRegionSettingsContainerDoc(xm8State, isSystem), doc => doc.IsDefaultRegion)
                ?? CreateNewDefaultRegionSettings(xm8State, isSystem));
        }

        /// <summary>
        /// Hands onComplete true and the first other region (not the default one, not originalRegionName) of the country
        /// whose postal code range holds zipCode, compared as GetRegionSettingsDoc compares; false and null when none does.
        /// </summary>
        public static void GetRegionSettingsDocOverlapZipCodeRangeAsync([NotNull] IXm8State xm8State, [NotNull] string countryCode,
            [NotNull] string zipCode, [CanBeNull] string originalRegionName, bool isSystem, [CanBeNull] RegionSettingsContainerDoc container,
            [NotNull] System.Action<bool, RegionSettingsDoc> onComplete)
        {
            RegionSettingsDoc found = Find(container ?? GetRegionSettingsContainerDoc(xm8State, isSystem),
                doc => IsOtherRegionOfCountry(doc, countryCode, originalRegionName)
                    && Prefix(zipCode, doc.ZipStart).CompareTo(doc.ZipStart) >= 0 && Prefix(zipCode, doc.ZipEnd).CompareTo(doc.ZipEnd) <= 0);
            onComplete(found != null, found);
        }

        /// <summary>
        /// Hands onComplete true and the first other region of the country whose whole range lies inside startZip..endZip;
        /// false and null when none does.
        /// </summary>
        public static void GetRegionSettingsDocContainsEntireZipCodeRangeAsync([NotNull] IXm8State xm8State, [NotNull] string countryCode,
            [NotNull] string startZip, [NotNull] string endZip, [CanBeNull] string originalRegionName, bool isSystem,
            [CanBeNull] RegionSettingsContainerDoc container, [NotNull] System.Action<bool, RegionSettingsDoc> onComplete)
        {
            RegionSettingsDoc found = Find(container ?? GetRegionSettingsContainerDoc(xm8State, isSystem),
                doc => IsOtherRegionOfCountry(doc, countryCode, originalRegionName)
                    && Prefix(doc.ZipStart, startZip).CompareTo(startZip) >= 0 && Prefix(doc.ZipEnd, endZip).CompareTo(endZip) <= 0);
            onComplete(found != null, found);
        }

        /// <summary>The first region of the container that matches, or null.</summary>
        [CanBeNull]
        private static RegionSettingsDoc Find([NotNull] RegionSettingsContainerDoc container, [NotNull] System.Func<RegionSettingsDoc, bool> match)
        {
            RegionSettingsDoc doc;
            if (container.GetFirst(out doc))
            {
                do
                {
                    if (match(doc))
                        return doc;
                } while (container.GetNext(ref doc));
            }
            return null;
        }

        private static bool IsOtherRegionOfCountry([NotNull] RegionSettingsDoc doc, [NotNull] string countryCode, [CanBeNull] string originalRegionName)
        {
            return !doc.IsDefaultRegion && doc.Name != originalRegionName && doc.Country == countryCode
                && doc.ZipStart.Length > 0 && doc.ZipEnd.Length > 0;
        }

        public static RegionSettingsDoc GetDefaultRegionSettingsDoc([NotNull] IXm8State xm8State)
        {
            bool isSystem = IsSystem(xm8State);
            RegionSettingsDoc doc;
            RegionSettingsContainerDoc container = GetRegionSettingsContainerDoc(xm8State, isSystem);
            if (container.GetFirst(out doc))
            {
                do
                {
                    if (doc.IsDefaultRegion)
                        return doc;
                } while (container.GetNext(ref doc));
            }
            return CreateNewDefaultRegionSettings(xm8State, isSystem);
        }

        // As the estimate writer's postal code lookup: the profile's settings when the profile defines the
        // construction defaults.
        private static bool IsSystem([NotNull] IXm8State xm8State)
        {
            return xm8State.ProfileProjDefaults.IsProfileDefinedConstructionDefaults;
        }

        private static string Prefix([NotNull] string postal, [NotNull] string bound)
        {
            return postal.Length > bound.Length ? postal.Substring(0, bound.Length) : postal;
        }

        // Modelled on Ixrerio.Busi.DataTransfer's LocalPreferenceService.GetRegionSettingsContainerDoc.
        public static RegionSettingsContainerDoc GetRegionSettingsContainerDoc([NotNull] IXm8State xm8State, bool isSystem)
        {
            XactDoc doc;
            RegionSettingsContainerDoc container = new RegionSettingsContainerDoc();
            bool found = isSystem
                ? xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.RegionSettings, out doc)
                : xm8State.Xm8Tables.UserProfileData.Get(xm8State.UserCode, UserProfileDataType.RegionSettings, out doc);
            if (found)
            {
                container.CloneReferenceFrom(doc);
            }
            else
            {
                container.Add(CreateNewDefaultRegionSettings(xm8State, isSystem));
                AddOrUpdateRegionSettings(xm8State, container, isSystem);
            }
            return container;
        }

        private static RegionSettingsDoc CreateNewDefaultRegionSettings([NotNull] IXm8State xm8State, bool isSystem)
        {
            RegionSettingsDoc regionSettingsDoc = new RegionSettingsDoc();
            regionSettingsDoc.Name = "DEFAULT";
            regionSettingsDoc.Description = "All Regions";
            regionSettingsDoc.IsDefaultRegion = true;

            XactDoc doc;
            SketchOptionsDoc sketchOptions = new SketchOptionsDoc();
            bool found = isSystem
                ? xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.SketchOptions, out doc)
                : xm8State.Xm8Tables.UserProfileData.Get(xm8State.UserCode, UserProfileDataType.SketchOptions, out doc);
            if (found)
                sketchOptions.CloneReferenceFrom(doc);
            regionSettingsDoc.SketchOptionsDoc = sketchOptions;
            return regionSettingsDoc;
        }
    }
}
