/*
 * Exposes the current thread's culture number format, looked up on every read.
 */
using System.Globalization;

namespace Jalterel.Core.Pricelist.Busi
{
    public class NumberFormats
    {
        public static NumberFormatInfo NumFmt
        {
            get { return NumberFormatInfo.CurrentInfo; }
        }
    } // NumberFormats
}
