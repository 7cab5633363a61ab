/*
 * Carries price list fields for a paged list as plain data-contract properties, with no change
 * notification, and orders rows by name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;


namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Class is instantiated via the Reflection based Generic Row Factory")]
    public class PriceListPagedSlRow : IPagedSmartListRow
    {
        #region Properties

        [DataMember, CanBeNull]
        public string Name { get; set; }

        [DataMember, CanBeNull]
        public string Profile { get; set; }

        [DataMember, CanBeNull]
        public string Desc { get; set; }

        [DataMember, CanBeNull]
        public string Type { get; set; }

        [DataMember, CanBeNull]
        public XWDateTime DateCreated { get; set; }

        [DataMember, CanBeNull]
        public XWDateTime DateModified { get; set; }

        [DataMember]
        public int Flags { get; set; }

        [NotNull, DataMember]
        public string IsPwdProtected { get; set; }

        [DataMember, CanBeNull]
        public string CanDuplicate { get; set; }

        [DataMember, CanBeNull]
        public string CanDelete { get; set; }

        #endregion /properties

        #region IComparable interface

        /// <summary>
        /// Only necessarily comparison is required for this return type but additional comparers can be added if needed later.
        /// </summary>
        /// <param name="obj">The other row.</param>
        /// <returns>Total ordering marker.</returns>
        public int CompareTo([CanBeNull] object obj)
        {
            // An argument that is not a PriceListPagedSlRow, null included, returns 1, which
            // places this row after it.
            var row = obj as PriceListPagedSlRow;
            if (row == null)
                return 1;

            // The same reference counts as equal before the null checks, and that includes both
            // names being null.
            if (ReferenceEquals(row.Name, Name))
                return 0;

            // A null name ranks below any non-null one, so rows with a null name sort first.
            if (row.Name == null)
                return 1;

            if (Name == null)
                return -1;

            // Falls back to the culture-sensitive String.CompareTo, so "Alpha" compared with
            // "Beta" gives a negative result.
            return Name.CompareTo(row.Name);
        }

        #endregion /IComparable interface
    }
}
