/*
 * Edits the inputs of a FormulaGRFW calculation for a main roof length, two rafter lengths and two
 * further roof sections, each with a length, a width and a rafter length. On construction,
 * InitStorage loads the values from a FormulaGRFW built on the given storage and multiplies every
 * dimension by 12 * 127. SaveOffVars reverses that scaling, writes the values back and runs
 * Calculate, after which Answer reads the result. ValidateValues checks roof 2 and roof 3 widths
 * against the roof 1 length. CheckForZero checks the name and the bundle count, and both checks
 * report failures through ShowMessage instead of their callbacks.
 */
#region Using directives

using System;

using Core.Sys;
using Core.MP.Model;

using Ixrerio.Data.ProjCalcFormula;

#endregion

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaGableWithWasteModel : BaseFormulaControlModel
    {
        /// <summary>
        /// These fields back the properties. _isSecondTieInRoof is also cleared directly by the
        /// IsTieInRoof setter.
        /// </summary>
        private double _roof1Length;
        private double _roof3Width;
        private double _roof3RafterLength;
        private double _bundles;
        private double _roof3Length;
        private double _rafter1Length;
        private double _roof2RafterLength;
        private double _roof2Length;
        private double _roof2Width;
        private bool _isTieInRoof;
        private bool _isSecondTieInRoof;
        private double _rafter2Length;

        /// <summary>
        /// Assigned once in the constructor from the object also passed to FormulaGRFW; this class
        /// reads it nowhere else.
        /// </summary>
        protected ABSymbolTree3Doc Storage { [NotNull]get; [NotNull]set; }
        /// <summary>
        /// Holds the source for InitStorage and the target for SaveOffVars, and its Answer is what
        /// the model reports.
        /// </summary>
        protected FormulaGRFW FormulaGRFW { [NotNull]get; [NotNull]set; }


        /// <summary>
        /// Dimension properties hold values scaled by 1524 from the stored ones. Each setter passes
        /// its own name as a string literal to OnChange, so renaming a property means updating that
        /// literal as well.
        /// </summary>
        public double Roof1Length
        {
            [NotNull]
            get
            {
                return _roof1Length;
            }
            [NotNull]
            set
            {
                _roof1Length = value;
                OnChange("Roof1Length");
            }
        }

        /// <summary>
        /// Roof 1 is described by a length and two rafter lengths here; no roof 1 width is kept, so
        /// validation compares against Roof1Length.
        /// </summary>
        public double Rafter1Length
        {
            [NotNull]
            get
            {
                return _rafter1Length;
            }
            [NotNull]
            set
            {
                _rafter1Length = value;
                OnChange("Rafter1Length");
            }
        }
        public double Rafter2Length
        {
            [NotNull]
            get
            {
                return _rafter2Length;
            }
            [NotNull]
            set
            {
                _rafter2Length = value;
                OnChange("Rafter2Length");
            }
        }
        public double Roof2Length
        {
            [NotNull]
            get
            {
                return _roof2Length;
            }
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
            get
            {
                return _roof2Width;
            }
            [NotNull]
            set
            {
                _roof2Width = value;
                OnChange("Roof2Width");
            }
        }

        /// <summary>
        /// Roof 2 and roof 3 each carry their own rafter length, scaled like every other dimension.
        /// </summary>
        public double Roof2RafterLength
        {
            [NotNull]
            get
            {
                return _roof2RafterLength;
            }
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
            get
            {
                return _roof3Length;
            }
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
            get
            {
                return _roof3Width;
            }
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
            get
            {
                return _roof3RafterLength;
            }
            [NotNull]
            set
            {
                _roof3RafterLength = value;
                OnChange("Roof3RafterLength");
            }
        }

        /// <summary>
        /// This count is not scaled, and CheckForZero rejects zero.
        /// </summary>
        public double Bundles
        {
            [NotNull]
            get
            {
                return _bundles;
            }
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
            get
            {
                return _isTieInRoof;
            }

            // Turning the first tie-in off also clears the second through its field, bypassing the
            // IsSecondTieInRoof setter. Because of that, the notifications that setter would raise
            // are sent here instead.
            [NotNull]
            set
            {
                _isTieInRoof = value;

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
            get
            {
                return _isSecondTieInRoof;
            }

            // No check against IsTieInRoof is made, so this flag may be true alone;
            // AreBothTieInRoofs stays false in that case.
            [NotNull]
            set
            {
                _isSecondTieInRoof = value;
                OnChange("IsSecondTieInRoof");
                OnChange("AreBothTieInRoofs");
            }
        }

        /// <summary>
        /// Derived on every read with no backing field, which is why both tie-in setters raise its
        /// notification.
        /// </summary>
        public bool AreBothTieInRoofs
        {
            [NotNull]
            get
            {
                return IsTieInRoof && IsSecondTieInRoof;
            }
        }

        /// <summary>
        /// The order matters: FormulaGRFW has to exist before InitStorage reads from it.
        /// </summary>
        public FormulaGableWithWasteModel([CanBeNull]ABSymbolTree3Doc storage,
                                          [CanBeNull]Action<double, bool> outFormulaData)
        {
            Storage = storage;

            FormulaGRFW = new FormulaGRFW(storage);

            InitStorage();
        }


        /// <summary>
        /// Multiplies by 12 * 127 = 1524. For example, a stored Rafter1Length of 8 becomes 12192,
        /// and SaveOffVars divides it back to 8.
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaGRFW.Alias;

            Roof1Length = FormulaGRFW.Roof1Length * 12 * 127;
            Rafter1Length = FormulaGRFW.Rafter1Length * 12 * 127;
            Rafter2Length = FormulaGRFW.Rafter2Length * 12 * 127;

            Roof2Length = FormulaGRFW.Roof2Length * 12 * 127;
            Roof2Width = FormulaGRFW.Roof2Width * 12 * 127;
            Roof2RafterLength = FormulaGRFW.Roof2RafterLength * 12 * 127;

            Roof3Length = FormulaGRFW.Roof3Length * 12 * 127;
            Roof3Width = FormulaGRFW.Roof3Width * 12 * 127;
            Roof3RafterLength = FormulaGRFW.Roof3RafterLength * 12 * 127;

            Bundles = FormulaGRFW.Bundle;

            // Loading the first flag first means a false value clears the second, which the next
            // line then overwrites with the stored value. In the reverse order, the second flag
            // would end up false whenever the first is false.
            IsTieInRoof = FormulaGRFW.IsRoof1TieIn;
            IsSecondTieInRoof = FormulaGRFW.IsRoof2TieIn;
        }

        /// <summary>
        /// The value is read as FormulaGRFW holds it; in this class only SaveOffVars triggers
        /// Calculate.
        /// </summary>
        public override double Answer()
        {
            return FormulaGRFW.Answer;
        }

        /// <summary>
        /// Shows one message for the first failing check and returns without invoking
        /// HandleValidate.
        /// </summary>
        public override void ValidateValues([CanBeNull] Action<bool> HandleValidate)
        {
            string errorMessage;
            var dataChecksOut = true;

            // Roof 2 width may not exceed the roof 1 length. For example, Roof1Length 6096 and
            // Roof2Width 7620 compare positive, so the roof 2 message is shown.
            if (SysMath.CompareDoubles(Roof2Width, Roof1Length) > 0)
            {
                errorMessage = "\n" + Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_GRFW_ROOF2_ERROR;


                if (ShowMessage != null)
                {
                    ShowMessage(false,
                                errorMessage,
                                (result, messageBoxModel) => SetFocus());
                }
                        
                return;
            }

            // This check is reached only when roof 2 passed, so at most one of the two messages
            // appears per call.
            if (SysMath.CompareDoubles(Roof3Width, Roof1Length) > 0)
            {
                errorMessage = "\n" + Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_GRFW_ROOF3_ERROR;

                if (ShowMessage != null)
                {
                    ShowMessage(false,
                                errorMessage,
                                (result, messageBoxModel) => SetFocus());
                }

                return;
            }

            // dataChecksOut stays true on this path, so the callback only ever receives true.
            if (HandleValidate != null)
                HandleValidate(dataChecksOut);
        }



        /// <summary>
        /// Gathers the name and quantity errors into one message. HandleZero(true) is called only
        /// when both checks pass.
        /// </summary>
        public override void CheckForZero([CanBeNull] Action<bool> HandleZero)
        {
            string errorMessage;

            errorMessage = "";

            if (string.IsNullOrEmpty(Name))
            {
                errorMessage += Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_ERROR_NAME;
                // The default name is filled in while the error is still shown, so the name check
                // passes on the next call.
                Name = FormulaGRFW.DfltName;
            }

            if (SysMath.CompareDoubles(Bundles, 0) == 0)
            {
                // This text is prefixed with a newline even when it is the only error, so the
                // message then starts with a blank line.
                errorMessage += "\n" + Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }

            if (errorMessage.Length > 0)
            {
                if (ShowMessage != null)
                {
                    ShowMessage(false,
                                errorMessage,
                                (result, messageBoxModel) => SetFocus());
                }
            }
            else if (HandleZero != null)
                HandleZero(true);
        }

        /// <summary>
        /// The divisor (12 * 127) is the integer 1524 and the dividend is the scaled value, so
        /// 12192 is written back as 8.
        /// </summary>
        public override void SaveOffVars()
        {
            FormulaGRFW.Alias = Name;

            FormulaGRFW.Roof1Length = Roof1Length / (12 * 127);
            FormulaGRFW.Rafter1Length = Rafter1Length / (12 * 127);
            FormulaGRFW.Rafter2Length = Rafter2Length / (12 * 127);

            FormulaGRFW.Roof2Length = Roof2Length / (12 * 127);
            FormulaGRFW.Roof2Width = Roof2Width / (12 * 127);
            FormulaGRFW.Roof2RafterLength = Roof2RafterLength / (12 * 127);

            FormulaGRFW.Roof3Length = Roof3Length / (12 * 127);
            FormulaGRFW.Roof3Width = Roof3Width / (12 * 127);
            FormulaGRFW.Roof3RafterLength = Roof3RafterLength / (12 * 127);

            FormulaGRFW.Bundle = Bundles;
            FormulaGRFW.IsRoof1TieIn = IsTieInRoof;
            FormulaGRFW.IsRoof2TieIn = IsSecondTieInRoof;

            // Calculate runs after all inputs are assigned, and SetAllVars follows it.
            FormulaGRFW.Calculate();
            FormulaGRFW.SetAllVars();
        }
    }
}
