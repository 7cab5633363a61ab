using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
    /// <summary>
    /// Represents the appearance and value of a Switch field.
    /// </summary>
    public class SwitchFieldState : BaseFieldState<bool>
    {
        /// <summary>
        /// Initializes an instance of the <see cref="SwitchFieldState"/> class.
        /// </summary>
        /// <param name="id">Id of the field.</param>
        /// <param name="requiredField">Required field flag of the field.</param>
        public SwitchFieldState(string id, RequiredField requiredField = RequiredField.NOT_REQUIRED)
            : base(id, StateType.Switch, requiredField)
        {
        }
    }
}
