using System;
using System.IO;
using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Data.Search
{
	[DataContract]
	[Serializable]
	public class SearchOptionsBase : ICustomBinarySerializable
	{
		/// <summary>
		/// Defaults to USA, so options that never set a country still resolve a contents group in
		/// derived classes.
		/// </summary>
		private CountryType _countryType = CountryType.USA;
		[DataMember]
		public CountryType CountryType { get { return _countryType; } set { _countryType = value; } }

		private string _searchString;
		/// <summary>
		/// The text to search for. Never null; an empty string is returned when no value was set.
		/// </summary>
		[DataMember]
		[NotNull]
		public string SearchString { get { return this._searchString ?? (_searchString = string.Empty); } set { _searchString = value; } }

		/// <summary>
		/// Unlike the other strings, this getter has no empty-string fallback, so it returns null
		/// until it is assigned.
		/// </summary>
		private string _originalCleanSearchString;
		/// <summary>
		/// This is the search string used for popular-searches. Because the search-string could be default (or blank)
		/// over-ridden by a historical search-option, the searchstring is remembered so it is not lost
		/// </summary>
		[DataMember]
		[NotNull]
		public string OriginalCleanSearchString { get { return this._originalCleanSearchString; } set { _originalCleanSearchString = value; } }

		private string _searchCategory;
		/// <summary>
		/// The category to search in. Never null; an empty string is returned when no value was set.</summary>
		[DataMember]
		[NotNull()]
		public string SearchCategory { get { return this._searchCategory ?? (_searchCategory = string.Empty); } set { this._searchCategory = value; } }

		/// <summary>
		/// Not a data member, so it is dropped by data-contract serialization.
		/// </summary>
		public string ProfileCode { get; set; }

		[DataMember]
		[CanBeNull()]
		public string SearchSelector { get; set; }

		[DataMember]
		public decimal BeginPriceRange { get; set; }

		[DataMember]
		public decimal EndPriceRange { get; set; }

		/// <summary>
		/// Derived classes override ShouldCheckCache to decide when a cached result may be used.
		/// </summary>
		public bool CheckCache { get { return ShouldCheckCache(); } }

		protected virtual bool ShouldCheckCache()
		{
			return true;
		}

		private string _searchDepartments;
		/// <summary>
		/// The departments to search in. Never null; an empty string is returned when no value was set.</summary>
		[DataMember]
		[NotNull()]
		public string SearchDepartments { get { return this._searchDepartments ?? (_searchDepartments = string.Empty); } set { this._searchDepartments = value; } }

		/// <summary>
		/// The base type writes nothing. An override must read back exactly what it writes, in the
		/// same order.
		/// </summary>
		public virtual void Serialize(BinaryWriter writer)
		{
		}

		public virtual void Deserialize(BinaryReader reader)
		{
		}
	}
}
