/*
 * Event payload carrying the address for a registration event.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class RegisterEventArgs: EventArgs
    {
        public RegisterEventArgs(string address)
        {
            Address = address;
        }

        public string Address { get; set; }
    }
}
