namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// An instance was removed from a duplicatable group.
    /// </summary>
    public class FormInstanceRemoved : FormChangeEvent
    {
        public FormInstanceRemoved(FormGroup group, FormGroupInstance instance) : base(group, true, true)
        {
            Instance = instance;
        }

        public FormGroupInstance Instance { get; private set; }
    }
}
