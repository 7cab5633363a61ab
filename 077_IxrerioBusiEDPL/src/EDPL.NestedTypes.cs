using System;
using System.Linq;
using System.Text;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.EDPL
{
	public partial class EDPL : CSEDPLExchange
	{		
		public enum ReturnValue
		{
			IDP_PL_ASK_FORM_OKALL,
			IDP_PL_ASK_FORM_CANCELALL,
			IDP_PL_OK,
			IDP_PL_CANCEL,
			// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
			Cancel,
			Cancelled,
			Delete,
			Ignore,
			Try,
		};	

		public delegate void OpenPLAskUserView(EDPL edpl, DuplicateCheckObject duplicateObj, DuplicateCheck duplicateCheck);

#if false // Out: no caller; written against another version: it casts the whole PLDoc to a supporting event and
          // names GetPriceList/AskOpenPriceList, which no version of EDPL holds (ReflectChangesInPriceListAsync does this job).
        private void ModifyPriceListSuppEvent( string priceListCode, 
                                                PLDoc plDoc, 
                                                Ixrerio.Data.ProjDoc.SuppEventDoc suppEventDoc, 
                                                System.Action<string> errorHandler,
                                                System.Action onComplete)
		{
            // Whichever of these casts succeeds selects the ModifyPL overload below. If none does,
            // nothing is modified and success stays false.
            MaterialSupportingEventDoc matCmpDoc = plDoc as MaterialSupportingEventDoc;
            EquipmentSupportingEventDoc equCmpDoc = plDoc as EquipmentSupportingEventDoc;
            LaborSupportingEventDoc labCmpDoc = plDoc as LaborSupportingEventDoc;

			PriceList priceList = GetPriceList(priceListCode);
			bool locked = false;	//don't unlock it if was locked already
						
			// A null answer counts as no, like an explicit no. It ends with onComplete only
			// and reports no error.
			System.Action<bool?> proceed = delegate(bool? result) {
                    if (!result.GetValueOrDefault(false))
                    {
                        SysAction.RunAction(onComplete);
						return;
                    }
					// A failed lock reports its reason through errorHandler and still calls
					// onComplete, so the caller is told once either way.
					LockPriceListIfNeeded(locked, priceListCode, priceList, delegate(bool lockSuccess, PriceList lockedPriceList, string reason) {
                        if(!lockSuccess)
                        {
                            SysAction.RunAction(errorHandler, RS.EWD2_REASON(RS.EWD2_ERR_MODIFYING_SUP_EVENT, reason));
                            SysAction.RunAction(onComplete);
                            return;
                        }
                        bool success = false;
                        if (matCmpDoc != null)
                        {
                            success = Ixrerio.Busi.Transfer.TransferSupportingEventDoc.ModifyPL(lockedPriceList, suppEventDoc, matCmpDoc, true, null, false);
                        }
                        else if (labCmpDoc != null)
                        {
                            success = Ixrerio.Busi.Transfer.TransferSupportingEventDoc.ModifyPL(lockedPriceList, suppEventDoc, labCmpDoc, true, null, false);
                        }
                        else if (equCmpDoc != null)
                        {
                            success = Ixrerio.Busi.Transfer.TransferSupportingEventDoc.ModifyPL(lockedPriceList, suppEventDoc, equCmpDoc, true, null, false);
                        }
						// FinishEditingPriceList gets the list only when ModifyPL succeeded, and
						// null otherwise.
						FinishEditingPriceList(priceListCode, success ? lockedPriceList : null, delegate(bool success2, string reason2) {
                            OpenEditedPriceListAndComplete(priceListCode, success2, reason2, errorHandler, onComplete);
                        });
					});
				};
			if (priceList == null)
			{
				AskOpenPriceList(priceListCode, delegate(bool? result) { proceed(result); });
			}
			else
			{
				proceed(true);
			}
        }
#endif
    }

    /// <summary>
    /// Pairs one postal code with the jurisdictions kept for it.
    /// </summary>
    public class ZipCodeJurisdictions
    {
        public JurisdictionList Jurisdictions;
        public String ZipCode;
    }

    public class ZipCodeFormatter
    {
        /// <summary>
        /// Only a six-character code gets a space after the third character, e.g. "A1B2C3" becomes
        /// "A1B 2C3". Any other length, including a code already holding the space, comes back
        /// unchanged.
        /// </summary>
        public static String InsertCanadianDelimiter([NotNull] String zip)
        {
            if (zip.Length == 6)
            {
                zip = zip.Insert(3, " ");
            }
            return zip;
        }
    }

    /// <summary>
    /// Ordered list of jurisdiction names. Equality and hashing both go through Text, so lists with
    /// the same names in the same order are equal.
    /// </summary>
    public class JurisdictionList : IEquatable<JurisdictionList>
    {
        public const String JURISDICTION_SEPARATOR = "|";

        private readonly KeyList _jurisdictions = new KeyList();

        public JurisdictionList()
        {
        }

        public JurisdictionList([NotNull] string jurisdiction)
        {
            Text = jurisdiction;
        }

        /// <summary>
        /// The id of the jurisdiction's price list, as Ixrerio.MP.Proj's tax jurisdiction rows store it;
        /// not part of equality.
        /// </summary>
        public string JurisdictionId { get; set; }

        [NotNull]
        public String Text
        {
            // Names are joined with "|", e.g. A and B give "A|B". An empty list returns
            // RS.GLOBAL_NONE instead of "", so equality treats it like a list holding exactly that
            // text.
            get
            {
                var jurisdictionString = new StringBuilder();
                foreach (String jurisdiction in _jurisdictions)
                {
                    if (jurisdictionString.Length > 0)
                    {
                        jurisdictionString.Append(JURISDICTION_SEPARATOR);
                    }
                    jurisdictionString.Append(jurisdiction);
                }

                if (jurisdictionString.Length == 0)
                {
                    return RS.GLOBAL_NONE;
                }

                return jurisdictionString.ToString();
            }
            set
            {
                // Only the first character of the separator is used for splitting.
                Array = value.Split(JURISDICTION_SEPARATOR[0]);
            }
        }

        [NotNull]
        private String[] Array
        {
            get
            {
                return _jurisdictions.ToArray();
            }
            // Empty pieces from leading, trailing or doubled separators are dropped, e.g. "A||B|"
            // yields A and B. Unlike Add, duplicates are kept.
            set
            {
                _jurisdictions.Clear();
                foreach (var jurisdiction in value)
                {
                    //don't add a empty string
                    if (jurisdiction.Length > 0)
                    {
                        _jurisdictions.Add(jurisdiction);
                    }
                }
            }
        }

        /// <summary>
        /// Single-field view: none for an empty list, the name itself for one entry, RS.MULT for
        /// two or more.
        /// </summary>
        [NotNull]
        public String SmartFieldText
        {
            get
            {
                if (_jurisdictions == null || _jurisdictions.Count == 0)
                {
                    return RS.GLOBAL_NONE;
                }
                else if (_jurisdictions.Count == 1)
                {
                    return (string)_jurisdictions[0];
                }
                else
                {
                    return RS.MULT;
                }
            }
            set
            {
                // RS.MULT stands for the current several values, so setting it leaves the list as
                // it is. Any other text becomes one name and is not split on "|".
                if (value == RS.MULT)
                {
                    return;
                }
                else if (value == RS.GLOBAL_NONE || value.Length == 0)
                {
                    _jurisdictions.Clear();
                }
                else
                {
                    _jurisdictions.Clear();
                    _jurisdictions.Add(value);
                }
            }
        }

        public int Count
        {
            get
            {
                return _jurisdictions.Count;
            }
        }

        public void Clear()
        {
            _jurisdictions.Clear();
        }

        public void Add(string jurisdiction)
        {
            if (!_jurisdictions.Contains(jurisdiction))
            {
                _jurisdictions.Add(jurisdiction);
            }
        }

        public bool Contains(string jurisdiction)
        {
            return _jurisdictions.Contains(jurisdiction);
        }

        public String[] ToArray()
        {
            return Array;
        }

        /// <summary>
        /// Null checks cast to object so they do not call this operator again.
        /// </summary>
        public static bool operator ==(JurisdictionList a, JurisdictionList b)
        {
            if ((object)b == null)
            {
                return (object)a == null;
            }
            if ((object)a == null)
            {
                return false;
            }
            return a.Text == b.Text;
        }

        public static bool operator !=(JurisdictionList a, JurisdictionList b)
        {
            if ((object)b == null)
            {
                return !((object)a == null);
            }
            if ((object)a == null)
            {
                return true;
            }
            return a.Text != b.Text;
        }

        public override bool Equals(object o)
        {
            var parameter = o as JurisdictionList;
            // This null test uses the overloaded operator, which returns before reading Text.
            return parameter != null && Equals(parameter);
        }

        public bool Equals([NotNull] JurisdictionList other)
        {
            return Text == other.Text;
        }

        /// <summary>
        /// Hashing Text keeps equal lists on equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return Text.GetHashCode();
        }
    }

    public class XactContentsCatDesc
    {
        public XactContentsCatDesc(string code, string desc)
        {
            this.Code = code;
            this.Desc = desc;
        }
        public string Code { get; set; }
        public string Desc { get; set; }
    }
}
