namespace Shared.Models
{
    /// <summary>
    /// The instance ids that name no instance: -1 when none was ever chosen (or after sign-out), 0 when the
    /// server picks it (InstancesModel.HasInstanceBeenSet, LoginWizardModel).
    /// </summary>
    public enum InstanceChoices
    {
        NoneSelected = -1,
        AutomaticallySelect = 0
    }
}
