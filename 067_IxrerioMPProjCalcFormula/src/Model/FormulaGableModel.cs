/*
 * Edits a three-roof gable formula through properties that a form can bind to. The constructor
 * wraps the storage document in a FormulaGRF2, and InitStorage copies its alias, scaled lengths,
 * widths and rafter lengths, bundle count and tie-in flags into properties that raise OnChange.
 * ValidateValues and CheckForZero report problems through ShowMessage and call their callbacks
 * with true only when they find nothing wrong. SaveOffVars copies the properties back, undoing the
 * scaling, and then calls Calculate and SetAllVars on the formula.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaGableModel : BaseFormulaControlModel
    {
        /// <summary>
        /// Backing fields for the bound properties; each setter stores the value and raises
        /// OnChange with its property's name.
        /// </summary>
        private double _roof1Length;
        private double _roof3Width;
        private double _roof3RafterLength;
        private double _bundles;
        private double _roof3Length;
        private double _roof1RafterLength;
        private double _roof2RafterLength;
        private double _roof2Length;
        private double _roof2Width;
        /// <summary>
        /// _isSecondTieInRoof depends on this flag, because clearing IsTieInRoof also clears the
        /// second flag.
        /// </summary>
        private bool _isTieInRoof;
        private bool _isSecondTieInRoof;

        protected ABSymbolTree3Doc Storage { [NotNull]get; [NotNull]set; }

        //msut be initialized as FormulaGRF2
        protected FormulaGRF2 FormulaGRF2 { [NotNull] get; [NotNull] set; }

        public double Roof1Length 
        { 
            [NotNull]
            get { return _roof1Length; }
            [NotNull]
            set 
            { 
                _roof1Length = value;
                OnChange("Roof1Length");
            }
        }
        public double Roof1RafterLength 
        { 
            [NotNull]
            get { return _roof1RafterLength; }
            [NotNull]
            set 
            { 
                _roof1RafterLength = value;
                OnChange("Roof1RafterLength");
            }
        }
        public double Roof2Length 
        { 
            [NotNull]
            get { return _roof2Length; }
            [NotNull]
            set 
            { 
                _roof2Length = value;
                OnChange("Roof2Length");
            }
        }
        public double Roof2Width 
        { 
            [NotNull]
            get { return _roof2Width; }
            [NotNull]
            set 
            { 
                _roof2Width = value;
                OnChange("Roof2Width");
            }
        }
        public double Roof2RafterLength 
        { 
            [NotNull]
            get { return _roof2RafterLength; }
            [NotNull]
            set 
            { 
                _roof2RafterLength = value;
                OnChange("Roof2RafterLength");
            }
        }
        public double Roof3Length 
        { 
            [NotNull]
            get { return _roof3Length; }
            [NotNull]
            set 
            { 
                _roof3Length = value;
                OnChange("Roof3Length");
            }
        }
        public double Roof3Width 
        { 
            [NotNull]
            get { return _roof3Width; }
            [NotNull]
            set 
            { 
                _roof3Width = value;
                OnChange("Roof3Width");
            }
        }
        public double Roof3RafterLength 
        { 
            [NotNull]
            get { return _roof3RafterLength; }
            [NotNull]
            set 
            { 
                _roof3RafterLength = value;
                OnChange("Roof3RafterLength");
            }
        }
        public double Bundles 
        { 
            [NotNull]
            get { return _bundles; }
            [NotNull]
            set 
            { 
                _bundles = value;
                OnChange("Bundles");
            }
        }
        public bool IsTieInRoof 
        { 
            [NotNull]
            get { return _isTieInRoof; }
            [NotNull]
            set 
            { 
                _isTieInRoof = value;

                 // When the first tie-in is turned off, the second flag is cleared through its
                 // field, so the IsSecondTieInRoof setter never runs. These two OnChange calls
                 // raise the notifications that setter would have raised, including the derived
                 // AreBothTieInRoofs. Setting the first flag to true leaves the second flag as it
                 // was.
                 if (!value)
                {
                    _isSecondTieInRoof = false;
                    OnChange("IsSecondTieInRoof");
                    OnChange("AreBothTieInRoofs");
                }

                OnChange("IsTieInRoof");
            }
        }
        public bool IsSecondTieInRoof 
        { 
            [NotNull]
            get { return _isSecondTieInRoof; }
            [NotNull]
            set 
            { 
                _isSecondTieInRoof = value;
                // AreBothTieInRoofs has no setter, so every change to either flag must also notify
                // it.
                OnChange("IsSecondTieInRoof");
                OnChange("AreBothTieInRoofs");
            }
        }
        public bool AreBothTieInRoofs 
        { 
            // The second flag can still be set while the first is false, for example first false
            // and second true, and this then yields false.
            [NotNull]
            get { return IsTieInRoof && IsSecondTieInRoof; }
        }

        public FormulaGableModel([CanBeNull] ABSymbolTree3Doc storage, [CanBeNull] Action<double, bool> outFormulaData)
        {
            // outFormulaData is accepted but not used here. Storage is handed to FormulaGRF2
            // before InitStorage reads from it.
            Storage = storage;
            FormulaGRF2 = new FormulaGRF2(storage);
            InitStorage();
        }

        private void InitStorage()
        {
            Name = FormulaGRF2.Alias;
            // Stored lengths are multiplied by 1524 here and divided by 1524 in SaveOffVars. A
            // stored 2 shows as 3048 and saves back as 2.
            Roof1Length = FormulaGRF2.Roof1Length * 1524d;
            Roof1RafterLength = FormulaGRF2.Roof1RafterLength * 1524d;

            Roof2Length = FormulaGRF2.Roof2Length * 1524d;
            Roof2Width = FormulaGRF2.Roof2Width * 1524d;
            Roof2RafterLength = FormulaGRF2.Roof2RafterLength * 1524d;

            Roof3Length = FormulaGRF2.Roof3Length * 1524d;
            Roof3Width = FormulaGRF2.Roof3Width * 1524d;
            Roof3RafterLength = FormulaGRF2.Roof3RafterLength * 1524d;

            // Bundles is copied without scaling.
            Bundles = FormulaGRF2.Bundle;

            // The first flag is set before the second. If the stored first flag is false and the
            // second is true, this order keeps both values. The reverse order would clear the
            // second flag when the first setter ran.
            IsTieInRoof = FormulaGRF2.IsRoof1TieIn;
            IsSecondTieInRoof = FormulaGRF2.IsRoof2TieIn;
        }

        public override double Answer()
        {
            return FormulaGRF2.Answer;
        }

        /// <summary>
        /// Checks that neither tie-in roof is wider than the length of the main roof.
        /// </summary>
        public override void ValidateValues([CanBeNull] Action<bool> HandleValidate)
        {
            // Each width check shows a message and returns without calling HandleValidate, so the
            // callback gets true only after both widths pass. For example, Roof2Width 4000 against
            // Roof1Length 3000 compares greater, and the check stops here.
            if (SysMath.CompareDoubles(Roof2Width, Roof1Length) > 0)
            {
                string strMsg = "\n" + RS.PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTHS;
                ShowMessageDelegate HostMessage = ShowMessage;
                if (HostMessage != null) HostMessage(false, strMsg, delegate
                {
                    SetFocus();
                });
                return;
            }

            // This check is reached only when Roof2Width did not exceed Roof1Length.
            if (SysMath.CompareDoubles(Roof3Width, Roof1Length) > 0)
            {
                string strMsg = "\n" + RS.PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTHS;
                ShowMessageDelegate HostMessage = ShowMessage;
                if (HostMessage != null) HostMessage(false, strMsg, delegate
                {
                    SetFocus();
                });
                return;
            }

            if (HandleValidate != null) HandleValidate(true);
        }

        /// <summary>
        /// Calls this formula's overridden method from the abstract base parent class that calculates a message if the quantity is empty or zero.
        /// </summary>
        public override void CheckForZero([CanBeNull] Action<bool> HandleZero)
        {
            string strMsg = "";

            if (string.IsNullOrEmpty(Name))
            {
                // A missing name is reported and also replaced with the default in the same pass,
                // so a later check finds a name.
                strMsg = string.Format("{0}{1}", strMsg, RS.PROJCALCFORMULA_UI_ERROR_NAME);
                Name = FormulaGRF2.DfltName;    //temporary way to fix the name while trying to save.
            }

            // When both problems occur, the text is the name message, a newline, then the quantity
            // message. With zero bundles alone, the text starts with a newline.
            if (SysMath.CompareDoubles(Bundles, 0) == 0)
            {
                strMsg = string.Format("{0}\n{1}", strMsg, RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY);
            }

            // HandleZero is called only when no message was built. Otherwise the dialog's close
            // delegate returns focus to the form and the callback is skipped.
            if (strMsg.Length > 0)
            {
                ShowMessageDelegate HostMessage = ShowMessage;
                if (HostMessage != null) HostMessage(false, strMsg, delegate
                {
                    SetFocus();  //set this function to our dialog delegate, so it is invoked when the dialog box closes, and we set the focus to the first textbox upon closing the dialog box.
                   
                });
            }
            else
            {
                if (HandleZero != null) HandleZero(true);
            }
        }

        /// <summary>
        /// Writes the roof values back to the formula, then calculates and stores it.
        /// </summary>
        public override void SaveOffVars()
        {
            // The scaling applied in InitStorage is reversed here, so values that are loaded and
            // saved unchanged reach the formula as they were stored.
            FormulaGRF2.Alias = Name;
            FormulaGRF2.Roof1Length = Roof1Length / 1524d;
            FormulaGRF2.Roof1RafterLength = Roof1RafterLength / 1524d;

            FormulaGRF2.Roof2Length = Roof2Length / 1524d;
            FormulaGRF2.Roof2Width = Roof2Width / 1524d;
            FormulaGRF2.Roof2RafterLength = Roof2RafterLength / 1524d;

            FormulaGRF2.Roof3Length = Roof3Length / 1524d;
            FormulaGRF2.Roof3Width = Roof3Width / 1524d;
            FormulaGRF2.Roof3RafterLength = Roof3RafterLength / 1524d;

            // Bundles and both tie-in flags are written unscaled.
            FormulaGRF2.Bundle = Bundles;

            FormulaGRF2.IsRoof1TieIn = IsTieInRoof;
            FormulaGRF2.IsRoof2TieIn = IsSecondTieInRoof;

            // Calculate runs only after every input has been written, so it works on the new
            // values. SetAllVars follows it.
            FormulaGRF2.Calculate();
            FormulaGRF2.SetAllVars();
        }
    }
}
