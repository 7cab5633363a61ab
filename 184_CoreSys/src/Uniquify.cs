using System.Diagnostics.CodeAnalysis;

namespace Core.Sys
{
	/// <summary>
	/// Ensure uniqueness in a string array or some other repository
	/// </summary>
	public class Uniquify
	{
		/// <summary>
		/// Ensure uniqueness using default separator
		/// </summary>
		/// <param name="baseName">base string name</param>
		/// <param name="maxLength">maximum length</param>
		/// <param name="del">delegate that determines if name is unique</param>
		public static string MakeUnique([NotNull]string baseName, int maxLength, [NotNull]IsUniqueDelegate del)
		{
			return (MakeUnique(baseName, maxLength, "_", del));
		}

		/// <summary>
		/// Ensure uniqueness with specified separator
		/// </summary>
		/// <param name="baseName">base string name</param>
		/// <param name="maxLength">maximum length</param>
		/// <param name="separator">separator</param>
		/// <param name="del">delegate that determines if name is unique</param>
		public static string MakeUnique([NotNull]string baseName, int maxLength, [NotNull]string separator, [NotNull]IsUniqueDelegate del)
		{
			// Truncate first so the unchanged base name is tried within the limit.
			if (baseName.Length > maxLength)
			{
				baseName = baseName.Substring(0, maxLength);
			}

			int num = 1;
			string br = baseName;
			// The delegate is called once per candidate until it accepts one; a delegate that
			// never accepts loops forever.
			while (!del(br))
			{
				int length = num.ToString().Length;
				// Example: maxLength 8, base "Kitchen1", num 1: 8 + 1 + 1 > 8, so rem = 6 and base
				// becomes "Kitche", giving "Kitche_1". When num later gains a digit (10), the base
				// is cut again, so earlier candidates may have a longer base.
				if (baseName.Length + length + separator.Length > maxLength)
				{
					// it can't be unique because it is longer than max now so we have to take off characters
					// to make room for length of unique specifier and separator
					int rem = maxLength - length - separator.Length;
					// rem < 0 means the number and separator alone exceed maxLength.
					if (rem < 0)
					{
						// no room at all for the name
						return null;
					}
					else if (rem == 0)
					{
						// no room for name, only room for number
						// try again with empty string as the base name
						return MakeUnique("", maxLength, del);
					}
					else
					{
						baseName = baseName.Substring(0, rem);
					}
				}
				br = baseName + separator + num;
				num++;
			}

			return br;
		}
	}
}
