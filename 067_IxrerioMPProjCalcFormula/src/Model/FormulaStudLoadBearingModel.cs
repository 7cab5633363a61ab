using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    /// <summary>
    /// Edit model for a load-bearing stud wall. Lengths are held in view units, which are the
    /// stored FormulaSTB values times 1524, and they are divided by 1524 again on save.
    /// </summary>
    public class FormulaStudLoadBearingModel : BaseFormulaControlModel
    {
        private int _topPlates;
        private double _wallLength;
        private double _studLength;
        private List<XPertItemsSource> _studCenterCBSource;

        private double _studCenterCBSelectedValue;
        private List<XPertItemsSource> _studWidthCBSource;
        private double _studWidthCBSelectedValue;
        private double _headerLength;
        private double _headerWidthCBSelectedValue;
        private List<XPertItemsSource> _headerThicknessCBSource;
        private double _headerThicknessCBSelectedValue;
        private List<XPertItemsSource> _headerWidthCBSource;
        private int _headerCount;
        private bool _useHeaders;

        [NotNull]
        protected ABSymbolTree3Doc Storage { get; set; }
        [NotNull]
        protected FormulaSTB FormulaSTB { get; set; }

        /// <summary>
        /// Determines if Headers are used.
        /// </summary>
        [NotNull]
        public bool UseHeaders
        {
            get
            {
                return _useHeaders;
            }

            set
            {
                _useHeaders = value;
                OnChange("UseHeaders");
            }
        }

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

        [NotNull]
        public int HeaderCount
        {
            get
            {
                return _headerCount;
            }

            set
            {
                _headerCount = value;
                OnChange("HeaderCount");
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
        /// Gets or sets the length of the header.
        /// </summary>
        /// <value>The length of the header.</value>
        [NotNull]
        public double HeaderLength
        {
            get
            {
                return _headerLength;
            }

            set
            {
                _headerLength = value;
                OnChange("HeaderLength");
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
        /// Gets or sets the header thickness CB source.
        /// </summary>
        /// <value>The header thickness CB source.</value>
        [NotNull]
        internal List<XPertItemsSource> HeaderThicknessCBSource
        {
            get
            {
                return _headerThicknessCBSource;
            }

            set
            {
                _headerThicknessCBSource = value;
                OnChange("HeaderThicknessCBSource");
            }
        }

        /// <summary>
        /// Gets or sets the header thickness CB selected value.
        /// </summary>
        /// <value>The header thickness CB selected value.</value>
        [NotNull]
        internal double HeaderThicknessCBSelectedValue
        {
            get
            {
                return _headerThicknessCBSelectedValue;
            }

            set
            {
                _headerThicknessCBSelectedValue = value;
                OnChange("HeaderThicknessCBSelectedValue");
            }
        }

        /// <summary>
        /// Gets or sets the header width CB source.
        /// </summary>
        /// <value>The header width CB source.</value>
        [NotNull]
        internal List<XPertItemsSource> HeaderWidthCBSource
        {
            get
            {
                return _headerWidthCBSource;
            }

            set
            {
                _headerWidthCBSource = value;
                OnChange("HeaderWidthCBSource");
            }
        }

        /// <summary>
        /// Gets or sets the header width CB selected value.
        /// </summary>
        /// <value>The header width CB selected value.</value>
        [NotNull]
        internal double HeaderWidthCBSelectedValue
        {
            get
            {
                return _headerWidthCBSelectedValue;
            }

            set
            {
                _headerWidthCBSelectedValue = value;
                OnChange("HeaderWidthCBSelectedValue");
            }
        }

        /// <summary>
        /// The outFormulaData argument is never read here. The combo box sources are filled before
        /// InitStorage, so the stored values overwrite the first-item defaults those sources set.
        /// </summary>
        public FormulaStudLoadBearingModel([CanBeNull] ABSymbolTree3Doc storage, [CanBeNull] Action<double, bool> outFormulaData)
        {
            Storage = storage;
            FormulaSTB = new FormulaSTB(storage);
            UpdateViewComboBoxValues();
            InitStorage();
        }

        /// <summary>
        /// Each stored length is multiplied by 1524 on load; a stored 2.5 shows as 3810.
        /// SaveOffVars divides by the same factor, so the two methods must use matching factors.
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaSTB.Alias;
            WallLength = FormulaSTB.WallLength * 1524d;
            StudLength = FormulaSTB.StudLength * 1524d;
            StudWidthCBSelectedValue = FormulaSTB.StudWidth * 1524d;
            StudCentersCBSelectedValue = FormulaSTB.StudCenter * 1524d;
            HeaderLength = FormulaSTB.HeaderLength * 1524d;
            HeaderThicknessCBSelectedValue = FormulaSTB.HeaderThick * 1524d;
            HeaderWidthCBSelectedValue = FormulaSTB.HeaderWidth * 1524d;
            // The checked cast throws OverflowException if a stored count is outside the int
            // range, instead of silently wrapping it.
            HeaderCount = checked((int) FormulaSTB.HeaderCount);
            TopPlates = checked((int) FormulaSTB.TopPlateCount);
            // Quantity carries the stored CornerCount, and SaveOffVars writes it back to the same
            // field.
            Quantity = checked((int) FormulaSTB.CornerCount);
            // UseHeaders is loaded here, and SaveOffVars writes it back to FormulaSTB.
            UseHeaders = FormulaSTB.UseHeaders;
        }

        /// <summary>
        /// Gets the info title.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string GetInfoTitle()
        {
            return RS.FRMLA_STB_DESC;
        }

        /// <summary>
        /// Gets the info text.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string GetInfoText()
        {
            return RS.PROJCALCFORMULA_UI_STB_INFO;
        }

        /// <summary>
        /// Returns the result held by FormulaSTB, which is only refreshed when SaveOffVars calls
        /// Calculate.
        /// </summary>
        public override double Answer()
        {
            return FormulaSTB.Answer;
        }

        /// <summary>
        /// Validates the values.
        /// </summary>
        /// <param name="HandleValidate">The handle validate.</param>
        public override void ValidateValues([CanBeNull] Action<bool> HandleValidate)
        {
            string m;

            // The header may be at most 762 shorter than the wall, in view units. For a wall of
            // 3048 the largest allowed header is 2286, and anything longer fails.
            // SysMath.CompareDoubles is used for the comparison rather than a raw greater-than.
            if (SysMath.CompareDoubles(HeaderLength, WallLength - 762d) > 0)
            {
                m = "\n" + RS.PROJCALCFORMULA_UI_STB_HEAD_ERROR;

                if (ShowMessage != null)
                    ShowMessage(false, m, (result, MessageBoxModel) => { SetFocus(); });

                return;
            }

            // The header thickness may not exceed the header width. An equal value passes.
            if (SysMath.CompareDoubles(HeaderThicknessCBSelectedValue, HeaderWidthCBSelectedValue) > 0)
            {
                m = "\n" + RS.PROJCALCFORMULA_UI_STB_DIM_ERROR;

                if (ShowMessage != null)
                    ShowMessage(false, m, (result, MessageBoxModel) => { SetFocus(); });

                return;
            }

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

            // The first and third tests both compare against the empty string, so only null and ""
            // are caught. A name of blanks passes.
            if (Name == "" || Name == null || Name == string.Empty)
            {
                zero += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                Name = FormulaSTB.DfltName;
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
            FormulaSTB.Alias = Name;
            FormulaSTB.WallLength = WallLength / 1524d;
            FormulaSTB.StudLength = StudLength / 1524d;
            FormulaSTB.StudWidth = StudWidthCBSelectedValue / 1524d;
            FormulaSTB.StudCenter = StudCentersCBSelectedValue / 1524d;
            FormulaSTB.HeaderLength = HeaderLength / 1524d;
            FormulaSTB.HeaderThick = HeaderThicknessCBSelectedValue / 1524d;
            FormulaSTB.HeaderWidth = HeaderWidthCBSelectedValue / 1524d;
            // The counts are stored without any conversion, unlike the lengths.
            FormulaSTB.HeaderCount = HeaderCount;
            FormulaSTB.TopPlateCount = TopPlates;
            FormulaSTB.CornerCount = Quantity;
            FormulaSTB.UseHeaders = UseHeaders;
            FormulaSTB.Calculate();
            FormulaSTB.SetAllVars();
        }

        /// <summary>
        /// Each source list is rebuilt, and the first entry is selected only when the list is
        /// non-empty. With an empty list the selected value keeps its previous value, which is 0 on
        /// construction.
        /// </summary>
        private void UpdateViewComboBoxValues()
        {
            StudWidthCBSource = XPertItemsSource.NewXpertItemsSource(_studWidthList);
            if (StudWidthCBSource.Count > 0)
                StudWidthCBSelectedValue = StudWidthCBSource[0].Value;

            // Stud centers use _rafterCenterList, and header width uses _rafterWidthList.
            StudCentersCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList);
            if (StudCentersCBSource.Count > 0)
                StudCentersCBSelectedValue = StudCentersCBSource[0].Value;

            HeaderWidthCBSource = XPertItemsSource.NewXpertItemsSource(_rafterWidthList);
            if (HeaderWidthCBSource.Count > 0)
                HeaderWidthCBSelectedValue = HeaderWidthCBSource[0].Value;

            HeaderThicknessCBSource = XPertItemsSource.NewXpertItemsSource(_headerThicknessList);
            if (HeaderThicknessCBSource.Count > 0)
                HeaderThicknessCBSelectedValue = HeaderThicknessCBSource[0].Value;
        }
    }
}
