/*
 * Phone number formats: NorthAmerica is zero, FreeForm one.
 */
namespace Jalterel.Core.Project
{
    public enum PhoneFormats
    {
        NorthAmerica,
        FreeForm
    }
}
