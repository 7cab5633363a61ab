/*
 * Connects a truss formula object to an editing screen with three values: length, width and truss
 * spacing. LoadFormulaValues multiplies each stored value by 1524, passes length and width through
 * SysMath.KeepInRange, and assigns all three through setters that call OnChange. SaveFormulaValues
 * divides by 1524 to write them back. OnFocusChanged chooses a status text and hint image for the
 * focused field. ValidateFormula makes no corrections.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula {
    /// <summary>
    /// 板条控件器。
    /// </summary>
    public class FormulaTrussController : FormulaBusinessController<FormulaTR>  {

        private const string TRUSS_CENTERS = "Truss_Centers.png"; // 板条间距概要图片。
        private const string TRUSS = "Truss_Default.png"; // 板条的图片。
        private const string TRUSS_LENGTH = "Truss_Length.png"; // 板条长度概要图片。
        private const string TRUSS_WIDTH = "Truss_Width.png"; // 板条宽度图片。
        
        /// <summary>
        /// These fields hold controller-scale values, which are the formula's values times 1524.
        /// </summary>
        private double _length; // 板条长度。
        private double _width; // 板条宽度。
        private double _trussCenters; // 板条间距。

        /// <summary>
        /// 用指定的板条公式对象初始化控件器，并加载其属性。
        /// </summary>
        /// <param name="formula">板条公式对象。</param>
        public FormulaTrussController([NotNull] FormulaTR formula) : base(formula) {
            // Runs all three setters, so OnChange fires once for each property during
            // construction.
            LoadFormulaValues();
        }

        /// <summary>
        /// 获得公式标题的本地化字符串。
        /// </summary>
        [NotNull]
        public override string Title { get { return RS.FRMLA_TR_DESC; } }

        /// <summary>
        /// 获得或设置板条长度。
        /// </summary>
        public Double Length {
            get { return _length; }
            set {
                _length = value;
                OnChange(() => Length);
            }
        }

        /// <summary>
        /// 获得或设置板条宽度。
        /// </summary>
        public Double Width {
            get { return _width; }
            set {
                _width = value;
                OnChange(() => Width);
            }
        }

        /// <summary>
        /// 获得标准板条间距的选择项数组，以供选择。
        /// </summary>
        public IEnumerable<KeyValuePair<string, double>> TrussCentersSelectionItems {
            // This reuses the shared rafter spacing collection as the choices for truss spacing.
            // The TrussCenters setter accepts any value, not only items from this list.
            get { return FormulaStaticSizeCollections.StandardRafterCenters; }
        }

        /// <summary>
        /// 获得或设置板条间距。
        /// </summary>
        public Double TrussCenters {
            get { return _trussCenters; }
            set {
                _trussCenters = value;
                OnChange(() => TrussCenters);
            }
        }

        /// <summary>
        /// 控件焦点变化时执行的事件捕获函数。
        /// </summary>
        /// <param name="focusedControl">获得焦点的控件名。</param>
        public override void OnFocusChanged([NotNull] string focusedControl) {
            // A control name with no matching case leaves the current Status and Image unchanged.
            switch (focusedControl) {
                default: {
                    break;
                }
                case "Name": {
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(TRUSS);
                    break;
                }
                case "Length": {
                    Status = RS.PROJCALCFORMULA_UI_TR_LENGTH;
                    Image = GetImageString(TRUSS_LENGTH);
                    break;
                }
                case "Width": {
                    Status = RS.PROJCALCFORMULA_UI_TR_WIDTH;
                    Image = GetImageString(TRUSS_WIDTH);
                    break;
                }
                case "TrussCenters": {
                    Status = RS.PROJCALCFORMULA_UI_TR_CENTER;
                    Image = GetImageString(TRUSS_CENTERS);
                    break;
                }
            }
        }
        /// <summary>
        /// 验证公式中任何所需的业务验证和校正。此方法仅在公式保存到部件之前由系统调用。
        /// </summary>
        /// <returns>返回指出修改内容的验证消息的可枚举项。</returns>
        [NotNull]
        protected override IEnumerable<string> ValidateFormula() {
#pragma warning disable 162
            // The sequence is always empty, so no truss values are changed and no messages are
            // produced before saving.
            yield break;
#pragma warning restore 162
        }

        /// <summary>
        /// 从当前公式对象加载公式属性。
        /// </summary>
        private void LoadFormulaValues() {
            // Example: a stored length of 1.5 becomes 2286 before KeepInRange is applied to it
            // with the Min and Max length properties.
            Length = SysMath.KeepInRange(_formula.Length * 1524d, FormulaTRProperties.MinLengthProperty, FormulaTRProperties.MaxLengthProperty);
            Width = SysMath.KeepInRange(_formula.Width * 1524d, FormulaTRProperties.MinWidthProperty, FormulaTRProperties.MaxWidthProperty);
            // The spacing is scaled but not passed through KeepInRange, so a stored value outside
            // any range is loaded unchanged.
            TrussCenters = _formula.TrussCenter * 1524d;
            Image = GetImageString(TRUSS);
        }
        
        /// <summary>
        /// 将当前控制器的属性保存到当前公式对象。
        /// </summary>
        protected override void SaveFormulaValues() {
            // Divides by 1524 to reverse the load scaling, so 2286 is written back as 1.5.
            _formula.Length = Length / 1524d;
            _formula.Width = Width / 1524d;
            _formula.TrussCenter = TrussCenters / 1524d;
        }
    }
}
