namespace Ixrerio.MP.ClaimManager.Model
{
    using Core.Sys;
    using Core.Interface.ITables;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Contains state relevant to rendering of RtfTemplateAddEditView.
    /// </summary>
    public class RtfTemplateAddEditModel : IModel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="instanceDataType">InstanceDataType. See RtfTemplateSlPresenter.TemplateType.</param>
        /// <param name="state">State</param>
        /// <param name="code">Code.</param>
        /// <param name="rtfText">RTF Text.</param>
        public RtfTemplateAddEditModel([NotNull] InstanceDataType instanceDataType, [NotNull] IXm8State state, [CanBeNull] string code, [CanBeNull] string rtfText)
        {
            // State and data type are always set; RtfText and CodeText stay null when adding.
            this.XState = state;
            this.InstDataType = instanceDataType;
            // Edit mode needs both a code and RTF text; if either is null or empty the dialog
            // opens for adding and the other value is dropped.
            if (!string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(rtfText))
            {
                this.RtfText = rtfText;
                this.CodeText = code;
                this.IsUpdating = true;
            }
            else
            {
                this.IsUpdating = false;
            }

            // Starts false so closing without confirming counts as a cancel.
            this.DialogResult = false;
        }

        /// <summary>Gets or sets InstanceDataType.</summary>
        [NotNull]
        public InstanceDataType InstDataType { get; set; }

        /// <summary>Gets or sets the XState.</summary>
        [NotNull]
        public IXm8State XState { get; set; }

        /// <summary>Gets or sets DialogResult.</summary>
        public bool DialogResult { get; set; }

        /// <summary>Gets or sets value indicating whether the RTF text is being updated.</summary>
        public bool IsUpdating { get; set; }

        /// <summary>Gets or sets the RTF.</summary>
        [CanBeNull]
        public string RtfText { get; set; }

        /// <summary>Gets or sets the code.</summary>
        [CanBeNull]
        public string CodeText { get; set; }
    }
}
