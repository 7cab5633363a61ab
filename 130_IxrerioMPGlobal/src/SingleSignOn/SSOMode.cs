/*
 * Enumerates single sign-on modes, with None as the default value.
 */
namespace Ixrerio.MP.Global.SingleSignOn
{
    public enum SSOMode
    {
        None,
        Login,
        Logout,
        Reauthentication
    }
}
