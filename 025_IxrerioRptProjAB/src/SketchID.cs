namespace Ixrerio.Rpt.ProjAB
{
	/// <summary>
	/// Image type of a building sketch level graphic, passed by ClaimAB in the image type slot of
	/// its sketch callback parameters, where the other graphics pass an ABID
	/// (Generic_Sketch_Group, Generic_DataBase_Room). Written from that caller; no version of the
	/// part held it. Its value follows the last ABID, so it names no other image type.
	/// </summary>
	internal enum SketchID
	{
		BuildingSketch = (int)ABID.searchbarProfitCategoryGeneral + 1,
	}
}
