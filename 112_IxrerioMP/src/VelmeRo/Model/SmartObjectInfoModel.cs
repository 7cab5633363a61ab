using System.Text;
using Core.MP.ViewModel;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.VelmeRo.Model
{
    /// <summary>
    /// Holds the note shown when shared items are viewed, rejected or deleted, with the dialog
    /// title chosen from the mode.
    /// </summary>
    public class SmartObjectInfoModel : Core.Sys.IModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartObjectInfoModel"/> class.
        /// </summary>
        /// <param name="xm8State">The <see cref="IXm8State">state</see> containing the object state.</param>
        /// <param name="info">The information bytes received from the Process Server.</param>
        /// <param name="readOnly">Whether or not the information is readonly.</param>
        /// <param name="opMode">The operation mode that has been set on the dialog. For instance, whether or not to reject or delete the object.</param>
        /// <param name="singleItem">Whether or not this note dialog will be used on one item because it has been selected, or of multiselect items.</param>
        public SmartObjectInfoModel(IXm8State xm8State, byte[] info, bool readOnly, OperationMode opMode, bool singleItem)
        {
            Xm8State = xm8State;
            Info = info;

            OperationMode = opMode;
            SingleItem = singleItem;
            ReadOnly = readOnly;

            ButtonList = new ButtonListModel();

            // SetTitle needs OperationMode and SingleItem, so they must be set first.
            SetTitle();
            // Info was already decoded by its setter; this only runs the decode again when there
            // are bytes.
            SetText();

            DialogResult = false;
        }

        #endregion

        #region Private Methods

        #region Set Data

        /// <summary>
        /// Sets the text of this info model based on the <see cref="Info">byte data received</see>.
        /// </summary>
        private void SetText()
        {
            if (Info != null
                && Info.Length > 0)
            {
                // Bytes are read as UTF-8, the same encoding the Info getter writes.
                NoteText = Encoding.UTF8.GetString(Info, 0, Info.Length);
            }
        }

        /// <summary>
        /// Sets the title based upon the operation mode and whether a single item is involved.
        /// </summary>
        private void SetTitle()
        {
            string title;
            switch (OperationMode)
            {
                case OperationMode.Delete:
                    // With several items the "multiple" text is appended after a space.
                    title = SingleItem 
                                ? RS.XC_UI_SO_INFO_DELETE 
                                : RS.XC_UI_SO_INFO_DELETE + " " + RS.XC_UI_SO_INFO_MULT;
                    break;
                case OperationMode.Reject:
                    title = SingleItem 
                                ? RS.XC_UI_SO_INFO_REJECT 
                                : RS.XC_UI_SO_INFO_REJECT + " " + RS.XC_UI_SO_INFO_MULT;
                    break;
                // Any other mode is titled as plain info.
                default:
                    title = RS.XC_UI_SO_INFO_INFO;
                    break;
            }

            Title = title;
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the button list model.
        /// </summary>
        /// <value>The button list.</value>
        internal ButtonListModel ButtonList { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user clicked ok
        /// </summary>
        public bool DialogResult { get; set; }

        /// <summary>Gets or sets the information bytes received from the Process Server.</summary>
        public byte[] Info
        {
            get
            {
                // Info is rebuilt from NoteText on each read, so user edits are what get returned.
                if (!string.IsNullOrEmpty(NoteText))
                {
                    return Encoding.UTF8.GetBytes(NoteText);
                }

                // An empty or null note gives a zero-length array, never null.
                return new byte[0];
            }
            set
            {
                // A null value clears the note to an empty string.
                NoteText = value == null ? string.Empty : Encoding.UTF8.GetString(value, 0, value.Length);
            }
        }

        /// <summary>Gets or sets the note text of the selected items.</summary>
        internal string NoteText { get; set; }

        /// <summary>
        /// Gets or sets the okButton controller.
        /// </summary>
        /// <value>The ok button.</value>
        internal ButtonController OkButton { get; set; }

        /// <summary>
        /// Gets the operation mode.
        /// </summary>
        /// <value>The operation mode.</value>
        internal OperationMode OperationMode { get; private set; }

        /// <summary>Gets or sets a value indicating whether the item(s) are readonly or editable.</summary>
        internal bool ReadOnly { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="SmartObjectInfoModel"/> is a single item or not.
        /// </summary>
        internal bool SingleItem { get; private set; }

        /// <summary>Gets the title of the grid.</summary>
        internal string Title { get; private set; }

        /// <summary>
        /// Gets or sets the ixrerio state.
        /// </summary>
        internal IXm8State Xm8State { get; private set; }

        #endregion
    }
}
