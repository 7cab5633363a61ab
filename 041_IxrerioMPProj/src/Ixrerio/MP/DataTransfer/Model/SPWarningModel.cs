/*
 * Holds a warning, a question and a checkbox state for a yes/no step, plus a button list that the
 * constructor creates.
 */
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using System;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class SPWarningModel : Core.Sys.IModel
    {
        //-----------------------------------------------------------
        //  Properties
        //-----------------------------------------------------------
        public string WarningText { get; set; }

        public string Question { get; set; }

        internal ButtonListModel Buttons { get; set; }

        public Boolean ChkBoxChecked { get; set; }

        /// <summary>
        /// YesButton and NoButton are not created here and stay null until the owner assigns them;
        /// ChkBoxChecked starts false.
        /// </summary>
        public ButtonController YesButton { get; set; }

        public ButtonController NoButton { get; set; }

        //-----------------------------------------------------------
        //  Construction
        //-----------------------------------------------------------
        public SPWarningModel([NotNull] string warning, [NotNull] string question)
        {
            WarningText = warning;
            Question = question;

            // make our button list
            this.Buttons = new ButtonListModel();
        }
    }
}
