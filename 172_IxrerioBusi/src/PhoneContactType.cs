
/*
 * Enumerates phone contact roles: insured, reference and estimator.
 */
namespace Ixrerio.Busi
{
    public enum PhoneContactType
    {
        Insured,
        Reference,
        Estimator,
    }
}
