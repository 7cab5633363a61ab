using System;
using System.Data;

using Core.Db.Database;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Sys.Zip;

namespace Core.Db.Tables
{
	/// <summary>
	/// Base class for all instance data which uses the 'Type' and 'Code' columns of the underlying table.
	/// </summary>
	/// <typeparam name="EnumType">
	/// An enumeration of the types of data associated with the instance.
	/// Used to fill in the 'Type' column of the underlying table.
	/// </typeparam>
	/// <remarks>
	/// This class, and the underlying tables it uses, are intended to be used to store many different types of
	/// data associated with an Instance.  This is particularly useful for Import Instances, which will have many
	/// different types of data, but where each type only contains a small amount of elements.  Here are some
	/// examples:
	///		- A single 'Type' for the GroupsRegistrationDataFile data, which only needs one record (Instance(1), Type('GroupsRegistrationDataFile'))
	///		- Multiple 'Type's for Import Selections, since we need a pair of records for each Import type:
	///			- ('Estimate', 'Import')
	///			- ('Estimate', 'Load')
	///			- ('ImportPlugin', 'Import')
	///			- ('ImportPlugin', 'Load')
	/// </remarks>
	[Serializable]
	public abstract class BaseInstanceData<EnumType> : InstanceTable
	{
		public const int colInstance = 0;	// part of key because we are of type InstanceTable
		public const int colType = 1;		// part of key because of "Type" and "Code" idiom in the Desktop
		public const int colCode = 2;
		public const int colDesc = 3;
		protected const int colData = 4;
		protected const int colLastUpdated = 5;


		internal const int dbLengthType = 32;
		internal const int dbLengthCode = 64;
		internal const int dbLengthDesc = 256;


		protected EnumType[] _types = null;
		protected abstract WhereConditions GetWhereConditions(EnumType type, string code);
		public abstract bool Get(EnumType type, string code, out string desc, out byte[] bytes);


		protected BaseInstanceData([NotNull]InstanceTable t) : base(t)
		{
			// Intentionally blank
		}



		protected BaseInstanceData([NotNull]TableLayout layout, [CanBeNull]Database.Database database, [CanBeNull]string owner, int instance)
			: base(layout, database, owner, instance)
		{
			// Intentionally blank
		}



		/// <summary>
		/// Reports a single type only when exactly one is set; null or several types read back as
		/// the enum's "Unknown" member, so EnumType must define one or Enum.Parse throws.
		/// </summary>
		public EnumType Type
		{
			get
			{
				if(_types == null || _types.Length != 1)
					return (EnumType)Enum.Parse(typeof(EnumType), "Unknown");
				return _types[0];
			}

			// Setting "Unknown" clears the type list rather than storing it, so later filters
			// treat it as no type at all.
			set
			{
				if(String.Compare(Enum.GetName(typeof(EnumType), value), "Unknown") == 0)
					_types = null;
				else _types = new EnumType[]{value};
			}
		}

		/// <summary>
		/// Exposes the array itself, not a copy; callers that change elements change this table's
		/// filter.
		/// </summary>
		public EnumType[] Types
		{
			get
			{
				return _types;
			}
			set
			{
				_types = value;
			}
		}






		// Accessor methods have several overloaded versions, to accomodate known use cases with minimum code footprint.
		// Simple inheritence could have also been used, but this wouldn't be efficient in collateral calls for 'out' parameters.







		// Type = unique identifier
		public bool Exists(EnumType type)
		{
			// The empty code stands for the single record of a type that has no code.
			return Exists(type, "");
		}


		// Type = unique identifier (bytes)
		public bool Get(EnumType type, out byte[] bytes)
		{
			return Get(type, "", out _, out bytes);
		}

		// Type = unique identifier (doc)
		public bool Get(EnumType type, out XactDoc doc)
		{
			return Get(type, "", out _, out doc);
		}


		// Type = unique identifier (doc)
		public bool Update(EnumType type, XactDoc doc)
		{
			return Update(type, "", "", doc);
		}



		// Type = unique identifier
		public bool Delete(EnumType type)
		{
			return Delete(type, "");
		}









		// Type + Code = unique identifier
		public bool Exists(EnumType type, string code)
		{
			// The limit of 1 stops counting after the first match, since only presence matters.
			return Count(GetWhereConditions(type, code), 1) > 0;
		}



		// Type + Code {in} = unique identifier, Desc {out} (doc)
		public bool Get(EnumType type, string code, out string desc, out XactDoc doc)
		{
			// A failed read leaves doc null and returns false; a successful read still returns
			// false if the stored bytes fail to load.
			if(!Get(type, code, out desc, out byte[] bytes))
			{
				doc = null;
				return false;
			}
			doc = new XactDoc();
			// The stored data is compressed, so Load is told to decompress it.
			return doc.Load(bytes, true);
		}


		// Type is most often a code enum which we do a ToString and pass it in
		public bool Add(string type, string code, string desc, byte[] bytes)
		{
			// Instance is taken from this table, so the caller cannot insert a row for another
			// instance.
			var dataColumns = new ColumnValue[]
			{
				new ColumnValue(colInstance, Instance),
				new ColumnValue(colType, type),
				new ColumnValue(colCode, code),
				new ColumnValue(colDesc, desc),
				new ColumnValue(colData, bytes)
			};
			return Insert(dataColumns);
		}

		// Type is most often a code enum which we do a ToString and pass it in
		public bool Add(string type, string code, string desc, XactDoc doc)
		{
			// The document is compressed before the insert; if compression fails nothing is
			// written.
			if (!CompressDoc(doc, colData, out byte[] compressedDocBytes))
				return false;

			return Add(type, code, desc, compressedDocBytes);
		}



		// Type + Code = unique identifier
		public bool Update(EnumType type, string code, string desc, byte[] bytes)
		{
			// The byte overload assumes the caller has already compressed the bytes, since they
			// are stored without further work.
			return UpdateCompressedDoc(type, code, desc, bytes);
		}

		// Type + Code = unique identifier (doc)
		public bool Update(EnumType type, string code, string desc, XactDoc doc)
		{
			if (!CompressDoc(doc, colData, out byte[] compressedDocBytes))
				return false;

			return UpdateCompressedDoc(type, code, desc, compressedDocBytes);
		}

		// Type + Code = unique identifier (doc)
		protected bool UpdateCompressedDoc(EnumType type, [NotNull]string code, [CanBeNull]string desc, byte[] compressedDocBytes)
		{
			// Global Rule: When we update, we don't update 'Type', 'Code', or 'Instance'.
			var ucv = new ColumnValue[]
			{
				new ColumnValue(colDesc, desc),
				new ColumnValue(colData, compressedDocBytes)
			};

			// Counts as success only when at least one row changed, so updating a row that does
			// not exist returns false rather than adding it.
			return Update(ucv, GetWhereConditions(type, code), true) > 0;
		}





		// Type is most often a code enum which we do a ToString and pass it in
		public bool AddOrUpdate(bool? exists, EnumType type, string typeString, string code, string desc, XactDoc doc)
		{
			// A null exists costs one extra query to decide between insert and update; passing a
			// known value skips it.
			if(!exists.HasValue)
				exists = Exists(type, code);
			// typeString is used only for the insert; it must match how GetWhereConditions writes
			// the type, or the new row is not found by later calls.
			if(!exists.Value)
				return Add(typeString, code, desc, doc);
			return Update(type, code, desc, doc);
		}






		// Type + Code = unique identifier
		public bool Delete(EnumType type, string code)
		{
			// Returns false when no row matched, which also covers deleting a row that is already
			// gone.
			return Delete(GetWhereConditions(type, code)) > 0;
		}



		public override int InstanceColumn
		{
			get { return colInstance; }
		}
	}
}
