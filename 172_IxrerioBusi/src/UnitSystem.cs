namespace Ixrerio.Busi
{
/// <summary>
/// Values are explicit, so reordering is harmless. A default UnitSystem is Imperial.
/// </summary>
public enum UnitSystem
	{
		/// <summary>
		/// US System of units
		/// </summary>
		Imperial	= 0,
		Metric		= 1
	}
}
