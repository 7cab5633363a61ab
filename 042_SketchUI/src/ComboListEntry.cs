/*
 * Holds a display text and a numeric value for one list entry, and orders entries by their display
 * text.
 */
using System;
using System.Collections;

namespace Sketch.UI
{
    public class ComboListEntry : IComparer
    {
        #region Public Properties

        public string DisplayMember { get; private set; }
        public long ValueMember { get; private set; }

        #endregion Public Properties

        #region Public Methods

        public ComboListEntry()
        { }

        public ComboListEntry(String displayMember, long valueMember)
        {
            this.DisplayMember = displayMember;
            this.ValueMember = valueMember;
        }

        public int Compare(object x, object y)
        {
            // Casts both arguments to ComboListEntry, so any other type throws; the comparison is
            // culture-sensitive and ignores ValueMember.
            return String.Compare(((ComboListEntry)x).DisplayMember, ((ComboListEntry)y).DisplayMember);
        }

        #endregion Public Methods
    }
}
