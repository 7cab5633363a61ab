/*
 * Backs the joist board-feet formula editor. The constructor loads length, width, joist width,
 * joist centers and span count from _formula, each bindable property raises OnChange when set, and
 * SaveFormulaValues writes the values back. Every dimension is multiplied by 1524 on load and
 * divided by 1524 on save, so a stored 2 shows as 3048 and saves back as 2. OnFocusChanged picks a
 * status text and picture for the focused field, and ValidateFormula swaps width and length when
 * width is the larger.
 */
using System.Collections.Generic;
using Core.MP;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    public class FormulaJoistBoardFeetController : FormulaBusinessController<FormulaJSTBF>
    {
        /// <summary>
        /// Picture file names passed to GetImageString. The default one is shown on load and for
        /// fields that have no picture of their own.
        /// </summary>
        private const string JOIST_DEFAULT = "JoistLinealFeet_Default.png";
        private const string JOIST_LENGTH = "JoistLinealFeet_SystemLength.png";
        private const string JOIST_WIDTH = "JoistLinealFeet_SystemWidth.png";

        public FormulaJoistBoardFeetController([NotNull] FormulaJSTBF formula) : base(formula)
        {
            LoadFormulaValues();
        }

        [NotNull]
        public override IImageData[] ImageData
        {
            // A new single-element array is built on every read, holding one text label at the
            // given position and width.
            get { return new IImageData[] { new StringData { Text = RS.PROJCALCFORMULA_UI_JSTBF_JOIST_SYS, X = 150, Y = 17, Width = 130 } }; }
        }

        [NotNull]
        public override string Title
        {
            get { return RS.FRMLA_JSTBF_DESC; }
        }

        private double _systemLength;
        public double SystemLength
        {
            get { return _systemLength; }
            set
            {
                _systemLength = value;
                OnChange(() => SystemLength);
            }
        }

        private double _systemWidth;
        public double SystemWidth
        {
            get { return _systemWidth; }
            set
            {
                _systemWidth = value;
                OnChange(() => SystemWidth);
            }
        }

        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> JoistWidthSelectionItems
        {
            // The JoistWidth selector's choices come from
            // FormulaStaticSizeCollections.StandardJoistWidths as name and value pairs.
            get { return FormulaStaticSizeCollections.StandardJoistWidths; }
        }

        private double _joistWidth;
        public double JoistWidth
        {
            get { return _joistWidth; }
            set
            {
                _joistWidth = value;
                OnChange(() => JoistWidth);
            }
        }

        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> JoistCentersSelectionItems
        {
            get { return FormulaStaticSizeCollections.StandardJoistCenters; }
        }

        private double _joistCenters;
        public double JoistCenters
        {
            get { return _joistCenters; }
            set
            {
                _joistCenters = value;
                OnChange(() => JoistCenters);
            }
        }

        private double _spanCount;
        public double SpanCount
        {
            get { return _spanCount; }
            set
            {
                _spanCount = value;
                OnChange(() => SpanCount);
            }
        }

        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            // The case labels must match the focused control's name exactly as passed in. An
            // unmatched name leaves Status and Image as they were.
            switch (focusedControl)
            {
                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(JOIST_DEFAULT);
                    break;
                case "SystemLength":
                    Status = RS.PROJCALCFORMULA_UI_JSTBF_LENGTH;
                    Image = GetImageString(JOIST_LENGTH);
                    break;
                case "SystemWidth":
                    Status = RS.PROJCALCFORMULA_UI_JSTBF_WIDTH;
                    Image = GetImageString(JOIST_WIDTH);
                    break;
                case "JoistWidth":
                    Status = RS.PROJCALCFORMULA_UI_JSTBF_HEIGHT;
                    Image = GetImageString(JOIST_DEFAULT);
                    break;
                case "JoistCenters":
                    Status = RS.PROJCALCFORMULA_UI_JSTBF_CENTER;
                    Image = GetImageString(JOIST_DEFAULT);
                    break;
                case "SpanCount":
                    Status = RS.PROJCALCFORMULA_UI_JSTBF_COUNT;
                    Image = GetImageString(JOIST_DEFAULT);
                    break;
            }
        }

        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // Because this is an iterator, the check and the swap happen only when the caller
            // enumerates the result, and they run again on each enumeration. When CompareDoubles
            // returns a positive value for width against length, for example width 6096 and length
            // 3048, the two are swapped through their setters, so both raise OnChange, and one
            // error message is yielded.
            if (SysMath.CompareDoubles(SystemWidth, SystemLength) > 0)
            {
                double temp = SystemWidth;
                SystemWidth = SystemLength;
                SystemLength = temp;
                yield return RS.PROJCALCFORMULA_UI_JSTBF_ERROR;
            }
        }

        private void LoadFormulaValues()
        {
            SystemLength = SysMath.KeepInRange(_formula.Length * 1524, FormulaJSTBFProperties.MinSystemLengthProperty, FormulaJSTBFProperties.MaxSystemLengthProperty);
            SystemWidth = SysMath.KeepInRange(_formula.Width * 1524, FormulaJSTBFProperties.MinSystemWidthProperty, FormulaJSTBFProperties.MaxSystemWidthProperty);
            // JoistWidth and JoistCenters are scaled by 1524 but not passed through KeepInRange,
            // unlike the system dimensions and the span count.
            JoistWidth = _formula.JoistWidth * 1524;
            JoistCenters = _formula.JoistCenter * 1524;
            SpanCount = SysMath.KeepInRange(_formula.Count, FormulaJSTBFProperties.MinSpanCountProperty, FormulaJSTBFProperties.MaxSpanCountProperty);
            // The default picture is set before any field has focus.
            Image = GetImageString(JOIST_DEFAULT);
        }

        protected override void SaveFormulaValues()
        {
            _formula.Length = SystemLength / 1524;
            _formula.Width = SystemWidth / 1524;
            _formula.JoistWidth = JoistWidth / 1524;
            _formula.JoistCenter = JoistCenters / 1524;
            // SpanCount is stored as is, with no 1524 scaling, matching how it was loaded.
            _formula.Count = SpanCount;
        }
    }
}
