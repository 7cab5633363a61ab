/*
 * Field access levels, ordered from Hidden at 0 to Required at 3.
 */
namespace Core.Sys
{
    public enum FieldAccessEnum
    {
        Hidden,
        Disabled,
        Editable,
        Required,
    }
}
