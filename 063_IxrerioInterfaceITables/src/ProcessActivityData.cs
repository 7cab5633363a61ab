/*
 * Adds a Text payload to a process activity selection item and includes it in comparison and
 * copying.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public class ProcessActivityData: ProcessActivitySelectionItem, ITableData
    {
        public ProcessActivityData() { }
        public ProcessActivityData(ProcessActivityData peer) { LoadFrom(peer); }
        public ProcessActivityData(ProcessActivitySelectionItem item, string text) : base(item) { Text = text; }

        [DataMember]
        public string Text;

        /// <summary>
        /// Text counts only when fields is DATA, and in that mode a peer that is not a
        /// ProcessActivityData gives 1. Every other mode goes straight to the base comparison.
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal) {
            if (fields == FieldsToCompareEnum.DATA) {
                ProcessActivityData peer = other as ProcessActivityData;
                if (peer == null) return 1;
                int compareResult = string.Compare(Text, peer.Text, comparisonType);
                if (compareResult != 0) return compareResult;
            }
            return base.Compare(other, fields, comparisonType);
        }

        /// <summary>
        /// Copies the base part first, then Text only when item is a ProcessActivityData.
        /// </summary>
        public virtual void LoadFrom(ITableData item) {
            base.LoadFrom(item);
            ProcessActivityData peer = item as ProcessActivityData;
            if (peer == null) return;
            Text = peer.Text;
        }
    }
}
