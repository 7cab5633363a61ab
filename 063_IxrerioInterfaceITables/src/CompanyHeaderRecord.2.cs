using System;
using System.Runtime.Serialization;
using Ixrerio.Data;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
	//////////////////////////////////////////////////////////////////
	public class CompanyHeaderRecord : CompanyHeaderSelectionItem
	{
		private CompanyHeaderDoc _doc;
		/// <summary>
		/// The doc is built lazily from Code and Name on first access to Doc when none was loaded.
		/// </summary>
		public CompanyHeaderRecord()
		{
		}

		public CompanyHeaderRecord(CompanyHeaderRecord peer)
			: base(peer)
		{
			if (peer != null && peer._doc != null)
				_doc = new CompanyHeaderDoc(peer._doc);
		}

		//////////////////////////////
		public CompanyHeaderRecord(CompanyHeaderKey key, CompanyHeaderDoc doc) : base(key, null)
		{
			LoadFromDoc(doc);
		}

		//////////////////////////////
		public CompanyHeaderDoc Doc
		{
			get
			{
				// When no doc is set, one is built from the current Code and Name and cached, so later
				// reads and writes go to the same doc.
				return _doc ?? (_doc = GetDocFromProperties());
			}
			set
			{
				LoadFromDoc(value);
			}
		}

		//////////////////////////////

		/// <summary>
		/// Code from header.
		/// </summary>
		[DataMember]
		public override string Code
		{
			// Once a doc exists, it is the source of the value and the base field is ignored on
			// read.
			get { return _doc == null ? base.Code : _doc.Code; }
			set
			{
				base.Code = value;
				// Going through Doc forces a doc to exist, so after any set the getter reads from
				// the doc.
				Doc.Code = value;
			}
		}

		//////////////////////////////

		/// <summary>
		/// Name from header.
		/// </summary>
		[DataMember]           
		public override string Name
		{
			get { return _doc == null ? base.Name : _doc.Name; }
			set
			{
				base.Name = value;
				Doc.Name = value;
			}
		}

		//////////////////////////////
		public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
		{
			// For primary-key comparison, the docs are compared first and the base comparison runs
			// only if they are equal. A non-record argument counts as less than this one.
			if (fields == FieldsToCompareEnum.PrimaryKeyValues)
			{
				var otherRecord = other as CompanyHeaderRecord;
				if (otherRecord == null)
					return 1;

				int result = InstanceKey.CompareXactDocs(_doc, otherRecord._doc);
				if (result != 0)
					return result;
			}

			return base.Compare(other, fields, comparisonType);
		}

		//////////////////////////////
		public bool ToData(out CompanyHeaderDocData data, out string reason)
		{
			byte[] bytes;
			// On a failed save, data is null and reason holds a resource message.
			if (!Doc.Save(out bytes))
			{
				data = null;
				reason = Core.Data.Res.RS.COULD_NOT_SAVE_XML;
				return false;
			}

			data = new CompanyHeaderDocData(this, bytes);
			reason = null;
			return true;
		}

		//////////////////////////////
		public bool FromData(CompanyHeaderDocData data, out string reason)
		{
			// The doc is loaded before the base fields, so a load failure leaves the base fields
			// untouched. Data must not be null.
			if (!Doc.Load(data.DocBytes))
			{
				reason = Doc.LastErrorMsg;
				return false;
			}

			LoadFrom(data);

			reason = null;
			return true;
		}

		///////////////////////////////////////////////////
		public void LoadFromDoc(CompanyHeaderDoc doc)
		{
			// A null doc is ignored, so any existing doc is kept.
			if (doc == null)
				return;

			// The doc's Code is stored in base Name.
			base.Name = doc.Code;
			_doc = doc;
		}

		///////////////////////////////////////////////////
		// Internal Methods
		///////////////////////////////////////////////////

		//////////////////////////////
		private CompanyHeaderDoc GetDocFromProperties()
		{
			var newDoc = new CompanyHeaderDoc();
			LoadDocFromProperties(newDoc);
			return newDoc;
		} // GetDocFromProperties()

		//////////////////////////////
		private void LoadDocFromProperties(CompanyHeaderDoc doc)
		{
			doc.Code = Code;
			doc.Name = Name;
		} // LoadDocFromProperties()
	} // CompanyHeaderRecord
}
