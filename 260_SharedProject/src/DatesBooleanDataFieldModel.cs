/*
 * A boolean data field model that also carries a date-boolean field type.
 */
namespace Shared.Project
{
    public class DatesBooleanDataFieldModel : BooleanDataFieldModel
    {
        public DateBooleanFieldType DateBooleanType { get; set; }
    }
}
