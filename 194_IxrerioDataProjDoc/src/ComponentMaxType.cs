namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Single member with value zero, so any default value equals Equipment.
	/// </summary>
	public enum ComponentMaxType
	{
		Equipment = 0,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		cmpMaxType_HOHM = 1,
    }
}
