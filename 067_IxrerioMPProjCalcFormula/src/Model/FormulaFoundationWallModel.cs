using System;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    /// <summary>
    /// Brain behind the Foundation Wall input tool.
    /// </summary>
    public class FormulaFoundationWallModel : BaseFormulaControlModel
    {
        private double _height;
        private double _thickness;
        private int _segments;

        protected ABSymbolTree3Doc Storage { [NotNull] get; [NotNull] set; }

        //msut be initialized as FormulaFW
        protected FormulaFW FormulaFW { [NotNull] get; [NotNull] set; }

        public double Height
        {
            [NotNull]
            get { return _height; }
            [NotNull] 
            set 
            { 
                _height = value;
                OnChange("Height");
            }
        }
        public double Thickness
        {
            [NotNull]
            get { return _thickness; }
            [NotNull] 
            set 
            { 
                _thickness = value;
                OnChange("Thickness");
            }
        }
        public int Segments
        {
            [NotNull]
            get { return _segments; }
            [NotNull] 
            set 
            { 
                _segments = value;
                OnChange("Segments");
            }
        }

        /// <summary>
        /// Constructor for this brain, which calls InitStorage in this brain.
        /// </summary>
        public FormulaFoundationWallModel([CanBeNull]ABSymbolTree3Doc storage, [CanBeNull]Action<double, bool> outFormulaData)
        {
            Storage = storage;
            // Every field shown on screen is read from this formula object, so it must exist
            // before InitStorage runs.
            FormulaFW = new FormulaFW(storage);
            InitStorage();
        }

        private void InitStorage()
        {
            Name = FormulaFW.Alias;
            // Stored lengths are in feet and the screen uses units of 1/1524 ft, so 2 ft loads as
            // 3048; SaveOffVars divides them back.
            Length = FormulaFW.Length * 1524d;
            Height = FormulaFW.Height * 1524d;
            Thickness = FormulaFW.Thick * 1524d;
            // A checked cast throws OverflowException when the stored count does not fit in an
            // int, so it never wraps to some other number.
            Segments = checked((int)FormulaFW.Count);
        }
        
        /// <summary>
        /// Read Only property derived and set in the Base class.
        /// </summary>
        public override double Answer()
        {
            return FormulaFW.Answer;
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
            string strMsg = "";

            // A blank name is reported and replaced with the default name straight away, so
            // checking again does not raise the name error.
            if (string.IsNullOrEmpty(Name))
            {
                strMsg += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                Name = FormulaFW.DfltName;    //temporary way to fix the name while trying to save.
            }

            // Zero segments adds the zero-quantity message on its own line, after any name
            // message.
            if (SysMath.CompareDoubles(Segments, 0) == 0)
            {
                strMsg = string.Format("{0}\n{1}", strMsg, RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY);
            }

            // HandleZero runs only when there is no message; otherwise the user is warned and
            // focus goes back to the first textbox.
            if (strMsg.Length > 0)
            {
                ShowMessageDelegate HostMessage = ShowMessage;
                if (HostMessage != null) HostMessage(false, strMsg, delegate
                {
                    SetFocus();//set this function to our dialog delegate, so it is invoked when the dialog box closes, and we set the focus to the first textbox upon closing the dialog box.
                    
                });
            }
            else
            {
                if (HandleZero != null) HandleZero(true);
            }
        }

        /// <summary>
        /// Writes Name, Length, Height, Thickness and Segments back to the formula, then calculates and stores it.
        /// </summary>
        public override void SaveOffVars()
        {
            // Segments is a count, so it is stored without the 1524 conversion that the lengths
            // get.
            FormulaFW.Alias = Name;
            FormulaFW.Length = Length / 1524d;
            FormulaFW.Height = Height / 1524d;
            FormulaFW.Thick = Thickness / 1524d;
            FormulaFW.Count = Segments;

            // Every value is assigned before Calculate, and Calculate runs before SetAllVars, so
            // the stored values include the new result.
            FormulaFW.Calculate();
            FormulaFW.SetAllVars();
        }
    }
}
