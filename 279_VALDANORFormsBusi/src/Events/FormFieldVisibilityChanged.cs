namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// A field was shown or hidden; its errors and its saved IsShown change with it.
    /// </summary>
    public class FormFieldVisibilityChanged : FormChangeEvent
    {
        public FormFieldVisibilityChanged(Fields.FormField field) : base(field, true, true)
        {
        }
    }
}
