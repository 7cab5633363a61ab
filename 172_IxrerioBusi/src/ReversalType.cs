/*
 * Two modes with default numbering: EveryLetter is 0 and Words is 1.
 */
namespace Ixrerio.Busi
{
	public enum ReversalType
	{
		EveryLetter,
		Words
	}
}
