/*
 * Connects a trapezoid masonry wall formula object to an editing screen. The constructor reads the
 * formula's length, tallest end height, shortest end height and thickness, multiplies each by 1524
 * and stores them in controller properties; the segment count is read unscaled. SaveFormulaValues
 * divides the same four values by 1524 to write them back. Each property setter stores its value
 * and then calls the inherited OnChange with a lambda naming that property. OnFocusChanged picks a
 * status text and hint image for the focused field, and ValidateFormula swaps the two heights when
 * they are in the wrong order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula {
    /// <summary>
    /// 梯形墙壁控件器。
    /// </summary>
    public class FormulaTrapezoidMasonryController : FormulaBusinessController<FormulaTRMASWAL> {

        /// <summary>
        /// Image file names handed to GetImageString. The Name and SegmentCount fields share this
        /// default picture because neither has one of its own.
        /// </summary>
        private const string TRAPEZOID_MASONRY = "TrapezoidMasonry_Default.png"; // 梯形墙壁的图片。
        private const string TRAPEZOID_MASONRY_LENGTH = "TrapezoidMasonry_Length.png"; // 梯形墙壁长度概要图片。
        private const string TRAPEZOID_MASONRY_SHOREST_END_HEIGHT = "TrapezoidMasonry_ShortestEndHeight.png"; // 梯形墙壁最矮边高度概要图片。
        private const string TRAPEZOID_MASONRY_TALLEST_END_HEIGHT = "TrapezoidMasonry_TallestEndHeight.png"; // 梯形墙壁最高边高度概要图片。
        private const string TRAPEZOID_MASONRY_THICKNESS = "TrapezoidMasonry_Thickness.png"; // 梯形墙壁厚度概要图片。
        
        /// <summary>
        /// The four dimension fields hold controller-scale values, which are the formula's stored
        /// values times 1524. _segmentCount is not scaled.
        /// </summary>
        private double _length; // 梯形墙壁长度。
        private double _tallestEndHeight; // 梯形墙壁最高边高度。
        private double _shortestEndHeight; // 梯形墙壁最矮边高度。
        private double _thickness; // 梯形墙壁厚度。
        private double _segmentCount; // 段数。

        /// <summary>
        /// 用指定的梯形墙壁公式对象初始化控件器，并加载其维值。
        /// </summary>
        /// <param name="formula">梯形墙壁公式对象。</param>
        public FormulaTrapezoidMasonryController([NotNull] FormulaTRMASWAL formula) : base(formula) {
            // Loading from the constructor runs every setter once, so OnChange fires for each
            // property before the caller receives the controller.
            LoadFormulaValues();
        }

        /// <summary>
        /// 获得公式标题的本地化字符串。
        /// </summary>
        [NotNull]
        public override string Title { get { return RS.FRMLA_TRMASWAL_DESC; } }

        /// <summary>
        /// 获得或设置梯形墙壁长度。
        /// </summary>
        public Double Length {
            get { return _length; }
            set {
                _length = value;
                // The field is written before OnChange is called, so anything reading Length from
                // inside that call sees the new value.
                OnChange(() => Length);
            }
        }

        /// <summary>
        /// 获得或设置梯形墙壁最高边高度。
        /// </summary>
        public Double TallestEndHeight {
            get { return _tallestEndHeight; }
            set {
                _tallestEndHeight = value;
                OnChange(() => TallestEndHeight);
            }
        }

        /// <summary>
        /// 获得或设置梯形墙壁最矮边高度。
        /// </summary>
        public Double ShortestEndHeight {
            get { return _shortestEndHeight; }
            set {
                _shortestEndHeight = value;
                OnChange(() => ShortestEndHeight);
            }
        }

        /// <summary>
        /// 获得标准厚度的选择项数组，以供选择。
        /// </summary>
        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> ThicknessSelectionItems {
            // The list comes from a shared static collection. The Thickness setter does not check
            // that a value is one of these items.
            get { return FormulaStaticSizeCollections.StandardThicknesses; }
        }

        /// <summary>
        /// 获得或设置梯形墙壁厚度。
        /// </summary>
        public Double Thickness {
            get { return _thickness; }
            set {
                _thickness = value;
                OnChange(() => Thickness);
            }
        }

        /// <summary>
        /// 获得或设置段数。
        /// </summary>
        public Double SegmentCount {
            get { return _segmentCount; }
            set {
                _segmentCount = value;
                OnChange(() => SegmentCount);
            }
        }

        /// <summary>
        /// 控件焦点变化时执行的事件捕获函数。
        /// </summary>
        /// <param name="focusedControl">获得焦点的控件名。</param>
        public override void OnFocusChanged([NotNull] string focusedControl) {
            // A control name with no matching case reaches default, which leaves Status and Image
            // unchanged. Placing default first has no effect on how the cases match.
            switch (focusedControl) {
                default: {
                    break;
                }
                case "Name": {
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(TRAPEZOID_MASONRY);
                    break;
                }
                case "Length": {
                    Status = RS.PROJCALCFORMULA_UI_TRMASWAL_LENGTH;
                    Image = GetImageString(TRAPEZOID_MASONRY_LENGTH);
                    break;
                }
                case "TallestEndHeight": {
                    Status = RS.PROJCALCFORMULA_UI_TRMASWAL_TALL_HEIGHT;
                    Image = GetImageString(TRAPEZOID_MASONRY_TALLEST_END_HEIGHT);
                    break;
                }
                case "ShortestEndHeight": {
                    Status = RS.PROJCALCFORMULA_UI_TRMASWAL_SHORT_HEIGHT;
                    Image = GetImageString(TRAPEZOID_MASONRY_SHOREST_END_HEIGHT);
                    break;
                }
                case "Thickness": {
                    Status = RS.PROJCALCFORMULA_UI_TRMASWAL_THICK;
                    Image = GetImageString(TRAPEZOID_MASONRY_THICKNESS);
                    break;
                }
                case "SegmentCount": {
                    Status = RS.PROJCALCFORMULA_UI_TRMASWAL_COUNT;
                    Image = GetImageString(TRAPEZOID_MASONRY);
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
            // This is an iterator, so the check and swap run only when the caller enumerates the
            // result. Example: shortest 3048 and tallest 2438.4 are exchanged through the setters,
            // which fires OnChange for both, and one message is yielded. Equal heights yield
            // nothing.
            if (SysMath.CompareDoubles(ShortestEndHeight, TallestEndHeight) > 0) {
                var temp = ShortestEndHeight;
                ShortestEndHeight = TallestEndHeight;
                TallestEndHeight = temp;
                yield return RS.PROJCALCFORMULA_UI_TRMASWAL_DIM_ERROR;
            }
        }

        /// <summary>
        /// 从当前公式对象加载公式维值。
        /// </summary>
        private void LoadFormulaValues() {
            // Each stored dimension is multiplied by 1524 and passed to SysMath.KeepInRange
            // together with its Min and Max properties. For example, a stored length of 2.0
            // becomes 3048 before that call.
            Length = SysMath.KeepInRange(_formula.Length * 1524d,
                FormulaTRMASWALProperties.MinLengthProperty, FormulaTRMASWALProperties.MaxLengthProperty);
            TallestEndHeight =
                SysMath.KeepInRange(_formula.TallHeight*1524d,
                    FormulaTRMASWALProperties.MinTallestEndHeightProperty,
                    FormulaTRMASWALProperties.MaxTallestEndHeightProperty);
            ShortestEndHeight =
                SysMath.KeepInRange(_formula.ShortHeight * 1524d,
                    FormulaTRMASWALProperties.MinShortestEndHeightProperty,
                    FormulaTRMASWALProperties.MaxShortestEndHeightProperty);
            // Thickness is scaled but, unlike the other dimensions, is not passed through
            // KeepInRange.
            Thickness = _formula.Thick*1524d;
            // The segment count goes through KeepInRange with no scaling, and is saved back
            // unscaled as well.
            SegmentCount = SysMath.KeepInRange(_formula.Count, FormulaTRMASWALProperties.MinSegmentCountProperty,
                FormulaTRMASWALProperties.MaxSegmentCountProperty);
            // Sets the starting hint image before any field has focus.
            Image = GetImageString(TRAPEZOID_MASONRY);
        }
        
        /// <summary>
        /// 将当前控制器的属性保存到当前公式对象。
        /// </summary>
        protected override void SaveFormulaValues() {
            // This reverses the load scaling, so 3048 / 1524 writes back 2.0. A value that
            // KeepInRange returned on load is saved as returned unless the user edited it.
            _formula.Length = Length/1524d;
            _formula.TallHeight = TallestEndHeight/1524d;
            _formula.ShortHeight = ShortestEndHeight/1524d;
            _formula.Thick = Thickness/1524d;
            _formula.Count = SegmentCount;
        }
    }
}
