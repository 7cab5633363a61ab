/*
 * Result codes for a measurement run; Success is 0 and each failure follows from 1.
 */
namespace Sketch.Interface
{
    public enum MeasurementStatus
    {
        Success = 0,
        BadNumParams,
        UnableToOpenInput,
        UnableToWriteOutput,
        InvalidData,
        UnknownVersion,
        KeyExpired,
        VerificationFailed,
        DecryptFailed,
    }
}
