/*
 * Holds the options for a text search and wraps each hit for display. SearchCriteria stores
 * seventeen category flags, all on by default, along with word and string criteria and a search
 * string. That string is split into SearchStrings at the moment it is assigned. Two criteria are
 * equal when their strings match ignoring case and every flag and both criteria match. FoundRow
 * exposes one SearchInstance through read-only properties, and SearchNodeInfo and SearchType are
 * small value carriers.
 */
using System;
using Ixrerio.Busi.PLData;
using Core.Sys;

namespace Ixrerio.UI.PLControls {

	/// <summary>
	/// Pairs a label and a level with a SearchType; as a struct it is copied on assignment, so
	/// changing a copy's fields leaves the original unchanged.
	/// </summary>
	internal struct SearchNodeInfo {
        public string _label;
        public int _level;
        public SearchType _search;

        public SearchNodeInfo(string label, int level, SearchType search) {
            _label = label;
            _level = level;
            _search = search;
        }
	}

	/// <summary>
	/// Marks an entry either as a heading or as an instance of a given PLInstanceType; the default
	/// value has _heading false.
	/// </summary>
	internal struct SearchType {
        public bool _heading;
        public PLInstanceType _instanceType;

        public SearchType(bool heading, PLInstanceType instanceType) {
			_heading = heading;
			_instanceType = instanceType;
		}
	}
    
	/// <summary>
	/// A new instance has every category flag on, ExactPhrase and Advanced off, and SearchStrings
	/// null until SearchString is assigned.
	/// </summary>
	public class SearchCriteria : IDisposable, IEquatable<SearchCriteria> {

        // Public section

        public bool Advanced {
            get { return _advanced; }
            set { _advanced = value; }
        }

        /// <summary>
        /// Reads true only when each of the seventeen flags is on; turning off one of them, for
        /// example CmpLab, makes All false.
        /// </summary>
        public bool All {
            get { 
                return this._pl && 
                    this._globalBurdens &&
                    this._tradeBurdens &&
                    this._salesTax && 
                    this._salesTaxItemList && 
                    this._juris && 
                    this._category && 
                    this._cmpMat && 
                    this._cmpLab && 
                    this._cmpEqu && 
                    this._sptMat && 
                    this._sptLab && 
                    this._sptEqu && 
                    this._header && 
                    this._headerActivity && 
                    this._item && 
                    this._itemActivity;
            }
            // Assigning true switches every flag on, but assigning false does nothing and leaves
            // the flags as they were; SetAll(false) is what clears them.
            set {
                if (value) {
                    this._pl = value;
                    this._globalBurdens = value;
                    this._tradeBurdens = value;
                    this._salesTax = value;
                    this._salesTaxItemList = value;
                    this._juris = value;
                    this._category = value;
                    this._cmpMat = value;
                    this._cmpLab = value;
                    this._cmpEqu = value;
                    this._sptMat = value;
                    this._sptLab = value;
                    this._sptEqu = value;
                    this._header = value;
                    this._headerActivity = value;
                    this._item = value;
                    this._itemActivity = value;
                }
            }
        }

        public bool Category {
            get { return _category; }
            set { _category = value; }
        }

        public bool CmpEqu {
            get { return _cmpEqu; }
            set { _cmpEqu = value; }
        }

        public bool CmpLab {
            get { return _cmpLab; }
            set { _cmpLab = value; }
        }

        public bool CmpMat {
            get { return _cmpMat; }
            set { _cmpMat = value; }
        }

        public bool ExactPhrase {
            get { return _exactPhrase; }
            set { _exactPhrase = value; }
        }

        public bool GlobalBurdens {
            get { return _globalBurdens; }
            set { _globalBurdens = value; }
        }

        public bool Header {
            get { return _header; }
            set { _header = value; }
        }

        public bool HeaderActivity {
            get { return _headerActivity; }
            set { _headerActivity = value; }
        }

        public bool Item {
            get { return _item; }
            set { _item = value; }
        }

        public bool ItemActivity {
            get { return _itemActivity; }
            set { _itemActivity = value; }
        }

        public bool Juris
        {
            get { return _juris; }
            set { _juris = value; }
        }

        public bool PL {
            get { return _pl; }
            set { _pl = value; }
        }

        public bool SalesTax {
            get { return _salesTax; }
            set { _salesTax = value; }
        }

        public bool SalesTaxItemList
        {
            get { return _salesTaxItemList; }
            set { _salesTaxItemList = value; }
        }
        
        /// <summary>
        /// The word list is built here at assignment, so ExactPhrase must be set before
        /// SearchString; changing ExactPhrase afterwards does not rebuild the list, and a null
        /// value throws from Trim.
        /// </summary>
        public string SearchString {
            get { return _searchString; }
            set {
                _searchString = value.Trim();
                // A fresh list on every assignment means words from an earlier string never carry
                // over.
                _searchStrings = new SearchStrings();
                if (_exactPhrase) {
                    _searchStrings.Add(_searchString);
                } else {
                    // Splitting on a single space keeps empty entries, so "red  pipe" with two
                    // spaces gives "red", "", "pipe", and an empty string gives one empty entry.
                    string[] words = _searchString.Split(' ');
                    int len = words.Length;
                    if (len == 0) {
                        _searchStrings.Add(_searchString);
                    }
                    for (int i = 0; i < len; i++) {
                        _searchStrings.Add(words[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Replaced only by assigning SearchString and set to null by Dispose.
        /// </summary>
        public SearchStrings SearchStrings { get { return _searchStrings; } }

        public bool SptEqu {
            get { return _sptEqu; }
            set { _sptEqu = value; }
        }

        public bool SptLab {
            get { return _sptLab; }
            set { _sptLab = value; }
        }

        public bool SptMat {
            get { return _sptMat; }
            set { _sptMat = value; }
        }

        public SearchStringCriteria StringC {
            get { return _stringCriteria; }
            set { _stringCriteria = value; }
        }

        public bool TradeBurdens {
            get { return _tradeBurdens; }
            set { _tradeBurdens = value; }
        }

        public WordCriteria WordC {
            get { return _wordCriteria; }
            set { _wordCriteria = value; }
        }

		/// <summary>
		/// Unlike the All setter, this writes the value to all seventeen flags in either direction;
		/// ExactPhrase and Advanced are untouched.
		/// </summary>
		public void SetAll(bool val) {
			_pl = val;
			_globalBurdens = val;
			_tradeBurdens = val;
			_salesTax = val;
			_salesTaxItemList = val;
			_juris = val;
			_category = val;
			_cmpMat = val;
			_cmpLab = val;
			_cmpEqu = val;
			_sptMat = val;
			_sptLab = val;
			_sptEqu = val;
			_header = val;
			_headerActivity = val;
			_item = val;
			_itemActivity = val;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public SearchCriteria() { }

        public SearchCriteria(WordCriteria wordCriteria, SearchStringCriteria stringCriteria, string searchString) {
			_wordCriteria = wordCriteria;
			_stringCriteria = stringCriteria;
			// Assigned through the property so the word list gets built; ExactPhrase is still
			// false at this point, so the string is always split into words.
			SearchString = searchString;
		}

		public override bool Equals(object obj) {
			
			// Any object that is not a SearchCriteria, including null, compares unequal.
			SearchCriteria sc = obj as SearchCriteria;

			return sc != null && Equals(sc);
		}

		public bool Equals(SearchCriteria sc) {
			// With ignoreCase true, "Pipe" and "pipe" match, and two null strings also compare as
			// 0.
			bool searchStringMatches = string.Compare(SearchString, sc.SearchString, true) == 0;
			bool optionsMatch = 
				PL == sc.PL && 
				GlobalBurdens == sc.GlobalBurdens &&
				TradeBurdens == sc.TradeBurdens &&
				SalesTax == sc.SalesTax && 
				SalesTaxItemList == sc.SalesTaxItemList && 
				Juris == sc.Juris &&
				Category == sc.Category &&
				CmpMat == sc.CmpMat && 
				CmpLab == sc.CmpLab && 
				CmpEqu == sc.CmpEqu && 
				SptMat == sc.SptMat && 
				SptLab == sc.SptLab && 
				SptEqu == sc.SptEqu && 
				Header == sc.Header && 
				HeaderActivity == sc.HeaderActivity && 
				Item == sc.Item && 
				ItemActivity == sc.ItemActivity;

			// ExactPhrase, Advanced and the split SearchStrings take no part in the comparison, so
			// criteria that differ only in those are equal.
			return searchStringMatches && optionsMatch && WordC == sc.WordC && StringC == sc.StringC;
		}

		// Private section

		#region Private Fields

		private WordCriteria _wordCriteria;
		private SearchStringCriteria _stringCriteria;
		private string _searchString;
		private SearchStrings _searchStrings;
		private bool _exactPhrase;
		private bool _advanced;

		/// <summary>
		/// Every category starts switched on, so a new SearchCriteria covers all categories until
		/// flags are cleared.
		/// </summary>
		private bool _pl = true;
		private bool _globalBurdens = true;
		private bool _salesTax = true;
		private bool _salesTaxItemList = true;
		private bool _juris = true;
		private bool _category = true;
		private bool _cmpMat = true;
		private bool _cmpLab = true;
		private bool _cmpEqu = true;
		private bool _sptMat = true;
		private bool _sptLab = true;
		private bool _sptEqu = true;
		private bool _header = true;
		private bool _headerActivity = true;
		private bool _item = true;
		private bool _itemActivity = true;
		private bool _tradeBurdens = true;
		#endregion

		#region IDisposable

		/// <summary>
		/// The finalizer runs the same cleanup with disposing false; the only work is dropping the
		/// list reference.
		/// </summary>
		~SearchCriteria() {
			Dispose(false);
		}

		public void Dispose() {
			Dispose(true);
			// After explicit disposal the finalizer is suppressed, since it would only repeat the
			// same cleanup.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
			// Only the word list is dropped; the flags and SearchString keep their values, and
			// SearchStrings returns null until SearchString is assigned again.
			_searchStrings = null;
		}

		#endregion IDisposable
    }

    /// <summary>
    /// Every property reads through to the wrapped SearchInstance, so the row holds no data of its
    /// own and reflects later changes to that instance.
    /// </summary>
    public class FoundRow {

        /// <summary>
        /// Type, Code and Desc carry the ExcelField attribute with String format, while PLType, Doc
        /// and FieldInstances do not.
        /// </summary>
        [ExcelField(ExcelFormatType.String)]
        public string Type {
            // Shows the abbreviation that PLCommon.GetInstanceAbbr returns for the instance type
            // rather than the enum value itself.
            get { return PLCommon.GetInstanceAbbr(_searchInstance.Type); }
        }

        [ExcelField(ExcelFormatType.String)]
        public string Code {
            get { return _searchInstance.DisplayIdentifier; }
        }

        [ExcelField(ExcelFormatType.String)]
        public string Desc {
            // Uses the contents of the first field instance, or an empty string when the list is
            // empty or its first entry is null.
            get { return _searchInstance.FieldInstances.Count > 0 && _searchInstance.FieldInstances[0] != null ? _searchInstance.FieldInstances[0].FieldContents : ""; }
        }

        public PLInstanceType PLType { get { return _searchInstance.Type; } }

        public XactDoc Doc { get { return _searchInstance.Doc; } }

        public SearchFieldInstances FieldInstances { get { return _searchInstance.FieldInstances; } }

        public FoundRow(SearchInstance searchInstance){
            // The instance is stored without a null check, so a null here surfaces as an exception
            // on the first property read.
            _searchInstance = searchInstance;
        }

        private SearchInstance _searchInstance;
    }
}
