using Core.Data;
using Core.MP.ViewModel;
using Core.Sys.ButtonControllers;

namespace Ixrerio.MP.VelmeRo.Model
{
    /// <summary>
    /// Container model for information about a data form to be requested from an insurance company, and logic pertaining to that model.
    /// </summary>
    public class RequestDataFormModel : Core.Sys.IModel
    {
        #region Public Constants

        /// <summary>
        /// The regex formatted claim mask for the claim number. \d is for the beginning numbers, the [0-9a-zA-Z] groups are for the ending characters
        /// </summary>
        public const string REGEX_FORMATTED_CLAIM_MASK = @"\d{2}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{3}";

        /// <summary>
        /// Blank claim number shaped like the mask: two places, dash, four, dash, three, matching
        /// REGEX_FORMATTED_CLAIM_MASK.
        /// </summary>
        public const string FORMATTED_CLAIM_DEFAULT_TEXT = "  -    -   ";
        #endregion Public Constants

        /// <summary>
        /// Gets or sets the <see cref="ButtonListModel"/> for the current request data form.
        /// </summary>
        public ButtonListModel ButtonList { get; private set; }

        /// <summary>
        /// Gets or sets the <see cref="ButtonController"/> used to cancel the current request data form.
        /// </summary>
        public ButtonController CancelButton { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="ButtonController"/> used to submit the current request data form.
        /// </summary>
        public ButtonController OkButton { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestDataFormModel"/> class.
        /// </summary>
        /// <param name="profileType">The <see cref="ProfileType"/> the form is for.</param>
        /// <param name="type">The <see cref="RequestObjectType"/> the form is for.</param>
        public RequestDataFormModel(ProfileType profileType, RequestObjectType type)
        {
            ProfileType = profileType;
            Type = type;
            
            ButtonList = new ButtonListModel();

            DialogResult = false;

            Label = string.Empty;
            Mask = string.Empty;
            // Only previous-carrier forms start with the blank claim mask; all others start empty.
            RequestData = ProfileType == ProfileType.Formatted ? FORMATTED_CLAIM_DEFAULT_TEXT : string.Empty;
            Title = string.Empty;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user clicked ok
        /// </summary>
        public bool DialogResult { get; set; }

        /// <summary>
        /// Gets or sets the label of the form.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the mask of the form.
        /// </summary>
        public string Mask { get; set; }

        /// <summary>
        /// Gets the profile type of the form.
        /// </summary>
        public ProfileType ProfileType { get; private set; }

        /// <summary>
        /// Gets or sets the data being requested.
        /// </summary>
        public string RequestData { get; set; }

        /// <summary>
        /// Gets or sets the title of the form.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets the web communication type of the form.
        /// </summary>
        public RequestObjectType Type { get; private set; }
        
    }
}
