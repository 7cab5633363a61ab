/*
 * Whether a value is directly editable; zero means unspecified.
 */
namespace Ixrerio.Data.CustomForms
{
    public enum Editable
    {
        UNSPECIFIED = 0,
        DIRECTLY_EDITABLE = 1,
        NOT_DIRECTLY_EDITABLE = 2
    }
}
