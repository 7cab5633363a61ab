using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
    /// <summary>
    /// Represents the appearance and value of an Text field.
    /// </summary>
    public class TextFieldState : BaseFieldState<string>
    {
        /// <summary>
        /// The resource id of the style for the text view on the item_box_autocomplete data binding layout.
        /// </summary>
        public int ValueStyleResourceIdentifier { get; set; } = -1;

        /// <summary>
        /// Property used to change the visibility of Line under the layout.
        /// </summary>
        public bool IsLineVisible { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the control is clickable.
        /// </summary>
        public bool Clickable
        {
            // Defaults to true, so a new text field reacts to taps unless a caller turns it off.
            get;
            set;
        } = true;

        /// <summary>
        /// Initializes an instance of the <see cref="TextFieldState"/> class.
        /// </summary>
        /// <param name="id">Id of the field.</param>
        /// <param name="requiredField">Required field flag of the field.</param>
        public TextFieldState(string id, RequiredField requiredField = RequiredField.NOT_REQUIRED)
            : base(id, StateType.Text, requiredField)
        {
        }
    }
}
