/*
 * Records, per preferences area, which individual settings have been changed, as a tree of boolean
 * flags laid out for data-contract serialization. PreferenceChanges owns one flag group per area,
 * creates each group in its constructor and exposes it through a getter with a private setter.
 * Callers therefore set flags on the existing group instances rather than replacing groups. Every
 * group derives from ChangeFlagsBase<T>, naming its own class as T, and inherits the integer Dummy
 * member. The five valuation groups go through ValuationChangeFlagsBase<T>, which adds seven flags
 * they all share. Every flag starts false, so a fresh instance reports no changes until code sets
 * one.
 */
using System.Runtime.Serialization;

using Core.Sys.NoRes;
using Core.Sys.XactDocs;

namespace Core.Data {
	/// <summary>
	/// Only members marked DataMember take part in serialization. None of them passes a Name, so
	/// each element is named after its property. Renaming a property therefore changes the
	/// serialized element and stops data written under the old name from being read back into it.
	/// </summary>
	[ DataContract ]
	public class PreferenceChanges {
		
		/// <summary>
		/// Gives every group a fresh instance, so a newly built object has no null groups and no
		/// flag set. DataContractSerializer does not run this constructor when it reads data, so a
		/// group missing from the input stays null after deserialization. The groups never
		/// reference each other, so the order of these assignments has no effect.
		/// </summary>
		public PreferenceChanges() {
			SketchGeneralSystemChanges = new SketchGeneralSystemChangeFlags();
			SketchGeneralDocumentChanges = new SketchGeneralDocumentChangeFlags();
			SketchGeneralViewChanges = new SketchGeneralViewChangeFlags();
			SketchGeneralReportsChanges = new SketchGeneralReportsChangeFlags();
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
			// Goes through the private set-only property into the userOptionsChanges field. That
			// group carries no DataMember, so its flag is not written or read with the rest of
			// this object.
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
		
		/// <summary>
		/// The private setter stops outside code from swapping the group, but callers can still
		/// change its flags through the reference the getter returns. DataContractSerializer may
		/// assign non-public setters like this one while deserializing.
		/// </summary>
		[ DataMember ]
		public SketchGeneralSystemChangeFlags SketchGeneralSystemChanges { get; private set; }
		
		[ DataMember ]
		public SketchGeneralDocumentChangeFlags SketchGeneralDocumentChanges { get; private set; }
		
		[ DataMember ]
		public SketchGeneralViewChangeFlags SketchGeneralViewChanges { get; private set; }
		
		[ DataMember ]
		public SketchGeneralReportsChangeFlags SketchGeneralReportsChanges { get; private set; }
		
		[ DataMember ]
		public SketchPlaceDoorWindowDefaultsChangeFlags SketchPlaceDoorWindowDefaultsChanges { get; private set; }
		
		[ DataMember ]
		public SketchCustomStaircaseDefaultsChangeFlags SketchCustomStaircaseDefaultsChanges { get; private set; }
		
		[ DataMember ]
		public SketchFlooringDefaultsChangeFlags SketchFlooringDefaultsChanges { get; private set; }
		
		[ DataMember ]
		public SystemGeneralSettingsChangeFlags SystemGeneralSettingsChanges { get; private set; }
		
		[ DataMember ]
		public SystemGeneralOnlineSettingsChangeFlags SystemGeneralOnlineSettingsChanges { get; private set; }
		
		[ DataMember ]
		public SystemConfigDefaultsChangeFlags SystemConfigDefaultsChanges { get; private set; }
		
		[ DataMember ]
		public SystemSecurityChangeFlags SystemSecurityChanges { get; private set; }
		
		[ DataMember ]
		public WasteResequenceSettingsChangeFlags WasteResequenceSettingsChanges { get; private set; }
		
		[ DataMember ]
		public LossDefaultsChangeFlags LossDefaultsChanges { get; private set; }
		
		/// <summary>
		/// Set-only and private; the value is kept in the field declared on the same line as the
		/// closing brace. Without DataMember it stays out of the contract, so ShowScrollbarChanged
		/// is not carried by serialized instances. Only code inside this class can reach it,
		/// through that field.
		/// </summary>
		private UserOptionsChangeFlags UserOptionsChanges {
			set { userOptionsChanges = value; }
		} UserOptionsChangeFlags userOptionsChanges;
		
		[ DataMember ]
		public ProjectDefaultsChangeFlags ProjectDefaultsChanges { get; private set; }
		
		[ DataMember ]
		public AdditionalChargesChangeFlags AdditionalChargesChanges { get; private set; }
		
		[ DataMember ]
		public StatementPrefChangeFlags StatementPrefChanges { get; private set; }
		
		[ DataMember ]
		public ReportPreferencesChangeFlags ReportPreferencesChanges { get; private set; }
		
		[ DataMember ]
		public XactContentPrefChangeFlags XactContentPrefChanges { get; private set; }
		
		/// <summary>
		/// Marked NotNull from an imported namespace; this is the one group property carrying that
		/// marker. The constructor assigns it a new instance.
		/// </summary>
		[ DataMember ]
		[ NotNull ]
		public XactContentSearchPrefChangeFlags XactContentSearchPrefChanges { get; private set; }
		
		[ DataMember ]
		public AltaBexOptionsChangeFlags AltaBexOptionsChanges { get; private set; }
		
		[ DataMember ]
		public InspectionRuleSettingsChangeFlags InspectionRuleSettingsChanges { get; private set; }
		
		[ DataMember ]
		public RemoteServerChangeFlags RemoteServerChanges { get; private set; }
		
		[ DataMember ]
		public CashSettlementsChangeFlags CashSettlementsChanges { get; private set; }
		
		[ DataMember ]
		public DepreciationChangeFlags DepreciationChanges { get; private set; }
		
		[ DataMember ]
		public ThirdPartyDefaultChangeFlags ThirdPartyChanges { get; private set; }
		
		[ DataMember ]
		public VendorDefaultsChangeFlags VendorDefaultChanges { get; private set; }
		
		[ DataMember ]
		public AgriculturalValuationChangeFlags AgriculturalValuationChanges { get; private set; }
		
		[ DataMember ]
		public CommercialValuationChangeFlags CommercialValuationChanges { get; private set; }
		
		[ DataMember ]
		public CondoValuationChangeFlags CondoValuationChanges { get; private set; }
		
		[ DataMember ]
		public ManufacturedHomeValuationChangeFlags ManufacturedHomeValuationChanges { get; private set; }
		
		[ DataMember ]
		public ResidentialValuationChangeFlags ResidentialValuationChanges { get; private set; }
		
		/// <summary>
		/// Common root of every flag group. It is abstract, so only the concrete groups can be
		/// created. Each group passes its own class as T, so every group has a different closed
		/// base type. Apart from object, the groups share no common base that code could use to
		/// handle them all without generics.
		/// </summary>
		[ DataContract ]
		public abstract class ChangeFlagsBase<T> where T : class {
			/// <summary>
			/// Protected, so only the derived flag groups can run it.
			/// </summary>
			protected ChangeFlagsBase() { }
			/// <summary>
			/// Inherited by every group, so it is part of each group's serialized data. It defaults
			/// to 0, and no code in this class or its groups assigns it.
			/// </summary>
			[ DataMember ]
			public int Dummy {
				get; set;
			}
		}
		
		/// <summary>
		/// Flags for sketch system-wide settings. A true value means the matching setting was
		/// changed. All start false and are only ever set by outside code.
		/// </summary>
		[ DataContract ]
		public class SketchGeneralSystemChangeFlags : ChangeFlagsBase<SketchGeneralSystemChangeFlags> {
			
			[ DataMember ]
			public bool EditHandleSizeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SelectedRotateModeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool EnableDistoIntegrationChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SelectedConfidenceChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool EnableTabletModeChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for per-document sketch settings. Several settings come as a pair of a value and a
		/// size, such as DisplayGrid and DisplayGridSize or SnapGrid and SnapGridSize. Each half of
		/// a pair has its own flag, so marking one does not mark the other.
		/// </summary>
		[ DataContract ]
		public class SketchGeneralDocumentChangeFlags : ChangeFlagsBase<SketchGeneralDocumentChangeFlags> {
			
			[ DataMember ]
			public bool DisplayGridChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DisplayGridSizeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SnapGridChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SnapGridSizeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MergeSnapChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MergeSnapSizeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ManualUpdateAlgorithmChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool WallThichnessChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CeilingHeightChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ExtendExtWallsDownChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ExtendExtWallsDownLengthChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ExistingProposedChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RoofIntersectChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AddExtLevelChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool LevelElevationChanged {
				get; set;
			}
			
			/// <summary>
			/// AutoCalcRoofWasteChanged and the five AutoCalcRoofWaste flags after it are
			/// independent booleans. Code that changes the main option has to set any sub-flags
			/// itself if those should also report a change.
			/// </summary>
			[ DataMember ]
			public bool AutoCalcRoofWasteChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AutoCalcRoofWasteNoteChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AutoCalcRoofWasteRidgeHipCapChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AutoCalcRoofWasteStarterChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AutoCalcRoofWasteRakeStarterChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AutoCalcRoofWasteValleysChanged {
				get; set;
			}
			
			/// <summary>
			/// The RemoveSF and RemoveLF flags track separate settings for each block position.
			/// RemoveLFBehindBlockCeilingChanged is distinct from RemoveLFBehindBlockChanged.
			/// </summary>
			[ DataMember ]
			public bool RemoveSFUnderBlockChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RemoveSFAboveBlockChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RemoveSFBehindBlockChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RemoveLFBehindBlockChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RemoveLFBehindBlockCeilingChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool StartWithProposedChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for sketch view display settings. These are separate objects from the document
		/// group. ShowGridChanged here and DisplayGridChanged in the document group are unrelated
		/// properties, and setting one leaves the other untouched.
		/// </summary>
		[ DataContract ]
		public class SketchGeneralViewChangeFlags : ChangeFlagsBase<SketchGeneralViewChangeFlags> {
			
			[ DataMember ]
			public bool ShowAllMeasurementsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowCeilingSurfacesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowUnderlayChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowRoofAnnotationChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowLocksChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowLabelsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowLegendChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowFramingChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowFloorCoveringChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowFootingsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowRoofLocksChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowBearingWallChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowAnnotationsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowGridChanged {
				get; set;
			}
			
			/// <summary>
			/// Kept apart from ShowGridChanged, so a change to only one of the two grid settings
			/// can be reported alone.
			/// </summary>
			[ DataMember ]
			public bool ShowGrid3DChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DisplayValidationChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowTipboxChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool HideDimensionLinesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ViewDetailChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SubroomLabelOptionChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool BaseFontSizeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MeasurementFontSizeChanged {
				get; set;
			}
			
			/// <summary>
			/// MeasurementRoundingChanged and RoofMeasurementRoundingChanged are separate flags, so
			/// each rounding setting has to be marked on its own.
			/// </summary>
			[ DataMember ]
			public bool MeasurementRoundingChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RoofMeasurementRoundingChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for sketch report output. ReportBaseFontSizeChanged and ReportMsrFontSizeChanged
		/// are distinct from the view group's BaseFontSizeChanged and MeasurementFontSizeChanged.
		/// </summary>
		[ DataContract ]
		public class SketchGeneralReportsChangeFlags : ChangeFlagsBase<SketchGeneralReportsChangeFlags> {
			
			[ DataMember ]
			public bool ReportBaseFontSizeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ReportMsrFontSizeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ReportOrientLandscapeChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for the defaults used when placing windows and doors. Window settings and door
		/// settings each have their own flags, so a change to a window width does not mark the door
		/// width. Missing-wall settings have two flags of their own as well.
		/// </summary>
		[ DataContract ]
		public class SketchPlaceDoorWindowDefaultsChangeFlags : ChangeFlagsBase<SketchPlaceDoorWindowDefaultsChangeFlags> {
			
			[ DataMember ]
			public bool WindowWidthChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool WindowDistFromFloorChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool WindowHeightChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool WindowDisplayGridChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool WindowIgnoreOperationsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool WindowDeductChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool WindowChoiceChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool WindowTypeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool WindowShapeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DoorWidthChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DoorDistFromFloorChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DoorHeightChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DoorDoubleChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool IgnoreDoorOperationsChanged {
				get; set;
			}
			
			/// <summary>
			/// IgnoreMissingWallOperationsChanged and MissingWallDeductChanged are the only flags
			/// in this group for missing walls. They are independent of the door flags around them.
			/// </summary>
			[ DataMember ]
			public bool IgnoreMissingWallOperationsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DoorDeductChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MissingWallDeductChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DoorTypeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DoorStyleChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DoorAngleChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DoorSwingChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for the defaults of custom staircases. ShowLabelChanged here is a separate
		/// property from ShowLabelsChanged in the view group.
		/// </summary>
		[ DataContract ]
		public class SketchCustomStaircaseDefaultsChangeFlags : ChangeFlagsBase<SketchCustomStaircaseDefaultsChangeFlags> {
			
			[ DataMember ]
			public bool StaircaseWidthChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RiserHeightChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool TreadDepthChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DefaultWallTypeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DefaultCeilingTypeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowLabelChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for flooring fill and cut defaults. There is one flag per setting, and all start
		/// false.
		/// </summary>
		[ DataContract ]
		public class SketchFlooringDefaultsChangeFlags : ChangeFlagsBase<SketchFlooringDefaultsChangeFlags> {
			
			[ DataMember ]
			public bool MaxFillPiecesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MinFillCutHeightChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MinFillCutWidthChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RollLengthOverCutChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SeamAllowanceOvercutChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UseScrapChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for general system settings. EcsUrlChanged and EcsUrlItemsChanged also exist in
		/// SystemGeneralOnlineSettingsChangeFlags. The two groups are distinct objects, so code
		/// that should report a URL change in both places must set both.
		/// </summary>
		[ DataContract ]
		public class SystemGeneralSettingsChangeFlags : ChangeFlagsBase<SystemGeneralSettingsChangeFlags> {
			
			[ DataMember ]
			public bool DefaultDocFolderChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool EcsUrlChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool EcsUrlItemsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ApplicationWebServiceUrlChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ApplicationXidWebServiceUrlChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UsesProxyChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RequestSPsChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Holds only the two URL flags that repeat names from the general settings group. Setting
		/// them here has no effect on that group.
		/// </summary>
		[ DataContract ]
		public class SystemGeneralOnlineSettingsChangeFlags : ChangeFlagsBase<SystemGeneralOnlineSettingsChangeFlags> {
			
			[ DataMember ]
			public bool EcsUrlChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool EcsUrlItemsChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for configuration defaults, covering two recycle bin settings and one alternate
		/// help path setting.
		/// </summary>
		[ DataContract ]
		public class SystemConfigDefaultsChangeFlags : ChangeFlagsBase<SystemConfigDefaultsChangeFlags> {
			
			[ DataMember ]
			public bool RecycleBinPathChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RecycleBinNumDaysChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AltHelpPathChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for password and user security settings. Each policy value has its own flag.
		/// </summary>
		[ DataContract ]
		public class SystemSecurityChangeFlags : ChangeFlagsBase<SystemSecurityChangeFlags> {
			
			[ DataMember ]
			public bool PasswordMinLengthChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool PasswordExpiresChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool GraceLoginsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool NumOfOldPasswordsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UserPasswordOptionsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DefaultSecurityGroupsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AllowNewUsersChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for when inspection, waste calculation and resequencing run. Each trigger (save,
		/// save as, print, complete, automatic) has its own flag, so changing when waste is
		/// calculated on save does not mark the print setting.
		/// </summary>
		[ DataContract ]
		public class WasteResequenceSettingsChangeFlags : ChangeFlagsBase<WasteResequenceSettingsChangeFlags> {
			
			[ DataMember ]
			public bool RunInspectionOnSaveChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RunInspectionOnPrintChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CalcWasteOnSaveChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CalcWasteOnSaveAsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CalcWasteOnPrintChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CalcWasteOnCompleteChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CalcWasteAutomaticallyChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool PercentWasteChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResequenceOnCompleteChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResequenceOnPrintChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for default loss details.
		/// </summary>
		[ DataContract ]
		public class LossDefaultsChangeFlags : ChangeFlagsBase<LossDefaultsChangeFlags> {
			
			[ DataMember ]
			public bool DateOfLossChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CatCodeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AddressChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool TypeOfLossChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CauseOfLossChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UseLastUsedCountryChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Group for user interface options with a single flag. Its instance lives only in the
		/// private field of PreferenceChanges.
		/// </summary>
		[ DataContract ]
		public class UserOptionsChangeFlags : ChangeFlagsBase<UserOptionsChangeFlags> {
			
			[ DataMember ]
			public bool ShowScrollbarChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for project defaults and the largest group here; every setting has its own
		/// independent flag. Related options such as UseMarginChanged and MarginChanged, or
		/// DepreciateRecoverChanged and DepreciateByChanged, are tracked apart, so changing one
		/// leaves the other false.
		/// </summary>
		[ DataContract ]
		public class ProjectDefaultsChangeFlags : ChangeFlagsBase<ProjectDefaultsChangeFlags> {
			
			[ DataMember ]
			public bool PriceListChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool PriceListCultureChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ZipCodeMatchingChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool TaxJurisdictionChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool PriceListFilterChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SelectedLaborEfficiencyChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ApplyLaborMinimumsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DepreciateRecoverChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DepreciateByChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UseMarginChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MarginChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MarkupChanged {
				get; set;
			}
			
			/// <summary>
			/// CumulativeOPChanged, OverheadPctChanged and ProfitPctChanged are three independent
			/// flags even though they concern related amounts.
			/// </summary>
			[ DataMember ]
			public bool CumulativeOPChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool OverheadPctChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ProfitPctChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DefaultActivityChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CompanyHeaderChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ClaimRepChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ReferenceChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ContractorChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CatastropheCodeRequiredChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool InsideClaimHandlerChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool InsideRepChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool IncludeAdvPaymentsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool PreserveItemDescChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DistributeMarketConditionsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool InspectionNotPerformedChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool PromptPayAcvOnCompleteChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SaveIntervalChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AutoLoadedSearchResultsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool TagsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowTagsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RepairedByChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AutoDownloadAerialImagesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool GeoCodeDownloadAerialImagesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ShowAerialSketchHelpChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SketchConstructionUseProfileDefinedChanged {
				get; set;
			}
			
			/// <summary>
			/// The three PaymentTrackerGroupBy flags each cover one category. Changing the grouping
			/// of one category sets only its own flag.
			/// </summary>
			[ DataMember ]
			public bool PaymentTrackerGroupByStructuralCategoryChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool PaymentTrackerGroupByOtherStructuresCategoryChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool PaymentTrackerGroupByContentsCategoryChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Group with a single flag, for permit fees.
		/// </summary>
		[ DataContract ]
		public class AdditionalChargesChangeFlags : ChangeFlagsBase<AdditionalChargesChangeFlags> {
			
			[ DataMember ]
			public bool PermitFeesChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for opening and closing statement settings, plus one for using profile-defined
		/// statements.
		/// </summary>
		[ DataContract ]
		public class StatementPrefChangeFlags : ChangeFlagsBase<StatementPrefChangeFlags> {
			
			[ DataMember ]
			public bool UseProfileDefinedStatementsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ModelOpeningStatementChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ModelClosingStatementChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for report email and XML export settings. DoExportXMLChanged and
		/// ExportXMLPathChanged are separate, so changing the export path alone does not mark the
		/// export switch.
		/// </summary>
		[ DataContract ]
		public class ReportPreferencesChangeFlags : ChangeFlagsBase<ReportPreferencesChangeFlags> {
			
			[ DataMember ]
			public bool EmailTextChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool EmailSubjectChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool IncludeSignatureChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UseInsuredEmailChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UploadReportLanguageChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DoExportXMLChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SeparateRemoveAndReplaceItemsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ExportHeaderChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ExportCoverSheetChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ExportCoveragesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ExportLineItemsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ExportLineItemsBreakdownChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RecapByRoomChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool RecapByCategoryChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ReportTotalsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ExportXMLPathChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for content download and web service settings. SearchDepartmentsChanged and
		/// AvailableMilSearchCulturesChanged are repeated by name in
		/// XactContentSearchPrefChangeFlags. Each group keeps its own copy, so the two must be set
		/// separately.
		/// </summary>
		[ DataContract ]
		public class XactContentPrefChangeFlags : ChangeFlagsBase<XactContentPrefChangeFlags> {
			
			[ DataMember ]
			public bool DownloadLocalXCMILChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AllowWorkHoursDownloadChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DownloadThrottleChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DownloadCountriesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SearchDepartmentsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool XCWebServiceUrlChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AvailableMilSearchCulturesChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for content search settings. UseLocalXCMILChanged here is distinct from
		/// DownloadLocalXCMILChanged in the preceding group.
		/// </summary>
		[ DataContract ]
		public class XactContentSearchPrefChangeFlags : ChangeFlagsBase<XactContentSearchPrefChangeFlags> {
			
			[ DataMember ]
			public bool UseLocalXCMILChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool XCMILSearchCountryChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SearchDepartmentsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AvailableMilSearchCulturesChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for the two AltaBex sync options. Each option has its own flag.
		/// </summary>
		[ DataContract ]
		public class AltaBexOptionsChangeFlags : ChangeFlagsBase<AltaBexOptionsChangeFlags> {
			
			[ DataMember ]
			public bool AltaBexAutoSyncChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AltaBexAutoSyncDeleteChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Group with a single flag covering all inspection rule settings at once.
		/// </summary>
		[ DataContract ]
		public class InspectionRuleSettingsChangeFlags : ChangeFlagsBase<InspectionRuleSettingsChangeFlags> {
			
			[ DataMember ]
			public bool InspectionRuleSettingsChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for remote server settings. Each archive or backup wait period has its own flag.
		/// </summary>
		[ DataContract ]
		public class RemoteServerChangeFlags : ChangeFlagsBase<RemoteServerChangeFlags> {
			
			[ DataMember ]
			public bool RemoteServerPathChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UploadTimeIntervalChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool EstimateArchiveWaitDaysChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ValuationArchiveWaitDaysChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DeleteArchiveWaitDaysChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool PLBackupWaitDaysChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SendOnCompleteChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Group with a single flag whose name ends in Modified rather than Changed, so searches
		/// for the Changed suffix will not find it.
		/// </summary>
		[ DataContract ]
		public class CashSettlementsChangeFlags : ChangeFlagsBase<CashSettlementsChangeFlags> {
			
			[ DataMember ]
			public bool CashSettlementsModified {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for depreciation limits and for which cost parts are depreciated. Each part has
		/// its own flag.
		/// </summary>
		[ DataContract ]
		public class DepreciationChangeFlags : ChangeFlagsBase<DepreciationChangeFlags> {
			
			[ DataMember ]
			public bool MaxDepreciationChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MinDepreciationChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DepreciateMaterialChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DepreciateNonMaterialChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DepreciateRemovalChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DepreciateOPChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DepreciateSalesTaxChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool DepreciationStateDefaultsChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Flags for third-party integration defaults and export paths.
		/// </summary>
		[ DataContract ]
		public class ThirdPartyDefaultChangeFlags : ChangeFlagsBase<ThirdPartyDefaultChangeFlags> {
			
			[ DataMember ]
			public bool SelectedRoofProviderCodeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool QBCompanyChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MSProjectPathChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MSCrewSizeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool PSAExportPathChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool SketchExportPathChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Group with a single flag covering all vendor defaults at once.
		/// </summary>
		public class VendorDefaultsChangeFlags : ChangeFlagsBase<VendorDefaultsChangeFlags> {
			
			[ DataMember ]
			public bool VendorDefaultsChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Forwards T to ChangeFlagsBase and adds seven flags shared by all five valuation groups.
		/// Unlike ChangeFlagsBase it is not abstract. DataContractSerializer writes these base
		/// members before the members a derived group declares.
		/// </summary>
		[ DataContract ]
		public class ValuationChangeFlagsBase<T> : ChangeFlagsBase<T> where T : class {
			
			[ DataMember ]
			public bool UseAcvChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool IncludePctChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool MaximumDepreciationPercentageChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UseConditionChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UseEffectiveAgeChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UseComponentBasedChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool UseStraightLineChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Agricultural valuation flags, prefixed Agr. A value flag and its schedule flag are
		/// separate, so ArchitectFees, OverheadAndProfit and Permits changes have to be marked one
		/// by one.
		/// </summary>
		[ DataContract ]
		public class AgriculturalValuationChangeFlags : ValuationChangeFlagsBase<AgriculturalValuationChangeFlags> {
			
			[ DataMember ]
			public bool AgrUseArchitectFeesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AgrIncludeOandPChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AgrIncludePermitsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AgrIncludeAdditionalFeaturesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AgrUseOverheadAndProfitChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AgrUsePermitsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AgrAllowNegativeUserDefinedFeaturesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AgrUseDefaultsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AgrArchitectFeesScheduleChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AgrOverheadAndProfitsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool AgrPermitsScheduleChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Commercial valuation flags, prefixed Cmc. Their names mirror the Agr set one for one,
		/// but they are separate properties on a separate object.
		/// </summary>
		[ DataContract ]
		public class CommercialValuationChangeFlags : ValuationChangeFlagsBase<CommercialValuationChangeFlags> {
			
			[ DataMember ]
			public bool CmcUseArchitectFeesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CmcIncludeOandPChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CmcIncludePermitsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CmcIncludeAdditionalFeaturesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CmcUseOverheadAndProfitChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CmcUsePermitsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CmcAllowNegativeUserDefinedFeaturesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CmcUseDefaultsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CmcArchitectFeesScheduleChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CmcOverheadAndProfitsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CmcPermitsScheduleChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Condo valuation flags, prefixed Cnd. Most cover whether a building component is
		/// included.
		/// </summary>
		[ DataContract ]
		public class CondoValuationChangeFlags : ValuationChangeFlagsBase<CondoValuationChangeFlags> {
			
			[ DataMember ]
			public bool CndUseDefaultsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludeExteriorDoorsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludeWindowsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludeIntWallMaterialsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludeLightFixturesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludeDoorsAndMoldingChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludeAppliancesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludeCabinetsAndCountertopsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludePlumbingFixturesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludeInteriorFinishGaragesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludeInteriorFinishPatioDeckChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludeElectricalRoughChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludePlumbingRoughChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndIncludeHVACRoughChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool CndAllowNegativeUserDefinedFeaturesChanged {
				get; set;
			}
			
		}
		
		/// <summary>
		/// Declares no flags of its own, so it carries only the seven inherited from
		/// ValuationChangeFlagsBase plus Dummy.
		/// </summary>
		public class ManufacturedHomeValuationChangeFlags : ValuationChangeFlagsBase<ManufacturedHomeValuationChangeFlags> { }
		
		/// <summary>
		/// Residential valuation flags, prefixed Res. This is the largest valuation group: its
		/// sixteen flags plus the seven inherited ones.
		/// </summary>
		[ DataContract ]
		public class ResidentialValuationChangeFlags : ValuationChangeFlagsBase<ResidentialValuationChangeFlags> {
			
			[ DataMember ]
			public bool ResUseArchitectFeesChanged {
				get; set;
			}
			
			/// <summary>
			/// ResUseFlatDollarAmountChanged and ResFlatDollarAmountChanged are independent flags,
			/// as are the two percentage-rate flags after them. Each must be set on its own when
			/// its setting changes.
			/// </summary>
			[ DataMember ]
			public bool ResUseFlatDollarAmountChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResFlatDollarAmountChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResUsePercentageRateChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResPercentageRateChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResIncludeOandPChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResIncludePermitsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResIncludeAdditionalFeaturesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResUseOldHomeAssumptionsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResAllowNegativeUserDefinedFeaturesChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResAllowUserDefinedOverallQualityChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResIncludeFoundationValueChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResIncludeFootingsValueChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResIncludeDebrisRemovalValueChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResUseDefaultsChanged {
				get; set;
			}
			
			[ DataMember ]
			public bool ResHideMultiplexAlertChanged {
				get; set;
			}
			
		}
		
	}
	
}
