using System;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    /// <summary>
    /// Brains behind the Footing Form of input tool.
    /// </summary>
    public class FormulaFootingModel : BaseFormulaControlModel
    {
        private double _thick;

        protected ABSymbolTree3Doc Storage { [NotNull]get; [NotNull]set; }

        //msut be initialized as FormulaFTG
        protected FormulaFTG FormulaFTG { [NotNull] get; [NotNull] set; }

        public double Thick 
        { 
            [NotNull]
            get { return _thick; }
            [NotNull]
            set 
            { 
                _thick = value;
                OnChange("Thick");
            }
        }

        /// <summary>
        /// Constructor to this brain, which loads the formula data from the storage.
        /// </summary>
        /// <param name="storage">Where formula data is or goes to save.</param>
        /// <param name="outFormulaData">Not used.</param>
        public FormulaFootingModel([CanBeNull]ABSymbolTree3Doc storage, [CanBeNull]Action<double, bool> outFormulaData)
        {
            Storage = storage;
            // Every field shown on screen is read from this formula object, so it must exist
            // before InitStorage runs.
            FormulaFTG = new FormulaFTG(storage);
            InitStorage();
        }

        private void InitStorage()
        {
            Name = FormulaFTG.Alias;
            // Stored values are in feet and the screen works in units of 1/1524 ft, so 2 ft loads
            // as 3048; SaveOffVars divides by the same factor.
            Thick = FormulaFTG.Thick * 1524d;
            Width = FormulaFTG.Width * 1524d;
            Length = FormulaFTG.Length * 1524d;
        }

        /// <summary>
        /// Read only for one of the properties of the BaseFormula.
        /// </summary>
        public override double Answer()
        {
            return FormulaFTG.Answer;
        }

        /// <summary>
        /// Not used for this formula - used for RSFHD to check if another type of member markup is connected to this member markup.
        /// </summary>
        public override void ValidateValues([CanBeNull]Action<bool> HandleValidate)
        {
            if (HandleValidate != null) HandleValidate(true);
        }

        /// <summary>
        /// Calls this formula's overridden method from the abstract base parent class that calculates a message if the quantity is empty or zero.
        /// </summary>
        public override void CheckForZero([CanBeNull]Action<bool> HandleZero)
        {
            var strMsg = "";

            // This formula does not have any counts or multipliers, so we will check if the name is left empty.
            if (string.IsNullOrEmpty(Name))
            {
                strMsg += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                Name = FormulaFTG.DfltName;    //temporary way to fix the name while trying to save.
            }

            // HandleZero is called only when there is nothing to report; after a warning the
            // caller gets no callback, and only focus is reset once the dialog closes.
            if (strMsg.Length > 0)
            {
                ShowMessageDelegate HostMessage = ShowMessage;
                if (HostMessage != null) HostMessage(false, strMsg, delegate
                {
                    SetFocus(); //set this function to our dialog delegate, so it is invoked when the dialog box closes, and we set the focus to the first textbox upon closing the dialog box.
                    
                });
            }
            else
            {
                if (HandleZero != null) HandleZero(true);
            }
        }

        /// <summary>
        /// Writes Name, Thick, Width and Length back to the formula, then calculates and stores it.
        /// </summary>
        public override void SaveOffVars()
        {
            // Every value is written back before Calculate so the result uses the screen's current
            // values, each divided by 1524 to return to feet (3048 becomes 2 ft).
            FormulaFTG.Alias = Name;
            FormulaFTG.Thick = Thick / 1524d;
            FormulaFTG.Width = Width / 1524d;
            FormulaFTG.Length = Length / 1524d;

            // Calculate runs before SetAllVars so that the values stored include this result.
            FormulaFTG.Calculate();
            FormulaFTG.SetAllVars();
        }
    }
}
