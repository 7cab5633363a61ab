/*
 * Bridges a trapezoid masonry wall calculation held in FormulaTRMASWAL to editable properties for
 * a view. The constructor builds the formula object from the storage document and fills the
 * thickness list. It then copies the stored values in, multiplying each dimension by 1524.
 * ValidateValues keeps the short end no taller than the tall end, and CheckForZero restores a
 * missing name. SaveOffVars divides the dimensions by 1524 again, writes them back, and runs
 * Calculate followed by SetAllVars, while Answer returns the formula object's Answer.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;
using Core.MP.Model;
using Ixrerio.Data.Res;
using System.Windows;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaTrapezoidMasonryWallModel : BaseFormulaControlModel
    {
        /// <summary>
        /// Each constant holds the exact name of the property whose setter passes it to OnChange,
        /// so a renamed property needs its constant changed with it.
        /// </summary>
        internal const string TALL_END_HEIGHT_PROPERTY = "TallEndHeight";
        internal const string SHORT_END_HEIGHT_PROPERTY = "ShortEndHeight";
        internal const string SEGMENTS_PROPERTY = "Segments";
        internal const string THICKNESS_PROPERTY = "ThicknessCBSelectedValue";
        #region private members
        private double _shortEndHeight;
        private double _tallEndHeight;
        private double _segments;

        /// <summary>
        /// Backing list for ThicknessCBSource, despite its name; UpdateViewComboBoxValues fills it
        /// once, from the constructor.
        /// </summary>
        private List<XPertItemsSource> _trussCenterCbSource;
        private double _thickness;
        #endregion

        protected ABSymbolTree3Doc Storage { get; [param: NotNull]set; }
        protected FormulaTRMASWAL FormulaTRMASWAL { get; [param: NotNull]set; }

        public double TallEndHeight
        {
            get { return _tallEndHeight; }
            [param: NotNull]set
            {
                _tallEndHeight = value;
                OnChange(TALL_END_HEIGHT_PROPERTY);
            }
        }
        public double ShortEndHeight
        {
            get { return _shortEndHeight; }
            [param: NotNull]set
            {
                _shortEndHeight = value;
                OnChange(SHORT_END_HEIGHT_PROPERTY);
            }
        }

        /// <summary>
        /// Segments is copied to and from FormulaTRMASWAL.Count unscaled, unlike the dimension
        /// properties.
        /// </summary>
        public double Segments
        {
            get { return _segments; }
            [param: NotNull]set
            {
                _segments = value;
                OnChange(SEGMENTS_PROPERTY);
            }
        }
        internal List<XPertItemsSource> ThicknessCBSource
        {
            get { return _trussCenterCbSource; }
            [param: NotNull]set
            {
                _trussCenterCbSource = value;
                OnChange("ThicknessCBSource");
            }
        }
        internal double ThicknessCBSelectedValue
        {
            get { return _thickness; }
            [param: NotNull]set
            {
                _thickness = value;
                OnChange(THICKNESS_PROPERTY);
            }
        }
        public FormulaTrapezoidMasonryWallModel([CanBeNull]ABSymbolTree3Doc storage)
        {
            this.Storage = storage;
            this.FormulaTRMASWAL = new FormulaTRMASWAL(storage);
            // Order matters here: the combo box default is set first, and InitStorage then
            // overwrites ThicknessCBSelectedValue with the stored thickness, so the stored value
            // wins.
            UpdateViewComboBoxValues();
            InitStorage();
        }
        private void InitStorage()
        {
            this.Name = FormulaTRMASWAL.Alias;
            // Stored values are multiplied by 1524 here and divided by 1524 in SaveOffVars, so an
            // unchanged value round-trips; a stored TallHeight of 2 shows as 3048.
            Length = FormulaTRMASWAL.Length*1524d;
            TallEndHeight = FormulaTRMASWAL.TallHeight * 1524d;
            ShortEndHeight = FormulaTRMASWAL.ShortHeight * 1524d;
            ThicknessCBSelectedValue = FormulaTRMASWAL.Thick * 1524d;
            Segments = FormulaTRMASWAL.Count;
        }

        public override double Answer()
        {
            return FormulaTRMASWAL.Answer;
        }
        public override void ValidateValues([CanBeNull]Action<bool> HandleValidate)
        {
            // When the short end is taller, this reports it, swaps the two heights and returns
            // without calling HandleValidate. For example, short 3048 and tall 1524 become short
            // 1524 and tall 3048, so the next call passes. Equal heights pass, because only a
            // positive comparison triggers the swap.
            if (SysMath.CompareDoubles(ShortEndHeight, TallEndHeight) > 0)
            {
                ShowMessage(false, RS.PROJCALCFORMULA_UI_TRMASWAL_DIM_ERROR, null);
                double swap = ShortEndHeight;
                ShortEndHeight = TallEndHeight;
                TallEndHeight = swap;
                return;
            }

            if (HandleValidate != null)
                HandleValidate(true);
        }
        public override void CheckForZero([CanBeNull]Action<bool> HandleZero)
        {
            string message;
            message = "";
            // An empty name is reported and replaced with the default name. HandleZero is then not
            // called, and closing the message runs SetFocus.
            if (string.IsNullOrEmpty(Name))
            {
                message += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                this.Name = FormulaTRMASWAL.DfltName;
            }
            if (message.Length > 0)
            {
                if (ShowMessage != null)
                    ShowMessage(false, message, (result, MessageBoxModel) =>
                    {
                        SetFocus();
                    });
            }
            else if (HandleZero != null)
                HandleZero(true);
        }
        public override void SaveOffVars()
        {
            FormulaTRMASWAL.Alias = this.Name;
            FormulaTRMASWAL.Length = Length/ 1524d;
            FormulaTRMASWAL.TallHeight = TallEndHeight/ 1524d;
            FormulaTRMASWAL.ShortHeight = ShortEndHeight/ 1524d;
            FormulaTRMASWAL.Thick = ThicknessCBSelectedValue/ 1524d;
            FormulaTRMASWAL.Count = Segments;
                     
            // Calculate runs only after every input has been written, and SetAllVars follows it.
            FormulaTRMASWAL.Calculate();
            FormulaTRMASWAL.SetAllVars();
        }

        private void UpdateViewComboBoxValues()
        {
            ThicknessCBSource = XPertItemsSource.NewXpertItemsSource(_thicknessList);
            // An empty list leaves the selected thickness at its current value.
            if (ThicknessCBSource.Count > 0)
            {
                ThicknessCBSelectedValue = ThicknessCBSource[0].Value;
            }          
        }
    }
}
