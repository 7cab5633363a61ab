/*
 * Carries a contact's code, name, XnetAddress, phone number, company, position and type as plain
 * data-contract properties for a paged list, and orders rows by code.
 */
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    [System.Diagnostics.CodeAnalysis.SuppressMessage
        ("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
         Justification = "Instance object created by reflection")]
    public class ContactPagedSlRow : IPagedSmartListRow
    {
        #region Properties

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string XnetAddress { get; set; }

        [DataMember]
        public string PhoneNum { get; set; }

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string Position { get; set; }

        [DataMember]
        public string Type { get; set; }

        #endregion /properties
        #region Implemenation of IComparable

        /// <summary>
        /// An argument that is not a ContactPagedSlRow, or null, returns int.MinValue. Otherwise
        /// codes are compared ordinally, so "B1" sorts before "a1" because upper-case letters have
        /// lower code points. A null code sorts before any non-null one.
        /// </summary>
        public int CompareTo([CanBeNull] object obj)
        {
            var row = obj as ContactPagedSlRow;
            if (row == null)
                return int.MinValue;

            return System.String.Compare(Code, row.Code, System.StringComparison.Ordinal);
        }

        #endregion /Implemenation of IComparable
    }
}
