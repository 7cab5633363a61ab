/*
 * Two enums list the same eleven error codes with identical values, from 0x80040300 to 0x8004030A.
 * LicenseOrigin numbers where a license came from. Its ten trial values, 0 to 9, are bracketed by
 * FirstTrialValue and LastTrialValue, so a trial test can be a single range check.
 */
namespace Xceed.Utils.Licensing
{
	#region internal enum LicenseErrorCode
	internal enum LicenseErrorCode : uint
	{
		InvalidProductCode = 0x80040300,
		InvalidOriginCode  = 0x80040301,
		InvalidVersion     = 0x80040302,
		BufferTooSmall     = 0x80040303,
		UnsupportedKey     = 0x80040304,
		InvalidKeyLength   = 0x80040305,
		ChecksumFailed     = 0x80040306,
		ProductMismatch    = 0x80040307,
		VersionMismatch    = 0x80040308,
		WriteRegistry      = 0x80040309,
		ReadRegistry       = 0x8004030A
	}
	#endregion

	#region internal enum LicenseValidationError
	internal enum LicenseValidationError : uint
	{
		InvalidProductCode = 0x80040300,
		InvalidOriginCode  = 0x80040301,
		InvalidVersion     = 0x80040302,
		BufferTooSmall     = 0x80040303,
		UnsupportedKey     = 0x80040304,
		InvalidKeyLength   = 0x80040305,
		ChecksumFailed     = 0x80040306,
		ProductMismatch    = 0x80040307,
		VersionMismatch    = 0x80040308,
		WriteRegistry      = 0x80040309,
		ReadRegistry       = 0x8004030A
	}
	#endregion
}
namespace Xceed.Utils.Licensing
{
	#region internal enum LicenseOrigin
	internal enum LicenseOrigin
	{
		/// <summary>
		/// Trial version of the product (10 contiguous values between first and last trial values)
		/// </summary>
		TrialVersion = 0,
		TrialRenew1 = 1,
		TrialRenew2 = 2,
		TrialRenew3 = 3,
		TrialRenew4 = 4,
		TrialRenew5 = 5,
		TrialRenew6 = 6,
		TrialRenew7 = 7,
		TrialRenew8 = 8,
		TrialRenew9 = 9,
		FirstTrialValue = TrialVersion,
		/// <summary>
		/// Aliases TrialRenew9, so a trial range check runs from 0 up to 9 inclusive.
		/// </summary>
		LastTrialValue = TrialRenew9,

		CommanderReseller = 10,

		CommanderDirect = 11,

		WebSite = 12,

		LockSmith = 13,

		Columbo = 14,

		/// <summary>
		/// FirstOrigin and LastOrigin span 0 to 14, which covers every named origin.
		/// </summary>
		FirstOrigin = TrialVersion,
		LastOrigin = Columbo,

		/// <summary>
		/// 0x3F is 63, all six low bits set, and lies above every other origin value.
		/// </summary>
		InvalidOrigin = 0x3F // keep 6 bits only
	}
	#endregion
}
