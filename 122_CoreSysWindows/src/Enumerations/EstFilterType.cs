/*
 * Filter kinds; Unknown is zero, so an unset value reads Unknown.
 */
#region

#endregion

namespace Core.Sys.Windows.Enumerations
{
    public enum EstFilterType
    {
        Unknown = 0,
        QualityReview
    }
}
