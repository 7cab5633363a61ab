/*
 * Bridges a trapezoid concrete wall formula object and an editing view. The constructor builds the
 * formula from the given storage and copies its values into view properties, multiplying lengths
 * by 1524. ValidateValues and CheckForZero gate the edit through callbacks, and SaveOffVars
 * divides the lengths by 1524 again, writes them back and recalculates. Answer reads the formula's
 * result directly.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaTrapezoidConcreteWallModel : BaseFormulaControlModel
    {
        /// <summary>
        /// Property names passed to OnChange, so a rename here must match what the view binds to.
        /// </summary>
        internal const string SHORT_END_HEIGHT_PROPERTY = "ShortEndHeight";
        internal const string TALL_END_HEIGHT_PROPERTY = "TallEndHeight";
        internal const string SEGMENTS_PROPERTY = "Segments";
        internal const string THICKNESS_PROPERTY = "Thickness";

        private double _shortEndHeight;
        private double _tallEndHeight;
        private double _segments;
        private double _thickness;

        [NotNull]
        protected ABSymbolTree3Doc Storage { get; set; }
        [NotNull]
        protected FormulaTRCNCWAL FormulaTRCNCWAL { get; set; }

        public double ShortEndHeight
        {
            get
            {
                return _shortEndHeight;
            }

            [NotNull]
            set
            {
                _shortEndHeight = value;
                OnChange(SHORT_END_HEIGHT_PROPERTY);
            }
        }

        public double TallEndHeight
        {
            get
            {
                return _tallEndHeight;
            }

            [NotNull]
            set
            {
                _tallEndHeight = value;
                OnChange(TALL_END_HEIGHT_PROPERTY);
            }
        }

        /// <summary>
        /// Gets or sets the segments.
        /// </summary>
        /// <value>The segments.</value>
        public double Segments
        {
            get
            {
                return _segments;
            }

            set
            {
                _segments = value;
                OnChange(SEGMENTS_PROPERTY);
            }
        }

        /// <summary>
        /// Gets or sets the thickness.
        /// </summary>
        /// <value>The thickness.</value>
        [NotNull]
        internal double Thickness
        {
            get
            {
                return _thickness;
            }
            set
            {
                _thickness = value;
                OnChange(THICKNESS_PROPERTY);
            }
        }

        public FormulaTrapezoidConcreteWallModel([CanBeNull] ABSymbolTree3Doc storage)
        {
            Storage = storage;
            FormulaTRCNCWAL = new FormulaTRCNCWAL(storage);
            InitStorage();
        }

        /// <summary>
        /// Lengths are multiplied by 1524 on load and divided by 1524 in SaveOffVars, so values
        /// survive a round trip: a stored 2 shows as 3048 and saves back as 2.
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaTRCNCWAL.Alias;
            Length = FormulaTRCNCWAL.Length * 1524d;
            TallEndHeight = FormulaTRCNCWAL.TallHeight * 1524d;
            ShortEndHeight = FormulaTRCNCWAL.ShortHeight * 1524d;
            Thickness = FormulaTRCNCWAL.Thick * 1524d;
            // Segments is a count, so it is copied without scaling, unlike the lengths above.
            Segments = FormulaTRCNCWAL.Count;
        }

        public override double Answer()
        {
            return FormulaTRCNCWAL.Answer;
        }

        /// <summary>
        /// Validates the values.
        /// </summary>
        /// <param name="HandleValidate">The handle validate.</param>
        public override void ValidateValues([CanBeNull] Action<bool> HandleValidate)
        {
            // When the short end compares greater than the tall end, the user is told and the two
            // heights are swapped in place.
            if (SysMath.CompareDoubles(ShortEndHeight, TallEndHeight) > 0)
            {
                ShowMessage(false, RS.PROJCALCFORMULA_UI_TRCNCWAL_DIM_ERROR, null);
                // Example: short 3000 and tall 2000 become short 2000 and tall 3000.
                double temp = ShortEndHeight;
                ShortEndHeight = TallEndHeight;
                TallEndHeight = temp;
                // HandleValidate is not invoked after a swap, so validation has to run again to
                // proceed.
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

            // A missing name is reset to the formula's default name, but the message is still
            // shown and HandleZero is not called on this pass.
            if (Name == "" || Name == null || Name == string.Empty)
            {
                zero += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                Name = FormulaTRCNCWAL.DfltName;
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
            // Every input is written back before Calculate, so the calculation sees the edited
            // values; SetAllVars runs only after Calculate.
            FormulaTRCNCWAL.Alias = Name;
            FormulaTRCNCWAL.Length = Length / 1524d;
            FormulaTRCNCWAL.TallHeight = TallEndHeight / 1524d;
            FormulaTRCNCWAL.ShortHeight = ShortEndHeight / 1524d;
            FormulaTRCNCWAL.Thick = Thickness / 1524d;
            FormulaTRCNCWAL.Count = Segments;
            FormulaTRCNCWAL.Calculate();
            FormulaTRCNCWAL.SetAllVars();
        }
    }
}
