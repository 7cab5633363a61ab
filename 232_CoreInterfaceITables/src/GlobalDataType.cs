/*
 * Lists the kinds of global data as int-backed enum values, numbered in declaration order from
 * Unknown at 0.
 */
namespace Core.Interface.ITables
{
	/// <summary>
	/// No member sets its value, so each number is its position in the list: PriceListCatalog is 1,
	/// SketchItemDefinitions is 2. Adding a member anywhere but the end renumbers every member
	/// after it.
	/// </summary>
	public enum GlobalDataType : int
	{
		/// <summary>
		/// Unknown is 0, which is also the default value of an unassigned GlobalDataType.
		/// </summary>
		Unknown,
		PriceListCatalog,
		SketchItemDefinitions,
		IntegratedSearchMappings,
		XCMilCurrentInstanceID,
		EarliestDataUpdate,
		BaseXactNetVersion,
		VersionControl,
		PriceListFilter,
		CcServerUrl,
		CorrosionMitigation,
		PriceListSplitDoc,
		DepreciationList, 						// the depreciation list document
		MovedToInstanceData_NoteTemplates,
		MilSearchIndexName,
		PriceListSearchIndexName,
		TranslationDocument,
		DataTranslationDocument,
		InspectionSettings,
		PostalTimeZones, 						// postal time zones
		InappropriateWords,
		ZipCodeSoldeFen,
		ZipCodeJalterel,
		CurrencyInfo,
		ProfileSettings, 						// profile settings
		QRRules,
		UnderwritingChecklist,
		MobileSyncTables,
		WebConfigDoc,
		MobileLicenses,
		ChangesEstimateTotalCollection, 		// changes estimate total collection
		FloodCoverageDefaults,
		SignatureDocument
		, NFIPSchedules
		, WhatsNewFeatures
	}
}
