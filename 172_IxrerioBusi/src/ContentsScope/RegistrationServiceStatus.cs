/*
 * Registration service result codes; zero is UnknownError and one is Success.
 */
namespace ContentsScope
{
    public enum RegistrationServiceStatus
    {
        UnknownError = 0,
        Success = 1,
        DeviceDoesNotExist =2,
        UserDoesNotExist = 3,
        InvalidParameters = 4,
        CommunicationError = 5
    }

}
