/*
 * Event payload for pre-registration, carrying an address, a manual registration type and a
 * security code, all writable by handlers.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class PreRegisterEventArgs: EventArgs
    {
        public PreRegisterEventArgs(string address, ManualRegistrationTypeEnum type, string securityCode)
        {
            Address = address;
            _manualRegistrationType = type;
            SecurityCode = securityCode;
        }

        public string Address { get; set; }

        /// <summary>
        /// This is the backing field for ManualRegistrationType and is assigned directly by the
        /// constructor; the property adds no checks.
        /// </summary>
        private ManualRegistrationTypeEnum _manualRegistrationType;
        public ManualRegistrationTypeEnum ManualRegistrationType
        {
            get { return _manualRegistrationType; }
            set { _manualRegistrationType = value; }
        }

        public string SecurityCode { get; set; }
    }
}
