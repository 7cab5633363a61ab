/*
 * Onsite completion check result; NotSet is zero and Unknown three.
 */
namespace Jalterel.Core.Project
{


    public enum OnsiteCompletionValidationEnum
    {
        NotSet = 0,
        OnSite,
        OffSite,
        Unknown
    }
}
