/*
 * Presents a dialog for entering a CD key. The constructor loads the stored key into the model and
 * builds horizontal OK and Cancel buttons. Editing CDKeyText updates the model and enables OK only
 * while the text is non-empty. OK stores the key in one of two places, chosen by the model's
 * IsDataCol flag: straight into xcentral.ini under the data core path, or into the ini table. It
 * then closes with a true result. Cancel closes with false and stores nothing. The view may supply
 * the SetFocus and AssignCompanyType callbacks, and each is invoked only if it is set.
 */
using System;
using System.Windows.Controls;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.MP.VelmeRo.Model;
using Core.Sys;
using Core.Data;
using Core.Data.Res;
using System.IO;
using Core.Sys.ButtonControllers;

namespace Core.MP.VelmeRo.Presenter
{
    public class CDKeyDialogPresenter : PresenterDialog<CDKeyDialogModel>
    {
        /// <summary>
        /// Optional callback the view sets so OK can put focus back on the entry after the
        /// empty-key warning.
        /// </summary>
        public Action SetFocus;
        /// <summary>
        /// Optional callback invoked after the ini table reports a changed key, given the company
        /// type read after it was cleared.
        /// </summary>
        public Action<CompanyTypeEnum> AssignCompanyType;
        private ButtonListModel _buttonList;
        /// <summary>
        /// Kept so the CDKeyText setter can switch OK on and off as the text changes.
        /// </summary>
        private readonly ButtonController _btnOK;
        private ICoreState State
        {
            get { return _model.State; }
        }

        private bool IsDataCol
        {
            get { return _model.IsDataCol; }
        } 
       

        [NotNull]
        public string CDKeyText
        {
            get { return _model.CDKey; }
            set
            {
                _model.CDKey = value;

                //Don't let user click OK unless there's something in the text-box.  If they click
                //  cancel without typing anything, we don't do anything anyway
                _btnOK.IsEnabled = CDKeyText.Length > 0;

                OnChange("CDKeyText");
            }
        } 

        public ButtonListModel ButtonList
        {
            get { return _buttonList; }
            set
            {
                _buttonList = value;
                OnChange("ButtonList");
            }
        }
        public CDKeyDialogPresenter([NotNull] CDKeyDialogModel model)
            : base(model)
        {
            _buttonList = new ButtonListModel
            {
                ListOrientation = Orientation.Horizontal
            };

            // The constructor later writes _model.CDKey directly instead of using the CDKeyText
            // setter, so OK's enabled state at construction comes from this ButtonController and
            // not from the key length.
            _buttonList.CreateButton(_btnOK = new ButtonController(true, RS.OK, OKClick) {IsDefault = true});
            _buttonList.CreateButton(new ButtonController(true, RS.CANCEL, CancelClick) {IsCancel = true});
            OnChange("ButtonList");
           

            // Loads the stored key straight into the model, so CDKeyText's change notice has to be
            // raised by hand on the next line.
            _model.CDKey = IniFileRecord.GetCDKey(State.CoreTables);

            OnChange("CDKeyText");

        }       

        public override void Initialized()
        {
        }

        /// <summary>
        /// With IsDataCol the key goes directly into the xcentral.ini file on disk and nothing else
        /// happens; otherwise it goes into the ini table, and company type is recomputed only when
        /// that update reports a change.
        /// </summary>
        private void PutCDKey([NotNull] string cdKey)
        {
            if (IsDataCol)
            {
                string result;
                String fileName = Path.Combine(Paths.DataCorePath, "xcentral.ini");
                IniFile.SetValue(fileName, "User", "CD Key", cdKey, out result);
            }
            else
            {
                // Update the cd key in the ini table
                bool changed = State.CoreTables.IniFile.AddOrUpdate(
                    exists: null,
                    file: "xcentral.ini",
                    section: "User",
                    key: "CD Key",
                    value: cdKey);

                // Only when AddOrUpdate returns true is company type cleared and reassigned, so
                // saving a key the table already holds leaves it untouched.
                if (changed)
                {
                    // Clear out the company type
                    State.ClearCompanyType();
                    // Now that we have all the mutually exclusive stuff cleaned up, 
                    // assign the proper type.
                    if (AssignCompanyType != null)
                        AssignCompanyType(State.CompanyType);
                }
            }
        }

        private void OKClick()
        {
            // Empty key: warn, refocus if the view supplied SetFocus, and leave the dialog open
            // without storing anything.
            if (CDKeyText.Length == 0)
            {
                SendWarning(RS.NO_TEXT_HAS_BEEN_ENTERED);
                if (SetFocus != null)
                    SetFocus();
                return;
            }

            PutCDKey(CDKeyText);
   
            // The key is stored before DialogResult is set, so a caller that sees true can rely on
            // the new key being in place.
            DialogResult = true;
            CloseWindow();
        }

        private void CancelClick()
        {
            DialogResult = false;
            CloseWindow();
        }
    }
}
