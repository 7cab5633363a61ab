/*
 * Picks a row style from two flags of a ProjectSLRow: valuation rows get the alternate color
 * styles, others the standard ones, and unopened rows the bold variant of either.
 */
using Core.Sys;
using System.Windows;
using Core.UI.WPF;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.UI.Global
{
    public class RowColorStyleSelector : PagedSmartList.PagedRowStyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            var estimateInfo = item as ProjectSLRow;

            if (estimateInfo != null && estimateInfo.IsValuation)
            {
                if(estimateInfo.IsUnOpened)
                {
                    return AlternateColorBoldWeightStyle;
                }
                else
                {
                    return AlternateColorStandardWeightStyle;
                }
            }

            // Items that are not a ProjectSLRow also land in the else branch, as an opened,
            // non-valuation row does.
            if (estimateInfo != null && estimateInfo.IsUnOpened)
            {
                return StandardColorAndBoldWeightStyle;
            }
            else
            {
                return StandardColorAndWeightStyle;
            }
        }

        /// <summary>
        /// Any style left unset makes SelectStyle return null for the rows that map to it.
        /// </summary>
        [CanBeNull]
        public Style AlternateColorStandardWeightStyle { get; set; }
        public Style AlternateColorBoldWeightStyle { get; set; }
        [CanBeNull]
        public Style StandardColorAndWeightStyle { get; set; }
        public Style StandardColorAndBoldWeightStyle { get; set; }
    }
}
