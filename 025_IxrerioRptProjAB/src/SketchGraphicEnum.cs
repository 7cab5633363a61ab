namespace Ixrerio.Rpt.ProjAB
{
	/// <summary>
	/// Options of a printed sketch group graphic, single bits that ProjAB.GetGraphicForSketchGroup
	/// combines with SysMath.SetFlag into the sketch flags of its callback parameters. Written from
	/// that caller; no version of the part held it, and no other sketch flag set has these meanings.
	/// </summary>
	internal enum SketchGraphicEnum : uint
	{
		Label_Primacy = 1 << 0,
		DimShow = 1 << 1,
		LegendShow = 1 << 2,
		GridShow = 1 << 3,
		GridLabelShow = 1 << 4,
		FrambrimeReledGroups = 1 << 5,
	}
}
