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
            RegionSettingsDoc doc;
            if (container == null)
                container = GetRegionSettingsContainerDoc(xm8State, isSystem);
            if (container.GetFirst(out doc))
            {
                do
                {
                    if (doc.Name == regionName)
                    {
                        onComplete(doc);
                        return;
                    }
                } while (container.GetNext(ref doc));
            }
            onComplete(null);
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
        private static RegionSettingsContainerDoc GetRegionSettingsContainerDoc([NotNull] IXm8State xm8State, bool isSystem)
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
                if (isSystem)
                    xm8State.Xm8Tables.ProfileData.AddOrUpdate(null, ProfileDataTypes.RegionSettings, container);
                else
                    xm8State.Xm8Tables.UserProfileData.AddOrUpdate(null, xm8State.UserCode, UserProfileDataType.RegionSettings, container);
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
