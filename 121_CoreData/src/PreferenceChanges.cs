/*
 * Records which user preferences have changed, as boolean flags grouped into one object per
 * settings area, and decides from those flags which stored settings documents need saving. A
 * PreferenceChanges instance owns one flag set per area, all created in its constructor. Settings
 * screens set individual flags inside those sets, and the static methods read them back, each
 * OR-ing a fixed selection of flags from one or more sets. The nested flag classes share
 * ChangeFlagsBase, whose reflection-based helpers merge two sets of the same type, test whether
 * any flag is set, clear every flag, or copy a set. Some checks call others, so a depreciation
 * change also counts as a system settings change and a roles change also counts as a security
 * master change.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Holds one flag object per settings area. The setters are private, so outside code cannot
    /// replace a set; it can only change flags inside the instances the constructor created, and
    /// those are the same instances the static checks read.
    /// </summary>
    [DataContract]
    public class PreferenceChanges
    {
        /// <summary>
        /// The six Sketch* flag sets below are read together by SketchOptionsChanged, which tests
        /// every flag in each of them.
        /// </summary>
        [DataMember]
        public SketchGeneralSystemChangeFlags SketchGeneralSystemChanges { get; private set; }
        [DataMember]
        public SketchGeneralDocumentChangeFlags SketchGeneralDocumentChanges { get; private set; }
        [DataMember]
        public SketchGeneralViewChangeFlags SketchGeneralViewChanges { get; private set; }
        [DataMember]
        public SketchPlaceDoorWindowDefaultsChangeFlags SketchPlaceDoorWindowDefaultsChanges { get; private set; }
        [DataMember]
        public SketchCustomStaircaseDefaultsChangeFlags SketchCustomStaircaseDefaultsChanges { get; private set; }
        [DataMember]
        public SketchFlooringDefaultsChangeFlags SketchFlooringDefaultsChanges { get; private set; }
        /// <summary>
        /// Only RequestSPsChanged in this set is read by a static check here, in
        /// SysSettingsRecordModified.
        /// </summary>
        [DataMember]
        public SystemGeneralSettingsChangeFlags SystemGeneralSettingsChanges { get; private set; }
        [DataMember]
        public SystemGeneralOnlineSettingsChangeFlags SystemGeneralOnlineSettingsChanges { get; private set; }
        /// <summary>
        /// Read by RecycleBinDocModified, which also counts the help path flag in this set.
        /// </summary>
        [DataMember]
        public SystemConfigDefaultsChangeFlags SystemConfigDefaultsChanges { get; private set; }
        /// <summary>
        /// Feeds both RolesDocModified and SecurityMasterDocModified, so one flag here can mark two
        /// documents as modified.
        /// </summary>
        [DataMember]
        public SystemSecurityChangeFlags SystemSecurityChanges { get; private set; }
        /// <summary>
        /// All ten flags of this set count toward SystemSettingsDocModified.
        /// </summary>
        [DataMember]
        public WasteResequenceSettingsChangeFlags WasteResequenceSettingsChanges { get; private set; }
        /// <summary>
        /// Counted by ProjDefaultsDocChanged together with the project defaults and statement sets.
        /// </summary>
        [DataMember]
        public LossDefaultsChangeFlags LossDefaultsChanges { get; private set; }
        public UserOptionsChangeFlags UserOptionsChanges { get; private set; }
        [DataMember]
        public ProjectDefaultsChangeFlags ProjectDefaultsChanges { get; private set; }
        [DataMember]
        public AdditionalChargesChangeFlags AdditionalChargesChanges { get; private set; }
        [DataMember]
        public StatementPrefChangeFlags StatementPrefChanges { get; private set; }
        /// <summary>
        /// All sixteen report flags count toward SystemSettingsDocModified.
        /// </summary>
        [DataMember]
        public ReportPreferencesChangeFlags ReportPreferencesChanges { get; private set; }
        [DataMember]
        public XactContentPrefChangeFlags XactContentPrefChanges { get; private set; }
        [DataMember, NotNull]
        public XactContentSearchPrefChangeFlags XactContentSearchPrefChanges { get; private set; }
        [DataMember]
        public AltaBexOptionsChangeFlags AltaBexOptionsChanges { get; private set; }
        [DataMember]
        public InspectionRuleSettingsChangeFlags InspectionRuleSettingsChanges { get; private set; }
        /// <summary>
        /// Split between two documents: RemoteServerPathChanged is checked only by
        /// InstanceSettingsDocModified, and the interval and wait-day flags by
        /// SystemSettingsDocModified.
        /// </summary>
        [DataMember]
        public RemoteServerChangeFlags RemoteServerChanges { get; private set; }
        /// <summary>
        /// Read only by ProjDefaultsDocChanged, through its single CashSettlementsModified flag.
        /// </summary>
        [DataMember]
        public CashSettlementsChangeFlags CashSettlementsChanges { get; private set; }
        /// <summary>
        /// Counted by DepreciationDefaultsDocModified and, through that call, by
        /// SystemSettingsDocModified as well.
        /// </summary>
        [DataMember]
        public DepreciationChangeFlags DepreciationChanges { get; private set; }
        /// <summary>
        /// Also feeds two documents: SelectedRoofProviderCodeChanged goes to
        /// SystemSettingsDocModified, the company and path flags to ThirdPartyDocModified.
        /// </summary>
        [DataMember]
        public ThirdPartyDefaultChangeFlags ThirdPartyChanges { get; private set; }
        [DataMember]
        public VendorDefaultsChangeFlags VendorDefaultChanges { get; private set; }
        /// <summary>
        /// The five valuation sets are combined by XTSettingsDocChanged; a change in any one marks
        /// the same settings document as changed.
        /// </summary>
        [DataMember]
        public AgriculturalValuationChangeFlags AgriculturalValuationChanges { get; private set; }
        [DataMember]
        public CommercialValuationChangeFlags CommercialValuationChanges { get; private set; }
        [DataMember]
        public CondoValuationChangeFlags CondoValuationChanges { get; private set; }
        [DataMember]
        public ManufacturedHomeValuationChangeFlags ManufacturedHomeValuationChanges { get; private set; }
        [DataMember]
        public ResidentialValuationChangeFlags ResidentialValuationChanges { get; private set; }

        /// <summary>
        /// Gives every flag set a fresh instance whose flags all start false, so the static checks
        /// can read any set of a newly built object without a null test. A new flag-set property
        /// needs its own line here; a check that reads a set left null throws
        /// NullReferenceException.
        /// </summary>
        public PreferenceChanges()
        {
            SketchGeneralSystemChanges = new SketchGeneralSystemChangeFlags();
            SketchGeneralDocumentChanges = new SketchGeneralDocumentChangeFlags();
            SketchGeneralViewChanges = new SketchGeneralViewChangeFlags();
            SketchPlaceDoorWindowDefaultsChanges = new SketchPlaceDoorWindowDefaultsChangeFlags();
            SketchCustomStaircaseDefaultsChanges = new SketchCustomStaircaseDefaultsChangeFlags();
            SketchFlooringDefaultsChanges = new SketchFlooringDefaultsChangeFlags();
            SystemGeneralSettingsChanges = new SystemGeneralSettingsChangeFlags();
            SystemGeneralOnlineSettingsChanges = new SystemGeneralOnlineSettingsChangeFlags();
            SystemConfigDefaultsChanges = new SystemConfigDefaultsChangeFlags();
            SystemSecurityChanges = new SystemSecurityChangeFlags();
            WasteResequenceSettingsChanges = new WasteResequenceSettingsChangeFlags();
            LossDefaultsChanges = new LossDefaultsChangeFlags();
            AdditionalChargesChanges = new AdditionalChargesChangeFlags();
            UserOptionsChanges = new UserOptionsChangeFlags();
            ProjectDefaultsChanges = new ProjectDefaultsChangeFlags();
            StatementPrefChanges = new StatementPrefChangeFlags();
            ReportPreferencesChanges = new ReportPreferencesChangeFlags();
            AltaBexOptionsChanges = new AltaBexOptionsChangeFlags();
            InspectionRuleSettingsChanges = new InspectionRuleSettingsChangeFlags();
            RemoteServerChanges = new RemoteServerChangeFlags();
            CashSettlementsChanges = new CashSettlementsChangeFlags();
            DepreciationChanges = new DepreciationChangeFlags();
            ThirdPartyChanges = new ThirdPartyDefaultChangeFlags();
            XactContentPrefChanges = new XactContentPrefChangeFlags();
            XactContentSearchPrefChanges = new XactContentSearchPrefChangeFlags();
            VendorDefaultChanges = new VendorDefaultsChangeFlags();
            AgriculturalValuationChanges = new AgriculturalValuationChangeFlags();
            CommercialValuationChanges = new CommercialValuationChangeFlags();
            CondoValuationChanges = new CondoValuationChangeFlags();
            ManufacturedHomeValuationChanges = new ManufacturedHomeValuationChangeFlags();
            ResidentialValuationChanges = new ResidentialValuationChangeFlags();
        }

        #region Static methods for inspecting changes
        /// <summary>
        /// Are any XCMIL options options modified?
        /// </summary>
        public static bool XCOptionsDocModified( [NotNull] PreferenceChanges changes )
        {
            // Five of the seven flags in this set decide the result; XCWebServiceUrlChanged or
            // SearchDepartmentsChanged set on its own leaves it false. A null changes throws
            // NullReferenceException, as in the other checks that read a set.
            XactContentPrefChangeFlags xcvc = changes.XactContentPrefChanges;
            bool modified =
                xcvc.AllowWorkHoursDownloadChanged ||
                xcvc.DownloadThrottleChanged ||
                xcvc.DownloadLocalXCMILChanged ||
                xcvc.DownloadCountriesChanged ||
                xcvc.AvailableMilSearchCulturesChanged;
            return modified;
        }
        /// <summary>
        /// Are any XCMIL options options modified?
        /// </summary>
        public static bool XCSearchOptionsDocModified( [NotNull] PreferenceChanges changes )
        {
            // Reads the separate search set. Its AvailableMilSearchCulturesChanged is a different
            // flag from the one in XactContentPrefChanges, so setting one makes only its own check
            // true.
            XactContentSearchPrefChangeFlags xcvc = changes.XactContentSearchPrefChanges;
            bool modified =
                xcvc.UseLocalXCMILChanged ||
                xcvc.SearchDepartmentsChanged ||
                xcvc.XCMILSearchCountryChanged ||
                xcvc.AvailableMilSearchCulturesChanged;
            return modified;
        }
        /// <summary>
        /// Has System Settings Record been modified?
        /// </summary>
        public static bool SysSettingsRecordModified( PreferenceChanges changes )
        {
            // Only RequestSPsChanged counts here; the URL, proxy and folder flags of the same set
            // leave the result false.
            SystemGeneralSettingsChangeFlags sys = changes.SystemGeneralSettingsChanges;
            bool modified =
                sys.RequestSPsChanged;
            return modified;
        }
        /// <summary>
        /// Check for changes in online company defualts preferences.  These are stored in a non-document object instance.
        /// </summary>
        public static bool OnlineCompanyInfoSettingsChanged( PreferenceChanges changes )
        {
            return false;
        }
        /// <summary>
        /// Are there modifications to the System Settings document?  These flags are stored
        /// in the "SystemSettings" document and involve only one record.
        /// </summary>
        public static bool SystemSettingsDocModified( PreferenceChanges changes )
        {
            // Combines four flag sets plus the depreciation check. Example: with only
            // DepreciationChanges.MaxDepreciationChanged true, every flag term below is false,
            // DepreciationDefaultsDocModified returns true, and so does this method. Because ||
            // short-circuits, that final call runs only when all earlier flags are false.
            WasteResequenceSettingsChangeFlags squs = changes.WasteResequenceSettingsChanges;
            ReportPreferencesChangeFlags rpc = changes.ReportPreferencesChanges;
            ThirdPartyDefaultChangeFlags tpc = changes.ThirdPartyChanges;
            RemoteServerChangeFlags rsc = changes.RemoteServerChanges; 
            bool modified =
               squs.RunInspectionOnSaveChanged ||
               squs.RunInspectionOnPrintChanged ||
               squs.CalcWasteOnSaveChanged ||
               squs.CalcWasteOnSaveAsChanged ||
               squs.CalcWasteOnPrintChanged ||
               squs.CalcWasteOnCompleteChanged ||
               squs.CalcWasteAutomaticallyChanged ||
               squs.PercentWasteChanged ||
               squs.ResequenceOnCompleteChanged ||
               squs.ResequenceOnPrintChanged ||
               rpc.EmailSubjectChanged ||
               rpc.EmailTextChanged ||
               rpc.IncludeSignatureChanged ||
               rpc.UseInsuredEmailChanged ||
               rpc.UploadReportLanguageChanged ||
               rpc.DoExportXMLChanged ||
               rpc.SeparateRemoveAndReplaceItemsChanged ||
               rpc.ExportHeaderChanged ||
               rpc.ExportCoverSheetChanged ||
               rpc.ExportCoveragesChanged ||
               rpc.ExportLineItemsChanged ||
               rpc.ExportLineItemsBreakdownChanged ||
               rpc.RecapByRoomChanged ||
               rpc.RecapByCategoryChanged ||
               rpc.ReportTotalsChanged ||
               rpc.ExportXMLPathChanged ||
               tpc.SelectedRoofProviderCodeChanged ||
               rsc.UploadTimeIntervalChanged ||
               rsc.EstimateArchiveWaitDaysChanged ||
               rsc.ValuationArchiveWaitDaysChanged ||
               rsc.DeleteArchiveWaitDaysChanged ||
               rsc.PLBackupWaitDaysChanged ||
               rsc.SendOnCompleteChanged ||
               DepreciationDefaultsDocModified(changes);
            return modified;
        }

        /// <summary>
        /// Are there modifications to the server path and server data check intervals?  
        /// We can't just monitor if the whole instance settings document is dirty because it contains some client settings (eg EstimateName). We want to monitor just settings
        /// that are moving to the Company Defaults - Server Data Transfer screen.
        /// </summary>
        public static bool InstanceSettingsDocModified( PreferenceChanges changes )
        {
            // Only the server path flag counts; the interval and wait-day flags of the same set
            // are reported by SystemSettingsDocModified instead.
            RemoteServerChangeFlags rsc = changes.RemoteServerChanges;
            bool modified =
                rsc.RemoteServerPathChanged;
            return modified;
        }

        /// <summary>
        /// ThirdPartyAdmin options - stored in "ThirdPartyAdmin" document
        /// </summary>
        public static bool ThirdPartyDocModified( PreferenceChanges changes )
        {
            // SelectedRoofProviderCodeChanged belongs to SystemSettingsDocModified, so a roof
            // provider change alone returns false here, as does MasterBuilderCompanyChanged alone.
            ThirdPartyDefaultChangeFlags tpc = changes.ThirdPartyChanges;
            return tpc.QBCompanyChanged ||
               tpc.MSProjectPathChanged ||
                  tpc.MSCrewSizeChanged ||
                  tpc.PSAExportPathChanged ||
                  tpc.SketchExportPathChanged; 
        }

        /// <summary>
        /// Are there modifications to the Company Defaults - Vendor Defaults screen?
        /// </summary>
        public static bool VendorsDefaultsDocModified( PreferenceChanges changes )
        {
            // One flag stands for the whole vendor defaults screen.
            VendorDefaultsChangeFlags vdc = changes.VendorDefaultChanges;
            return vdc.VendorDefaultsChanged;
        }

        /// <summary>
        /// Are there modifications to the depreciation defaults screen?
        /// </summary>
        public static bool DepreciationDefaultsDocModified( PreferenceChanges changes )
        {
            // Called directly and from SystemSettingsDocModified, so editing this list changes
            // both results. All eight flags of the depreciation set are tested.
            DepreciationChangeFlags dp = changes.DepreciationChanges;
            return dp.DepreciateMaterialChanged ||
                dp.DepreciateNonMaterialChanged ||
                dp.DepreciateOPChanged ||
                dp.DepreciateRemovalChanged ||
                dp.DepreciateSalesTaxChanged ||
                dp.DepreciationStateDefaultsChanged ||
                dp.MaxDepreciationChanged ||
                dp.MinDepreciationChanged;
        }

        /// <summary>
        /// Are there modifications to the Recycle Bin screen?
        /// </summary>
        public static bool RecycleBinDocModified( PreferenceChanges changes )
        {
            // AltHelpPathChanged is grouped with the two recycle bin flags, so a help path change
            // alone also reports this document as modified.
            SystemConfigDefaultsChangeFlags sys = changes.SystemConfigDefaultsChanges;
            return sys.AltHelpPathChanged ||
                sys.RecycleBinNumDaysChanged ||
                sys.RecycleBinPathChanged;
        }

        /// <summary>
        /// Are there modifications to the System Security (Roles) Document?
        /// </summary>
        public static bool RolesDocModified( PreferenceChanges changes )
        {
            // Delegates to the overload taking the security set, the same overload
            // SecurityMasterDocModified calls, so both give one answer for roles.
            return RolesDocModified(changes.SystemSecurityChanges);
        }

        /// <summary>
        /// Are there modifications to the System Security (Roles) Document?
        /// </summary>
        public static bool RolesDocModified( SystemSecurityChangeFlags changes)
        {
            // Only DefaultSecurityGroupsChanged counts; password and login flags are left to
            // SecurityMasterDocModified.
            return changes.DefaultSecurityGroupsChanged;
        }

        /// <summary>
        /// Are there modifications to the System Security (SecurityMaster) Document?
        /// </summary>
        public static bool SecurityMasterDocModified( PreferenceChanges changes )
        {
            // Passes the security set to the overload so callers holding either a
            // PreferenceChanges or just the set get the same result.
            SystemSecurityChangeFlags ssc = changes.SystemSecurityChanges;
            return SecurityMasterDocModified(ssc);
        }

        /// <summary>
        /// Are there modifications to the System Security (SecurityMaster) Document?
        /// </summary>
        public static bool SecurityMasterDocModified( SystemSecurityChangeFlags securityChanges )
        {
            // Ends with RolesDocModified, so every roles change is also a security master change,
            // but not the reverse. Example: with only DefaultSecurityGroupsChanged true, both
            // methods return true; with only PasswordExpiresChanged true, only this one does. All
            // seven flags of the set are covered.
            return securityChanges.PasswordMinLengthChanged ||
                securityChanges.PasswordExpiresChanged ||
                securityChanges.GraceLoginsChanged ||
                securityChanges.NumOfOldPasswordsChanged ||
                securityChanges.UserPasswordOptionsChanged ||
                securityChanges.AllowNewUsersChanged ||
                RolesDocModified(securityChanges);
        }

        /// <summary>
        /// Are there modifications to the Inspection Rules screen?
        /// </summary>
        public static bool InspectionSettingsDocModified( PreferenceChanges changes )
        {
            // One flag stands for the whole inspection rules screen.
            InspectionRuleSettingsChangeFlags irs = changes.InspectionRuleSettingsChanges;
            return irs.InspectionRuleSettingsChanged;
        }

        /// <summary>
        /// If there are any changes to the Estimate Settings screen
        /// </summary>
        public static bool ProjDefaultsDocChanged( PreferenceChanges changes )
        {
            // Builds three named results from three sets, then adds the cash settlements flag; any
            // single true flag makes the whole result true.
            ProjectDefaultsChangeFlags pdf = changes.ProjectDefaultsChanges;
            LossDefaultsChangeFlags lsf = changes.LossDefaultsChanges;
            StatementPrefChangeFlags spr = changes.StatementPrefChanges;
            // Thirty-nine of the forty project default flags are listed; AutoExportReportsChanged
            // set alone leaves the result false.
            bool projDefChanged =
                pdf.AutoDownloadAerialImagesChanged ||
                pdf.AutoLoadedSearchResultsChanged ||
                pdf.CatastropheCodeRequiredChanged ||
                pdf.ClaimRepChanged ||
                pdf.CompanyHeaderChanged ||
                pdf.ContractorChanged ||
                pdf.CumulativeOPChanged ||
                pdf.DefaultActivityChanged ||
                pdf.DepreciateByChanged ||
                pdf.DepreciateRecoverChanged ||
                pdf.DistributeMarketConditionsChanged ||
                pdf.GeoCodeDownloadAerialImagesChanged ||
                pdf.IncludeAdvPaymentsChanged ||
                pdf.InsideClaimHandlerChanged ||
                pdf.InsideRepChanged ||
                pdf.InspectionNotPerformedChanged ||
                pdf.MarginChanged ||
                pdf.MarkupChanged ||
                pdf.OverheadPctChanged ||
                pdf.PreserveItemDescChanged ||
                pdf.PriceListChanged ||
                pdf.PriceListFilterChanged ||
                pdf.PromptPayAcvOnCompleteChanged ||
                pdf.ProfitPctChanged ||
                pdf.ReferenceChanged ||
                pdf.RepairedByChanged ||
                pdf.SaveIntervalChanged ||
                pdf.ApplyLaborMinimumsChanged ||
                pdf.SelectedLaborEfficiencyChanged ||
                pdf.ShowAerialSketchHelpChanged ||
                pdf.ShowTagsChanged ||
                pdf.TagsChanged ||
                pdf.TaxJurisdictionChanged ||
                pdf.UseMarginChanged ||
                pdf.ZipCodeMatchingChanged ||
                pdf.SketchConstructionUseProfileDefinedChanged ||
                pdf.PaymentTrackerGroupByStructuralCategoryChanged ||
                pdf.PaymentTrackerGroupByOtherStructuresCategoryChanged ||
                pdf.PaymentTrackerGroupByContentsCategoryChanged;
            // All six loss default flags are tested.
            bool lossDefChanged =
                lsf.DateOfLossChanged ||
                lsf.CatCodeChanged ||
                lsf.AddressChanged ||
                lsf.CauseOfLossChanged ||
                lsf.TypeOfLossChanged ||
                lsf.UseLastUsedCountryChanged;
            // All three statement flags are tested.
            bool statPrefChanged =
                spr.ModelClosingStatementChanged ||
                spr.ModelOpeningStatementChanged ||
                spr.UseProfileDefinedStatementsChanged;
            // The three bools are already computed, so short-circuiting here skips only the read
            // of the cash settlements flag when one of them is true.
            return lossDefChanged || projDefChanged || statPrefChanged ||
                changes.CashSettlementsChanges.CashSettlementsModified;
        }

        /// <summary>
        /// Are there modifications to the permit fees Document?
        /// </summary>
        public static bool PermitFeesDocChanged( PreferenceChanges changes )
        {
            // Reads the additional charges set's one flag.
            return changes.AdditionalChargesChanges.PermitFeesChanged;
        }
        /// <summary>
        /// User Options
        /// </summary>
        public static bool UserOptionsChanged( PreferenceChanges changes )
        {
            // Reads the user options set's one flag.
            UserOptionsChangeFlags uoc = changes.UserOptionsChanges;
            return uoc.ShowScrollbarChanged;
        }

        /// <summary>
        /// AltaBex sync feature settings dialog box 
        /// </summary>
        public static bool AltaBexSettingsChanged( PreferenceChanges changes )
        {
            AltaBexOptionsChangeFlags xsc = changes.AltaBexOptionsChanges;
            // Either auto-sync flag is enough for the AltaBex settings to count as changed.
            bool modified = xsc.AltaBexAutoSyncChanged || xsc.AltaBexAutoSyncDeleteChanged;
            return modified;
        }

        /// <summary>
        /// Xactimation Standalone Settings Document
        /// </summary>
        public static bool XTSettingsDocChanged(PreferenceChanges changes)
        {
            // Builds one result per valuation type and ORs them. Together with
            // ValuationBaseChanged, every flag declared in the five valuation classes is tested,
            // so the result equals OR-ing the base AnyChanged over the five sets; a flag added to
            // one of those classes must also be added to its expression here to keep that true.
            AgriculturalValuationChangeFlags agc = changes.AgriculturalValuationChanges;
            CommercialValuationChangeFlags cmc = changes.CommercialValuationChanges;
            CondoValuationChangeFlags cdc = changes.CondoValuationChanges;
            ManufacturedHomeValuationChangeFlags mhc = changes.ManufacturedHomeValuationChanges;
            ResidentialValuationChangeFlags rsc = changes.ResidentialValuationChanges;
            
            // Each per-type result starts with the seven shared base flags and then adds that
            // type's own prefixed flags; all eleven agricultural flags appear.
            bool agrChanged = ValuationBaseChanged( agc ) ||
                agc.AgrAllowNegativeUserDefinedFeaturesChanged ||
                agc.AgrArchitectFeesScheduleChanged ||
                agc.AgrIncludeAdditionalFeaturesChanged ||
                agc.AgrIncludeOandPChanged ||
                agc.AgrIncludePermitsChanged ||
                agc.AgrOverheadAndProfitsChanged ||
                agc.AgrPermitsScheduleChanged ||
                agc.AgrUseArchitectFeesChanged ||
                agc.AgrUseDefaultsChanged ||
                agc.AgrUseOverheadAndProfitChanged ||
                agc.AgrUsePermitsChanged;

            // Same pattern as agriculture with the eleven commercial flags.
            bool cmcChanged = ValuationBaseChanged( cmc ) ||
                cmc.CmcAllowNegativeUserDefinedFeaturesChanged ||
                cmc.CmcArchitectFeesScheduleChanged ||
                cmc.CmcIncludeAdditionalFeaturesChanged ||
                cmc.CmcIncludeOandPChanged ||
                cmc.CmcIncludePermitsChanged ||
                cmc.CmcOverheadAndProfitsChanged ||
                cmc.CmcPermitsScheduleChanged ||
                cmc.CmcUseArchitectFeesChanged ||
                cmc.CmcUseDefaultsChanged ||
                cmc.CmcUseOverheadAndProfitChanged ||
                cmc.CmcUsePermitsChanged;

            // The base flags plus all fifteen condo flags.
            bool cdChanged = ValuationBaseChanged( cdc ) ||
                cdc.CndUseDefaultsChanged ||
                cdc.CndIncludeExteriorDoorsChanged ||
                cdc.CndIncludeWindowsChanged ||
                cdc.CndIncludeIntWallMaterialsChanged ||
                cdc.CndIncludeLightFixturesChanged ||
                cdc.CndIncludeDoorsAndMoldingChanged ||
                cdc.CndIncludeAppliancesChanged ||
                cdc.CndIncludeCabinetsAndCountertopsChanged ||
                cdc.CndIncludePlumbingFixturesChanged ||
                cdc.CndIncludeInteriorFinishGaragesChanged ||
                cdc.CndIncludeInteriorFinishPatioDeckChanged ||
                cdc.CndIncludeElectricalRoughChanged ||
                cdc.CndIncludePlumbingRoughChanged ||
                cdc.CndIncludeHVACRoughChanged ||
                cdc.CndAllowNegativeUserDefinedFeaturesChanged;

            // The manufactured home class declares no flags of its own, so only the seven base
            // flags decide its part.
            bool mhcChanged = ValuationBaseChanged( mhc );

            // The base flags plus all sixteen residential flags.
            bool resChanged = ValuationBaseChanged( rsc )||
                rsc.ResAllowNegativeUserDefinedFeaturesChanged ||
                rsc.ResAllowUserDefinedOverallQualityChanged ||
                rsc.ResFlatDollarAmountChanged ||
                rsc.ResHideMultiplexAlertChanged ||
                rsc.ResIncludeAdditionalFeaturesChanged ||
                rsc.ResIncludeDebrisRemovalValueChanged ||
                rsc.ResIncludeFootingsValueChanged ||
                rsc.ResIncludeFoundationValueChanged ||
                rsc.ResIncludeOandPChanged ||
                rsc.ResIncludePermitsChanged ||
                rsc.ResPercentageRateChanged ||
                rsc.ResUseArchitectFeesChanged ||
                rsc.ResUseDefaultsChanged ||
                rsc.ResUseFlatDollarAmountChanged ||
                rsc.ResUseOldHomeAssumptionsChanged ||
                rsc.ResUsePercentageRateChanged;

            return agrChanged || cmcChanged || cdChanged || mhcChanged || resChanged;
        }

        /// <summary>
        /// Generic over T so one helper can read the seven shared flags of any valuation subclass;
        /// the class constraint matches the one on ValuationChangeFlagsBase. Being private, it is
        /// reached only through XTSettingsDocChanged.
        /// </summary>
        private static bool ValuationBaseChanged<T>( ValuationChangeFlagsBase<T> changes ) where T : class
        {
            return changes.IncludePctChanged ||
                    changes.MaximumDepreciationPercentageChanged ||
                    changes.UseAcvChanged ||
                    changes.UseComponentBasedChanged ||
                    changes.UseConditionChanged ||
                    changes.UseEffectiveAgeChanged ||
                    changes.UseStraightLineChanged;
        }

        /// <summary>
        /// Sketch options changed
        /// </summary>
        public static bool SketchOptionsChanged( PreferenceChanges changes )
        {
            // Splits the check into six groups, one per sketch flag set. Every flag of each of the
            // six sets is listed, so the result equals OR-ing AnyChanged over them; a new flag in
            // one of these classes must be added to its group to keep that so.
            SketchCustomStaircaseDefaultsChangeFlags csc = changes.SketchCustomStaircaseDefaultsChanges;
            SketchFlooringDefaultsChangeFlags flc = changes.SketchFlooringDefaultsChanges;
            SketchGeneralDocumentChangeFlags sgdc = changes.SketchGeneralDocumentChanges;
            SketchGeneralSystemChangeFlags sgsc = changes.SketchGeneralSystemChanges;
            SketchGeneralViewChangeFlags sgvc = changes.SketchGeneralViewChanges;
            SketchPlaceDoorWindowDefaultsChangeFlags dwc = changes.SketchPlaceDoorWindowDefaultsChanges;
            // View group: all twenty-four view flags.
            bool sv = sgvc.BaseFontSizeChanged ||
                    sgvc.MeasurementFontSizeChanged ||
                    sgvc.MeasurementRoundingChanged ||
                    sgvc.RoofMeasurementRoundingChanged ||
                    sgvc.ShowAllMeasurementsChanged ||
                    sgvc.ShowCeilingSurfacesChanged ||
                    sgvc.ShowFloorCoveringChanged ||
                    sgvc.ShowFootingsChanged ||
                    sgvc.ShowRoofLocksChanged ||
                    sgvc.ShowBearingWallChanged ||
                    sgvc.ShowAnnotationsChanged ||
                    sgvc.ShowGridChanged ||
                    sgvc.ShowGrid3DChanged ||
                    sgvc.DisplayValidationChanged ||
                    sgvc.ShowTipboxChanged ||
                    sgvc.ShowFramingChanged ||
                    sgvc.ShowLabelsChanged ||
                    sgvc.ShowLegendChanged ||
                    sgvc.ShowLocksChanged ||
                    sgvc.ShowRoofAnnotationChanged ||
                    sgvc.ShowUnderlayChanged ||
                    sgvc.SubroomLabelOptionChanged ||
                    sgvc.ViewDetailChanged ||
                    sgvc.HideDimensionLinesChanged;
            // System group: all five system flags.
            bool ss = sgsc.EditHandleSizeChanged ||
                     sgsc.EnableDistoIntegrationChanged ||
                     sgsc.EnableTabletModeChanged ||
                     sgsc.SelectedConfidenceChanged ||
                     sgsc.SelectedRotateModeChanged;
            // Document group: all twenty-seven document flags, names used exactly as the class
            // declares them.
            bool sd = sgdc.CeilingHeightChanged ||
                     sgdc.DisplayGridChanged ||
                     sgdc.DisplayGridSizeChanged ||
                     sgdc.ExistingProposedChanged ||
                     sgdc.ExtendExtWallsDownChanged ||
                     sgdc.ExtendExtWallsDownLengthChanged ||
                     sgdc.ManualUpdateAlgorithmChanged ||
                     sgdc.MergeSnapChanged ||
                     sgdc.MergeSnapSizeChanged ||
                     sgdc.RoofIntersectChanged ||
                     sgdc.AddExtLevelChanged ||
                     sgdc.LevelElevationChanged ||
                     sgdc.AutoCalcRoofWasteChanged ||
                     sgdc.AutoCalcRoofWasteNoteChanged ||
                     sgdc.AutoCalcRoofWasteRidgeHipCapChanged ||
                     sgdc.AutoCalcRoofWasteStarterChanged ||
                     sgdc.AutoCalcRoofWasteRakeStarterChanged ||
                     sgdc.AutoCalcRoofWasteValleysChanged ||
                     sgdc.RemoveSFUnderBlockChanged ||
                     sgdc.RemoveSFAboveBlockChanged ||
                     sgdc.RemoveSFBehindBlockChanged ||
                     sgdc.RemoveLFBehindBlcokChanged ||
                     sgdc.RemoveLFBehindBlockCeilingChanged ||
                     sgdc.SnapGridChanged ||
                     sgdc.SnapGridSizeChanged ||
                     sgdc.StartWithProposedChanged ||
                     sgdc.WallThichnessChanged;

            // Door and window group: all twenty-one placement flags, including the missing-wall
            // ones.
            bool sdefaults = dwc.DoorAngleChanged ||
                dwc.DoorDeductChanged ||
                dwc.MissingWallDeductChanged ||
                     dwc.DoorDistFromFloorChanged ||
                    dwc.DoorDoubleChanged ||
                    dwc.DoorHeightChanged ||
                    dwc.DoorStyleChanged ||
                    dwc.DoorSwingChanged ||
                    dwc.DoorTypeChanged ||
                    dwc.DoorWidthChanged ||
                    dwc.IgnoreDoorOperationsChanged ||
                    dwc.IgnoreMissingWallOperationsChanged ||
                    dwc.WindowChoiceChanged ||
                    dwc.WindowDeductChanged ||
                    dwc.WindowDisplayGridChanged ||
                    dwc.WindowDistFromFloorChanged ||
                    dwc.WindowHeightChanged ||
                    dwc.WindowIgnoreOperationsChanged ||
                    dwc.WindowShapeChanged ||
                    dwc.WindowTypeChanged ||
                    dwc.WindowWidthChanged;

            // Staircase group: all six staircase flags.
            bool sstairs =
                    csc.DefaultWallTypeChanged ||
                    csc.DefaultCeilingTypeChanged ||
                    csc.RiserHeightChanged ||
                    csc.StaircaseWidthChanged ||
                    csc.TreadDepthChanged ||
                    csc.ShowLabelChanged;

            // Flooring group: all six flooring flags.
            bool sfl =
                   flc.MaxFillPiecesChanged ||
                   flc.MinFillCutHeightChanged ||
                   flc.MinFillCutWidthChanged ||
                   flc.RollLengthOverCutChanged ||
                   flc.SeamAllowanceOvercutChanged ||
                   flc.UseScrapChanged;

            // All six groups were fully computed above, so the order here does not change the
            // result.
            return sfl || sstairs || sdefaults || sv || ss || sd;
        }
        #endregion
        #region Types for interogating changes

        /// <summary>
        /// Contains event and helper methods for objects that contain change flags.
        /// Used to implement a change flag.  For example, you could use this class to
        /// determine if a particular setting is "dirty" and needs to be saved
        /// when the user exits the application:
        /// Example:
        /// <code>
        ///    public NewSettings()
        ///    {
        ///        InitializeComponent()
        ///        this.editSettingsFlagsBindingSource.CurrentItemChanged += new System.EventHandler(this.DataSourceObjectChanged);
        ///    }
        ///     
        ///    private void DataSourceObjectChanged(object sender, EventArgs e)
        ///    {
        ///        this._changes.LogicalOr( this.editSettingsFlagsBindingSource.Current as MySettingsChangeFlags );
        ///    }
        /// </code>
        ///     Where MySettingsChangeFlags is a helper class that subclasses ChangeFlags<T>;
        /// </summary>
        [DataContract]
        public abstract class ChangeFlagsBase<T> where T : class
        {
            /// <summary>
            /// Being an int, it is skipped by LogicalOr, AnyChanged and ResetFlags, which act only
            /// on bool properties.
            /// </summary>
            [DataMember]
            public int Dummy { get; set; } // would not serialize empty object; will not affect deserialization. 

            /// <summary>
            /// Will perform a logical (binary) OR with the flags of the
            /// original (old) object with the new (derrived) object.
            /// This is to make sure that no changed flags of the original object
            /// get erased from the new object.  This can synchronize several objects
            /// that contain the same change flags.
            /// </summary>
            public void LogicalOr( T other )
            {
                // Works by reflection over public bool properties, so subclasses need no per-flag
                // code; state held in fields, or in properties of any other type, is ignored.
                Type boolType = typeof( bool );
                Type type = GetType();
                // A null argument, or one whose runtime type differs from this object's, returns
                // at once and leaves this object unchanged without an error.
                if (null == other || type != other.GetType())
                {
                    return;
                }
                // GetProperties also returns inherited public properties, so valuation subclasses
                // merge their seven base flags along with their own.
                foreach( PropertyInfo property in type.GetProperties() )
                {
                    if( property.CanRead && boolType == property.PropertyType )
                    {
                        bool val1 = ( bool )property.GetValue( this, null );
                        bool val2 = ( bool )property.GetValue( other, null );
                        // OR can only set flags and never clears them. For example, if this has A
                        // = true, B = false and other has A = false, B = true, then both A and B
                        // are true afterwards. Resetting after a save therefore needs
                        // ResetFlags.
                        val1 |= val2;
                        // Every bool is written back, even unchanged ones, so each public bool
                        // property of a subclass must have a setter for SetValue to succeed.
                        property.SetValue( this, val1, null );
                    }
                }
            }
            /// <summary>
            /// Will enumerate the change flags to see if any have been
            /// set to true - meaning that the object has either been
            /// dirtied, or the object has been saved and needs to be
            /// reset back to its original state
            /// </summary>
            public virtual bool AnyChanged()
            {
                // Returns at the first true flag and false when none is set, or when the type has
                // no public bool property. GetProperties gives no fixed order, but the result does
                // not depend on it.
                Type boolType = typeof( bool );
                Type type = GetType();
                foreach( PropertyInfo property in type.GetProperties() )
                {
                    if( property.CanRead && boolType == property.PropertyType )
                    {
                        bool val1 = ( bool )property.GetValue( this, null );
                        if( val1 )
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Sets every change flag back to false, as after a save.
            /// </summary>
            public virtual void ResetFlags()
            {
                // Clears only writable bool properties; Dummy and any non-bool state keep their
                // values. After this, AnyChanged returns false unless some read-only bool property
                // still reports true.
                Type boolType = typeof( bool );
                foreach( PropertyInfo property in GetType().GetProperties() )
                {
                    if( property.CanWrite && boolType == property.PropertyType )
                    {
                        property.SetValue( this, false, null );
                    }
                }
            }

            /// <summary>
            /// MemberwiseClone copies every field, and the flags are plain bools, so the copy can
            /// be changed without affecting this object. The cast relies on T being the object's
            /// own type, as each subclass here declares; a subclass passing a different T would get
            /// InvalidCastException.
            /// </summary>
            public T ShallowCopy()
            {
                return ( T )MemberwiseClone();
            }
        }

        /// <summary>
        /// Sketch system flags; all five are read by the system group of SketchOptionsChanged.
        /// </summary>
        [DataContract]
        public class SketchGeneralSystemChangeFlags : ChangeFlagsBase<SketchGeneralSystemChangeFlags>
        {
            [DataMember]
            public bool EditHandleSizeChanged { get; set; }
            [DataMember]
            public bool SelectedRotateModeChanged { get; set; }
            [DataMember]
            public bool EnableDistoIntegrationChanged { get; set; }
            [DataMember]
            public bool SelectedConfidenceChanged { get; set; }
            [DataMember]
            public bool EnableTabletModeChanged { get; set; }
        }

        /// <summary>
        /// Sketch document flags, read as the document group of SketchOptionsChanged.
        /// </summary>
        [DataContract]
        public class SketchGeneralDocumentChangeFlags : ChangeFlagsBase<SketchGeneralDocumentChangeFlags>
        {
            [DataMember]
            public bool DisplayGridChanged { get; set; }
            [DataMember]
            public bool DisplayGridSizeChanged { get; set; }
            [DataMember]
            public bool SnapGridChanged { get; set; }
            [DataMember]
            public bool SnapGridSizeChanged { get; set; }
            [DataMember]
            public bool MergeSnapChanged { get; set; }
            [DataMember]
            public bool MergeSnapSizeChanged { get; set; }
            [DataMember]
            public bool ManualUpdateAlgorithmChanged { get; set; }
            [DataMember]
            public bool WallThichnessChanged { get; set; }
            [DataMember]
            public bool CeilingHeightChanged { get; set; }
            [DataMember]
            public bool ExtendExtWallsDownChanged { get; set; }
            [DataMember]
            public bool ExtendExtWallsDownLengthChanged { get; set; }
            [DataMember]
            public bool ExistingProposedChanged { get; set; }
            [DataMember]
            public bool RoofIntersectChanged { get; set; }
            [DataMember]
            public bool AddExtLevelChanged { get; set; }
            [DataMember]
            public bool LevelElevationChanged { get; set; }
            [DataMember]
            public bool AutoCalcRoofWasteChanged { get; set; }
            [DataMember]
            public bool AutoCalcRoofWasteNoteChanged { get; set; }
            [DataMember]
            public bool AutoCalcRoofWasteRidgeHipCapChanged { get; set; }
            [DataMember]
            public bool AutoCalcRoofWasteStarterChanged { get; set; }
            [DataMember]
            public bool AutoCalcRoofWasteRakeStarterChanged { get; set; }
            [DataMember]
            public bool AutoCalcRoofWasteValleysChanged { get; set; }
            [DataMember]
            public bool RemoveSFUnderBlockChanged { get; set; }
            [DataMember]
            public bool RemoveSFAboveBlockChanged { get; set; }
            [DataMember]
            public bool RemoveSFBehindBlockChanged { get; set; }
            [DataMember]
            public bool RemoveLFBehindBlcokChanged { get; set; }
            [DataMember]
            public bool RemoveLFBehindBlockCeilingChanged { get; set; }
            [DataMember]
            public bool StartWithProposedChanged { get; set; }
        }

        /// <summary>
        /// Sketch view flags, read as the view group of SketchOptionsChanged.
        /// </summary>
        [DataContract]
        public class SketchGeneralViewChangeFlags : ChangeFlagsBase<SketchGeneralViewChangeFlags>
        {
            [DataMember]
            public bool ShowAllMeasurementsChanged { get; set; }
            [DataMember]
            public bool ShowCeilingSurfacesChanged { get; set; }
            [DataMember]
            public bool ShowUnderlayChanged { get; set; }
            [DataMember]
            public bool ShowRoofAnnotationChanged { get; set; }
            [DataMember]
            public bool ShowLocksChanged { get; set; }
            [DataMember]
            public bool ShowLabelsChanged { get; set; }
            [DataMember]
            public bool ShowLegendChanged { get; set; }
            [DataMember]
            public bool ShowFramingChanged { get; set; }
            [DataMember]
            public bool ShowFloorCoveringChanged { get; set; }
            [DataMember]
            public bool ShowFootingsChanged { get; set; }
            [DataMember]
            public bool ShowRoofLocksChanged { get; set; }
            [DataMember]
            public bool ShowBearingWallChanged { get; set; }
            [DataMember]
            public bool ShowAnnotationsChanged { get; set; }
            [DataMember]
            public bool ShowGridChanged { get; set; }
            [DataMember]
            public bool ShowGrid3DChanged { get; set; }
            [DataMember]
            public bool DisplayValidationChanged { get; set; }
            [DataMember]
            public bool ShowTipboxChanged { get; set; }
            [DataMember]
            public bool HideDimensionLinesChanged { get; set; }
            [DataMember]
            public bool ViewDetailChanged { get; set; }
            [DataMember]
            public bool SubroomLabelOptionChanged { get; set; }
            [DataMember]
            public bool BaseFontSizeChanged { get; set; }
            [DataMember]
            public bool MeasurementFontSizeChanged { get; set; }
            [DataMember]
            public bool MeasurementRoundingChanged { get; set; }
            [DataMember]
            public bool RoofMeasurementRoundingChanged { get; set; }
        }
        /// <summary>
        /// Flags for sketch report layout (from 001's copy; Sketch.MP.Settings' reports page sets them).
        /// </summary>
        [DataContract]
        public class SketchGeneralReportsChangeFlags : ChangeFlagsBase<SketchGeneralReportsChangeFlags>
        {
            [DataMember]
            public bool ReportBaseFontSizeChanged { get; set; }
            [DataMember]
            public bool ReportMsrFontSizeChanged { get; set; }
            [DataMember]
            public bool ReportOrientLandscapeChanged { get; set; }
        }
        /// <summary>
        /// Defaults for placing doors, windows and missing walls; all twenty-one flags feed the
        /// door and window group of SketchOptionsChanged.
        /// </summary>
        [DataContract]
        public class SketchPlaceDoorWindowDefaultsChangeFlags : ChangeFlagsBase<SketchPlaceDoorWindowDefaultsChangeFlags>
        {
            [DataMember]
            public bool WindowWidthChanged { get; set; }
            [DataMember]
            public bool WindowDistFromFloorChanged { get; set; }
            [DataMember]
            public bool WindowHeightChanged { get; set; }
            [DataMember]
            public bool WindowDisplayGridChanged { get; set; }
            [DataMember]
            public bool WindowIgnoreOperationsChanged { get; set; }
            [DataMember]
            public bool WindowDeductChanged { get; set; }
            [DataMember]
            public bool WindowChoiceChanged { get; set; }
            [DataMember]
            public bool WindowTypeChanged { get; set; }
            [DataMember]
            public bool WindowShapeChanged { get; set; }
            [DataMember]
            public bool DoorWidthChanged { get; set; }
            [DataMember]
            public bool DoorDistFromFloorChanged { get; set; }
            [DataMember]
            public bool DoorHeightChanged { get; set; }
            [DataMember]
            public bool DoorDoubleChanged { get; set; }
            [DataMember]
            public bool IgnoreDoorOperationsChanged { get; set; }
            [DataMember]
            public bool IgnoreMissingWallOperationsChanged { get; set; }
            [DataMember]
            public bool DoorDeductChanged { get; set; }
            [DataMember]
            public bool MissingWallDeductChanged { get; set; }
            [DataMember]
            public bool DoorTypeChanged { get; set; }
            [DataMember]
            public bool DoorStyleChanged { get; set; }
            [DataMember]
            public bool DoorAngleChanged { get; set; }
            [DataMember]
            public bool DoorSwingChanged { get; set; }
        }
        /// <summary>
        /// Custom staircase defaults; all six flags feed the staircase group of
        /// SketchOptionsChanged.
        /// </summary>
        [DataContract]
        public class SketchCustomStaircaseDefaultsChangeFlags : ChangeFlagsBase<SketchCustomStaircaseDefaultsChangeFlags>
        {
            [DataMember]
            public bool StaircaseWidthChanged { get; set; }
            [DataMember]
            public bool RiserHeightChanged { get; set; }
            [DataMember]
            public bool TreadDepthChanged { get; set; }
            [DataMember]
            public bool DefaultWallTypeChanged { get; set; }
            [DataMember]
            public bool DefaultCeilingTypeChanged { get; set; }
            [DataMember]
            public bool ShowLabelChanged { get; set; }
        }
        /// <summary>
        /// Flooring layout defaults; all six flags feed the flooring group of SketchOptionsChanged.
        /// </summary>
        [DataContract]
        public class SketchFlooringDefaultsChangeFlags : ChangeFlagsBase<SketchFlooringDefaultsChangeFlags>
        {
            [DataMember]
            public bool MaxFillPiecesChanged { get; set; }
            [DataMember]
            public bool MinFillCutHeightChanged { get; set; }
            [DataMember]
            public bool MinFillCutWidthChanged { get; set; }
            [DataMember]
            public bool RollLengthOverCutChanged { get; set; }
            [DataMember]
            public bool SeamAllowanceOvercutChanged { get; set; }
            [DataMember]
            public bool UseScrapChanged { get; set; }
        }
        /// <summary>
        /// Of these seven flags, only RequestSPsChanged is read by a static check; the rest are
        /// seen only by the reflection-based base helpers.
        /// </summary>
        [DataContract]
        public class SystemGeneralSettingsChangeFlags : ChangeFlagsBase<SystemGeneralSettingsChangeFlags>
        {
            [DataMember]
            public bool DefaultDocFolderChanged { get; set; }
            [DataMember]
            public bool EcsUrlChanged { get; set; }
            [DataMember]
            public bool EcsUrlItemsChanged { get; set; }
            [DataMember]
            public bool ApplicationWebServiceUrlChanged { get; set; }
            [DataMember]
            public bool ApplicationXidWebServiceUrlChanged { get; set; }
            [DataMember]
            public bool UsesProxyChanged { get; set; }
            [DataMember]
            public bool RequestSPsChanged { get; set; }
        }
        /// <summary>
        /// Shares the EcsUrlChanged and EcsUrlItemsChanged names with
        /// SystemGeneralSettingsChangeFlags, but the two are separate objects, and LogicalOr will
        /// not merge one into the other because it requires identical runtime types.
        /// </summary>
        [DataContract]
        public class SystemGeneralOnlineSettingsChangeFlags : ChangeFlagsBase<SystemGeneralOnlineSettingsChangeFlags>
        {
            [DataMember]
            public bool EcsUrlChanged { get; set; }
            [DataMember]
            public bool EcsUrlItemsChanged { get; set; }
        }
        /// <summary>
        /// All three flags feed RecycleBinDocModified.
        /// </summary>
        [DataContract]
        public class SystemConfigDefaultsChangeFlags : ChangeFlagsBase<SystemConfigDefaultsChangeFlags>
        {
            [DataMember]
            public bool RecycleBinPathChanged { get; set; }
            [DataMember]
            public bool RecycleBinNumDaysChanged { get; set; }
            [DataMember]
            public bool AltHelpPathChanged { get; set; }
        }
        /// <summary>
        /// DefaultSecurityGroupsChanged drives RolesDocModified; all seven flags, that one
        /// included, drive SecurityMasterDocModified.
        /// </summary>
        [DataContract]
        public class SystemSecurityChangeFlags : ChangeFlagsBase<SystemSecurityChangeFlags>
        {
            [DataMember]
            public bool PasswordMinLengthChanged { get; set; }
            [DataMember]
            public bool PasswordExpiresChanged { get; set; }
            [DataMember]
            public bool GraceLoginsChanged { get; set; }
            [DataMember]
            public bool NumOfOldPasswordsChanged { get; set; }
            [DataMember]
            public bool UserPasswordOptionsChanged { get; set; }
            [DataMember]
            public bool DefaultSecurityGroupsChanged { get; set; }
            [DataMember]
            public bool AllowNewUsersChanged { get; set; }
        }
        /// <summary>
        /// Waste, inspection and resequencing options; all ten flags count toward
        /// SystemSettingsDocModified.
        /// </summary>
        [DataContract]
        public class WasteResequenceSettingsChangeFlags : ChangeFlagsBase<WasteResequenceSettingsChangeFlags>
        {
            [DataMember]
            public bool RunInspectionOnSaveChanged { get; set; }
            [DataMember]
            public bool RunInspectionOnPrintChanged { get; set; }
            [DataMember]
            public bool CalcWasteOnSaveChanged { get; set; }
            [DataMember]
            public bool CalcWasteOnSaveAsChanged { get; set; }
            [DataMember]
            public bool CalcWasteOnPrintChanged { get; set; }
            [DataMember]
            public bool CalcWasteOnCompleteChanged { get; set; }
            [DataMember]
            public bool CalcWasteAutomaticallyChanged { get; set; }
            [DataMember]
            public bool PercentWasteChanged { get; set; }
            [DataMember]
            public bool ResequenceOnCompleteChanged { get; set; }
            [DataMember]
            public bool ResequenceOnPrintChanged { get; set; }
        }
        /// <summary>
        /// Loss defaults; all six flags count toward ProjDefaultsDocChanged.
        /// </summary>
        [DataContract]
        public class LossDefaultsChangeFlags : ChangeFlagsBase<LossDefaultsChangeFlags>
        {
            [DataMember]
            public bool DateOfLossChanged { get; set; }
            [DataMember]
            public bool CatCodeChanged { get; set; }
            [DataMember]
            public bool AddressChanged { get; set; }
            [DataMember]
            public bool TypeOfLossChanged { get; set; }
            [DataMember]
            public bool CauseOfLossChanged { get; set; }
            [DataMember]
            public bool UseLastUsedCountryChanged { get; set; }
        }
        /// <summary>
        /// Single flag read by UserOptionsChanged.
        /// </summary>
        [DataContract]
        public class UserOptionsChangeFlags : ChangeFlagsBase<UserOptionsChangeFlags>
        {
            [DataMember]
            public bool ShowScrollbarChanged { get; set; }
        }
        /// <summary>
        /// Estimate settings flags, read by ProjDefaultsDocChanged together with the loss default
        /// and statement sets.
        /// </summary>
        [DataContract]
        public class ProjectDefaultsChangeFlags : ChangeFlagsBase<ProjectDefaultsChangeFlags>
        {
            [DataMember]
            public bool PriceListChanged { get; set; }
            [DataMember]
            public bool ZipCodeMatchingChanged { get; set; }
            [DataMember]
            public bool TaxJurisdictionChanged { get; set; }
            [DataMember]
            public bool PriceListFilterChanged { get; set; }
            [DataMember]
            public bool SelectedLaborEfficiencyChanged { get; set; }
            [DataMember]
            public bool ApplyLaborMinimumsChanged { get; set; }
            [DataMember]
            public bool DepreciateRecoverChanged { get; set; }
            [DataMember]
            public bool DepreciateByChanged { get; set; }
            [DataMember]
            public bool UseMarginChanged { get; set; }
            [DataMember]
            public bool MarginChanged { get; set; }
            [DataMember]
            public bool MarkupChanged { get; set; }
            [DataMember]
            public bool CumulativeOPChanged { get; set; }
            [DataMember]
            public bool OverheadPctChanged { get; set; }
            [DataMember]
            public bool ProfitPctChanged { get; set; }
            [DataMember]
            public bool DefaultActivityChanged { get; set; }
            [DataMember]
            public bool CompanyHeaderChanged { get; set; }
            [DataMember]
            public bool ClaimRepChanged { get; set; }
            [DataMember]
            public bool ReferenceChanged { get; set; }
            [DataMember]
            public bool ContractorChanged { get; set; }
            [DataMember]
            public bool CatastropheCodeRequiredChanged { get; set; }
            [DataMember]
            public bool InsideClaimHandlerChanged { get; set; }
            [DataMember]
            public bool InsideRepChanged { get; set; }
            [DataMember]
            public bool IncludeAdvPaymentsChanged { get; set; }
            [DataMember]
            public bool PreserveItemDescChanged { get; set; }
            [DataMember]
            public bool DistributeMarketConditionsChanged { get; set; }
            [DataMember]
            public bool InspectionNotPerformedChanged { get; set; }
            [DataMember]
            public bool AutoExportReportsChanged { get; set; }
            [DataMember]
            public bool PromptPayAcvOnCompleteChanged { get; set; }
            [DataMember]
            public bool SaveIntervalChanged { get; set; }
            [DataMember]
            public bool AutoLoadedSearchResultsChanged { get; set; }
            [DataMember]
            public bool TagsChanged { get; set; }
            [DataMember]
            public bool ShowTagsChanged { get; set; }
            [DataMember]
            public bool RepairedByChanged { get; set; }
            [DataMember]
            public bool AutoDownloadAerialImagesChanged { get; set; }
            [DataMember]
            public bool GeoCodeDownloadAerialImagesChanged { get; set; }
            [DataMember]
            public bool ShowAerialSketchHelpChanged { get; set; }
            [DataMember]
            public bool SketchConstructionUseProfileDefinedChanged { get; set; }
            [DataMember]
            public bool PaymentTrackerGroupByStructuralCategoryChanged { get; set; }
            [DataMember]
            public bool PaymentTrackerGroupByOtherStructuresCategoryChanged { get; set; }
            [DataMember]
            public bool PaymentTrackerGroupByContentsCategoryChanged { get; set; }
        }
        /// <summary>
        /// Single flag read by PermitFeesDocChanged.
        /// </summary>
        [DataContract]
        public class AdditionalChargesChangeFlags : ChangeFlagsBase<AdditionalChargesChangeFlags>
        {
            [DataMember]
            public bool PermitFeesChanged { get; set; }
        }
        /// <summary>
        /// All three statement flags count toward ProjDefaultsDocChanged.
        /// </summary>
        [DataContract]
        public class StatementPrefChangeFlags : ChangeFlagsBase<StatementPrefChangeFlags>
        {
            [DataMember]
            public bool UseProfileDefinedStatementsChanged { get; set; }
            [DataMember]
            public bool ModelOpeningStatementChanged { get; set; }
            [DataMember]
            public bool ModelClosingStatementChanged { get; set; }
        }
        /// <summary>
        /// Email, language and export options; every flag here counts toward
        /// SystemSettingsDocModified.
        /// </summary>
        [DataContract]
        public class ReportPreferencesChangeFlags : ChangeFlagsBase<ReportPreferencesChangeFlags>
        {
            [DataMember]
            public bool EmailTextChanged { get; set; }
            [DataMember]
            public bool EmailSubjectChanged { get; set; }
            [DataMember]
            public bool IncludeSignatureChanged { get; set; }
            [DataMember]
            public bool UseInsuredEmailChanged { get; set; }
            [DataMember]
            public bool UploadReportLanguageChanged { get; set; }
            [DataMember]
            public bool DoExportXMLChanged { get; set; }
            [DataMember]
            public bool SeparateRemoveAndReplaceItemsChanged { get; set; }
            [DataMember]
            public bool ExportHeaderChanged { get; set; }
            [DataMember]
            public bool ExportCoverSheetChanged { get; set; }
            [DataMember]
            public bool ExportCoveragesChanged { get; set; }
            [DataMember]
            public bool ExportLineItemsChanged { get; set; }
            [DataMember]
            public bool ExportLineItemsBreakdownChanged { get; set; }
            [DataMember]
            public bool RecapByRoomChanged { get; set; }
            [DataMember]
            public bool RecapByCategoryChanged { get; set; }
            [DataMember]
            public bool ReportTotalsChanged { get; set; }
            [DataMember]
            public bool ExportXMLPathChanged { get; set; }
        }

        /// <summary>
        /// Content download preferences; XCOptionsDocModified reads five of these seven flags.
        /// </summary>
        [DataContract]
        public class XactContentPrefChangeFlags : ChangeFlagsBase<XactContentPrefChangeFlags>
        {
            [DataMember]
            public bool DownloadLocalXCMILChanged { get; set; }
            [DataMember]
            public bool AllowWorkHoursDownloadChanged { get; set; }
            [DataMember]
            public bool DownloadThrottleChanged { get; set; }
            [DataMember]
            public bool DownloadCountriesChanged { get; set; }
            [DataMember]
            public bool SearchDepartmentsChanged { get; set; }
            [DataMember]
            public bool XCWebServiceUrlChanged { get; set; }
            [DataMember]
            public bool AvailableMilSearchCulturesChanged { get; set; }
        }
        /// <summary>
        /// All four flags feed XCSearchOptionsDocModified. SearchDepartmentsChanged and
        /// AvailableMilSearchCulturesChanged also exist in XactContentPrefChangeFlags, and setting
        /// one copy does not set the other.
        /// </summary>
        [DataContract]
        public class XactContentSearchPrefChangeFlags : ChangeFlagsBase<XactContentSearchPrefChangeFlags>
        {
            [DataMember]
            public bool UseLocalXCMILChanged { get; set; }
            [DataMember]
            public bool XCMILSearchCountryChanged { get; set; }
            [DataMember]
            public bool SearchDepartmentsChanged { get; set; }
            [DataMember]
            public bool AvailableMilSearchCulturesChanged { get; set; }
        }
        /// <summary>
        /// Both flags feed AltaBexSettingsChanged.
        /// </summary>
        [DataContract]
        public class AltaBexOptionsChangeFlags : ChangeFlagsBase<AltaBexOptionsChangeFlags>
        {
            [DataMember]
            public bool AltaBexAutoSyncChanged { get; set; }
            [DataMember]
            public bool AltaBexAutoSyncDeleteChanged { get; set; }
        }
        /// <summary>
        /// Single flag read by InspectionSettingsDocModified.
        /// </summary>
        [DataContract]
        public class InspectionRuleSettingsChangeFlags : ChangeFlagsBase<InspectionRuleSettingsChangeFlags>
        {
            [DataMember]
            public bool InspectionRuleSettingsChanged { get; set; }
        }
        /// <summary>
        /// The path flag feeds InstanceSettingsDocModified and the other six feed
        /// SystemSettingsDocModified, so a path change alone does not mark the system settings
        /// document.
        /// </summary>
        [DataContract]
        public class RemoteServerChangeFlags : ChangeFlagsBase<RemoteServerChangeFlags>
        {
            [DataMember]
            public bool RemoteServerPathChanged { get; set; }
            [DataMember]
            public bool UploadTimeIntervalChanged { get; set; }
            [DataMember]
            public bool EstimateArchiveWaitDaysChanged { get; set; }
            [DataMember]
            public bool ValuationArchiveWaitDaysChanged { get; set; }
            [DataMember]
            public bool DeleteArchiveWaitDaysChanged { get; set; }
            [DataMember]
            public bool PLBackupWaitDaysChanged { get; set; }
            [DataMember]
            public bool SendOnCompleteChanged { get; set; }
        }
        /// <summary>
        /// Its one flag ends in Modified rather than Changed; the base helpers treat it like any
        /// other bool property.
        /// </summary>
        [DataContract]
        public class CashSettlementsChangeFlags : ChangeFlagsBase<CashSettlementsChangeFlags>
        {
            /// <summary>
            /// Read directly at the end of ProjDefaultsDocChanged.
            /// </summary>
            [DataMember]public bool CashSettlementsModified { get; set; }
        }
        /// <summary>
        /// Depreciation defaults; all eight flags feed DepreciationDefaultsDocModified and
        /// therefore SystemSettingsDocModified.
        /// </summary>
        [DataContract]
        public class DepreciationChangeFlags : ChangeFlagsBase<DepreciationChangeFlags>
        {
            [DataMember]
            public bool MaxDepreciationChanged { get; set; }
            [DataMember]
            public bool MinDepreciationChanged { get; set; }
            [DataMember]
            public bool DepreciateMaterialChanged { get; set; }
            [DataMember]
            public bool DepreciateNonMaterialChanged { get; set; }
            [DataMember]
            public bool DepreciateRemovalChanged { get; set; }
            [DataMember]
            public bool DepreciateOPChanged { get; set; }
            [DataMember]
            public bool DepreciateSalesTaxChanged { get; set; }
            [DataMember]
            public bool DepreciationStateDefaultsChanged { get; set; }
        }
        /// <summary>
        /// Flags split between two documents: the roof provider flag goes to
        /// SystemSettingsDocModified and the next five to ThirdPartyDocModified.
        /// </summary>
        [DataContract]
        public class ThirdPartyDefaultChangeFlags : ChangeFlagsBase<ThirdPartyDefaultChangeFlags>
        {
            [DataMember]
            public bool SelectedRoofProviderCodeChanged { get; set; }
            [DataMember]
            public bool QBCompanyChanged { get; set; }
            [DataMember]
            public bool MSProjectPathChanged { get; set; }
            [DataMember]
            public bool MSCrewSizeChanged { get; set; }
            [DataMember]
            public bool PSAExportPathChanged { get; set; }
            [DataMember]
            public bool SketchExportPathChanged { get; set; }
            // Named by Ixrerio.MP.Proj's desktop preferences (copies MBCompany when set), which this class did not hold.
            [DataMember]
            public bool MasterBuilderCompanyChanged { get; set; }
        }
        /// <summary>
        /// Single flag for the vendor defaults screen, read by VendorsDefaultsDocModified.
        /// </summary>
        public class VendorDefaultsChangeFlags : ChangeFlagsBase<VendorDefaultsChangeFlags>
        {
            [DataMember]
            public bool VendorDefaultsChanged { get; set; }
        }
        #region Valution changes
        /// <summary>
        /// Seven flags shared by every valuation type. Each subclass passes itself as T, so the
        /// inherited LogicalOr and ShallowCopy work on its own type, and ValuationBaseChanged can
        /// read these flags from any of them.
        /// </summary>
        [DataContract]
        public class ValuationChangeFlagsBase<T> : ChangeFlagsBase<T> where T : class
        {
            [DataMember]
            public bool UseAcvChanged { get; set; }
            [DataMember]
            public bool IncludePctChanged { get; set; }
            [DataMember]
            public bool MaximumDepreciationPercentageChanged { get; set; }
            [DataMember]
            public bool UseConditionChanged { get; set; }
            [DataMember]
            public bool UseEffectiveAgeChanged { get; set; }
            [DataMember]
            public bool UseComponentBasedChanged { get; set; }
            [DataMember]
            public bool UseStraightLineChanged { get; set; }

        }
        /// <summary>
        /// Agricultural flags, each prefixed Agr; all are tested in XTSettingsDocChanged after the
        /// base flags.
        /// </summary>
        [DataContract]
        public class AgriculturalValuationChangeFlags : ValuationChangeFlagsBase<AgriculturalValuationChangeFlags>
        {
            [DataMember]
            public bool AgrUseArchitectFeesChanged { get; set; }
            [DataMember]
            public bool AgrIncludeOandPChanged { get; set; }
            [DataMember]
            public bool AgrIncludePermitsChanged { get; set; }
            [DataMember]
            public bool AgrIncludeAdditionalFeaturesChanged { get; set; }
            [DataMember]
            public bool AgrUseOverheadAndProfitChanged { get; set; }
            [DataMember]
            public bool AgrUsePermitsChanged { get; set; }
            [DataMember]
            public bool AgrAllowNegativeUserDefinedFeaturesChanged { get; set; }
            [DataMember]
            public bool AgrUseDefaultsChanged { get; set; }
            [DataMember]
            public bool AgrArchitectFeesScheduleChanged { get; set; }
            [DataMember]
            public bool AgrOverheadAndProfitsChanged { get; set; }
            [DataMember]
            public bool AgrPermitsScheduleChanged { get; set; }
        }
        /// <summary>
        /// Commercial flags, each prefixed Cmc, mirroring the agricultural set one for one.
        /// </summary>
        [DataContract]
        public class CommercialValuationChangeFlags : ValuationChangeFlagsBase<CommercialValuationChangeFlags>
        {
            [DataMember]
            public bool CmcUseArchitectFeesChanged { get; set; }
            [DataMember]
            public bool CmcIncludeOandPChanged { get; set; }
            [DataMember]
            public bool CmcIncludePermitsChanged { get; set; }
            [DataMember]
            public bool CmcIncludeAdditionalFeaturesChanged { get; set; }
            [DataMember]
            public bool CmcUseOverheadAndProfitChanged { get; set; }
            [DataMember]
            public bool CmcUsePermitsChanged { get; set; }
            [DataMember]
            public bool CmcAllowNegativeUserDefinedFeaturesChanged { get; set; }
            [DataMember]
            public bool CmcUseDefaultsChanged { get; set; }
            [DataMember]
            public bool CmcArchitectFeesScheduleChanged { get; set; }
            [DataMember]
            public bool CmcOverheadAndProfitsChanged { get; set; }
            [DataMember]
            public bool CmcPermitsScheduleChanged { get; set; }
        }
        /// <summary>
        /// Condo flags, each prefixed Cnd, mostly choices of which building parts to include.
        /// </summary>
        [DataContract]
        public class CondoValuationChangeFlags : ValuationChangeFlagsBase<CondoValuationChangeFlags>
        {
            [DataMember]
            public bool CndUseDefaultsChanged { get; set; }
            [DataMember]
            public bool CndIncludeExteriorDoorsChanged { get; set; }
            [DataMember]
            public bool CndIncludeWindowsChanged { get; set; }
            [DataMember]
            public bool CndIncludeIntWallMaterialsChanged { get; set; }
            [DataMember]
            public bool CndIncludeLightFixturesChanged { get; set; }
            [DataMember]
            public bool CndIncludeDoorsAndMoldingChanged { get; set; }
            [DataMember]
            public bool CndIncludeAppliancesChanged { get; set; }
            [DataMember]
            public bool CndIncludeCabinetsAndCountertopsChanged { get; set; }
            [DataMember]
            public bool CndIncludePlumbingFixturesChanged { get; set; }
            [DataMember]
            public bool CndIncludeInteriorFinishGaragesChanged { get; set; }
            [DataMember]
            public bool CndIncludeInteriorFinishPatioDeckChanged { get; set; }
            [DataMember]
            public bool CndIncludeElectricalRoughChanged { get; set; }
            [DataMember]
            public bool CndIncludePlumbingRoughChanged { get; set; }
            [DataMember]
            public bool CndIncludeHVACRoughChanged { get; set; }
            [DataMember]
            public bool CndAllowNegativeUserDefinedFeaturesChanged { get; set; }
        }
        /// <summary>
        /// Declares no flags, so only the seven inherited base flags describe its changes.
        /// </summary>
        public class ManufacturedHomeValuationChangeFlags : ValuationChangeFlagsBase<ManufacturedHomeValuationChangeFlags>
        {
        }
        /// <summary>
        /// Residential flags, each prefixed Res; all sixteen are tested in XTSettingsDocChanged.
        /// </summary>
        [DataContract]
        public class ResidentialValuationChangeFlags : ValuationChangeFlagsBase<ResidentialValuationChangeFlags>
        {
            [DataMember]
            public bool ResUseArchitectFeesChanged { get; set; }
            [DataMember]
            public bool ResUseFlatDollarAmountChanged { get; set; }
            [DataMember]
            public bool ResFlatDollarAmountChanged { get; set; }
            [DataMember]
            public bool ResUsePercentageRateChanged { get; set; }
            [DataMember]
            public bool ResPercentageRateChanged { get; set; }
            [DataMember]
            public bool ResIncludeOandPChanged { get; set; }
            [DataMember]
            public bool ResIncludePermitsChanged { get; set; }
            [DataMember]
            public bool ResIncludeAdditionalFeaturesChanged { get; set; }
            [DataMember]
            public bool ResUseOldHomeAssumptionsChanged { get; set; }
            [DataMember]
            public bool ResAllowNegativeUserDefinedFeaturesChanged { get; set; }
            [DataMember]
            public bool ResAllowUserDefinedOverallQualityChanged { get; set; }
            [DataMember]
            public bool ResIncludeFoundationValueChanged { get; set; }
            [DataMember]
            public bool ResIncludeFootingsValueChanged { get; set; }
            [DataMember]
            public bool ResIncludeDebrisRemovalValueChanged { get; set; }
            [DataMember]
            public bool ResUseDefaultsChanged { get; set; }
            [DataMember]
            public bool ResHideMultiplexAlertChanged { get; set; }
        }
        #endregion
        #endregion
    }
}
