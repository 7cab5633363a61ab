/*
 * Connects a tray formula object to an editing screen using three nested rectangles: the ceiling,
 * the opening and the recessed ceiling, plus an opening height. LoadFormulaValues multiplies each
 * stored dimension by 1524, passes it through SysMath.KeepInRange and assigns it through a setter
 * that calls OnChange. SaveFormulaValues divides by 1524 to write the values back. The
 * controller's names do not match the formula's: Opening* values are stored in the formula's
 * Recessed* members, and RecessedCeiling* values are stored in its Ceiling* members.
 * ValidateFormula puts each rectangle's length and width in order and then limits each rectangle
 * to the one enclosing it, yielding one message for each correction.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula {
    /// <summary>
    /// 托盘控件器。
    /// </summary>
    public class FormulaTrayController : FormulaBusinessController<FormulaTRAY> {
        /// <summary>
        /// The default picture, also used for Name and OpeningHeight, which have no image of their
        /// own.
        /// </summary>
        private const string TRAY = "Tray_Default.png";
        private const string TRAY_CEILING_LENGTH = "Tray_CeilingLength.png"; // 托盘顶面长度概要图片。
        private const string TRAY_CEILING_WIDTH = "Tray_CeilingWidth.png"; // 托盘顶面宽度概要图片。
        private const string TRAY_OPENING_LENGTH = "Tray_OpeningLength.png"; // 托盘窄面长度概要图片。
        private const string TRAY_OPENING_WIDTH = "Tray_OpeningWidth.png"; // 托盘窄面宽度概要图片。
        private const string TRAY_RECESSED_CEILING_LENGTH = "Tray_RecessedCeilingLength.png"; // 托盘凹顶长度概要图片。
        private const string TRAY_RECESSED_CEILING_WIDTH = "Tray_RecessedCeilingWidth.png"; // 托盘凹顶宽度概要图片。
        
        /// <summary>
        /// All seven fields hold controller-scale values, which are the formula's values times
        /// 1524. These field comments use different wording from the property names, so match
        /// fields to the formula through LoadFormulaValues.
        /// </summary>
        private double _ceilingLength; // 支架底面壁长度。
        private double _ceilingWidth; // 支架底面壁宽度。
        private double _openingLength; // 支架顶部长度。
        private double _openingWidth; // 支架顶部宽度。
        private double _openingHeight; // 支架顶部高度。
        private double _recessedCeilingLength; // 支架底部长度。
        private double _recessedCeilingWidth; // 支架底部宽度。

        /// <summary>
        /// 用指定的托盘公式对象初始化控件器，并加载其维值。
        /// </summary>
        /// <param name="formula">托盘公式对象。</param>
        public FormulaTrayController([NotNull] FormulaTRAY formula) : base(formula) {
            // Every setter runs once here, so OnChange fires seven times during construction.
            LoadFormulaValues();
        }

        /// <summary>
        /// 获得公式标题的本地化字符串。
        /// </summary>
        [NotNull]
        public override string Title { get { return RS.FRMLA_TRAY_DESC; } }

        /// <summary>
        /// 获得或设置支架底面壁长度。
        /// </summary>
        public double CeilingLength {
            get { return _ceilingLength; }
            set {
                _ceilingLength = value;
                OnChange(() => CeilingLength);
            }
        }

        /// <summary>
        /// 获得或设置支架底面壁宽度。
        /// </summary>
        public double CeilingWidth {
            get { return _ceilingWidth; }
            set {
                _ceilingWidth = value;
                OnChange(() => CeilingWidth);
            }
        }

        /// <summary>
        /// 获得或设置支架顶部长度。
        /// </summary>
        public double OpeningLength {
            get { return _openingLength; }
            set {
                _openingLength = value;
                OnChange(() => OpeningLength);
            }
        }

        /// <summary>
        /// 获得或设置支架顶部宽度。
        /// </summary>
        public double OpeningWidth {
            get { return _openingWidth; }
            set {
                _openingWidth = value;
                OnChange(() => OpeningWidth);
            }
        }

        /// <summary>
        /// 获得或设置支架顶部高度。
        /// </summary>
        public double OpeningHeight {
            get { return _openingHeight; }
            set {
                _openingHeight = value;
                OnChange(() => OpeningHeight);
            }
        }

        /// <summary>
        /// 获得或设置支架底部长度。
        /// </summary>
        public double RecessedCeilingLength {
            get { return _recessedCeilingLength; }
            set {
                _recessedCeilingLength = value;
                OnChange(() => RecessedCeilingLength);
            }
        }

        /// <summary>
        /// 获得或设置支架底部宽度。
        /// </summary>
        public double RecessedCeilingWidth {
            get { return _recessedCeilingWidth; }
            set {
                _recessedCeilingWidth = value;
                OnChange(() => RecessedCeilingWidth);
            }
        }

        /// <summary>
        /// 控件焦点变化时执行的事件捕获函数。
        /// </summary>
        /// <param name="focusedControl">获得焦点的控件名。</param>
        public override void OnFocusChanged([NotNull] string focusedControl) {
            // A control name with no matching case leaves Status and Image unchanged. The case
            // labels must match the property names exactly, because that is how each name is
            // compared.
            switch (focusedControl) {
                default: {
                    break;
                }
                case "Name": {
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(TRAY);
                    break;
                }
                case "CeilingLength": {
                    Status = RS.PROJCALCFORMULA_UI_TRAY_LENGTH;
                    Image = GetImageString(TRAY_CEILING_LENGTH);
                    break;
                }
                case "CeilingWidth": {
                    Status = RS.PROJCALCFORMULA_UI_TRAY_WIDTH;
                    Image = GetImageString(TRAY_CEILING_WIDTH);
                    break;
                }
                case "OpeningLength": {
                    Status = RS.PROJCALCFORMULA_UI_TRAY_REC_LENGTH;
                    Image = GetImageString(TRAY_OPENING_LENGTH);
                    break;
                }
                case "OpeningWidth": {
                    Status = RS.PROJCALCFORMULA_UI_TRAY_REC_WIDTH;
                    Image = GetImageString(TRAY_OPENING_WIDTH);
                    break;
                }
                // Opening height has its own status text but reuses the default tray image.
                case "OpeningHeight": {
                    Status = RS.PROJCALCFORMULA_UI_TRAY_REC_HEIGHT;
                    Image = GetImageString(TRAY);
                    break;
                }
                case "RecessedCeilingLength": {
                    Status = RS.PROJCALCFORMULA_UI_TRAY_C_LENGTH;
                    Image = GetImageString(TRAY_RECESSED_CEILING_LENGTH);
                    break;
                }
                case "RecessedCeilingWidth": {
                    Status = RS.PROJCALCFORMULA_UI_TRAY_C_WIDTH;
                    Image = GetImageString(TRAY_RECESSED_CEILING_WIDTH);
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
            // The order of these steps matters. Each rectangle's width and length are swapped into
            // order before any lengths are compared, so that length is compared with length and
            // width with width. Because this is an iterator, every change happens only during
            // enumeration, and a caller that stops early skips the later checks.
            if (SysMath.CompareDoubles(CeilingWidth, CeilingLength) > 0) {
                var temp = CeilingWidth;
                CeilingWidth = CeilingLength;
                CeilingLength = temp;
                yield return RS.PROJCALCFORMULA_UI_TRAY_DIM_ERROR;
            }
            // The same swap is applied to the opening rectangle before it is compared with the
            // ceiling.
            if (SysMath.CompareDoubles(OpeningWidth, OpeningLength) > 0) {
                var temp = OpeningWidth;
                OpeningWidth = OpeningLength;
                OpeningLength = temp;
                yield return RS.PROJCALCFORMULA_UI_TRAY_REC_DIM_ERROR;
            }
            // When the opening length exceeds the ceiling length, the opening length is lowered to
            // match it rather than swapped. Example: ceiling 4000 by 3000 with opening 3500 by
            // 3200 leads to opening width 3200 being cut to 3000 in the next check.
            if (SysMath.CompareDoubles(OpeningLength,CeilingLength) > 0) {
                OpeningLength = CeilingLength;
                yield return RS.PROJCALCFORMULA_UI_TRAY_LENGTH_ERROR;
            }
            if (SysMath.CompareDoubles(OpeningWidth, CeilingWidth) > 0) {
                OpeningWidth = CeilingWidth;
                yield return RS.PROJCALCFORMULA_UI_TRAY_WIDTH_ERROR;
            }
            // The recessed ceiling is put in order only after the opening has been limited, so it
            // is compared against the opening's final size.
            if (SysMath.CompareDoubles(RecessedCeilingWidth, RecessedCeilingLength) > 0) {
                var temp = RecessedCeilingWidth;
                RecessedCeilingWidth = RecessedCeilingLength;
                RecessedCeilingLength = temp;
                yield return RS.PROJCALCFORMULA_UI_TRAY_C_DIM_ERROR;
            }
            // Example: opening length 3500 with recessed length 3600 sets the recessed length to
            // 3500 and yields the top-length message. Each check yields at most one message, so up
            // to seven can appear.
            if (SysMath.CompareDoubles(RecessedCeilingLength, OpeningLength) > 0) {
                RecessedCeilingLength = OpeningLength;
                yield return RS.PROJCALCFORMULA_UI_TRAY_TOPLENGTH_ERROR;
            }
            if (SysMath.CompareDoubles(RecessedCeilingWidth, OpeningWidth) > 0) {
                RecessedCeilingWidth = OpeningWidth;
                yield return RS.PROJCALCFORMULA_UI_TRAY_TOPWIDTH_ERROR;
            }
        }

        /// <summary>
        /// 从当前公式对象加载公式维值。
        /// </summary>
        private void LoadFormulaValues() {
            // Each stored value is multiplied by 1524 and then passed to KeepInRange with its own
            // Min and Max property. A stored 2.5 becomes 3810 before that call.
            CeilingLength = SysMath.KeepInRange(_formula.Length * 1524d, FormulaTRAYProperties.MinCeilingLengthProperty, FormulaTRAYProperties.MaxCeilingLengthProperty);
            CeilingWidth = SysMath.KeepInRange(_formula.Width * 1524d, FormulaTRAYProperties.MinCeilingWidthProperty, FormulaTRAYProperties.MaxCeilingWidthProperty);
            // The formula's Recessed* members feed the controller's Opening* properties.
            OpeningLength = SysMath.KeepInRange(_formula.RecessedLength * 1524d, FormulaTRAYProperties.MinOpeningLengthProperty, FormulaTRAYProperties.MaxOpeningLengthProperty);
            OpeningWidth = SysMath.KeepInRange(_formula.RecessedWidth * 1524d, FormulaTRAYProperties.MinOpeningWidthProperty, FormulaTRAYProperties.MaxOpeningWidthProperty);
            OpeningHeight = SysMath.KeepInRange(_formula.RecessedHeight * 1524d, FormulaTRAYProperties.MinOpeningHeightProperty, FormulaTRAYProperties.MaxOpeningHeightProperty);
            // The formula's Ceiling* members feed the controller's RecessedCeiling* properties,
            // the reverse of what the names suggest.
            RecessedCeilingLength = SysMath.KeepInRange(_formula.CeilingLength * 1524d, FormulaTRAYProperties.MinRecessedCeilingLengthProperty, FormulaTRAYProperties.MaxRecessedCeilingLengthProperty);
            RecessedCeilingWidth = SysMath.KeepInRange(_formula.CeilingWidth * 1524d, FormulaTRAYProperties.MinRecessedCeilingWidthProperty, FormulaTRAYProperties.MaxRecessedCeilingWidthProperty);
            Image = GetImageString(TRAY);
        }
        
        /// <summary>
        /// 将当前控制器的属性保存到当前公式对象。
        /// </summary>
        protected override void SaveFormulaValues() {
            // This divides by 1524, undoing the load scaling, and writes each value to the same
            // formula member it was read from, keeping the Opening/Recessed and
            // RecessedCeiling/Ceiling crossing intact.
            _formula.Length = CeilingLength / 1524d;
            _formula.Width = CeilingWidth / 1524d;
            _formula.RecessedLength = OpeningLength / 1524d;
            _formula.RecessedWidth = OpeningWidth / 1524d;
            _formula.RecessedHeight = OpeningHeight / 1524d;
            _formula.CeilingLength = RecessedCeilingLength / 1524d;
            _formula.CeilingWidth = RecessedCeilingWidth / 1524d;
        }

    }
}
