namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// A group was shown or hidden; its errors and its saved IsShown change with it.
    /// </summary>
    public class FormGroupVisibilityChanged : FormChangeEvent
    {
        public FormGroupVisibilityChanged(FormGroup group) : base(group, true, true)
        {
        }
    }
}
