/*
 * Enumerates license platforms; None is the default value, and All is a separate value.
 */
namespace Ixrerio.MP.Global.ViewModel
{
    public enum LicensePlatform
    {
        None,
        Mobile,
        Online,
        Desktop,
        All
    }
}
