/*
 * Whether a value is directly editable; UNSPECIFIED is the zero default.
 */
namespace Jalterel.Core.Project
{
    public enum Editable
    {
        UNSPECIFIED,
        DIRECTLY_EDITABLE,
        NOT_DIRECTLY_EDITABLE,
    }
}
