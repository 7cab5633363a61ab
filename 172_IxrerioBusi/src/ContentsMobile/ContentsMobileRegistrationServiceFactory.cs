/*
 * Creates a new contents mobile registration service for the given host name on each call, and a
 * new strings provider.
 */
namespace Ixrerio.Busi.ContentsMobile
{
    public class ContentsMobileRegistrationServiceFactory : IRegistrationServiceFactory
    {
        public IRegistrationService Create(string serviceHostName)
        {
            return new ContentsMobileRegistrationService(serviceHostName);
        }

        public IRegistrationStringsProvider CreateStringsProvider()
        {
            return new ContenstMobileRegistrationStringsProvider();
        }
    }
}
