using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.Jewelry
{
    /// <summary>
    /// JewelryReferralEmailModel is the model for the Jewelry Referral Email dialog box
    /// </summary>
    public class JewelryReferralEmailModel : IModel
    {
        #region local vars
        
        //used to contain a reference to the user's settings
        IXm8State _xm8State;

        //used to contain a reference to the current jewelry quote
        JewelryQuoteDoc _jrq;

        //this is a reference to the currently selected data company
        JewelryDataCompanyDoc _selectedDoc;

        //this is the email that is going to be used for the jewelry refferal
        string _email;

        #endregion

        #region constructors

        /// <summary>
        /// The default contructor
        /// </summary>
        public JewelryReferralEmailModel() { }

        /// <summary>
        /// The immediate contructor
        /// </summary>
        /// <param name="xm8State">A reference to the current user settings</param>
        /// <param name="jrq">A reference to the current jewelry quote document</param>
        /// <param name="selectedDoc">A reference to the selected data company doc</param>
        /// <param name="email">A reference to the current email to use</param>
        public JewelryReferralEmailModel(IXm8State xm8State, JewelryQuoteDoc jrq, JewelryDataCompanyDoc selectedDoc, string email)
        {
            _xm8State = xm8State;
            _jrq = jrq;
            _selectedDoc = selectedDoc;
            _email = email;
        }

        #endregion

        #region public properties

        /// <summary>
        /// JRQ property - reference to the current JewelryQuoteDoc
        /// </summary>
        public JewelryQuoteDoc JRQ {
            get 
            {
                return _jrq; 
            }
            set 
            {
                _jrq = value;
            }
        }
        /// <summary>
        /// SelectedDoc property - reference to the current JewelryDataCompanyDoc
        /// </summary>
        public JewelryDataCompanyDoc SelectedDoc {
            get 
            { 
                return _selectedDoc; 
            }
            set 
            { 
                _selectedDoc = value; 
            }
        }
        /// <summary>
        /// Email property - reference to the email
        /// </summary>
        public string Email {
            get 
            { 
                return _email; 
            }
            set 
            { 
                _email = value; 
            }
        }

        /// <summary>
        /// EmailLabelText property - this lets the user know if they need to enter an email,
        /// or are prompted them to confirm it; depending on if there was an email already stored
        /// </summary>
        public string EmailLabelText
        {
            get
            {
                if (!string.IsNullOrEmpty(_email))
                    return RS.JEWELRY_REFERRAL_PLEASE_CONFIRM_EMAIL;
                else
                    return RS.JEWELRY_REFERRAL_PLEASE_ENTER_EMAIL;
            }
        }
        #endregion

        #region public methods
        
        /// <summary>
        /// IsEmailValid method - returns a boolean whether the email is valid or not;
        /// the out reason will contain the reason if the email is not valid
        /// </summary>
        /// <param name="reason">Out param; contains the reason why the email is not valid</param>
        /// <returns>True if valid; false if invalid</returns>
        public bool IsEmailValid(out string reason)
        {
            reason = string.Empty;

            // Check first if the email is null or blank
            if (_email == null || string.IsNullOrEmpty(_email.Trim()))
            {
                reason = RS.JEWELRY_REFERRAL_EMAIL_ADDRESS_CANNOT_BE_BLANK;
                return false;
            }

            return true;
        }

        /// <summary>
        /// SaveChanges method - saves the email back to the management attributes
        /// to be used on subsequent referrals
        /// </summary>
        public void SaveChanges() 
        {
            // save the email they seemed to like good back to the current user's settings
            _xm8State.UserSettings.JewelryReferralEmail = _email;
        }
        #endregion
    }
}
