/*
 * Defines the outcomes a geocode lookup can report and the precision a result can carry, each with
 * a catch-all last value.
 */
namespace Shared.Geocode
{
    public enum GeocodeResultStatus
    {
        Successful,
        SuccessfulNoResult,
        CredentialError,
        OverQueryLimit,
        RequestDenied,
        InvalidRequest,
        SystemError,
        GeocodeHostUnavailable,
        Unknown
    }

    public enum GeocodeSensitivity
    {
        Exact,
        Interpolated,
        GeometricCenter,
        Approximate,
        None
    }
}
