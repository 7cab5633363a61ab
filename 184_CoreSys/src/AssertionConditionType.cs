/*
 * Assertion conditions to check: true, false, null or not null, with IS_TRUE at 0.
 */
namespace Core.Sys
{
    using JetBrains.Annotations;

    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE,
        IS_NULL,
        IS_NOT_NULL,
    }

}
