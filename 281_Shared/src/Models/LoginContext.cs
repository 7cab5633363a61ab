/*
 * Stages of the login flow; Error is member 0, so an unset value reads as Error.
 */
namespace Shared.Models
{
    public enum LoginContext
    {
        Error,
        Splash,
        Login,
        Instances,
        Profiles,
        Finish
    }
}
