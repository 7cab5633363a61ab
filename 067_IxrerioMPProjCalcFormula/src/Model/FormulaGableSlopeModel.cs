/*
 * Edits the inputs of a FormulaGRF calculation for three roof sections through properties that
 * raise change notifications. The constructor wraps the given storage in a FormulaGRF, and
 * InitStorage copies its values into the properties, multiplying every length, width and rise by
 * 12 * 127. SaveOffVars divides those values back, writes them to FormulaGRF and runs its
 * calculation, after which Answer reads the result. ValidateValues and CheckForZero report
 * problems through ShowMessage and invoke their callback only when no problem is found.
 */
#region Using directives

using System;

using Core.Sys;
using Core.MP.Model;

using Ixrerio.Data.ProjCalcFormula;

#endregion

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaGableSlopeModel : BaseFormulaControlModel
    {
        /// <summary>
        /// These fields back the public properties and are written only through the setters, except
        /// _isSecondTieInRoof, which the IsTieInRoof setter clears directly.
        /// </summary>
        private double _roof1Length;
        private double _roof3Width;
        private double _bundles;
        private double _roof3Length;
        private double _roof1Width;
        private double _roof2Length;
        private double _roof2Width;
        private bool _isTieInRoof;
        private bool _isSecondTieInRoof;
        private double _roof1Rise;
        private double _roof2Rise;
        private double _roof3Rise;

        /// <summary>
        /// Set once in the constructor to the same object handed to FormulaGRF; nothing else in
        /// this class reads it.
        /// </summary>
        protected ABSymbolTree3Doc Storage { [NotNull]get; [NotNull]set; }
        /// <summary>
        /// Holds the source that InitStorage reads and the target that SaveOffVars writes; Answer
        /// reads its result.
        /// </summary>
        protected FormulaGRF FormulaGRF { [NotNull]get; [NotNull]set; }


        /// <summary>
        /// Lengths, widths and rises hold the scaled value made by InitStorage (stored value times
        /// 1524), not the stored value. Each setter passes its own property name as a literal to
        /// OnChange, so renaming a property means updating that string too.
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

        public double Roof1Width
        {
            [NotNull]
            get
            {
                return _roof1Width;
            }
            [NotNull]
            set
            {
                _roof1Width = value;
                OnChange("Roof1Width");
            }
        }
        public double Roof1Rise
        {
            [NotNull]
            get
            {
                return _roof1Rise;
            }
            [NotNull]
            set
            {
                _roof1Rise = value;
                OnChange("Roof1Rise");
            }
        }
        public double Roof2Rise
        {
            [NotNull]
            get
            {
                return _roof2Rise;
            }
            [NotNull]
            set
            {
                _roof2Rise = value;
                OnChange("Roof2Rise");
            }
        }
        public double Roof3Rise
        {
            [NotNull]
            get
            {
                return _roof3Rise;
            }
            [NotNull]
            set
            {
                _roof3Rise = value;
                OnChange("Roof3Rise");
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

        /// <summary>
        /// Bundles is copied without scaling in both directions, and CheckForZero rejects a value
        /// equal to zero.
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

            // Clearing the first tie-in writes the second flag's field directly, bypassing its
            // setter, so both notifications for that setter are raised here by hand. Setting true
            // leaves the second flag as it was.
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

            // This setter does not check IsTieInRoof, so the second flag can be true while the
            // first is false; AreBothTieInRoofs is then still false.
            [NotNull]
            set
            {
                _isSecondTieInRoof = value;
                OnChange("IsSecondTieInRoof");
                OnChange("AreBothTieInRoofs");
            }
        }

        /// <summary>
        /// Computed on each read with no backing field, so the tie-in setters must raise its
        /// notification themselves.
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
        /// InitStorage must run after FormulaGRF is built, because it reads every value from it.
        /// </summary>
        public FormulaGableSlopeModel([CanBeNull]ABSymbolTree3Doc storage,
                                      [CanBeNull]Action<double, bool> outFormulaData)
        {
            Storage = storage;

            FormulaGRF = new FormulaGRF(storage);

            InitStorage();
        }


        /// <summary>
        /// Scales each dimension up by 12 * 127 = 1524. For example, a stored Roof1Length of 10
        /// becomes 15240 in the property, and SaveOffVars turns it back into 10.
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaGRF.Alias;

            Roof1Length = FormulaGRF.Roof1Length * 12 * 127;
            Roof1Width = FormulaGRF.Roof1Width * 12 * 127;
            Roof1Rise = FormulaGRF.Roof1Rise * 12 * 127;

            Roof2Length = FormulaGRF.Roof2Length * 12 * 127;
            Roof2Width = FormulaGRF.Roof2Width * 12 * 127;
            Roof2Rise = FormulaGRF.Roof2Rise * 12 * 127;

            Roof3Length = FormulaGRF.Roof3Length * 12 * 127;
            Roof3Width = FormulaGRF.Roof3Width * 12 * 127;
            Roof3Rise = FormulaGRF.Roof3Rise * 12 * 127;

            Bundles = FormulaGRF.Bundle;

            // The first flag is assigned before the second. When the stored first flag is false,
            // its setter clears the second flag, and the next line then restores the stored second
            // value. Swapping these two lines would force the second flag to false whenever the
            // first is false.
            IsTieInRoof = FormulaGRF.IsRoof1TieIn;
            IsSecondTieInRoof = FormulaGRF.IsRoof2TieIn;


        }

        /// <summary>
        /// Nothing here recomputes the result; SaveOffVars is the only method in this class that
        /// calls Calculate.
        /// </summary>
        public override double Answer()
        {
            return FormulaGRF.Answer;
        }

        /// <summary>
        /// Stops at the first failing check and shows one message. When a check fails,
        /// HandleValidate is not invoked at all, rather than being called with false.
        /// </summary>
        public override void ValidateValues([CanBeNull] Action<bool> HandleValidate)
        {
            string errorMessage;
            var dataChecksOut = true;

            // Roof 2 may not be wider than roof 1. For example, Roof1Width 3048 and Roof2Width
            // 4572 give a positive comparison, so the message is shown and the method returns.
            if (SysMath.CompareDoubles(Roof2Width, Roof1Width) > 0)
            {
                errorMessage = "\n" + Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_GRF_SIZES;

                if (ShowMessage != null)
                {
                    ShowMessage(false,
                                errorMessage,
                                (result, messageBoxModel) => SetFocus());
                }
                        
                return;
            }

            if (SysMath.CompareDoubles(Roof3Width, Roof1Width) > 0)
            {
                errorMessage = "\n" + Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_GRF_SIZES;

                if (ShowMessage != null)
                {
                    ShowMessage(false,
                                errorMessage,
                                (result, messageBoxModel) => SetFocus());
                }

                return;
            }

            // dataChecksOut is never changed, so this call always passes true.
            if (HandleValidate != null)
                HandleValidate(dataChecksOut);
        }



        /// <summary>
        /// Collects every problem into one message instead of stopping at the first. HandleZero is
        /// invoked with true only when no problem was found.
        /// </summary>
        public override void CheckForZero([CanBeNull] Action<bool> HandleZero)
        {
            string errorMessage;

            errorMessage = "";

            if (string.IsNullOrEmpty(Name))
            {
                errorMessage += Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_ERROR_NAME;
                // The default name is applied even though the error is still reported, so a second
                // pass with a zero quantity no longer reports the name.
                Name = FormulaGRF.DfltName;
            }

            if (SysMath.CompareDoubles(Bundles, 0) == 0)
            {
                // The quantity text always starts with a newline, so when the name is valid the
                // shown message begins with an empty line.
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
        /// (12 * 127) is computed as the integer 1524 before the division, so a Roof1Length of
        /// 15240 is written back as 10.
        /// </summary>
        public override void SaveOffVars()
        {
            FormulaGRF.Alias = Name;

            FormulaGRF.Roof1Length = Roof1Length / (12 * 127);
            FormulaGRF.Roof1Width = Roof1Width / (12 * 127);
            FormulaGRF.Roof1Rise= Roof1Rise / (12 * 127);

            FormulaGRF.Roof2Length = Roof2Length / (12 * 127);
            FormulaGRF.Roof2Width = Roof2Width / (12 * 127);
            FormulaGRF.Roof2Rise = Roof2Rise / (12 * 127);

            FormulaGRF.Roof3Length = Roof3Length / (12 * 127);
            FormulaGRF.Roof3Width = Roof3Width / (12 * 127);
            FormulaGRF.Roof3Rise = Roof3Rise / (12 * 127);

            FormulaGRF.Bundle = Bundles;
            FormulaGRF.IsRoof1TieIn = IsTieInRoof;
            FormulaGRF.IsRoof2TieIn = IsSecondTieInRoof;

            // Calculate runs only after every input above has been assigned, and SetAllVars
            // follows it.
            FormulaGRF.Calculate();
            FormulaGRF.SetAllVars();
        }
    }
}
