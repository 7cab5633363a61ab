/*
 * Eight unit kinds numbered 0 to 7, ending with NonConvertibleUnits.
 */
namespace Ixrerio.Busi
{
public enum UnitType
	{
		TimeUnits,
		AreaUnits,
		VolumeUnits,
		Volume1Units,
		WeightUnits,
		DistanceUnits,
		BoardUnits,
		NonConvertibleUnits
	}
}
