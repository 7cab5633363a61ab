/*
 * Internal enum with three values, WithSC, NoSC and NewC, from zero.
 */
namespace Ixrerio.UI.PLControls
{
	internal enum SptLab
	{
		WithSC,
		NoSC,
		NewC
	}
}
