/*
 * Picks a row style by the runtime type of the row item, testing add, note, summary and then
 * modify rows in that order, with the four styles assigned from outside and any other item handed
 * to the base selector.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Determines the style for a rows based on the type of it's datacontext
    /// </summary>
    public class QuickEntryRowStyleSelector : StyleSelector
    {
        /// <summary>
        /// An item matching several row types gets the first match's style, and a style property
        /// never assigned yields null.
        /// </summary>
        public override Style SelectStyle(Object item, DependencyObject container)
        {
            if (item is QuickEntryAddRow)
            {
                return AddRowStyle;
            }
            if (item is QuickEntryNoteRow)
            {
                return NoteRowStyle;
            }
            if (item is QuickEntrySummaryRow)
            {
                return SummaryRowStyle;
            }
            if (item is QuickEntryModifyRow)
            {
                return ModifyRowStyle;
            }

            return base.SelectStyle(item, container);
        }

        public Style AddRowStyle { get; set; }
        public Style ModifyRowStyle { get; set; }
        public Style NoteRowStyle { get; set; }
        public Style SummaryRowStyle { get; set; }

    }
}
