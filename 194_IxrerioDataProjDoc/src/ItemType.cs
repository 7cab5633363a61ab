using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Members after Unknown count up implicitly, so SummaryRef = 1 through Sound = 5. Inserting a
	/// member shifts every later value.
	/// </summary>
	public enum ItemType : int
	{
		Unknown			= 0,
		SummaryRef,
		PLRef,
		Note,
		Image,
		Sound
	}
}
