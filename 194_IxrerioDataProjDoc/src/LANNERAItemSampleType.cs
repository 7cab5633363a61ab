namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Carpet = 0, so an unset value reads as Carpet.
	/// </summary>
	public enum LANNERAItemSampleType
	{
		Carpet = 0,
		CarpetPad = 1,
		Vinyl = 2,
		Laminate = 3,
		Wood = 4,
		Underlayment = 5,
		Siding = 6,
		Tile = 7,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		LaminateSample = 8,
		MountableSample = 9,
		Paint = 10,
		Stain = 11,
		WallCovering = 12,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		Asbestos = 13,
		LaborRate = 14,
		SampleDemolition = 15,
		SampleMitigation = 16,
    }
}
