namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Defines modification validations based on component or relationship and
	/// set of component existence.
	/// </summary>
	internal enum ModCmpSptType
	{
		DelCmp,
		ModCmp,
		DelSpt,
		ModSpt
	}
}
