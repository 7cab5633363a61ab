namespace Ixrerio.MP.Proj.Model.App
{
    using Core.Sys;
    using MP.Proj.Presenter.App;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Model for the AssociateFendanexId window
    /// </summary>
    public class AssociateFendanexIdModel : IModel
    {
        /// <summary>
        /// IsOkClicked starts false so a window closed without pressing OK is treated as cancelled.
        /// </summary>
        public AssociateFendanexIdModel(IXm8State state)
        {
            this.Xm8State     = state;
            this.IsOkClicked = false;
        }

        //===============
        // Properties
        //===============

        /// <summary>
        /// Gets or sets a value indicating whether the user clicked the OK button
        /// </summary>
        public bool IsOkClicked { get; set; }

        /// <summary>
        /// Gets or sets the X7Web ID or Fendanex email entered by user
        /// </summary>
        public string FendanexId { get; set; }

        /// <summary>
        /// Gets or sets the user's email if they entered it
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the response from validating credentials
        /// </summary>
        public AuthorizeUserResponse Response { get; set; }

        /// <summary>
        /// Gets global state
        /// </summary>
        public IXm8State Xm8State { get; set; }
    }
}
