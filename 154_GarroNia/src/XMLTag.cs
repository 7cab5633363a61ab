namespace GarroNia
{
	/// <summary>
	/// A tag name's number, as handed out by XMLTagStrings; the numbers fit in two bytes, which is
	/// how Element stores them in its attribute pool.
	/// </summary>
	public enum XMLTag : ushort
	{
	}
}
