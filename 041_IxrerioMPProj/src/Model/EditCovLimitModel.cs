using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Holds the state for the coverage limit edit dialog. Numbers and their display strings are
    /// kept as separate properties, and nothing here keeps the two in step.
    /// </summary>
    public class EditCovLimitModel : IModel
    {
        #region Properties

        public string EditTitle { get; set; }

        /// <summary>
        /// Inflation Adjusted值
        /// </summary>
        public string Adjusted { get; set; }

        /// <summary>
        /// Index栏中note值
        /// </summary>
        public string NoteText { get; set; }

        /// <summary>
        /// Max Apply Percent of Increase栏值
        /// </summary>
        public double ApplyPercent { get; set; }
        /// <summary>
        /// 原始limit 值
        /// </summary>
        public string OrigLimitStr { get; set; }

        /// <summary>
        /// 根据inflation计算的New Limit
        /// </summary>
        public double NewLimit { get; set; }

        /// <summary>
        /// 根据inflation计算的New Limit
        /// </summary>
        public string NewLimitStr { get; set; }

        /// <summary>
        /// New Limit 超出Principle BMI 上限的值
        /// </summary>
        public double Overage { get; set; }

        /// <summary>
        /// New Limit 超出Principle BMI 上限的值
        /// </summary>
        public string OverageStr { get; set; }

        /// <summary>
        /// Current BMI inflation系数
        /// </summary>
        public double CurrentBMI { get; set; }

        /// <summary>
        /// Principle BMI Policy系数
        /// </summary>
        public double BMIPolicy { get; set; }

        /// <summary>
        /// Apply percent of increase 控件中计算出的percentage
        /// </summary>
        public double CalcPercent { get; set; }

        /// <summary>
        /// Apply percent of increase 控件中计算出的金额值
        /// </summary>
        public double CalcAmount { get; set; }

        /// <summary>
        /// Flags that drive the dialog's controls. No rule here ties them together, so any
        /// exclusivity between the radio-style options must come from whoever sets them.
        /// </summary>
        public bool ApplyIsEnable { get; set; }

        public bool IndexIsChecked { get; set; }

        public bool ChangeAmountIsChecked { get; set; }

        public bool PercentIsChecked { get; set; }

        #endregion

        #region Public property

        /// <summary>
        /// The identity and data below are set once in the constructor and are read-only
        /// afterwards.
        /// </summary>
        public int CoverageID { get; private set; }

        public CovInfo CoverageInfo { get; private set; }

        public EstData EstimateData { get; private set; }
        #endregion

        #region Construct & Initialize

        /// <summary>
        /// covInfo is not marked NotNull, unlike estData, so callers may pass null for it.
        /// </summary>
        public EditCovLimitModel([NotNull]EstData estData, int covID, CovInfo covInfo)
        {
            EstimateData = estData;
            CoverageID = covID;
            CoverageInfo = covInfo;
        }
        #endregion
    }
}
