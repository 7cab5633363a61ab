namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Single member with value zero, so any default value equals Equipment.
	/// </summary>
	public enum ComponentMaxType
	{
		Equipment = 0
    }
}
