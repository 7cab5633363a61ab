/*
 * Event payload identifying a price list by profile, code and stamp. The constructor takes the
 * profile before the code.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class PriceListEventArgs: EventArgs
    {
        public PriceListEventArgs(string profile, string code, string stamp)
        {
            Profile = profile;
            Code = code;
            Stamp = stamp;
        }

        public string Code { get; set; }
        public string Profile { get; set; }
        public string Stamp { get; set; }
    }
}
