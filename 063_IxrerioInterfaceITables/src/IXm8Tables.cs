using System;
using Ixrerio.Data;
using Core.Sys;
using Core.Interface.ITables;
using Core.Data;
using Core.Interface.IDatabase;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;

namespace Ixrerio.Interface.ITables {
    /// <summary>
    /// Table set for one profile and instance.
    /// </summary>
    public interface IXm8Tables {
        string Profile { get; }

        string ProfileName { get; }

        /// <summary>
        /// Instance and BaseInstance are both settable, so copies can point at other instances.
        /// </summary>
        int Instance { get; set; }

        int BaseInstance { get; set; }

        string Identity { get; }

        string FullIdentity { get; }

        ICoreTables Core { get;  }

        ITableManagerCollection TableManagerCollection { get; }

        IArchivedEstimate ArchivedEstimate { get;  }

        IArchivedPriceList ArchivedPriceList { get;  }

        ICompany Company { get;  }

        ICompanyHeader CompanyHeader { get;  }

        IContact Contact { get;  }

        // Named by CustomForms.Shared's AddFormsModel and the Xm8EstimateOperations of 180/281 (the profile's
        // custom form templates), which the interface did not hold.
        ICustomForms CustomForms { get; }

        IEstimate Estimate { get;  }

        IGraphics Graphics { get;  }

        IGroupCode GroupCode { get;  }

        IInventoryItem InventoryItem { get;  }

        IMacro Macro { get;  }

        IManufacturer Manufacturer { get;  }

        IMessage Message { get;  }

        IMessageTemplate MessageTemplate { get;  }

        IModelOpeningStatement ModelOpeningStatement { get;  }

        INarrativeSection NarrativeSection { get;  }

        IPCA PCA { get;  }

        IPolicyForm PolicyForm { get;  }

        IPriceList PriceList { get;  }

        IPriceListFilter PriceListFilter { get;  }

        IProcess Process { get;  }

        IProcessActivity ProcessActivity { get;  }

        IGlobalProfileData GlobalProfileData { get; }

        IProfileData ProfileData { get;  }

        IRegion Region { get;  }

        IReminder Reminder { get;  }

        ISketchTemplate SketchTemplate { get;  }

        ISketchTextures SketchTextures { get;  }

        ISysSettings SysSettings { get;  }

        IUserProfileData UserProfileData { get;  }

        void SetProfile(string profileCode);

        /// <summary>
        /// The overload taking ICoreTables builds the copy on top of the given core tables.
        /// </summary>
        IXm8Tables ConstructICopy();
        
        IXm8Tables ConstructICopy(ICoreTables coreTables);

		/// <summary>
		/// Removes every record of the given instance.
		/// </summary>
		bool DeleteInstanceRecords(int instance);
        bool CopyInstance(int fromInstance, int toInstance);
        /// <summary>
        /// Copies the data of one profile into another across instances.
        /// </summary>
        bool CopyProfile(int fromInstance, int toInstance, string fromProfile, string toProfile);

        ITable[] GetAllTables();

        #region interface to PCA Pseudo-table utility functions

        // the current IXDALOR has rights 
        void SetPCAModifyIfAllowedAsync([NotNull] Action<bool> onComplete);

        // the current IXDALOR has rights 
        bool SetPCAModifyIfAllowed();

        /// <summary>
        /// On false, reason explains why the credentials were refused.
        /// </summary>
        bool SetPCAModifyCredentials(string user, string password, out string reason);

        /// <summary>
        /// The callback receives a string rather than a flag.
        /// </summary>
        void SetPCAModifyCredentialsAsync(string user, string password, [NotNull] Action<string> onComplete);

        void ClearPCAModify();

		/// <summary>
		/// The PCA table opened for modification; ClearPCAModify drops it.
		/// </summary>
		IPCA PCAModify { get; }

        #endregion
    }

	public enum PriceListOrderByEnum {
		Name,
		Description,
		Profile,
		FendanexPricing,
		Created,
		Modified
	}

	/// <summary>
	/// None applies no restriction.
	/// </summary>
	public enum PLSelectionRestriction {
		None,
		ReadOnly,
		Fendanex,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		All,
		// Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
		NonProfilePricingIncluded,
		// Named by 149 (Ixrerio.UI.EWD: the reprice dialog's price list picker), which no version of the enum held; added at the end, no number moved.
		FullCreateDate,
		// Named by 074 (XV.UI: the valuation writer's owner, property, parameter and writer pages), which no version of the enum held; added at the end, no number moved.
		AccessibilityRestrictionSearch,
	}

	public enum MessageOrderByEnum {
		Date,
		From,
		Inbox,
		Message,
		Name,
		Subject,
		To,
		User
	}
    public enum MessageStatus {
        New,
        Opened,
        Sent
    }

    public enum ModelOpeningStatementOrderByEnum {
		Profile,
		Name
	}

    /// <summary>
    /// Values are matched by position, so new members go at the end to keep earlier values
    /// unchanged.
    /// </summary>
    public enum UserProfileDataType {
         Unknown
        ,ThirdPartySettings		
		,DeprecatedEstimateFilterCriteria
		,ProjectDefaults
		,PermitsFeesDefaults
		,WorkOrderDefaultCategoryPercentage
		,PaymentTrackerOptions
		,LastUsedValues
        ,UserSettings	
		,EldaVioSettings
        ,SketchOptions
        ,RegionSettings		
        ,EstimateUI
        ,PriceAdjustments
		,ExcelImportOptions
		,Coverage,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		ESTIMATING_UIMANAGEMENT,
		// Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
		DatabaseDirectories,
		FileImportUI,
		ListAmountsVisibility,
		PdeUI,
		ProjUI,
		ProjectExpressUserProfileData,
		Shortcuts,
		SketchUI,
		SlUI,
		UserProfileData,
         // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
         ClaimUIState,
    }

    /// <summary>
    /// Values are matched by position, so new members go at the end to keep earlier values
    /// unchanged.
    /// </summary>
    public enum ProfileDataTypeEnum {
         Unknown
        ,FrequentlyUsed
        ,MasterBuilderSetup		
        ,QuickBooksSetup		
		,ThirdPartySettings			
		,ProjectDefaults
		,PermitsFeesDefaults
		,WorkOrderJobNote
		,WorkOrderCatNote
		,WorkOrderRoomNote
		,SketchOptions
		,EldaVioSettings
		,SystemSettings
		,TypeOfLoss
		,ReferralFilter
		,Referral
		,OnlineSearch
		,AdjusterFeeSchedule
		,RiskCategories
		,FeeInformationPDF
		,AddonsDefinitionPDF
		,ReportMacro
		,AttachedDocument
		,CustomDocument
		,AdjusterFeeScheduleInfo
		,PricingTask
		,ReturnedPricingTask
		,UpdatedPricingTask
		,DiscountedItems
		,RegionSettings
		,DefaultGroupSizes
		,JewelryReferral
		,UnderwritingChecklist
		,SignatureText
		,PriceAdjustments
		,RoofingFactors
		,MobileSyncTables
		,CoverageOptions
		// Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
		, ILF
		, ProdRates
		, StateSettings
    }

    public delegate bool RemoteServerIsPreviousVersionHandler();

    /// <summary>
    /// On false, reason explains why the remote call failed.
    /// </summary>
    public delegate bool RemoteXm8StateHandler(RemoteXm8StateParams parameters, out string reason);

    /// <summary> 
    /// A list of cached values that can be saved for the user. If the saved copy differs from the cached copy, then the saved copy is invalid
    /// and will be reset to the cached copy when the software is shut down. 
    /// </summary>
    public enum Xm8CacheItem {
        ProjectDefaults,
        ProfileProjectDefaults,
        PriceAdjustments,
        PermitsFeesDefaults,
        LastUsed,

        UserSettings,

        XTSettings,
        SketchOptions,
        EstimateFilter,
        ThirdParty,
        XCUserData,
        RoofingFactors,
        SystemSettings,

        InspectionSettings
    }

}
