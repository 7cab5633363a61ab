/*
 * Holds the state behind a dialog that edits a subrogation document's name, contact methods and
 * rich-text explanation. The constructor copies the given document, and every edit goes to that
 * copy while the caller's document stays as it was. The OK button writes the name, phone data and
 * text into the copy, then clones the copy back into the original and closes with Result.OK.
 * Cancel closes without touching the original. Listeners learn of edits through OnPropertyChanged
 * and of closing through CloseEvent, which fires after DialogResult is set.
 */
using System;

using Core.MP;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.ViewModel;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Data.Res;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    // Model for editing a subrogation address.
    public class VendorInvoiceSubrogationModel : IModel
    {
        internal event Action<string> OnPropertyChanged;
        internal event VoidDelegate CloseEvent;

        [NotNull]
        internal PhoneControlModel PhoneControlModel { get; private set; }

        [NotNull]
        internal RtfEditorModel RtfEditorModel { get; private set; }

        [NotNull]
        internal ButtonListModel ButtonList { get; private set; }

        [NotNull]
        internal Result DialogResult { get; private set; }

        private string _name = string.Empty;
        [NotNull]
        internal string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                // Raises a change on every set, even when the new value equals the old one.
                OnChange("Name");
            }
        }

        private string _explaination = string.Empty;
        [NotNull]
        internal string Explaination
        {
            get
            {
                return _explaination;
            }
            set
            {
                _explaination = value;
                OnChange("Explaination");
            }
        }

        [NotNull]
        private readonly EstData _estData;
        private readonly VISubrogationDoc _subDoc;

        // Keep track of the original so cancel works.
        private readonly VISubrogationDoc _origDoc;

        [NotNull]
        internal AddressesDoc Addresses
        {
            get
            {
                return _subDoc.Addresses;
            }
        }

        [NotNull]
        internal IXm8State Xm8State
        {
            get
            {
                return _estData.Xm8State;
            }
        }

        /// <summary>
        /// Initializes a new instance of the VendorInvoiceSubrogationModel class.
        /// </summary>
        public VendorInvoiceSubrogationModel([NotNull]EstData estData, [NotNull]VISubrogationDoc subDoc)
        {
            // Defaults to Cancel, so the dialog reports Cancel when it closes any way other than
            // through the OK button.
            DialogResult = Result.Cancel;
            _estData = estData;

            // The copy takes all edits. _origDoc is written only in SaveData, which is how Cancel
            // discards changes.
            _subDoc = new VISubrogationDoc(subDoc);
            _origDoc = subDoc;

            // Set through the field rather than the setter, so construction raises no
            // OnPropertyChanged.
            _name = _subDoc.Name;

            InitPhoneControlModel();
            InitRtfEditor();
            InitButtons();
        }

        private void InitRtfEditor()
        {
            RtfEditorModel = new RtfEditorModel(_estData.Xm8State);

            // Like the name, it is loaded into the field directly, so loading it raises no change
            // notice.
            _explaination = _subDoc.RTFData;
        }

        private void InitButtons()
        {
            ButtonList = new ButtonListModel();
            ButtonList.ListOrientation = System.Windows.Controls.Orientation.Horizontal;

            _okButton = new ButtonController(true, RS.OK, OnOk);
            _cancelButton = new ButtonController(true, RS.CANCEL, OnCancel);

            ButtonList.ButtonList.Add(_okButton);
            ButtonList.ButtonList.Add(_cancelButton);
        }

        private void InitPhoneControlModel()
        {
            PhoneControlModel = new PhoneControlModel();
            PhoneControlModel.SameAsVisible = false;
            PhoneControlModel.PhoneErrorVisible = false;
            // Bound to the copy's contact methods, so phone edits reach the original only through
            // the clone in SaveData.
            PhoneControlModel.Initialize(null, _subDoc.ContactMethods, "Business", _estData.Xm8Tables.Core.Lists, _estData.Xm8State);
            PhoneControlModel.InitForm();
        }

        private void OnChange(string propertyName)
        {
            // Copying the delegate first stops a handler removed between the null check and the
            // call from causing a NullReferenceException.
            Action<string> h = OnPropertyChanged;
            if (h != null)
            {
                h(propertyName);
            }
        }

        private void Close(Result dialogResult)
        {
            // Set before CloseEvent is raised, so handlers read the final result.
            DialogResult = dialogResult;
            VoidDelegate h = CloseEvent;
            if (h != null)
            {
                h();
            }
        }

        private void SaveData()
        {
            _subDoc.Name = _name;
            PhoneControlModel.SaveInformation();
            _subDoc.RTFData = _explaination;

            // Runs last, after the name, phone data and text are all in the copy, so the original
            // gets the complete edit.
            _origDoc.CloneReferenceFrom(_subDoc);
        }

        private void OnOk()
        {
            SaveData();
            Close(Result.OK);
        }

        private ButtonController _okButton;

        private void OnCancel()
        {
            Close(Result.Cancel);
        }
        private ButtonController _cancelButton;
    }
}
