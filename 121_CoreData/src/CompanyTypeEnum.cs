namespace Core.Data
{
	/// <summary>
	/// This is the list of companies/vendors that we supply data for. NOTE: This file is generated
	/// from the DB from the values of the Company tag in the Vendor table.
	/// </summary>
	public enum CompanyTypeEnum
	{
        /// <summary>
        /// Values come from the Vendor table and are not in order; keep each member matched to its
        /// database value.
        /// </summary>
        Unknown = 0,
		Allied = 32,
		JalvoRa = 68,
		TorsarixInsuranceCompany = 69,
		DORLEZO = 24,
		DorsaLor = 233,
		Galtavex = 102,
		GaltavexCanada = 402,
		Farmers = 6,
		TorteTix = 60,
		GeneralContractor = 14,
		Zalravan = 27,
		Ralrera = 61,
		InsuranceContractor = 1,
		ZenteLix = 67,
		DrataTia = 112,
		Nationwide = 26,
		TorleZa = 121,
		TorleZaCanada = 122,
		Zalbevex = 62,
		Remodeler = 4,
		Dalletec = 17,
		MidaLin = 58,
		Cyrono = 64,
		SolveLio = 9,
		Velnorix = 59,
		GARDERA = 44,
		Fendanex = 95,
		// Named by Core.Interface.ITables (232), which no version of the enum held; added at the end, no number moved.
		Public = 403,
		XactNet = 404,
		DebugCD = 405,
		TorleZa__Berry_Contents_Clms_Service_Center = 406,
		TorleZa__Berry_Corr_Home_Svcs = 407,
		// Named by Ixrerio.Data (017), which no version of the enum held; added at the end, no number moved.
		Documents = 408,
		SolveLio_Direct = 409,
		FriendsAndFamily = 410,
		// Named by 063, which no version of the enum held; added at the end, no number moved.
		MaxIndependent = 411,
		// Named by Core.Busi (075's Utils: the version CRC of a Central company), which no version of the enum held; added at the end, no number moved.
		Central = 412,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		Renroro = 413,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        EMG = 414,
        Misarix = 415,
		// Named by 010 (XV), which no version of the enum held; added at the end, no number moved.
		EA = 416,
		// Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
		CC = 417,
		// Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
		Standalone = 418,
		Calvonor = 419,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        ClaimVision = 420,
        EC = 421,
        GaltavexTx = 422,
        Home = 423,
        Investigator = 424,
        Office = 425,
        // Named by 109 (Core.UI), which no version of the enum held; added at the end, no number moved.
        Education = 426,
        // Named by 217 (Core.UI.Reporting's print dialog, which shows no preview page for it), which no version of the
        // enum held; added at the end, no number moved.
        TableBrowserDialog = 427,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        GeneralContractors = 428,
        VENDOR_MANAGEMENT = 429,
        // Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
        EAGLE_CASE = 430,
        // Named by 050 (Ixrerio.Rpt.DataParse: the upload package and the completion service), which no version of the enum held; added at the end, no number moved.
        Carrier = 431,
        MobileEstimationTool = 432,
        // Named by 130 (Ixrerio.MP.Global: the user roles list, whose key column a marine company labels as the user), which no version of the enum held; added at the end, no number moved.
        MARINE = 433,
        // Named by 130, which no version of the enum held; added at the end, no number moved.
        Xc8 = 434,
        // Named by 130 (Ixrerio.MP.Global's project list: the remote panel and the desktop-only filter), which no version of the enum held; added at the end, no number moved.
        Remote = 435,
        Desktop = 436,
        // Named by 204 (Ixrerio.MP.DataTransfer), which no version of the enum held; added at the end, no number moved.
        Web = 437,
        FieldMSP = 438,
        // Named by 199 (Ixrerio.MP.Print), which no version of the enum held; added at the end, no number moved.
        IntIns = 439,
        Administrator = 440,
        SDCP = 441,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Production = 442,
        Custom = 443,
        Xcelerated = 444,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        AlmeLio = 445,
        External = 446,
        Hired3 = 447,
        Xm = 448,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        CIECA = 449,
        ProOffice = 450,
        // Named by 142 (Ixrerio.MP.EWD: the LANNERA submission's company check), which no version of the enum held; added at the end, no number moved.
        SFRegional = 451,
        // Named by 089 (Ixrerio.UI.DataTransfer), which no version of the enum held; added at the end, no number moved.
        IndependentAdjuster = 452,
        // Named by 143 (Scheduler: the scheduled connection's feedback and collection settings), which no version of the enum held; added at the end, no number moved.
        CompanyExpress = 453,
        MasterData = 454,
        // Named by 074 (XV.UI: the valuation writer's owner, interview, results and save-as pages), which no version of the enum held; added at the end, no number moved.
        Estimator = 455,
        HOMEOWNERS_INSURANCE = 456,
        ECSCompany = 457,
        Mission = 458,
        // Named by 126 (XV.UI.AsBuilt: the worksheet's disclaimer), which no version of the enum held; added at the end, no number moved.
        Investment = 459,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        EWD = 460,
        FendanexDotCom = 461,
        Game = 462,
        MobileWorkOrder = 463,
        RoofCM = 464,
        ThirdPartyInspector = 465,
        // Named by 046 (XV.UI.ManufacturedHome: the worksheet's required-field note), which no version of the enum held; added at the end, no number moved.
        Non_TraditionalCarrier = 466,
        // Named by 107 (Ixrerio.App.Helper's Xact), which no version of the enum held; added at the end, no number moved.
        Arm = 467
	}
}
