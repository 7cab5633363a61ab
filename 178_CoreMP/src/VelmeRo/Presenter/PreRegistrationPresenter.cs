/*
 * Backs the manual-registration choice dialog: a set of route flags, an email and a security code,
 * all stored on the model, with OK and Cancel buttons. The flag setters cascade into each other
 * and clear the email or code when a route no longer uses them, so the order in which flags are
 * set matters. Initialized turns the model's stored registration type into flags, and
 * ManualRegistrationType reads the flags back. OK validates the email only on the email route, and
 * the view supplies focus and warning hooks through three delegates.
 */
using System;
using System.Windows.Controls;
using Core.Busi.VelmeRo;
using Core.Data.Res;
using Core.MP.ViewModel;
using Core.MP.VelmeRo.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;

namespace Core.MP.VelmeRo.Presenter
{

    public class PreRegistrationPresenter : PresenterDialog<PreRegistrationModel>
    {
        public ManualRegistrationTypeEnum ManualRegistrationType
        {
            // Precedence when several flags are set: NoVelmeRo, then EnterCode, then
            // SupportSwapped; anything else counts as the email route.
            get
            {
                if (NoVelmeRo)
                    return ManualRegistrationTypeEnum.New;
                if (EnterCode)
                    return ManualRegistrationTypeEnum.SecurityCode;
                if (SupportSwapped)
                    return ManualRegistrationTypeEnum.Swapped;
                return ManualRegistrationTypeEnum.Existing;
            }
        }
        
        public bool NoVelmeRo
        {
            get
            {
                return _model.NoVelmeRo;
            }
            set
            {
                _model.NoVelmeRo = value;
                // Choosing the no-registration route empties both inputs; setting EnterEmail false
                // here also clears SecurityCode through its own setter.
                if ( value )
                {
                    EnterEmail = false;
                    Email = String.Empty;
                    SecurityCode = String.Empty;
                }
                OnChange("NoVelmeRo");
            }
        }

        public bool RecoverVelmeRo
        {
            get
            {
                return _model.RecoverVelmeRo;
            }
            set
            {
                _model.RecoverVelmeRo = value;
                // Choosing recovery turns the email route on, and because EnterEmail's setter
                // clears SecurityCode, any code typed earlier is lost.
                if ( value )
                {
                    EnterEmail = true;
                }
                OnChange("RecoverVelmeRo");
            }
        }
        public bool SupportSwapped
        {
            get
            {
                return _model.SupportSwapped;
            }
            set
            {
                _model.SupportSwapped = value;
                // Runs on every assignment, true or false, so even unticking the swapped option
                // wipes the email and the code.
                Email = String.Empty;
                SecurityCode = String.Empty;
                OnChange("SupportSwapped");
            }
        }

        public bool EnterEmail
        {
            get
            {
                return _model.EnterEmail;
            }
            set
            {
                _model.EnterEmail = value;
                // Any assignment, even of the value already held, discards the security code.
                SecurityCode = String.Empty;
                OnChange("EnterEmail");
            }
        }
        public bool EnterCode
        {
            get
            {
                return _model.EnterCode;
            }
            set 
            {
                _model.EnterCode = value;
                OnChange("EnterCode");
            }
        }
        [NotNull]
        public string Email
        {
            get
            {
                return _model.Email;
            }
            set
            {
                if ( value == null || !value.Contains ( " " ) )
                {
                    _model.Email = value;
                }
                OnChange("Email");
            }
        }

        [NotNull]
        public string SecurityCode
        {
            get
            {
                return _model.SecurityCode;
            }
            set
            {
                _model.SecurityCode = value;
                OnChange("SecurityCode");
            }
        }

        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _model.ButtonList; }
            set 
            { 
                _model.ButtonList = value;
                OnChange("ButtonList");
            }
        }

        /// <summary>
        /// View hooks; each is null-checked before use, and the bool returned by the two focus
        /// hooks is ignored.
        /// </summary>
        public Func<bool> FocusOnEmailInView;
        public Func<bool> FocusOnSecurityCodeInView;
        public Action EmailIsRequired;
       
        public PreRegistrationPresenter([NotNull] PreRegistrationModel model) : base(model)
        {
            // OK is flagged as the default button; both button handlers set DialogResult before
            // closing the dialog.
            ButtonList.ListOrientation = Orientation.Horizontal;
            ButtonList.ButtonList.Add(new ButtonController(true, RS.OK, OKClick) { IsDefault = true } );
            ButtonList.ButtonList.Add(new ButtonController(true, RS.CANCEL, CancelClick));
        }

        public override void Initialized()
        {
            // Unknown is treated as the no-registration route.
            var mrt = _model.ManualRegistrationType;
            if ( mrt == ManualRegistrationTypeEnum.Unknown )
                mrt = ManualRegistrationTypeEnum.New;

            // The SecurityCode case sets RecoverVelmeRo first, which turns EnterEmail on, then
            // switches EnterEmail off again, leaving only the code route with an empty code. The
            // Swapped case moves no focus.
            switch (mrt)
            {
                case ManualRegistrationTypeEnum.New:
                    NoVelmeRo = true;
                    SecurityCode = String.Empty;
                    FocusOnEmail();
                    break;
                case ManualRegistrationTypeEnum.Existing:
                    RecoverVelmeRo = true;
                    EnterEmail = true;
                    FocusOnEmail();
                    break;
                case ManualRegistrationTypeEnum.SecurityCode:
                    RecoverVelmeRo = true;
                    EnterEmail = false;
                    EnterCode = true;
                    FocusOnSecurityCode();
                    break;
                case ManualRegistrationTypeEnum.Swapped:
                    SupportSwapped = true;
                    Email = String.Empty;
                    SecurityCode = String.Empty;
                    break;
                default:
                    break;
            }

        }

        private void OKClick()
        {
            // On the email route an invalid address calls EmailIsRequired and keeps the dialog
            // open with no DialogResult set; every other route is accepted without checks.
            if (EnterEmail)
            {
                if (!Mail.IsEmailValid(Email))
                {
                    if (EmailIsRequired != null)
                        EmailIsRequired();
                    
                }
                else
                {
                    DialogResult = true;
                    CloseWindow();
                }
            }
            else
            {
                DialogResult = true;
                CloseWindow();
            }
        }

        private void CancelClick()
        {
            DialogResult = false;
            CloseWindow();
        }

        private void FocusOnEmail()
        {
            if (FocusOnEmailInView != null)
                FocusOnEmailInView();
        }

        private void FocusOnSecurityCode()
        {
            if (FocusOnSecurityCodeInView != null)
                FocusOnSecurityCodeInView();
        }
    }
}
