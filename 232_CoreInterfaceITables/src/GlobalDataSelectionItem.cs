namespace Core.Interface.ITables
{
	/// <summary>
	/// This class is a wrapper for the items listed in the types cascading combo box.
	/// It has the following parts:
	/// Code: This is the GlobalData.type that matches the description
	/// Desc: This item is the friendly name listed in the combo box
	/// </summary>
	public class GlobalDataSelectionItem
	{
		[Core.Sys.NotNull] public string Code { get; set; }
		[Core.Sys.NotNull] public string Desc { get; set; }
	}
}
