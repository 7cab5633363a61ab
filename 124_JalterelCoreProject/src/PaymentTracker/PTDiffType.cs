/*
 * The kinds of difference the payment tracker tracks; their implicit values start at zero.
 */
namespace Jalterel.Core.Project.PaymentTracker
{
    public enum PTDiffType
    {
        Added,
        Removed,
        Modified,
        DeletedRCBpaid,
        DirectReplacement,
    }
}
