/*
 * Exposes the culture settings of the calling thread through ICurrentCultureInfo. Each get or set
 * acts on whichever thread makes the call, so a change here does not affect other threads.
 */
using System.Globalization;
using System.Threading;
using Jalterel.Core.Pricelist.Busi;

namespace Core.Sys
{
	public class Xm8CurrentCultureInfo : ICurrentCultureInfo
    {
        public CultureInfo CurrentCulture
        {
            get => Thread.CurrentThread.CurrentCulture;
            set => Thread.CurrentThread.CurrentCulture = value;
        }

        public CultureInfo CurrentUICulture
        {
            get => Thread.CurrentThread.CurrentUICulture;
            set => Thread.CurrentThread.CurrentUICulture = value;
        }
    }
}
