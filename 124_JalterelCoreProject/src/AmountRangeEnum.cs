namespace Jalterel.Core.Project
{
    /// <summary>
    /// Ranges for the Depritiation Detactive invokations.
    /// </summary>
    public enum AmountRangeEnum
    {
        /// <summary>
        /// 0 is also the default of an unset field, so an unset range reads as Unknown.
        /// </summary>
        Unknown = 0,		///< Invalid prompt.
        LessThanOne,		///< Less that 1%
        OneToTwo,			///< 1% to 1.9%
        TwoToFive,			///< 2% to 4.9%
        FiveToTen,			///< 5% to 9.9%
        TenToTwenty,		///< 10% to 19.9%
        /// <summary>
        /// There is no upper bound. Every value from 20% up falls here.
        /// </summary>
        MoreThanTwenty		///< 20% to somrthing comparatively Large, though undefined
    };
}
