using System;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
    /// <summary>
    /// Represents the appearance and value of an Violation field.
    /// </summary>
    public class ViolationFieldState : TextFieldState, IEquatable<IState>
    {
        /// <summary>
        /// Initializes an instance of the <see cref="ViolationFieldState"/> class.
        /// </summary>
        /// <param name="id">Id of the field.</param>
        /// <param name="requiredField">Required field flag of the field.</param>
        public ViolationFieldState(string id, RequiredField requiredField = RequiredField.NOT_REQUIRED)
            : base(id, requiredField)
        {
        }

        /// <summary>
        /// Gets state type of the field.
        /// </summary>
        public StateType StateType
        {
            // This is a new property, not an override of the base type's value. Code reading the
            // type through the base class gets the value passed to the base constructor,
            // StateType.Text.
            get { return StateType.Violation; }
        }

        /// <summary>
        /// Gets or sets index of the violation.
        /// </summary>
        public int ViolationIndex { get; set; }

        /// <summary>
        /// Determines whether the specified IState is equal to the current object.
        /// </summary>
        /// <param name="other">The other IState object to compare with the current object.</param>
        /// <returns><c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.</returns>
        public bool Equals(IState other)
        {
            // Compares the value and the presentation flags, so two states for the same id count
            // as different once any flag changes. The string comparisons use ordinal equality
            // through ==. Only another ViolationFieldState can be equal, and a null other returns
            // false.
            return other is ViolationFieldState otherFieldState
                && Id == otherFieldState.Id
                && Val == otherFieldState.Val
                && ViolationIndex == otherFieldState.ViolationIndex
                && Visible == otherFieldState.Visible
                && Required == otherFieldState.Required
                && ReadOnly == otherFieldState.ReadOnly
                && Format == otherFieldState.Format
                && Error == otherFieldState.Error
                && Title == otherFieldState.Title;
        }
    }
}
