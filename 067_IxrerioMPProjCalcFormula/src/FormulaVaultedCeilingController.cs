/*
 * Connects a vaulted ceiling formula object to an editing screen. LoadFormulaValues multiplies the
 * roof length, roof width, rise, rafter width and rafter spacing by 1524, and takes the doubled
 * rafter count unscaled. Length, width, rise and count go through SysMath.KeepInRange. Each value
 * is assigned through a setter that calls OnChange, and SaveFormulaValues divides the dimensions
 * by 1524 to write them back. OnFocusChanged chooses a status text and hint image for the focused
 * field. ValidateFormula only warns when the doubled rafter count is higher than a limit derived
 * from length and spacing, and changes no values.
 */
using System.Collections.Generic;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.MP.ProjCalcFormula {
    
    /// <summary>
    /// 拱形顶控件器。
    /// </summary>
    public class FormulaVaultedCeilingController : FormulaBusinessController<FormulaVRF>  {
        
        /// <summary>
        /// DoubledRafterCount and Name have no picture of their own and show this default one.
        /// </summary>
        private const string VAULTED_CEILING = "VaultedCeiling_Default.png"; // 拱形顶的图片。
        private const string VAULTED_CEILING_RAFTER_CENTERS = "VaultedCeiling_RafterCenters.png"; // 椽条间距概要图片。
        private const string VAULTED_CEILING_RAFTER_WIDTH = "VaultedCeiling_RafterWidth.png"; // 椽条宽度概要图片。
        private const string VAULTED_CEILING_RISE = "VaultedCeiling_Rise_b.png"; // 拱高概要图片。
        private const string VAULTED_CEILING_ROOF_LENGTH = "VaultedCeiling_RoofLength.png"; // 拱面橡条长度概要图片。
        private const string VAULTED_CEILING_ROOF_WIDTH = "VaultedCeiling_RoofWidth.png"; // 拱面板条宽度概要图片。
        
        /// <summary>
        /// The five dimension fields hold controller-scale values, which are the formula's values
        /// times 1524. _doubledRafterCount is a plain count.
        /// </summary>
        private double _roofLength; // 拱面长度。
        private double _roofWidth; // 拱面宽度。
        private double _rise; // 拱高。
        private double _rafterWidth; // 椽条宽度。
        private double _rafterCenters; // 椽条间距。
        private double _doubledRafterCount; // 加倍椽条数。

        /// <summary>
        /// 用指定的拱形顶公式对象初始化控件器，并加载其属性。
        /// </summary>
        /// <param name="formula">拱形顶公式对象。</param>
        public FormulaVaultedCeilingController([NotNull] FormulaVRF formula) : base(formula) {
            // Every setter runs once here, so OnChange fires for all six properties during
            // construction.
            LoadFormulaValues();
        }

        /// <summary>
        /// 获得公式标题的本地化字符串。
        /// </summary>
        [NotNull]
        public override string Title { get { return RS.FRMLA_VRF_DESC; } }

        /// <summary>
        /// 获得或设置拱面长度。
        /// </summary>
        public double RoofLength {
            get { return _roofLength; }
            set {
                _roofLength = value;
                OnChange(() => RoofLength);
            }
        }

        /// <summary>
        /// 获得或设置拱面宽度。
        /// </summary>
        public double RoofWidth {
            get { return _roofWidth; }
            set {
                _roofWidth = value;
                OnChange(() => RoofWidth);
            }
        }

        /// <summary>
        /// 获得或设置拱高。
        /// </summary>
        public double Rise {
            get { return _rise; }
            set {
                _rise = value;
                OnChange(() => Rise);
            }
        }

        /// <summary>
        /// 获得标准椽条宽度的选择项数组，以供选择。
        /// </summary>
        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> RafterWidthSelectionItems {
            // Both selection lists come from shared static collections. The RafterWidth and
            // RafterCenters setters do not limit values to these items.
            get { return FormulaStaticSizeCollections.StandardRafterWidths; }
        }

        /// <summary>
        /// 获得或设置椽条宽度。
        /// </summary>
        public double RafterWidth {
            get { return _rafterWidth; }
            set {
                _rafterWidth = value;
                OnChange(() => RafterWidth);
            }
        }

        /// <summary>
        /// 获得标准椽条间距的选择项数组，以供选择。
        /// </summary>
        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> RafterCentersSelectionItems {
            get { return FormulaStaticSizeCollections.StandardRafterCenters; }
        }

        /// <summary>
        /// 获得或设置椽条间距。
        /// </summary>
        public double RafterCenters {
            get { return _rafterCenters; }
            set {
                _rafterCenters = value;
                OnChange(() => RafterCenters);
            }
        }

        /// <summary>
        /// 获得或设置加倍椽条数。
        /// </summary>
        public double DoubledRafterCount {
            get { return _doubledRafterCount; }
            set {
                _doubledRafterCount = value;
                OnChange(() => DoubledRafterCount);
            }
        }

        /// <summary>
        /// 控件焦点变化时执行的事件捕获函数。
        /// </summary>
        /// <param name="focusedControl">获得焦点的控件名。</param>
        public override void OnFocusChanged([NotNull] string focusedControl) {
            // A control name with no matching case leaves Status and Image as they were.
            switch (focusedControl) {
                default: {
                    break;
                }
                case "Name": {
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(VAULTED_CEILING);
                    break;
                }
                case "RoofLength": {
                    Status = RS.PROJCALCFORMULA_UI_VRF_LENGTH;
                    Image = GetImageString(VAULTED_CEILING_ROOF_LENGTH);
                    break;
                }
                case "RoofWidth": {
                    Status = RS.PROJCALCFORMULA_UI_VRF_WIDTH;
                    Image = GetImageString(VAULTED_CEILING_ROOF_WIDTH);
                    break;
                }
                case "Rise": {
                    Status = RS.PROJCALCFORMULA_UI_VRF_RISE;
                    Image = GetImageString(VAULTED_CEILING_RISE);
                    break;
                }
                case "RafterWidth": {
                    Status = RS.PROJCALCFORMULA_UI_VRF_RAFTER_WIDTH;
                    Image = GetImageString(VAULTED_CEILING_RAFTER_WIDTH);
                    break;
                }
                case "RafterCenters": {
                    Status = RS.PROJCALCFORMULA_UI_VRF_RAFTER_CENTER;
                    Image = GetImageString(VAULTED_CEILING_RAFTER_CENTERS);
                    break;
                }
                case "DoubledRafterCount": {
                    Status = RS.PROJCALCFORMULA_UI_VRF_COUNT;
                    Image = GetImageString(VAULTED_CEILING);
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
            // The limit is twice the number of rafters that fit along the roof length, counting
            // both ends: (RoofLength / RafterCenters + 1) * 2. Example: length 6096 and spacing
            // 609.6 give (10 + 1) * 2 = 22, so a count of 23 yields the message while 22 does not.
            // The count is left unchanged. If RafterCenters is 0, the double division gives
            // infinity, or NaN when RoofLength is also 0, instead of throwing.
            if (SysMath.CompareDoubles(DoubledRafterCount,(RoofLength / RafterCenters + 1)*2) > 0) {
                yield return RS.PROJCALCFORMULA_UI_VRF_RAFTER_ERROR;
            }
        }

        /// <summary>
        /// 从当前公式对象加载公式属性。
        /// </summary>
        private void LoadFormulaValues() {
            // Example: a stored length of 4.0 becomes 6096 before KeepInRange is applied with the
            // roof length Min and Max properties.
            RoofLength = SysMath.KeepInRange(_formula.Length * 1524d,
                FormulaVRFProperties.MinRoofLengthProperty, FormulaVRFProperties.MaxRoofLengthProperty);
            RoofWidth = SysMath.KeepInRange(_formula.Width * 1524d,
                FormulaVRFProperties.MinRoofWidthProperty, FormulaVRFProperties.MaxRoofWidthProperty);
            Rise = SysMath.KeepInRange(_formula.Rise * 1524d, FormulaVRFProperties.MinRiseProperty,
                FormulaVRFProperties.MaxRiseProperty);
            // Rafter width and spacing are scaled but not passed through KeepInRange, so a spacing
            // of 0 loads as 0 and reaches the division in ValidateFormula.
            RafterWidth = _formula.RafterWidth * 1524d;
            RafterCenters = _formula.RafterCenter * 1524d;
            // The count is range-checked but not scaled, and is saved back unscaled.
            DoubledRafterCount = SysMath.KeepInRange(_formula.Count,
                FormulaVRFProperties.MinDoubledRafterCountProperty,
                FormulaVRFProperties.MaxDoubledRafterCountProperty);
            Image = GetImageString(VAULTED_CEILING);
        }

        /// <summary>
        /// 将当前控制器的属性保存到当前公式对象。
        /// </summary>
        protected override void SaveFormulaValues() {
            // Divides by 1524 to reverse the load scaling, so 6096 is written back as 4.0. Count
            // is copied as is.
            _formula.Length = RoofLength / 1524d;
            _formula.Width = RoofWidth / 1524d;
            _formula.Rise = Rise / 1524d;
            _formula.RafterWidth = RafterWidth / 1524d;
            _formula.RafterCenter = RafterCenters / 1524d;
            _formula.Count = DoubledRafterCount;
        }
    }
}
