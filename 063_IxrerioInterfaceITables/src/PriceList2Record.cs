/*
 * Wraps a price list document (PLDoc) whose PLInfo holds the list's header values. While no doc is
 * held, most getters fall back to the base values. Once a doc exists, either loaded or created on
 * first Doc access from the current property values, those getters read PLInfo instead. Setters
 * write both places. ToData saves the doc, if there is one, to bytes inside a PriceListData.
 * FromData rebuilds the doc from those bytes and then loads the remaining values from the data.
 */
namespace Ixrerio.Interface.ITables
{
    using System.Runtime.Serialization;
    using Core.Interface.IDatabase;
    using Core.Sys;
    using Ixrerio.Data.PLDoc;
    using PLKey = Jalterel.Core.Pricelist.PLKey;

	#region // PriceList2Record
	public class PriceList2Record : PriceList2SelectionItem
	{
        #region constructor

        public PriceList2Record()
		{ }

		/// <summary>
		/// The copy gets its own PLDoc filled through CloneReferenceFrom, not the peer's instance.
		/// </summary>
		public PriceList2Record(PriceList2Record peer)
            : base(peer)
		{
			if (peer == null)
				return;

			if (peer._doc != null)
			{
				_doc = new PLDoc();
				_doc.CloneReferenceFrom(peer._doc);
			}
		}

		/// <summary>
		/// The base starts with nulls, zeros and false; LoadFromDoc then fills the base values from
		/// the doc's PLInfo.
		/// </summary>
		public PriceList2Record(PriceListKey key, PLDoc doc)
            : base(key, null, null, false, null, null, null, 0, null, null, null, 0)
		{
            LoadFromDoc(doc);
        }

		private PLDoc _doc;
        #endregion constructor;

        #region properties
        public PLDoc Doc
		{
			get
			{
				// While building, _doc is still null, so LoadDocFromProperties reads the base
				// values through the property getters.
				if (_doc == null)
					_doc = GetDocFromProperties();
				return _doc;
			}
        }

        [DataMember]
        public override string Name
        {
            // Reads from the doc once one exists and from the base only before that; the
            // properties below follow the same pattern.
            get { return _doc != null ? _doc.PLInfo.Name : base.Name; }
            set
            {
                // Touching Doc may first build the doc from the properties, which already include
                // the new base value; PLInfo is then assigned again.
                base.Name = value;
                Doc.PLInfo.Name = value;
            }
        }

        [DataMember]
        public override string Culture
        {
            get { return _doc != null ? _doc.PLInfo.Culture : base.Culture; }
            set
            {
                base.Culture = value;
                Doc.PLInfo.Culture = value;
            }
        }

        [DataMember]
        public override string ProfileCode
        {
            get { return _doc != null ? _doc.PLInfo.ProfileCode : base.ProfileCode; }
            set
            {
                base.ProfileCode = value;
                Doc.PLInfo.ProfileCode = value;
            }
        }

        [DataMember]
        public override string Description
        {
            get { return _doc != null ? _doc.PLInfo.Desc : base.Description; }
            set
            {
                base.Description = value;
                Doc.PLInfo.Desc = value;
            }
        }

        [DataMember]
        public override bool FendanexPricing
        {
            get { return _doc != null ? _doc.PLInfo.FendanexPricing : base.FendanexPricing; }
            set
            {
                base.FendanexPricing = value;
                Doc.PLInfo.FendanexPricing = value;
            }
        }

        [DataMember]
        public override string AssignmentStamp
        {
            get { return _doc != null ? _doc.PLInfo.AssignmentStamp : base.AssignmentStamp; }
            set
            {
                base.AssignmentStamp = value;
                Doc.PLInfo.AssignmentStamp = value;
            }
        }

        [DataMember]
        public override XWDateTime Created
        {
            get { return _doc != null ? _doc.PLInfo.Created : base.Created; }
            set
            {
                base.Created = value;
                Doc.PLInfo.Created = value;
            }
        }

        [DataMember]
        public override XWDateTime Modified
        {
            get { return _doc != null ? _doc.PLInfo.Modified : base.Modified; }
            set
            {
                base.Modified = value;
                Doc.PLInfo.Modified = value;
            }
        }

        [DataMember]
        public override int CurrencyID
        {
            get { return _doc != null ? _doc.PLInfo.Currency : base.CurrencyID; }
            set
            {
                base.CurrencyID = value;
                Doc.PLInfo.Currency = value;
            }
        }

        [DataMember]
        public override string Version
        {
            // Version, Note and SalesTaxesModified have no base fallback: they read null until a
            // doc exists, and setting one creates the doc.
            get { return (_doc != null) ? _doc.PLInfo.Version : null; }
            set { Doc.PLInfo.Version = value; }
        }

        [DataMember]
        public override string Note
        {
            get { return (_doc != null) ? _doc.PLInfo.Note : null; }
            set { Doc.PLInfo.Note = value ?? string.Empty; } // PLInfoDoc.Note takes no null (nor does the doc built in LoadDocFromProperties)
        }

        [DataMember]
        public override XWDateTime SalesTaxesModified
        {
            get { return (_doc != null) ? _doc.PLInfo.SalesTaxesModified : null; }
            set { Doc.PLInfo.SalesTaxesModified = value; }
        }

        [DataMember]
        public override int Flags
        {
            get { return _doc != null ? _doc.PLInfo.Flags : base.Flags; }
            set
            {
                base.Flags = value;
                Doc.PLInfo.Flags = value;
            }
        }
		#endregion properties

		#region compare

		public override int Compare(ITableKey other, FieldsToCompareEnum fields, System.StringComparison comparisonType = System.StringComparison.Ordinal)
		{
			// With All fields, a non-PriceList2Record sorts before this one (+1), and the docs are
			// compared first. Any other field choice goes straight to the base comparison.
			if (fields == FieldsToCompareEnum.All)
			{
				var otherPl = other as PriceList2Record;
				if (otherPl == null)
					return +1;

				var ix = InstanceKey.CompareXactDocs(_doc, otherPl._doc);
				if (ix != 0)
					return ix;
			}

			return base.Compare(other, fields, comparisonType);
		} 
		#endregion

		#region transferHelper
		/// <summary>
		/// Fills the transfer data object from this object.in this case, this is a conversion more than 
		/// a copy/clone.
		/// </summary>
		/// <param name="data"></param>
		public bool ToData(out PriceListData data, out string reason)
		{
			byte[] bytes = null;
			// When no doc is held, bytes stay null and the data carries only the selection values.
			if (_doc != null)
			{
				if (!_doc.Save(out bytes, true))
				{
					data = null;
					reason = _doc.LastErrorMsg;
					return false;
				}
			}

			// Passes this record as the selection item, so the data takes the base values together
			// with the bytes.
			data = new PriceListData(this, bytes);
			reason = null;
			return true;
		}

		public bool FromData(PriceListData data, out string reason)
		{
			// Clearing _doc makes the next Doc access build a fresh doc from the current
			// properties before Load replaces its content. When DocBytes is null, no doc is
			// created and only LoadFrom applies.
			_doc = null;

			if (data.DocBytes != null && !Doc.Load(data.DocBytes, true))
			{
				reason = Doc.LastErrorMsg;
				return false;
			}

			LoadFrom(data);

			reason = null;
			return true;
		}

        /// <summary>
        /// Fill this object from passed in documents.
        /// </summary>
        public void LoadFromDoc(PLDoc doc)
        {
            // AssignmentStamp is not copied into the base here, so the base keeps its old value
            // while the getter reads it from the doc.
            if (doc == null)
                return;

            var pli = doc.PLInfo;
            base.Name = pli.Name;
            base.Culture = pli.Culture;
            base.ProfileCode = pli.ProfileCode;
            base.Description = pli.Desc;
            base.FendanexPricing = pli.FendanexPricing;
            base.Created = pli.Created;
            base.Modified = pli.Modified;
            base.CurrencyID = pli.Currency;
            base.Version = pli.Version;
            base.Note = pli.Note;
            base.SalesTaxesModified = pli.SalesTaxesModified;
            base.Flags = pli.Flags;

            _doc = doc;
        }

        private PLDoc GetDocFromProperties()
        {
            var doc = new PLDoc();
            LoadDocFromProperties(doc);
            return doc;
        }

        private void LoadDocFromProperties(PLDoc doc)
        {
            var pli = doc.PLInfo;
            pli.Name = Name;
            pli.Culture = Culture;
            pli.ProfileCode = ProfileCode;
            pli.Desc = Description;
            pli.FendanexPricing = FendanexPricing;
            pli.AssignmentStamp = AssignmentStamp;
            pli.Created = Created;
            pli.Modified = Modified;
            pli.Currency = CurrencyID;
            pli.Version = Version;
            // Note is never left null in PLInfo; a null Note becomes an empty string, as in the
            // Note setter.
            pli.Note = Note ?? string.Empty;
            pli.SalesTaxesModified = SalesTaxesModified;
            pli.Flags = Flags;
        }
        #endregion transferHelper
    }
	#endregion // priceList2Record
}
