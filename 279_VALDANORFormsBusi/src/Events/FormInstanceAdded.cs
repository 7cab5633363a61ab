namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// An instance was added to a duplicatable group.
    /// </summary>
    public class FormInstanceAdded : FormChangeEvent
    {
        public FormInstanceAdded(FormGroup group, FormGroupInstance instance) : base(group, true, true)
        {
            Instance = instance;
        }

        public FormGroupInstance Instance { get; private set; }
    }
}
