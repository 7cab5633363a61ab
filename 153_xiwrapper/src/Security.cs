using System;
using System.Collections.Generic;

namespace xiwrapper
{
	/// <summary>
	/// The licensing cipher of the product-key exchange. The tree holds neither the cipher nor its
	/// key, and none is written here: the feature records the licensing server sends cannot be
	/// read, and the key cannot be sent in its enciphered form, so no key is ever accepted.
	/// </summary>
	internal static class Security
	{
		internal static string Encrypt(string text)
		{
			throw new NotSupportedException("The licensing cipher is not part of this build.");
		}

		/// <summary>
		/// Always false: nothing is decoded.
		/// </summary>
		internal static bool DecryptProductData(string text, out int id, out int maxSeats, out int seatsInUse, out int daysLeft, out List<string> versionsOnKey)
		{
			id = maxSeats = seatsInUse = daysLeft = 0;
			versionsOnKey = new List<string>();
			return false;
		}
	}
}
