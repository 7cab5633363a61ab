/*
 * Backs the joist lineal-feet formula editor, laid out like the board-feet one but without a joist
 * width. The constructor turns on ShowInfo and loads length, width, joist centers and span count
 * from _formula, and SaveFormulaValues writes them back. Dimensions are multiplied by 1524 on load
 * and divided by 1524 on save, so a stored 1.5 shows as 2286 and saves back as 1.5. OnFocusChanged
 * sets a status text and picture per field, and ValidateFormula swaps width and length when width
 * is the larger.
 */
using System.Collections.Generic;
using Core.MP;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
    public class FormulaJoistLinealFeetController : FormulaBusinessController<FormulaJSTLF>
    {
        private const string JOIST_DEFAULT = "JoistLinealFeet_Default.png";
        private const string JOIST_LENGTH = "JoistLinealFeet_SystemLength.png";
        private const string JOIST_WIDTH = "JoistLinealFeet_SystemWidth.png";

        public FormulaJoistLinealFeetController([NotNull] FormulaJSTLF formula) : base(formula)
        {
            // Of the two joist controllers, only this one sets ShowInfo and overrides InfoText;
            // the board-feet controller does neither.
            ShowInfo = true;
            LoadFormulaValues();
        }

        [NotNull]
        public override IImageData[] ImageData
        {
            // Built anew on each read, with the same label and placement as in the board-feet
            // controller.
            get { return new IImageData[]{new StringData { Text = RS.PROJCALCFORMULA_UI_JSTBF_JOIST_SYS, X = 150, Y = 17, Width = 130 }}; }
        }

        [NotNull]
        public override string Title
        {
            get { return RS.FRMLA_JSTLF_DESC; }
        }

        [NotNull]
        public override string InfoText
        {
            get { return RS.PROJCALCFORMULA_UI_JSTLF_INFO; }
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
            // Names outside these five cases change neither Status nor Image.
            switch (focusedControl)
            {
                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(JOIST_DEFAULT);
                    break;
                case "SystemLength":
                    Status = RS.PROJCALCFORMULA_UI_JSTLF_LENGTH;
                    Image = GetImageString(JOIST_LENGTH);
                    break;
                case "SystemWidth":
                    Status = RS.PROJCALCFORMULA_UI_JSTLF_WIDTH;
                    Image = GetImageString(JOIST_WIDTH);
                    break;
                case "JoistCenters":
                    Status = RS.PROJCALCFORMULA_UI_JSTLF_CENTER;
                    Image = GetImageString(JOIST_DEFAULT);
                    break;
                case "SpanCount":
                    Status = RS.PROJCALCFORMULA_UI_JSTLF_COUNT;
                    Image = GetImageString(JOIST_DEFAULT);
                    break;
            }
        }

        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // Runs lazily as an iterator, so the comparison happens only when the result is
            // enumerated. A positive result (width above length, for example 4000 against 3000)
            // swaps the two through their setters and yields one error message.
            if (SysMath.CompareDoubles(SystemWidth, SystemLength) > 0)
            {
                double temp = SystemWidth;
                SystemWidth = SystemLength;
                SystemLength = temp;
                yield return RS.PROJCALCFORMULA_UI_JSTLF_ERROR;
            }
        }

        private void LoadFormulaValues()
        {
            SystemLength = SysMath.KeepInRange(_formula.Length * 1524, FormulaJSTLFProperties.MinSystemLengthProperty, FormulaJSTLFProperties.MaxSystemLengthProperty);
            SystemWidth = SysMath.KeepInRange(_formula.Width * 1524, FormulaJSTLFProperties.MinSystemWidthProperty, FormulaJSTLFProperties.MaxSystemWidthProperty);
            // JoistCenters is scaled by 1524 but not passed through KeepInRange. Length, width and
            // span count do go through it, with the FormulaJSTLFProperties bounds.
            JoistCenters = _formula.JoistCenter * 1524;
            SpanCount = SysMath.KeepInRange(_formula.Count, FormulaJSTLFProperties.MinSpanCountProperty, FormulaJSTLFProperties.MaxSpanCountProperty);
            // The default picture is set at load, before any focus change.
            Image = GetImageString(JOIST_DEFAULT);
        }

        protected override void SaveFormulaValues()
        {
            _formula.Length = SystemLength / 1524;
            _formula.Width = SystemWidth / 1524;
            _formula.JoistCenter = JoistCenters / 1524;
            // Count is saved unscaled, matching how it was loaded.
            _formula.Count = SpanCount;
        }
    }
}
