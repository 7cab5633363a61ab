namespace Ixrerio.Data.ProjDoc
{
	public enum ValuationType
	{
		/// <summary>
		/// Unknown is -1, so a default value is Residential.
		/// </summary>
		Unknown = -1,
		Residential = 0,
		Commercial = 1,
		Agricultural = 2,
		CondoBareWallsIn = 3,
		CondoAsBuilt	 = 4,
		ManufacturedHome = 5,
		// Named by 010 (XV), which no version of the enum held; added at the end, no number moved.
		UserFinalized = 6,
		BareStructure = 7,
		Appraisal = 8,
		Substantiation = 9,
		BYSF = 10,
		MANUAL = 11,
		// Named by 021 (Ixrerio.Rpt.XVAB), which no version of the enum held; added at the end, no number moved.
		Replacement = 12,
		// Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
		AGREED_VALUE = 13,
		FACTORY_MUTUAL = 14,
		LEGAL_VALUE = 15,
		CAT_VALUE = 16,
		NORMAL_VALUE = 17,
		// Named by 130, which no version of the enum held; added at the end, no number moved.
		ENGINEERING = 18,
		// Named by 103 (Ixrerio.MP.ControlCenter: the project preview's policy type), which no version of the enum held; added at the end, no number moved.
		CommercialWIC = 19,
		// Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
		AsIsValue = 20
	}
}
