using Core.Sys;
using System;
using Core.MP.Model;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Core.Data.Res;
using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    /// <summary>
    /// Data model of mansard roof formula data
    /// </summary>
    public class FormulaMansardRoofModel : BaseFormulaControlModel
    {
        /// <summary>
        /// Symbol tree/database that holds the formula data
        /// </summary>
        [NotNull]
        protected ABSymbolTree3Doc Storage { get; set; }

        /// <summary>
        /// The Mansard Roof formula object
        /// </summary>
        [NotNull]
        protected FormulaMANS FormulaMANS { get; set; }

        /// <summary>
        /// Upper roof length data value
        /// </summary>
        private double _upperRoofLength;
        public double UpperRoofLength
        {
            [NotNull]
            get { return _upperRoofLength; }
            [NotNull]
            set
            {
                _upperRoofLength = value;
                OnChange("UpperRoofLength");
            }
        }

        /// <summary>
        /// Upper roof width data value
        /// </summary>
        private double _upperRoofWidth;
        public double UpperRoofWidth
        {
            [NotNull]
            get { return _upperRoofWidth; }
            [NotNull]
            set
            {
                _upperRoofWidth = value;
                OnChange("UpperRoofWidth");
            }
        }

        /// <summary>
        /// Rafter length data value
        /// </summary>
        private double _rafterLength;
        public double RafterLength
        {
            [NotNull]
            get { return _rafterLength; }
            [NotNull]
            set
            {
                _rafterLength = value;
                OnChange("RafterLength");
            }
        }

        /// <summary>
        /// Waste percentage data value
        /// </summary>
        private double _waste;
        public double Waste
        {
            [NotNull]
            get { return _waste; }
            [NotNull]
            set
            {
                _waste = value;
                OnChange("Waste");
            }
        }

        /// <summary>
        /// Bundles data value
        /// </summary>
        private int _bundles;
        public int Bundles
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

        /// <summary>
        /// Constructor of mansard roof formula model
        /// </summary>
        /// <param name="storage">symbol tree/database that holds the formula data</param>
        /// <param name="outFormulaData">not used</param>
        public FormulaMansardRoofModel([CanBeNull] ABSymbolTree3Doc storage, [CanBeNull] Action<double, bool> outFormulaData)
        {
            Storage = storage;
            FormulaMANS = new FormulaMANS(storage);
            InitStorage();
        }
        /// <summary>
        /// retrieve the MANS object values and put them into the correct data model variables
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaMANS.Alias;
            // Length and Width on the base model hold the lower roof dimensions, scaled by 1524
            // for display; SaveOffVars divides by the same factor.
            Length = FormulaMANS.LowerRoofLength * 1524;
            Width = FormulaMANS.LowerRoofWidth * 1524;
            UpperRoofLength = FormulaMANS.UpperRoofLength * 1524;
            UpperRoofWidth = FormulaMANS.UpperRoofWidth * 1524;
            RafterLength = FormulaMANS.RafterLength * 1524;
            // Bundles is loaded with a checked cast, so a stored value outside the int range
            // throws OverflowException and a fractional value is truncated.
            Bundles = checked((int)FormulaMANS.Bundle);
            // Waste is copied as it stands with no 1524 scaling, unlike the dimension fields, and
            // it is saved back unscaled as well.
            Waste = FormulaMANS.Waste;
        }
        /// <summary>
        /// Calculates the formula answer
        /// </summary>
        /// <returns>the formula answer</returns>
        public override double Answer()
        {
            return FormulaMANS.Answer;
        }
        /// <summary>
        /// gets called when the OK button is pressed, checks the lower and upper roof dimensions.
        /// If values are validated then this method will call the function callback
        /// in HandleValidate.
        /// </summary>
        /// <param name="HandleValidate">callback function</param>
        public override void ValidateValues([CanBeNull] Action<bool> HandleValidate)
        {
            // Only the first failed rule shows a message, in this order: lower length must be at
            // least lower width, upper length at least upper width, lower length at least upper
            // length, and lower width at least upper width. HandleValidate is called only when
            // every rule passes.
            if ((SysMath.CompareDoubles(Length, Width) < 0))
            {
                var mesg = "\n" + RS.PROJCALCFORMULA_UI_MANS_DIM_ERROR;
                if (this.ShowMessage != null)
                    this.ShowMessage(false, mesg, (result, messageBoxModel) => {
                        SetFocus();
                    });
            }
            else if ((SysMath.CompareDoubles(UpperRoofLength, UpperRoofWidth) < 0))
            {
                var mesg = "\n" + RS.PROJCALCFORMULA_UI_MANS_UPPER_DIM_ERROR;
                if (this.ShowMessage != null)
                    this.ShowMessage(false, mesg, (result, messageBoxModel) => {
                        SetFocus();
                    });
            }
            else if ((SysMath.CompareDoubles(Length, UpperRoofLength) < 0))
            {
                var mesg = "\n" + RS.PROJCALCFORMULA_UI_MANS_LENGTH_ERROR;
                if (this.ShowMessage != null)
                    this.ShowMessage(false, mesg, (result, messageBoxModel) => {
                        SetFocus();
                    });
            }
            else if ((SysMath.CompareDoubles(Width, UpperRoofWidth) < 0))
            {
                var mesg = "\n" + RS.PROJCALCFORMULA_UI_MANS_WIDTH_ERROR;
                if (this.ShowMessage != null)
                    this.ShowMessage(false, mesg, (result, messageBoxModel) => {
                        SetFocus();
                    });
            }
            else if (HandleValidate != null)
            {
                HandleValidate(true);
            }
        }
        /// <summary>
        /// Validates the name and bundles
        /// </summary>
        /// <param name="HandleZero">callback function</param>
        public override void CheckForZero([CanBeNull] Action<bool> HandleZero)
        {
            var message = "";
            if (string.IsNullOrEmpty(this.Name))
            {
                message += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                this.Name = FormulaMANS.DfltName;
            }
            // Bundles is an int, so this comparison matches only an exact 0; the bundles value
            // takes the place of the quantity check used by the other formulas.
            if (SysMath.CompareDoubles(Bundles, 0) == 0)
            {
                message += "\n" + RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }
            // HandleZero runs only when the name and bundle checks both pass.
            if (message.Length > 0)
            {
                if (this.ShowMessage != null)
                    this.ShowMessage(false, message, (result, messageBoxModel) => {
                        SetFocus();
                    });
            }
            else
            {
                if (HandleZero != null)
                {
                    HandleZero(true);
                }
            }
        }
        /// <summary>
        /// Saves all formula data to the formula object.
        /// </summary>
        public override void SaveOffVars()
        {
            FormulaMANS.Alias = this.Name;
            FormulaMANS.LowerRoofLength = Length / 1524d;
            FormulaMANS.LowerRoofWidth = Width / 1524d;
            FormulaMANS.UpperRoofLength = UpperRoofLength / 1524d;
            FormulaMANS.UpperRoofWidth = UpperRoofWidth / 1524d;
            FormulaMANS.RafterLength = RafterLength / 1524d;
            FormulaMANS.Bundle = (double)Bundles;
            FormulaMANS.Waste = Waste;
            // Calculate must come before SetAllVars so that the stored answer reflects the newly
            // saved inputs.
            FormulaMANS.Calculate();
            FormulaMANS.SetAllVars();
        }

    }
}
