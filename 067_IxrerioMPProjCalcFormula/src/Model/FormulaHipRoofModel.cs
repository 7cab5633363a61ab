/*
 * Backs the edit form for a hip roof of up to three sections through a FormulaHRF2 built from the
 * given storage. The constructor loads the stored inputs into bindable properties, scaling the
 * lengths and the width by 1524. SaveOffVars divides those values back, writes the flags and the
 * bundle count unscaled, then runs Calculate and SetAllVars. Clearing the first tie-in flag also
 * clears the second, and AreBothTieInRoofs reports when both are set. ValidateValues accepts any
 * values, while CheckForZero rejects an empty name or zero bundles.
 */
using System;

using Res = Ixrerio.Data.Res.RS;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaHipRoofModel : BaseFormulaControlModel
    {
        #region Properties
        protected ABSymbolTree3Doc Storage { [NotNull]get; [NotNull]set; }
        protected FormulaHRF2 FormulaHRF2 { [NotNull]get; [NotNull]set; }

        #region Roof 1
        /// <summary>
        /// Like every value property here, the setter stores the value and raises OnChange with the
        /// property's own name, whether or not the value changed.
        /// </summary>
        public double Roof1Length
        {
            [NotNull]get { return _roof1Length; }
            [NotNull]set
            {
                // change function
                _roof1Length = value;
                // change views
                OnChange("Roof1Length");
            }
        }
        /// <summary>
        /// Maps to FormulaHRF2.RafterLength in both InitStorage and SaveOffVars.
        /// </summary>
        public double Roof1RafterLength
        {
            [NotNull]get { return _roof1RafterLength; }
            [NotNull]set
            {
                // change function
                _roof1RafterLength = value;
                // change views
                OnChange("Roof1RafterLength");
            }
        }
        #endregion
        #region Roof 2
        public double Roof2Length
        {
            [NotNull]get { return _roof2Length; }
            [NotNull]set
            {
                // change function
                _roof2Length = value;
                // change views
                OnChange("Roof2Length");
            }
        }
        /// <summary>
        /// Sits in the Roof 2 region but maps to FormulaHRF2.RoofWidth in both InitStorage and
        /// SaveOffVars.
        /// </summary>
        public double Roof1Width
        {
            [NotNull]get { return _roof1Width; }
            [NotNull]set
            {
                // change function
                _roof1Width = value;
                // change views
                OnChange("Roof1Width");
            }
        }
        public double Roof2RafterLength
        {
            [NotNull]get { return _roof2RafterLength; }
            [NotNull]set
            {
                // change function
                _roof2RafterLength = value;
                // change views
                OnChange("Roof2RafterLength");
            }
        }
        #endregion
        #region Roof 3
        public double Roof3Length
        {
            [NotNull]get { return _roof3Length; }
            [NotNull]set
            {
                // change function
                _roof3Length = value;
                // change views
                OnChange("Roof3Length");
            }
        }
        public double Roof3RafterLength
        {
            [NotNull]get { return _roof3RafterLength; }
            [NotNull]set
            {
                // change function
                _roof3RafterLength = value;
                // change views
                OnChange("Roof3RafterLength");
            }
        }
        #endregion

        /// <summary>
        /// Copied to and from FormulaHRF2.Bundle without the 1524 scaling. CheckForZero uses it as
        /// the quantity that must not be zero.
        /// </summary>
        public double Bundles
        {
            [NotNull]get { return _bundles; }
            [NotNull]set
            {
                // change function
                _bundles = value;
                // change views
                OnChange("Bundles");
            }
        }

        /// <summary>
        /// Setting false also clears the second flag through its backing field. That bypasses the
        /// IsSecondTieInRoof setter, so the two notifications that setter would raise are raised
        /// here instead. Setting true leaves the second flag as it was.
        /// </summary>
        public bool IsTieInRoof
        {
            [NotNull]get { return _isTieInRoof; }
            [NotNull]set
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
        /// <summary>
        /// This setter doesn't look at IsTieInRoof, so the second flag can be true while the first
        /// is false. AreBothTieInRoofs is the property that needs both.
        /// </summary>
        public bool IsSecondTieInRoof
        {
            [NotNull]get { return _isSecondTieInRoof; }
            [NotNull]set
            {
                _isSecondTieInRoof = value;
                OnChange("IsSecondTieInRoof");
                OnChange("AreBothTieInRoofs");
            }
        }

        /// <summary>
        /// Has no backing field, so the two flag setters raise its change notification whenever
        /// either flag can change its result.
        /// </summary>
        public bool AreBothTieInRoofs
        {
            [NotNull]get { return IsTieInRoof && IsSecondTieInRoof; }
        }
        #endregion
        #region GlobalVars
        double _roof1Length;
        double _roof1Width;
        double _roof3RafterLength;
        double _bundles;
        double _roof3Length;
        double _roof1RafterLength;
        double _roof2RafterLength;
        double _roof2Length;

        bool _isTieInRoof;
        bool _isSecondTieInRoof;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the formula from storage and loads its values right away, so the properties hold
        /// the stored values as soon as construction ends.
        /// </summary>
        public FormulaHipRoofModel([CanBeNull]ABSymbolTree3Doc storage, [CanBeNull]Action<double, bool> outFormulaData)
        {
            Storage = storage;
            FormulaHRF2 = new FormulaHRF2(storage);

            InitStorage();
        }

        /// <summary>
        /// IsTieInRoof is loaded before IsSecondTieInRoof. With stored flags of false and true,
        /// setting the first clears the second and the next line restores true. In the opposite
        /// order, the stored true would be lost.
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaHRF2.Alias;
            Roof1Length = FormulaHRF2.Roof1Length * 1524d;
            Roof1RafterLength = FormulaHRF2.RafterLength * 1524d;

            Roof2Length = FormulaHRF2.Roof2Length * 1524d;
            Roof1Width = FormulaHRF2.RoofWidth * 1524d;
            Roof2RafterLength = FormulaHRF2.Roof2RafterLength * 1524d;

            Roof3Length = FormulaHRF2.Roof3Length * 1524d;
            Roof3RafterLength = FormulaHRF2.Roof3RafterLength * 1524d;

            Bundles = FormulaHRF2.Bundle;
            IsTieInRoof = FormulaHRF2.IsRoof1TieIn;
            IsSecondTieInRoof = FormulaHRF2.IsRoof2TieIn;
        }

        #endregion
        public override double Answer()
        {
            return FormulaHRF2.Answer;
        }

        /// <summary>
        /// Accepts any combination of values and reports success at once.
        /// </summary>
        public override void ValidateValues([CanBeNull]Action<bool> HandleValidate)
        {
            HandleValidate?.Invoke(true);
        }
        /// <summary>
        /// An empty Name is reported and replaced by FormulaHRF2.DfltName, and a zero Bundles value
        /// is reported with the quantity message. HandleZero gets true only when there was nothing
        /// to report; otherwise the message box closes with a SetFocus call.
        /// </summary>
        public override void CheckForZero([CanBeNull]Action<bool> HandleZero)
        {
            string messageError = "";
            if (string.IsNullOrEmpty(Name))
            {
                messageError += Res.PROJCALCFORMULA_UI_ERROR_NAME;
                Name = FormulaHRF2.DfltName;
            }
            if (SysMath.CompareDoubles(Bundles, 0) == 0)
            {
                messageError += "\n" + Res.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }

            if (messageError.Length > 0)
            {
                ShowMessage?.Invoke(false, messageError, delegate (Result result, MessageBoxModel MessageBoxModel)
                {
                    SetFocus();
                });

                return;
            }
            HandleZero?.Invoke(true);
        }
        /// <summary>
        /// Writes every property back, dividing the six lengths and the width by 1524, so 4572
        /// becomes 3. Calculate then runs with all the new inputs in place, before SetAllVars.
        /// </summary>
        public override void SaveOffVars()
        {
            FormulaHRF2.Alias = Name;
            FormulaHRF2.Roof1Length = Roof1Length / 1524d;
            FormulaHRF2.RafterLength = Roof1RafterLength / 1524d;

            FormulaHRF2.Roof2Length = Roof2Length / 1524d;
            FormulaHRF2.RoofWidth = Roof1Width / 1524d;
            FormulaHRF2.Roof2RafterLength = Roof2RafterLength / 1524d;

            FormulaHRF2.Roof3Length = Roof3Length / 1524d;
            FormulaHRF2.Roof3RafterLength = Roof3RafterLength / 1524d;
            
            FormulaHRF2.Bundle = Bundles;
            FormulaHRF2.IsRoof1TieIn = IsTieInRoof;
            FormulaHRF2.IsRoof2TieIn = IsSecondTieInRoof;

            FormulaHRF2.Calculate();
            FormulaHRF2.SetAllVars();
        }
    }
}
