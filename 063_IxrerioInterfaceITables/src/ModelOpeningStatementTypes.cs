/*
 * Types for model opening statements: a profile-and-name key, a selection row, a record that
 * tracks edits to its text, and paged query parameters.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Interface.ITables
{
	[DataContract]
	public class ModelOpeningStatementKey
	{
		[DataMember]
		public string Profile { get; set; }

		[DataMember]
		public string Name { get; set; }

		public ModelOpeningStatementKey() { }

		public ModelOpeningStatementKey(string profile, string name)
		{
			Profile = profile;
			Name = name;
		}

		/// <summary>
		/// Joins profile and name with a pipe; for example, ("P1", "Std") gives "P1|Std", and a
		/// null part renders as an empty string.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}|{1}", Profile, Name);
		}
	};

	public class ModelOpeningStatementSelectionItem
	{
		public string Profile { get; set; }

		public string Name { get; set; }
	};

	public class ModelOpeningStatementRecord
	{
		private string _text;
		private readonly string _originalText;
		private readonly DateTime _originalLastModified;

		public ModelOpeningStatementRecord(string text, DateTime lastModified)
		{
			_text = text;
			_originalText = text;
			LastModified = lastModified;
			_originalLastModified = lastModified;
		}

		/// <summary>
		/// true gives an empty-string text and false gives null; both get DateTime.MinValue as the
		/// last-modified time.
		/// </summary>
		public ModelOpeningStatementRecord(bool empty) : this(empty ? string.Empty : null, DateTime.MinValue) { }

		public string Text
		{
			get { return _text; }
			// Setting the text back to the text given at construction restores the original time;
			// any other value stamps the current time. For example, built with "A" at t0, setting
			// "B" gives now and setting "A" again gives t0.
			set
			{
				_text = value;
				LastModified = _text == _originalText ? _originalLastModified : DateTime.Now;
			}
		}

		public DateTime LastModified { get; private set; }
	};

	public class ModelOpeningStatementPagedQueryParams : PagedQueryParams
	{
		public ModelOpeningStatementPagedQueryParams()
		{
		}

		public ModelOpeningStatementPagedQueryParams(ModelOpeningStatementPagedQueryParams toCopy) : base(toCopy)
		{
			OrderBy = toCopy.OrderBy;
			// The array is assigned by reference, so the copy and the source share the same array
			// of profiles.
			ProfilesToSearch = toCopy.ProfilesToSearch;
		}

		public ModelOpeningStatementOrderByEnum OrderBy { get; set; }

		public string[] ProfilesToSearch { get; set; }

		/// <summary>
		/// A parameter object of another type sorts as -1; otherwise only OrderBy is compared.
		/// </summary>
		protected override int OnCompareTo(PagedQueryParams other)
		{
			ModelOpeningStatementPagedQueryParams m = other as ModelOpeningStatementPagedQueryParams;
			return m == null ? -1 : OrderBy.CompareTo(m.OrderBy);
		}
	};
}
