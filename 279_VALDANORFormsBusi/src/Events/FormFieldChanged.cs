namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// A field's answer changed.
    /// </summary>
    public class FormFieldChanged : FormChangeEvent
    {
        public FormFieldChanged(Fields.FormField field) : base(field, true, true)
        {
        }
    }
}
