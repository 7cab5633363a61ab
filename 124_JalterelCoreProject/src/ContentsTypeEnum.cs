/*
 * Kinds of contents, with Unknown at zero as the default value.
 */
namespace Jalterel.Core.Project
{
    public enum ContentsTypeEnum
    {
        Unknown = 0,
        Household = 1,
        Other = 2
    }
}
