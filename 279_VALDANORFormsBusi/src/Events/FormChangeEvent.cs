namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// A change raised by an element and passed up to its Form. The two flags tell the form
    /// whether to refresh validation and whether to send the form to the API.
    /// </summary>
    public abstract class FormChangeEvent
    {
        protected FormChangeEvent(FormElement sender, bool shouldTriggerValidation, bool shouldTriggerUpdateAPIFormAction)
        {
            Sender = sender;
            ShouldTriggerValidation = shouldTriggerValidation;
            ShouldTriggerUpdateAPIFormAction = shouldTriggerUpdateAPIFormAction;
        }

        public FormElement Sender { get; private set; }

        public bool ShouldTriggerValidation { get; private set; }

        public bool ShouldTriggerUpdateAPIFormAction { get; private set; }
    }
}
