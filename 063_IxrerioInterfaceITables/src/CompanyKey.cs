/*
 * Identifies a company row by the base instance and xid plus Type and Code strings. Compare orders
 * keys by the base fields first, then Type, then Code, using the given string comparison. LoadFrom
 * copies the base fields, and copies Type and Code only from another CompanyKey. ToFilter turns
 * the key into a CompanyFilter with InstanceOrXid false.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
	//////////////////////////////
	[DataContract]
	[Serializable]
	[KnownType(typeof (CompanyRecord))]
	[KnownType(typeof (CompanyDocData))]
	[KnownType(typeof (CompanySelectionItem))]
	//////////////////////////////
	public class CompanyKey : InstanceXidKey
	{
		[DataMember]
		public virtual String Type { get; set; }

		[DataMember]
		public virtual String Code { get; set; }

		//////////////////////////////
		public CompanyKey()
		{
		}

		//////////////////////////////
		public CompanyKey(CompanyKey peer)
		{
			// Copying goes through the overridable LoadFrom, so any extra fields a subclass loads
			// are copied as well.
			LoadFrom(peer);
		}

		//////////////////////////////
		public CompanyKey(int instance, long xid, String type, String code)
			: base(instance, xid)
		{
			Type = type;
			Code = code;
		} // CompanyKey()

		#region Required ITableKey Interface
		//////////////////////////////
		public override object LeafValue
		{
			get
			{
				return Code;
			}
			set
			{
				Code = value as String;
			}
		} // LeafValue

		//////////////////////////////
		public override String ToString()
		{
			return String.Format(
				"{0}|{1}|{2}",
				base.ToString(),
				Type,
				Code
			);
		} // ToString()

		//////////////////////////////
		public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
		{
			int compareResult = base.Compare(other, fields, comparisonType);
			if (compareResult != 0)
				return compareResult;

			var otherKey = other as CompanyKey;
			// When the base fields are equal but the other key is not a CompanyKey, this key sorts
			// after it.
			if (otherKey == null)
				return 1;

			// String.Compare puts null before any string and treats two nulls as equal.
			compareResult = String.Compare(Type, otherKey.Type, comparisonType);
			if (compareResult != 0)
				return compareResult;

			return String.Compare(Code, otherKey.Code, comparisonType);
		} // Compare()

		//////////////////////////////
		public override void LoadFrom(ITableKey key)
		{
			base.LoadFrom(key);

			// A source that is not a CompanyKey leaves Type and Code unchanged.
			var otherKey = key as CompanyKey;
			if (otherKey == null)
				return;

			Type = otherKey.Type;
			Code = otherKey.Code;
		} // LoadFrom()

		//////////////////////////////
		public override ITableFilter ToFilter()
		{
			// Both strings go through the single-value constructors, so a null Type or Code
			// becomes a null list in the filter.
			return new CompanyFilter(Instance, Xid, false, Type, Code);
		} // ToFilter()

		#endregion Required ITableKey Interface
	} // CompanyKey
}
