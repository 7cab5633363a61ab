using Core.Sys;
using System.Diagnostics.CodeAnalysis;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Backs the duplicate-item prompt; the defaults give the duplicate-items title and a
    /// session-wide "don't ask" choice.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1822", Justification = "Set method exists")]
    public class PLAskUserModel : IModel
    {
        #region Properties
        /// <summary>
        /// Gets the message text
        /// </summary>
        public string MessageText { get; set; }
        
        /// <summary>
        /// Gets the text to be used in the window title bar
        /// </summary>
        public string WindowTitle { get; set; }

        /// <summary>
        /// Gets the Dont Ask Me Again text.
        /// Typically it is in the form of "XYZ for this session"
        /// </summary>
        public string DontAskText { get; set; }

        public bool ShowToAll { get; set; }
        public bool IsDontAskChecked { get; set; }
        public bool ShowDontAsk { get; set; }
        public bool ShowWindowButtons {get; set;}

        /// <summary>
        /// Gets the specified return value selected by the end-user on the dialog.
        /// </summary>
        public EDPL.ReturnValue LastButtonClicked { get; private set; }

        public object Item { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PLAskUserModel"/> class.
        /// </summary>
        public PLAskUserModel()
        {
            // Set the defaults
            MessageText = string.Empty;
            WindowTitle = RS.EWD2_DUPLICATE_ITEMS;
            DontAskText = RS.DONT_ASK_AGAIN_SESSION;
            ShowToAll = true;
            ShowDontAsk = true;
            // Stays Cancelled unless SetReturnValue is called, so closing the dialog without a
            // button counts as a cancel.
            LastButtonClicked = EDPL.ReturnValue.Cancelled;
            Item = null;
            ShowWindowButtons = true;
        }
        #endregion

        #region Methods

        internal void SetReturnValue(EDPL.ReturnValue value)
        {
            LastButtonClicked = value;
        }
        #endregion
    }
}
