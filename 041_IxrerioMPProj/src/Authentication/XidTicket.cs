/*
 * Stores a ticket string on a device settings object together with the current UTC tick count, and
 * exposes a fixed twelve-hour shelf life.
 */
using System;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Proj.Authentication
{
    public class XidTicket
    {
        public static TimeSpan ShelfLife { get; } = new TimeSpan(12, 0, 0);

        public static void UpdateDeviceSettings(string xidTicket, UserDeviceSettings userDeviceSettings)
        {
            userDeviceSettings.XidTicket = xidTicket;
            userDeviceSettings.XidTicketTicks = DateTime.UtcNow.Ticks;
        }
    }
}
