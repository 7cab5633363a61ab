namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// A calculation pass over the form has finished.
    /// </summary>
    public class FormCalculationCompleted : FormChangeEvent
    {
        public FormCalculationCompleted(Form form) : base(form, false, false)
        {
        }
    }
}
