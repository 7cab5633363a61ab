using System;

namespace Core.Busi.SmartObjects
{
	/// <summary>
	/// Specifies how the data of a download is transferred.
	/// Note: Some bit operations should be avoided to ensure expansion to more fields.
	/// </summary>
	[Flags]
	public enum TransferOption
	{
		/// <summary>
		/// All data is transferred as a file.
		/// </summary>
		File = 0x0,
		/// <summary>
		/// The data is transferred as isamrecords, xml format.
		/// </summary>
		Record = 0x10,
		/// <summary>
		/// The mask.
		/// </summary>
		Mask = 0x30,
		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		DataSmartObject = 0x1,
		OutboxZipTransactionKeepFilter = 0x2,
		StampTransaction = 0x4,
		Version4to5UpdatePacks = 0x8
	}
}
