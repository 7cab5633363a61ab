/*
 * Field access levels run from Hidden, the zero default, to Required.
 */
namespace Jalterel.Core.Project
{
    public enum FieldAccessEnum
    {
        Hidden,
        Disabled,
        Editable,
        Required,
    }
}
