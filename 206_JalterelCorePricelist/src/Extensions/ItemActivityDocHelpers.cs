/*
 * Splits an item-activity code into a category (characters 0–2), a selector (3–12) and an activity
 * (13), and trims trailing spaces from each. A piece that begins past the end of the string stays
 * null, while a piece that begins exactly at the end becomes "". For example, "ACT" gives "ACT",
 * "" and null. Characters after index 13 are ignored.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ItemActivityDocHelpers

    {
        public static void ExtractCodePieces(this string itemActCode, out string cat, out string sel, out string act)
        {
            cat = null;
            sel = null;
            act = null;
            int startPos = 0;
            if (startPos <= itemActCode.Length)
            {
                cat = new string(itemActCode.ToCharArray(), startPos, System.Math.Min(itemActCode.Length - startPos, 3));
                cat = cat.TrimEnd();
            }

            startPos = startPos + 3;
            if (startPos <= itemActCode.Length)
            {
                sel = new string(itemActCode.ToCharArray(), startPos, System.Math.Min(itemActCode.Length - startPos, 10));
                sel = sel.TrimEnd();
            }

            startPos = startPos + 10;
            if (startPos <= itemActCode.Length)
            {
                act = new string(itemActCode.ToCharArray(), startPos, System.Math.Min(itemActCode.Length - startPos, 1));
                act = act.TrimEnd();
            }
        }
    }
}
