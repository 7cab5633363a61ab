/*
 * Declares a factory that creates a registration service for a given host name, along with a
 * provider of the display strings shown around device registration, sending email and connection
 * failures.
 */
namespace Ixrerio.Busi.ContentsMobile
{
    public interface IRegistrationStringsProvider
    {
        string SendingEmailText { get; }
        string DeviceEmailText { get; }
        string DeviceNameText { get; }
        string RegistrationDateText { get; }
        string UnregisterDeviceText { get; }
        string RegisterLinkText { get; }
        string HeaderText { get; }
        string UnableToConnectText { get; }
    }

    public interface IRegistrationServiceFactory
    {
        IRegistrationService Create(string serviceHostName);

        IRegistrationStringsProvider CreateStringsProvider();
    }
}
