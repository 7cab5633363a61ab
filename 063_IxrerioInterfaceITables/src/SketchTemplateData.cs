using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// DataMemberAttribute properties: name, datatype, ismandatorypk, allownull, islogged, isinoutput, unique, index, default, description
    /// </summary> 
    public class SketchTemplateData : SketchTemplateSelectionItem, ITableData
    {
        #region public members
        /// <summary>
        /// Dynamically loadable
        /// </summary>
        [DataMember()]
        public byte[] DocBytes;
        #endregion
        #region constructors

        /// <summary>
        /// Construct a Record
        /// </summary>
        public SketchTemplateData() : base()
        {
        }

        /// <summary>
        /// Copy constructor (don't shallow copy nested classes)
        /// Create a Record that is a copy of the source
        /// </summary>
        public SketchTemplateData(SketchTemplateData peer)
        {            
            LoadFrom(peer);
        }

        /// <summary>
        /// construct Data from advanced selection item member
        /// </summary>
        public SketchTemplateData(SketchTemplateSelectionItem item, byte[] bytes)
            : base(item)
        {
            DocBytes = bytes;
        }
        #endregion

        /// <summary>
        /// Compare this record to another to allow sorting
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            // The bytes are compared only for EntireKey; key and selection fields come next.
            if(fields == FieldsToCompareEnum.EntireKey)
            {
                var otherKey = other as SketchTemplateData;
                if (otherKey == null)
                    return 1;
                var result = InstanceKey.CompareByteArrays(DocBytes, otherKey.DocBytes);
                if (result != 0)
                    return result;
            }
            return base.Compare(other, fields, comparisonType);
        }

        /// <summary>
        /// Insert all the data from item that is possible into self
        /// </summary>
        public virtual void LoadFrom(ITableData item)
        {
            base.LoadFrom(item);
            var rec = item as SketchTemplateData;
            if (rec == null)
                return;
            // Cloned so the copy owns its own buffer; a null source leaves DocBytes as it was.
            if (rec.DocBytes != null)
                DocBytes = (byte[])rec.DocBytes.Clone();
        }
    }
}
