/*
 * Splits an item-activity code into fixed-width pieces: three characters of category, ten of
 * selector and one of activity, each with trailing spaces trimmed.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using System;

	public static class ItemActivityDocHelpers
	{
		public static void ExtractCodePieces(string itemActCode, out string cat, out string sel, out string act)
		{
			// A piece stays null when the code ends before that piece starts. For example, a
			// 12-character code gives a null activity, while a 13-character code gives an empty
			// one.
			cat = null;
			sel = null;
			act = null;

			int StartPosition = 0;
			if (StartPosition <= itemActCode.Length)
			{
				cat = new String(itemActCode.ToCharArray(), StartPosition, Math.Min(itemActCode.Length - StartPosition, 3));
				cat = cat.TrimEnd();
			}

			StartPosition = StartPosition + 3;

			if (StartPosition <= itemActCode.Length)
			{
				sel = new String(itemActCode.ToCharArray(), StartPosition, Math.Min(itemActCode.Length - StartPosition, 10));
				sel = sel.TrimEnd();
			}

			StartPosition = StartPosition + 10;

			if (StartPosition <= itemActCode.Length)
			{
				act = new String(itemActCode.ToCharArray(), StartPosition, Math.Min(itemActCode.Length - StartPosition, 1));
				act = act.TrimEnd();
			}
		}
	}
}
