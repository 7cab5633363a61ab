using System;
using System.Linq;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.CovLoss.Model
{
    /// <summary>
    /// Add Edit Form ViewModel.
    /// </summary>
    public class AddEditFormModel : IModel
    {
        #region properties

        #region public string OldFormNumber { get; set; }

        /// <summary>
        /// The origninal form number, for edit mode.
        /// </summary>
        public string OldFormNumber { get; set; }

        #endregion // public string OldFormNumber { get; set; }

        #region public string OldEditionDate { get; set; }

        /// <summary>
        /// The origninal form edition date, for edit mode.
        /// </summary>
        public string OldEditionDate { get; set; }

        #endregion // public string OldEditionDate { get; set; }
        
        #region public string FormNumber { get; set; }

        /// <summary>
        /// The form number, max is 13 chars.
        /// </summary>
        public string FormNumber { get; set; }

        #endregion // public string FormNumber { get; set; }
        
        #region public string EditionDate { get; set; }

        private string _editionDate;

        /// <summary>
        /// The form edition date, max is 4 chars. Edition Date number.
        /// noRemarks
        /// </summary>
        public string EditionDate
        {
            get { return _editionDate; }
            // Dashes are removed on every assignment, so "01-13" is stored as "0113"; null becomes
            // an empty string.
            set { _editionDate = !string.IsNullOrEmpty(value) ? value.Replace("-", string.Empty) : string.Empty; }
        }

        #endregion // public string EditionDate { get; set; }

        #region public string MaskedEditionDate { get; }

        /// <summary>
        /// Shows the masked edition date with the '-' (minus) characterin the place that the Xact prints.
        /// </summary>
        public string MaskedEditionDate
        {
            get
            {
                // The dash goes back after the first two characters for display: "0113" shows as
                // "01-13", and two or fewer characters show unchanged.
                return EditionDate.Length > 2 ? EditionDate.Insert(2, "-") : EditionDate;
            }
        }

        #endregion // public string MaskedEditionDate { get; }

        #region public bool DialogAccepted { get; }

        /// <summary>
        /// Returns whether the user has accepted the dialog (not cancelled).
        /// </summary>
        /// <remarks>This flag is used after the dialog closes as DialogResult is national and acceptance
        /// is localized to the Validation process.</remarks> 
        public bool DialogAccepted { get; internal set; }

        #endregion // public bool DialogAccepted { get; }

        #region public string Title { get; internal set; }

        /// <summary>
        /// Return the title depending in the edit mode.
        /// </summary>
        internal string Title {get; set;}

        #endregion // public string Title { get; internal set; }

        #endregion // properties

        #region constructor

        ///<summary> 
        /// AddEditFormModel constructor.
        ///</summary> 
        public AddEditFormModel(string formNumber,
            string editionDate, bool isEdit)
        {
            // save initial values for Add/Edit Functionality.
            OldFormNumber = formNumber;
            OldEditionDate = editionDate;

            // set the value to be shown
            FormNumber = formNumber;
            // Goes through the setter, so EditionDate drops dashes while OldEditionDate keeps the
            // value exactly as passed in.
            EditionDate = editionDate;

            // set the window title.
            if (isEdit)
                Title = RS.XC_UI_FORM_SL_EDIT_FORM;
            else
                Title = RS.XC_UI_FORM_SL_ADD_FORM;
        }

        #endregion // constructor

        #region public bool Validate(string message)

        /// <summary>
        /// Validate the Form fields data.
        /// </summary>
        public bool Validate(ref string message)
        {
            // FormNumber is not normalised, so a null form number throws here instead of failing
            // validation.
            if (FormNumber.Length == 0)
            {
                message = RS.XC_UI_ADD_FORM_NUMBER;
                return false;
            }

            // If EditionDate contain only an (empty or null) value, we can add the form without an EditionDate.
            bool validData = true;
            // replace "-" by empty. We can receive the date from Xact as 01-13 or 0113, 
            // which are both equal, and not only for visualization.
            string editionDate = EditionDate.Replace("-", string.Empty);

            // We need to check that:
            // (1) that the first two letters conform a month number, greater than 0 (January) and less or equal to 12 (December).
            // (2) that the last to characters contiain the last two chars of a year YY.
            // The way to check this data is bringing a (6) character length string, containing
            // (2) an empty char at the end.
            // (4) two empty chars at the beggining, instead of the month.
            // examples: "0113  " (1), "  1213" (2), " 113  " (3), "  1 13" (4)
            if (editionDate.Length != 0)
            {
                // Padding to six characters makes the Substring calls below safe for inputs
                // shorter than six, for example "113" becomes "113   ".
                editionDate = editionDate.PadRight(6, ' ');
                // The first two characters must hold at least one non-blank character.
                if (editionDate.Substring(0, 2).Replace(" ", string.Empty).Length < 1)
                    validData = false;

                // obtenemos la substring con los 4 digitos centrales, isolando la validación
                // de la fecha después de desplazarlos.
                editionDate = editionDate.Substring(2, 4);
                string str = editionDate.Replace(" ", string.Empty);
                if (validData && str.Length != 4)
                {
                    if (str.Length != 2)
                        validData = false;
                    else
                    {
                        // A two-character remainder passes when either half is fully filled; it
                        // fails only when both halves are broken up, as in " 1 3".
                        if (editionDate.Substring(0, 2).Replace(" ", "").Length != 2 &&
                            editionDate.Substring(2, 2).Replace(" ", "").Length != 2)
                            validData = false;
                    }
                }
            }

            if (!validData)
            {
                message = RS.XC_UI_ADD_FORM_ED_DATE;
                return false;
            }
            return true;
        }

        #endregion // public bool Validate(string message)
    }
}
