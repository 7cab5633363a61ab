/*
 * Produces a name of at most maxLength characters that the delegate accepts. It tries the base
 * name first, then appends the separator and an increasing counter.
 */
using Core.Sys.NoRes;

namespace Core.Sys
{
	public class Uniquify
	{
		public static string MakeUnique([NotNull] string baseName, int maxLength, [NotNull] IsUniqueDelegate del)
		{
			return MakeUnique(baseName, maxLength, @"_", del);
		}
		public static string MakeUnique([NotNull] string baseName, int maxLength, [NotNull] string separator, [NotNull] IsUniqueDelegate del)
		{
			if (baseName.Length > maxLength)
				baseName = baseName.Substring(0, maxLength);
			var n = 1;
			var res = baseName;
			while (true != del(res))
			{
				var nLen = n.ToString().Length;
				if (baseName.Length + nLen + separator.Length > maxLength)
				{
					// The base is cut to make room for the counter. Example: "report", max 8, "_",
					// counter 10 gives "repor_10". It returns null when the separator plus counter
					// alone exceed maxLength.
					var len = maxLength - nLen - separator.Length;
					if (len < 0)
						return null;
					if (0 == len)
						return MakeUnique(@"", maxLength, del);	// => Retry with an empty base name
					baseName = baseName.Substring(0, len);
				}
				res = baseName + separator + n;
				++n;
			}
			return res;
		}
	}
}
