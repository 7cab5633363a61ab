using System;

namespace Core.Sys
{
	/// <summary>
	/// Describes orders the severity of problems found during code reviews that indicate performance or
	/// reliablilty issues
	/// </summary>
	// ReSharper disable InconsistentNaming
	[Flags]
	public enum ClassReview
	{
		/// <summary>
		/// Class does not follow current architectural standards
		/// </summary>
		WrongArchLevel = 0x00000001,

		/// <summary>
		/// This class contains unmanaged code which should be updated to minimize cleanup risks, for legacy code have a look at 
		/// <a href="http://msdn.microsoft.com/en-us/library/system.runtime.interopservices.safehandle(v=vs.110).aspx">SafeHandle</a>
		///</summary>
		ContainsLegacyCode = 0x00000002,

		/// <summary>
		/// The class still needs a review
		/// </summary>
		Needs = 0x00000004
	}
	// ReSharper restore InconsistentNaming
}
