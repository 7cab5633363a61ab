using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.VelmeRo.Model
{
    /// <summary>
    /// Container model for information about a message template, and logic pertaining to that model.
    /// </summary>
    public class MessageTemplateModel : Core.Sys.IModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageTemplateModel"/> class.
        /// </summary>
        /// <param name="isReadOnly">Indicates that this message template is readonly.</param>
        /// <param name="state">
        /// The current <see cref="IXm8State"/> instance.
        /// </param>
        public MessageTemplateModel(bool isReadOnly, IXm8State state)
        {
            // ReadOnly is fixed here and has only a private setter, so a template's read-only flag
            // cannot change after construction.
            ReadOnly = isReadOnly;
            // State is kept so the model can reach the application tables; it is not checked for
            // null here.
            State = state;
        }

        /// <summary>Gets or sets the description for this message template.</summary>
        public string Description{ get; set; }

        /// <summary>Gets or sets a value indicating whether this model is busy.</summary>
        public bool IsBusy{ get; set; }

        /// <summary>Gets or sets the name for this message template.</summary>
        public string Name{ get; set; }

        /// <summary>Gets or sets the message template rtf text.</summary>
        public string RtfText{ get; set; }

        /// <summary>Gets a value indicating whether this message template is readonly.</summary>
        public bool ReadOnly { get; private set; }

        /// <summary>
        /// Gets or sets the current state of the Ixrerio application instance.
        /// </summary>
        public IXm8State State{ get; set; }
    }
}
