namespace XV
{
	/// <summary>
	/// Sections of the appraisal that can be navigated to.  
	/// </summary>
	public enum AgUiSection
	{
		Owner,
		Use,
		Property,
		InterviewInfo,
		Structure,
		StructuralOptions,
		CommonFixtures,
		UserFeatures,
		HvacSystems,
		Count
	}
	public enum AgStructVar
	{
		YearBuilt,
		Profile,
		Length,
		Width,
		Diameter,
		Height, 
		NumberOfUnits,
		TotalSF,
		NumberOfWalls, 
		Loft,				// Loft flag for Silo as it's not numeric.  True means user indicated there was a loft.  
		// If this flag is false, the calculation is figured from the height minus 7 (7'=eave height of silo)
		BushelCapacity,		// Silo only
		StoryHeight,		// Elevator Silo only
		LoftFinished,		// flag for Silo.  If true the loft area is finished and will be subject to CRV
		/// <summary>
		/// Count stays last; new variables go before it.
		/// </summary>
		Count
	} 
	/// <summary>
	/// Sections of the Property Questions DLL that can be navigated to.
	/// </summary>
	public enum AgQuestSection
	{
		Purpose,
		TypeOfConstruction,
		FoundationType,
		ExteriorWallFinish,
		RoofType,
		RoofCovering,
		FloorSystem,
		FixturesEquipment,
		StructuralFeatures,
		Quality,
		PropertySlope,
		RoofStructure,
		HeatingSystems,
		CoolingSystems,
		Profile,
		/// <summary>
		/// Count stays last; values double as indexes, so reordering shifts them.
		/// </summary>
		Count
	};
}
