/*
 * Holds a web client's settings bundle as plain settable properties: paths, service URLs, roles,
 * company type, proxy option and several settings documents. It also has a copy constructor. The
 * copy shares strings and enum values and builds new list and document objects. Any reference
 * member that is null in the source stays null in the copy.
 */
namespace Ixrerio.Busi.DataTransfer
{
    using System.Collections.Generic;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Browser-side version of XactSettings, XactProfile, and InspectionSettings -
    /// containing information needed by the web-client that won't be sent to the Activity
    /// until the user opens what would be considered a desktop to connect to
    /// </summary>
    public class DesktopPreferenceData
    {
        public DesktopPreferenceData()
        {
        }

        /// <summary>
        /// orig must be non-null. Each guarded member is copied only when present, so a partly
        /// filled source copies without error.
        /// </summary>
        public DesktopPreferenceData(DesktopPreferenceData orig)
        {
            this.AlternateHelpPath = orig.AlternateHelpPath;
            this.ApplicationWebServiceURL = orig.ApplicationWebServiceURL;
            this.ApplicationWebServiceXidURL = orig.ApplicationWebServiceXidURL;
            if (orig.AvailableSecurityRoles != null)
            {
                // A new list with the same elements, so adding or removing roles on the copy
                // leaves the source's list alone; the elements themselves are not cloned by this
                // code.
                this.AvailableSecurityRoles = new List<RolesSelectionItem>(orig.AvailableSecurityRoles);
            }

            this.CompanyType = orig.CompanyType;
            this.OfficeDocPath = orig.OfficeDocPath;
            this.ProfileCode = orig.ProfileCode;
            this.ProxyServerOption = orig.ProxyServerOption;
            if (orig.RecycleBinDoc != null)
            {
                // Only NumDays and Path are carried into the new RecycleBinDoc; any other member
                // of it starts at whatever its parameterless constructor sets.
                this.RecycleBinDoc = new RecycleBinDoc()
                {
                    NumDays = orig.RecycleBinDoc.NumDays,
                    Path = orig.RecycleBinDoc.Path
                };
            }

            this.SelectedRoofMeasurementProvider = orig.SelectedRoofMeasurementProvider;
            if (orig.SysSettingsRec != null)
            {
                // Likewise the new SysSettingsRecord receives only NextRemind and
                // RequestServicePacks, plus, when present, a copy of Activities made through the
                // ActivitiesDoc copy constructor.
                this.SysSettingsRec = new SysSettingsRecord()
                {
                    NextRemind = orig.SysSettingsRec.NextRemind,
                    RequestServicePacks = orig.SysSettingsRec.RequestServicePacks
                };
                if (orig.SysSettingsRec.Activities != null)
                {
                    this.SysSettingsRec.Activities = new ActivitiesDoc(orig.SysSettingsRec.Activities);
                }
            }

            if (orig.InstanceSettings != null)
            {
                // The remaining documents are copied through their own copy constructors, so how
                // deep each copy goes is decided by those types.
                this.InstanceSettings = new InstanceSettingsDoc(orig.InstanceSettings);
            }

            if (orig.InspectionSettings != null)
            {
                this.InspectionSettings = new InspectionSettingsDoc(orig.InspectionSettings);
            }

            if (orig.EldaVioSettings != null)
            {
                this.EldaVioSettings = new XTSettingsDoc(orig.EldaVioSettings);
            }

            if (orig.ThirdPartyDoc != null)
            {
                this.ThirdPartyDoc = new ThirdPartyDoc(orig.ThirdPartyDoc);
            }
        }

        public string AlternateHelpPath { get; set; }

        public string ApplicationWebServiceURL { get; set; }

        public string ApplicationWebServiceXidURL { get; set; }

        public IList<RolesSelectionItem> AvailableSecurityRoles { get; set; }

        public CompanyTypeEnum CompanyType { get; set; }

        public string OfficeDocPath { get; set; }

        public string ProfileCode { get; set; }

        public ProxyServerOption ProxyServerOption { get; set; }

        public RecycleBinDoc RecycleBinDoc { get; set; }

        public string SelectedRoofMeasurementProvider { get; set; }

        public SysSettingsRecord SysSettingsRec { get; set; }

        public InstanceSettingsDoc InstanceSettings { get; set; }

        public InspectionSettingsDoc InspectionSettings { get; set; }

        public XTSettingsDoc EldaVioSettings { get; set; }

        public ThirdPartyDoc ThirdPartyDoc { get; set; }

        public int ActiveCountryTab { get; set; }
    }
}
