using Core.Sys;
using System;
using System.Collections.Generic;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    /// <summary>
    /// Edit model for a non-bearing stud wall. It follows the load-bearing model without header
    /// fields, and lengths use the same 1524 view scale.
    /// </summary>
    public class FormulaStudNonBearingModel : BaseFormulaControlModel
    {
        private int _topPlates;
        private double _wallLength;
        private double _studLength;
        private List<XPertItemsSource> _studCenterCBSource;
        private double _studCenterCBSelectedValue;
        private List<XPertItemsSource> _studWidthCBSource;
        private double _studWidthCBSelectedValue;

        [NotNull]
        protected ABSymbolTree3Doc Storage { get; set; }
        [NotNull]
        protected FormulaSTN FormulaSTN { get; set; }

        /// <summary>
        /// Gets or sets the top plates.
        /// </summary>
        /// <value>The top plates.</value>
        [NotNull]
        public int TopPlates
        {
            get
            {
                return _topPlates;
            }

            set
            {
                _topPlates = value;
                OnChange("TopPlates");
            }
        }

        /// <summary>
        /// Gets or sets the length of the wall.
        /// </summary>
        /// <value>The length of the wall.</value>
        [NotNull]
        public double WallLength
        {
            get
            {
                return _wallLength;
            }

            set
            {
                _wallLength = value;
                OnChange("WallLength");
            }
        }

        /// <summary>
        /// Gets or sets the length of the stud.
        /// </summary>
        /// <value>The length of the stud.</value>
        [NotNull]
        public double StudLength
        {
            get
            {
                return _studLength;
            }

            set
            {
                _studLength = value;
                OnChange("StudLength");
            }
        }

        /// <summary>
        /// Gets or sets the stud centers CB source.
        /// </summary>
        /// <value>The stud centers CB source.</value>
        [NotNull]
        internal List<XPertItemsSource> StudCentersCBSource
        {
            get
            {
                return _studCenterCBSource;
            }

            set
            {
                _studCenterCBSource = value;
                OnChange("StudCentersCBSource");
            }
        }

        /// <summary>
        /// Gets or sets the stud centers CB selected value.
        /// </summary>
        /// <value>The stud centers CB selected value.</value>
        [NotNull]
        internal double StudCentersCBSelectedValue
        {
            get
            {
                return _studCenterCBSelectedValue;
            }

            set
            {
                _studCenterCBSelectedValue = value;
                OnChange("StudCentersCBSelectedValue");
            }
        }

        /// <summary>
        /// Gets or sets the stud width CB source.
        /// </summary>
        /// <value>The stud width CB source.</value>
        [NotNull]
        internal List<XPertItemsSource> StudWidthCBSource
        {
            get
            {
                return _studWidthCBSource;
            }

            set
            {
                _studWidthCBSource = value;
                OnChange("StudWidthCBSource");
            }
        }

        /// <summary>
        /// Gets or sets the stud width CB selected value.
        /// </summary>
        /// <value>The stud width CB selected value.</value>
        [NotNull]
        internal double StudWidthCBSelectedValue
        {
            get
            {
                return _studWidthCBSelectedValue;
            }

            set
            {
                _studWidthCBSelectedValue = value;
                OnChange("StudWidthCBSelectedValue");
            }
        }

        /// <summary>
        /// The outFormulaData argument is not used. The combo defaults are set first and are then
        /// overwritten by the stored values in InitStorage.
        /// </summary>
        public FormulaStudNonBearingModel([CanBeNull] ABSymbolTree3Doc storage, [CanBeNull] Action<double, bool> outFormulaData)
        {
            Storage = storage;
            FormulaSTN = new FormulaSTN(storage);
            UpdateViewComboBoxValues();
            InitStorage();
        }

        /// <summary>
        /// Stored lengths are multiplied by 1524 for the view, and SaveOffVars divides by 1524.
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaSTN.Alias;
            WallLength = FormulaSTN.WallLength * 1524d;
            StudLength = FormulaSTN.StudLength * 1524d;
            StudWidthCBSelectedValue = FormulaSTN.StudWidth * 1524d;
            StudCentersCBSelectedValue = FormulaSTN.StudCenter * 1524d;
            // The checked casts throw OverflowException for stored counts outside the int range.
            TopPlates = checked((int) FormulaSTN.TopPlateCount);
            // Quantity is mapped to the stored CornerCount.
            Quantity = checked((int) FormulaSTN.CornerCount);
        }

        public override double Answer()
        {
            return FormulaSTN.Answer;
        }

        /// <summary>
        /// Validates the values.
        /// </summary>
        /// <param name="HandleValidate">The handle validate.</param>
        public override void ValidateValues([CanBeNull] Action<bool> HandleValidate)
        {
            if (HandleValidate != null)
                HandleValidate(true);
        }

        /// <summary>
        /// Checks for zero.
        /// </summary>
        /// <param name="HandleZero">The handle zero.</param>
        public override void CheckForZero([CanBeNull] Action<bool> HandleZero)
        {
            string zero = "";

            if (Name == "" || Name == null || Name == string.Empty)
            {
                zero += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                Name = FormulaSTN.DfltName;
            }

            if (zero.Length > 0)
            {
                if (ShowMessage != null)
                    ShowMessage(false, zero, (result, MessageBoxModel) => { SetFocus(); });
            }
            else
            {
                if (HandleZero != null)
                    HandleZero(true);
            }
        }

        /// <summary>
        /// Saves the off vars.
        /// </summary>
        public override void SaveOffVars()
        {
            FormulaSTN.Alias = Name;
            FormulaSTN.WallLength = WallLength / 1524d;
            FormulaSTN.StudLength = StudLength / 1524d;
            FormulaSTN.StudWidth = StudWidthCBSelectedValue / 1524d;
            FormulaSTN.StudCenter = StudCentersCBSelectedValue / 1524d;
            FormulaSTN.TopPlateCount = TopPlates;
            FormulaSTN.CornerCount = Quantity;
            FormulaSTN.Calculate();
            FormulaSTN.SetAllVars();
        }

        /// <summary>
        /// The first item is selected only when a list is non-empty. Stud centers come from
        /// _rafterCenterList.
        /// </summary>
        private void UpdateViewComboBoxValues()
        {
            StudWidthCBSource = XPertItemsSource.NewXpertItemsSource(_studWidthList);
            if (StudWidthCBSource.Count > 0)
                StudWidthCBSelectedValue = StudWidthCBSource[0].Value;

            StudCentersCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList);
            if (StudCentersCBSource.Count > 0)
                StudCentersCBSelectedValue = StudCentersCBSource[0].Value;
        }
    }
}
