/*
 * Holds one fetched batch of web search results for one search type: its items, first and last web
 * page numbers, start index and spelling suggestion. The owning sub-group reads the last batch's
 * page number and start index to request the next one, and the batch serializes itself field by
 * field.
 */
using System;
using System.IO;
using Core.Sys;

namespace Core.Data.Search
{
	[Serializable]
	public class WebItemResultSet : ICustomBinarySerializable
	{
		/// <summary>
		/// All three caps are 250. GetNextWebItemStartIndex adds the Google or eBay cap to the last
		/// start index.
		/// </summary>
		public const int MAX_NEXTAG_RESULTS = 250;
		public const int MAX_EBAY_RESULTS = 250;
		public const int MAX_GOOGLE_RESULTS = 250;
		private int _firstWebPage;
		private int _lastWebPage;
		private SearchType _type;

		private SearchResultItems _searchResultItems = new SearchResultItems();
		/// <summary>
		/// The start index is 1 unless the three-argument constructor sets it; page numbers default
		/// to 0.
		/// </summary>
		private int _startIndex = 1;
		private string _alternateSpellText = string.Empty;

		public WebItemResultSet()
		{
		}

		public WebItemResultSet(int pageRepresented, SearchType type)
		{
			_firstWebPage = pageRepresented;
			_lastWebPage = pageRepresented;
			_type = type;
		}

		public WebItemResultSet(int pageRepresented, int startIndex, SearchType type)
		{
			_firstWebPage = pageRepresented;
			_lastWebPage = pageRepresented;
			_startIndex = startIndex;
			_type = type;
		}

		public int LastWebPageNumber
		{
			get
			{
				return _lastWebPage;
			}
			set
			{
				_lastWebPage = value;
			}
		}

		public int StartIndex
		{
			get
			{
				return _startIndex;
			}
			set
			{
				_startIndex = value;
			}
		}
		public int FirstWebPage
		{
			get
			{
				return _firstWebPage;
			}
			set
			{
				_firstWebPage = value;
			}
		}

		public SearchResultItems Results
		{
			get
			{
				return _searchResultItems;
			}
		}

		public string AlternateSpellText
		{
			get
			{
				return _alternateSpellText;
			}
			set
			{
				_alternateSpellText = value;
			}
		}

		public SearchType Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		public void Serialize([NotNull] BinaryWriter writer)
		{
			writer.Write(AlternateSpellText, true);
			writer.Write(FirstWebPage);
			writer.Write(LastWebPageNumber);
			writer.Write(StartIndex);
			writer.Write((int)Type);
			writer.WriteXactDoc(_searchResultItems);
		}
		/// <summary>
		/// Reads fields in Serialize's order; the type is cast from the stored int, and Results is
		/// replaced by the deserialized container.
		/// </summary>
		public void Deserialize([NotNull] BinaryReader reader)
		{
			AlternateSpellText = reader.ReadString(true);
			FirstWebPage = reader.ReadInt32();
			LastWebPageNumber = reader.ReadInt32();
			StartIndex = reader.ReadInt32();
			Type = (SearchType)reader.ReadInt32();
			_searchResultItems = reader.ReadXactDoc<SearchResultItems>();
		}
	}
}
