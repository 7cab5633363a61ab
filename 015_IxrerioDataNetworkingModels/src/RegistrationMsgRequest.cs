/*
 * Registration input: an int RegistrationType, force and license-acceptance flags, an email, a
 * security code and a raw registration info document.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class RegistrationMsgRequest
    {
        public int RegistrationType { get; set; }
        public bool ForceRegistration { get; set; }
        public bool AcceptLicense { get; set; }
        public string EmailAddress { get; set; }
        public string SecurityCode { get; set; }
        public byte[] RegistrationInfoDoc { get; set; }
    }
}
