using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
    /// <summary>
    /// Represents the appearance and value of a Tri-State field.
    /// </summary>
    public class TriStateFieldState : BaseFieldState<bool?>
    {
        /// <summary>
        /// Initializes an instance of the <see cref="TriStateFieldState"/> class.
        /// </summary>
        /// <param name="id">Id of the field.</param>
        /// <param name="requiredField">Required field flag of the field.</param>
        public TriStateFieldState(string id, RequiredField requiredField = RequiredField.NOT_REQUIRED)
            : base(id, StateType.TriState, requiredField)
        {
        }

        /// <summary>
        /// Gets or sets display text of first option.
        /// </summary>
        public string Option1Text { get; set; }

        /// <summary>
        /// Gets or sets display text of second option.
        /// </summary>
        public string Option2Text { get; set; }
    }
}
