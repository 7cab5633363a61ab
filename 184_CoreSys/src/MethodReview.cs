using System;

namespace Core.Sys
{
	/// <summary>
	/// Describes orders the severity of problems found during code reviews that could affect performance or
	/// reliablilty 
	/// </summary>
	// ReSharper disable InconsistentNaming
	[Flags]
	public enum MethodReview
	{
		/// <summary>
		/// Flags, one bit each, so several review notes can be combined on one method.
		/// </summary>
		MethodTooLarge = 0x00000001,

		ImproveReadability = 0x00000002,

		WrongArchLevel = 0x00000004,

		DuplicatesCode = 0x00000008,

		NotThreadSafe = 0x00000010,

		NotCultureSafe = 0x00000020,

		ContainsMonetaryCalculation = 0x00000040,

		ContainsLegacyCode = 0x00000080,

		ImprovePerformance = 0x00000100,

		UnitTestContainsFailure = 0x00000200,
		// Named by 032, which no version of the enum held; added at the end, no number moved.
		Revise007 = 0x00000400,
		Cvision = 0x00000800,
		// Named by 091, which no version of the enum held; added at the end, no number moved.
		TDD = 0x00001000,
		Feb29_2012 = 0x00002000,
		Certified_NoMonetaryRounding = 0x00004000,
		NoMonetaryCalculations = 0x00008000,
		SPResp = 0x00010000,
		AlgorithmOK = 0x00020000,
		TR2332 = 0x00040000,
		// Named by 192, which no version of the enum held; added at the end, no number moved.
		Attention = 0x00080000,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		Approved = 0x00100000,
	}
	// ReSharper restore InconsistentNaming
}
