/*
 * Models delimited property text as a list of Property entries. PropertyList parses tab-separated
 * "Name=Value" pairs, or a ';'-separated form, into Property objects and writes them back in the
 * tab form. Property resolves each name to a PropertyID through one static table, using a
 * lowercase reverse map built lazily on first lookup. Carrier entries double as selectable
 * profiles, with CurrentProfile choosing among them. PriceRange is a separate ordered price
 * interval with currency formatting.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// A price interval whose constructors normalise the bounds so Low never exceeds High; the
	/// single-price constructor gives a zero-width range.
	/// </summary>
	public class PriceRange : IComparable<PriceRange>, IComparable
	{
		public Double Low { get; private set; }
		public Double High { get; private set; }

		public PriceRange()
			: this(0.0, 0.0)
		{ }

		public PriceRange(Double price)
			: this(price, price)
		{ }

		/// <summary>
		/// Arguments may come in either order: (10.0, 5.0) stores Low 5.0 and High 10.0.
		/// </summary>
		public PriceRange(Double low, Double high)
		{
            Low = Math.Min(low, high);
            High = Math.Max(low, high);
		}

        #region IComparable<PriceRange> Members

        public int CompareTo(Object other)
        {
            return CompareTo((PriceRange)other);
        }

		/// <summary>
		/// Orders by Low only, so (5, 10) and (5, 20) compare as equal.
		/// </summary>
		public int CompareTo(PriceRange other)
		{
			return Low.CompareTo(other.Low);
		}

		#endregion

		[NotNull()]
		public override String ToString()
		{
			// A zero-width range prints one currency value; a wider one prints "Low - High", with
			// two decimals on each side.
			if (Low < High)
				return String.Format("{0} - {1}", SysString.FormatCurrency(Low, 2), SysString.FormatCurrency(High, 2));
			return SysString.FormatCurrency(Low, 2);
		}

	}

	/// <summary>
	/// An ordered list in which the same ID may appear more than once; the ID indexer and most
	/// helpers act on the first match only.
	/// </summary>
	public class PropertyList : List<Property>
	{
		public PropertyList()
		{ }

		public PropertyList(String properties)
		{
			this.AddMore(properties);
		}

		#region Properties

		/// <summary>
		/// Hides the List&lt;Property&gt; indexer with one that simply forwards to it, so
		/// positional access behaves as on the base list.
		/// </summary>
		public new Property this[int index]
		{
			get
			{
				return base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		public Property this[PropertyID id]
		{
			get
			{
				// return first property with this ID
				foreach (Property prop in this)
					if (prop.ID == id)
						return prop;
				return null;
			}
			set
			{
				// Setting updates the Value of the first match in place, keeping its position and
				// any later duplicates; only when no match exists is the given Property object
				// itself appended.
				Property ret = this[id];
				if (ret == null)
					// not found -- add it
					this.Add(value);
				else
					ret.Value = value.Value;
			}
		}

		/// <summary>
		/// Accepts tab-separated Name=Value pairs, or a ';'-separated form when the text holds no
		/// tab at all; null or empty text adds nothing.
		/// </summary>
		public void AddMore(String properties)
		{
			if (String.IsNullOrEmpty(properties))
				return;
			
			// handling special case of carrier names with ';' in it
			if (properties.IndexOf('\t') == -1)
			{
				// A segment with no '=' is glued back onto the one before it, so
				// "Carrier=AB;CD;Claim#=7" becomes "Carrier=AB;CD" and "Claim#=7" before being
				// rejoined with tabs. A leading segment without '=' stays alone and is dropped
				// below.
				String[] a = properties.Split(';');
				List<String> b = new List<String>();

				for (int i = 0; i < a.Length; i++)
				{
					String val = a[i];
					while ((i + 1 < a.Length) && (a[i + 1].IndexOf('=') == -1))
					{
						i = i + 1;
						val += ";" + a[i];
					}
					b.Add(val);
				}

				properties = String.Join("\t", b.ToArray());
			}

			// adding the properties
			foreach (String prop in properties.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries))
			{
				// The value is everything after the first '=', so "URL=a=b" yields "a=b". Entries
				// with no '=' or an empty name (index 0) are skipped, while unknown names are
				// still added as PropertyID.None.
				int index = prop.IndexOf('=');
				if (index > 0)
					this.Add(new Property(Property.GetIDByName(prop.Substring(0, index)), prop.Substring(index + 1)));
			}
		}

		#endregion

		#region Functions

		[NotNull()]
		public String GetValue(PropertyID id)
		{
			// A missing ID and a stored empty value both come back as an empty string.
			Property prop = this[id];
			if (prop == null)
				return String.Empty;
			return prop.Value;
		}

		/// <summary>
		/// Internal entries are always appended, so several may coexist. For other IDs, a null
		/// value, or an empty one when allowEmpty is false, removes the first match; anything else
		/// updates or appends through the ID indexer.
		/// </summary>
		public void SetValue(PropertyID id, String value, Boolean allowEmpty = true)
		{
			// if internal property just add a new internal
			if (id == PropertyID.Internal)
				this.Add(new Property(id, value));
			else if (value == null || (!allowEmpty && value.Length == 0))
				this.Remove(id);
			else
				this[id] = new Property(id, value);
		}

		public Boolean HasValue(PropertyID id, String value)
		{
			// Values are compared case-insensitively by lowercasing both sides, and every entry
			// with the ID is checked, not only the first.
			foreach (Property prop in this)
				if (prop.ID == id && String.Compare(prop.Value.ToLower(), value.ToLower()) == 0)
					return true;
			return false;
		}

		/// <summary>
		/// Removes only the first entry with the ID and then stops; later duplicates stay.
		/// </summary>
		public void Remove(PropertyID id)
		{
			for (int index = 0; index < this.Count; index++)
			{
				Property prop = base[index];
				if (prop != null && prop.ID == id)
				{
                    RemoveAt(index);
					return;
				}
			}
		}

		/// <summary>
		/// Each entry becomes Name=Value, and the entries are joined by tabs, which AddMore reads
		/// back through its tab branch. An entry with an empty Name, such as one for
		/// PropertyID.None, is written as "=value", and AddMore skips that on reading.
		/// </summary>
		public override String ToString()
		{	// should match the reverse conversion which happens in the constructor using the Properties() 'string param constructor'
			List<String> ret = new List<String>();
			foreach (Property prop in this)
			{
				ret.Add(String.Join("=", new String[] {prop.Name, prop.Value}));
			}
			return String.Join("\t", ret.ToArray());
		}

		public Int32 GetCount(PropertyID id)
		{
			Int32 count = 0;
			foreach (Property prop in this)
				if (prop.ID == id)
					++count;
			return count;
		}
		#endregion

        #region Carrier selection functions

        /// <summary>
        /// An index into the array GetProfiles returns. It starts at 0 and is not checked when set;
        /// GetProfile handles out-of-range values.
        /// </summary>
        public Int32 CurrentProfile
        { // index of the "currently selected" carrier in the Profiles array
            get;
            set;
        }

        /// <summary>
        /// Reading gives the selected profile, or null when there is no Carrier entry. Writing
        /// replaces all Carrier entries with the one value, or clears them when the value is null.
        /// </summary>
        public String Profile
        {
            get
            {
                return GetProfile(null);
            }
            set
            {
                if (value == null) SetProfiles(null);
                else SetProfiles(new String[] { value });
            }
        }

        /// <summary>
        /// Collects every Carrier entry in list order, cut to its first two characters: "ABXY"
        /// becomes "AB", while shorter values and null stay as they are.
        /// </summary>
        [NotNull()]
        public String[] GetProfiles()
        {	// Profile => Carrier.  Mapping to the InitFile Carrier section.
            List<String> ret = new List<String>();

            foreach (Property p in this)
                if (p.ID == PropertyID.Carrier)
                {
                    String profile = p.Value;
                    if (profile != null && profile.Length > 2)
                        profile = profile.Substring(0, 2);
                    ret.Add(profile);
                }

            return ret.ToArray();
        }

        /// <summary>
        /// Falls back in this order: defaultProfile when there is no Carrier entry, then the entry
        /// at CurrentProfile, then the first entry. With profiles {"AB","CD"}, CurrentProfile 1
        /// gives "CD" and CurrentProfile 5 gives "AB".
        /// </summary>
        public String GetProfile([CanBeNullAttribute()] String defaultProfile)
        {
            String[] profiles = GetProfiles();

            if (profiles.Length == 0)
                return defaultProfile;   // no selection so far.

            // Note that the precondition that 'this.CurrentProfile >= 0 &&  < this.Profiles length' is no longer assumed!
            if (CurrentProfile >= 0 && CurrentProfile < profiles.Length)
                return profiles[CurrentProfile];   // CurrentProfile is a number and not a string!

            return profiles[0];   // no other option but to return the first selection.
        }

        public void SetProfiles(String[] profiles)
        {	// Profile => Carrier.  Mapping to the InitFile Carrier section.
            // deletes the profiles if null is passed
            RemoveAll(p => p != null && p.ID == PropertyID.Carrier);
            if (profiles != null)
                foreach (String profile in profiles)
                    Add(new Property(PropertyID.Carrier, profile));
        }
        #endregion
	}

    /// <summary>
    /// A single ID/value pair. Its Name is always the table spelling for the ID, not the text it
    /// was parsed from.
    /// </summary>
    public class Property
    {
        #region Variables
        public const Int32 MaxLen = 8;
        private readonly PropertyID _id;
        private readonly String _name;

        /// <summary>
        /// Fills the lowercase name-to-ID map from _properties on first use, under a lock on the
        /// map, so concurrent first callers fill it only once. Lookups ignore case because both the
        /// keys and the queries are lowercased.
        /// </summary>
        [NotNull()]
        private static Dictionary<String, PropertyID> Names
        {
            get
            {
                lock (_names)
                {
                    if (_names.Count == 0)
                        foreach (KeyValuePair<PropertyID, String> prop in _properties)
                            _names.Add(prop.Value.ToLower(), prop.Key);
                }
                return _names;
            }
        }


        /// <summary>
        /// The one source of header names: GetNameByID reads it directly and Names inverts it, so a
        /// new PropertyID needs one entry here for both directions. Names must stay distinct
        /// ignoring case, because the inverted map is filled with Add, which throws on a duplicate
        /// key.
        /// </summary>
        static private Dictionary<PropertyID, String> _properties = new Dictionary<PropertyID, String>
		{
			{PropertyID.AssignmentType,		"AsnType"	         },
			{PropertyID.Attributes,			"Attrib"	         },
			{PropertyID.Automatic,			"Auto"		         },
			{PropertyID.BranchNum,			"BranchN"	         },
			{PropertyID.Carrier,			"Carrier"	         },
			{PropertyID.ClaimNum,			"Claim#"	         },
			{PropertyID.Correction,			"Correct"	         },
			{PropertyID.Count,				"Count"		         },
			{PropertyID.Date,				"Date"		         },
			{PropertyID.DateTime,			"DateTime"	         },
			{PropertyID.EstName,			"Estimate"	         },
			{PropertyID.ExpirationDate, 	"Expires"	         },
			{PropertyID.ExternalFile,		"ExtFile"	         },
			{PropertyID.File,				"File"		         },
			{PropertyID.FileNum, 			"FileN"		         },
			{PropertyID.From,				"From"		         },
			{PropertyID.FromProduct,		"FromPro"	         },
			{PropertyID.Internal,			"Internal"	         },
			{PropertyID.Interactive,		"Interact"	         },
			{PropertyID.Inventory,			"Invent"	         },
            {PropertyID.ItemName,	        "ItemName"	         },
            {PropertyID.Latitude,		    "lat"	             },
			{PropertyID.LockMode,			"LockMode"	         },
			{PropertyID.Longitude,			"lon"		         },
			{PropertyID.NewEstName,			"New Est."	         },
			{PropertyID.Operation,			"Opr"		         },
			{PropertyID.OriginalXnID,		"OrigXnid"	         },
			{PropertyID.PLShareKey,			"PlShrKey"	         },
			{PropertyID.PriceListName,		"PL Name"	         },
			{PropertyID.PolicyNum,			"Policy#"	         },
			{PropertyID.ReferralID,			"RefID"		         },
			{PropertyID.Revision,			"Revision"	         },
			{PropertyID.Session,			"Session"	         },
            {PropertyID.Slot,               "Slot"               },
			{PropertyID.Stamp,				"Stamp"		         },
			{PropertyID.Subject,			"Subject"	         },
			{PropertyID.To,					"To"		         },
			{PropertyID.ToProduct,			"ToPro"		         },
			{PropertyID.Transfer,			"Transfer"	         },
			{PropertyID.TransactionID,      "xnid"               },
			{PropertyID.TransactionID2,     "xnid2"              },
			{PropertyID.Update,				"Update"	         },
			{PropertyID.URL,				"URL"		         },
			{PropertyID.Validate,			"Validate"	         },
			{PropertyID.Version,			"Version"	         },
            {PropertyID.XCFile,             "File#"              },
            {PropertyID.CompanyTypes,       "CompTyps"           },
            {PropertyID.Instance,           "Instance"           },
            {PropertyID.ValuationID,        "ValID"              },
            {PropertyID.ReportID,           "ReportID"           },
            {PropertyID.ReportStamp,        "RptStamp"           },
            {PropertyID.Order,              "Order"              },
            {PropertyID.CarrierMinus,       "Carrier-"           },
            {PropertyID.ServicePackVersion, "SPVers"             },
            {PropertyID.CustomDocumentName, "CustDoc"            },
            {PropertyID.XactInfoID,         "XIFid"              },
            {PropertyID.PostalCode,         "Postal"             },
            {PropertyID.FieldItem,          "FldItem"            },
            {PropertyID.Description,        "Desc"               },
            {PropertyID.QuickReq,           "QuickReq"           },
            {PropertyID.Deletable,          "CanDel"             },
            {PropertyID.Independent,        "Independ"           },
            {PropertyID.SmallUpdateVersion, "SUVers"             },
            {PropertyID.EmptyProfile,       "EmptyPro"           },
            {PropertyID.InsuredName,        "InsuName"           },
            {PropertyID.TemporarySlot,      "TempSlot"           },
            {PropertyID.AutoComplete,       "AUTOCOMP"           },
            {PropertyID.NotExist,           "NotExist"           },
            {PropertyID.NoWarningMsg,       "NoWarnMg"           },
            {PropertyID.XCMILCountry,       "XCCntry"            },
            {PropertyID.XCMILInstance,      "XCInstnc"           },
            {PropertyID.XCMILLuceneVersion, "XCLVers"            },
            {PropertyID.XactNetCompanyTypes,"CompType"           },
            {PropertyID.Required,           "Required"           },
            {PropertyID.Active,             "Active"             },
            {PropertyID.ItemDate,           "ItemDate"           },
            {PropertyID.Xm8OriginalFilename, "OrigFile"           },
            {PropertyID.MinRev,              "MinRev"             },
            {PropertyID.MaxRev,              "MaxRev"             },
            {PropertyID.AutoRename,          "AutoRen"            },
            {PropertyID.SmartObjectStamp,    "SMStamp"            },
            {PropertyID.SuiteIDs,            "SuiteIDs"           },
            {PropertyID.DeadlineDate,        "ReqDate"            },
            {PropertyID.ForceProcess,        "ForcePrc"           },
            {PropertyID.DateOfLoss,          "LossDate"           },
            {PropertyID.Xm8TransactionId,    "Xm8TxnID"           },
            {PropertyID.MsrReqCN,            "MsrReqCN"           },
            {PropertyID.PropUse,             "PropUse"            },
            {PropertyID.AppointmentDate,     "ApptDate"           },
            {PropertyID.DocType,             "DocType"            },
            // The header names of the members Core.Busi.SmartObjects (151) added: the tree holds none
            // of them, so they are chosen in the style of the names above.
            {PropertyID.TypeSubtype,         "TypeSub"            },
            {PropertyID.Code,                "Code"               },
            {PropertyID.TableName,           "TblName"            },
            {PropertyID.StatusIntendedProfile, "StatProf"         },
            {PropertyID.EstimatingXnID,      "EstXnid"            },
            {PropertyID.EsXnID,              "EsXnid"             },
            {PropertyID.SourceFile,          "SrcFile"            },
            {PropertyID.InventoryFilename,   "InvFile"            },
            {PropertyID.ProtocolVersion,     "ProtVers"           },
            {PropertyID.Handling,            "Handling"           },
            {PropertyID.ExternalControl,     "ExtCtrl"            },
            {PropertyID.ScenarioTest,        "ScenTest"           },
            {PropertyID.ACIFVersion,         "ACIFVers"           },
            {PropertyID.AcsOperation,        "AcsOpr"             },
            {PropertyID.IPAddress,           "IPAddr"             },
            {PropertyID.BaselineRcvValue,    "BaseRcv"            },
            // The header names of the members Ixrerio.Rpt.DataParse (050) added: the tree holds none
            // of them, so they are chosen in the style of the names above.
            {PropertyID.AnalyticsTrackingID, "AnlTrkID" },
            {PropertyID.Application, "App" },
            {PropertyID.ClaimContractID, "ClmCtrID" },
            {PropertyID.ClaimNumber, "ClaimNo" },
            {PropertyID.ContractorID, "CtrID" },
            {PropertyID.CorrectedCnt, "CorrCnt" },
            {PropertyID.DestinationApplication, "DestApp" },
            {PropertyID.Error_Group, "ErrGrp" },
            {PropertyID.InsuredClaimantLast, "InsLast" },
            {PropertyID.ORFileIndicator, "ORFile" },
            {PropertyID.OrderOnlineURL, "OrdURL" },
            {PropertyID.OrigTransactionID, "OrigTxn" },
            {PropertyID.OutgoingStatus, "OutStat" },
            {PropertyID.PrivateUsersProperty4, "PrvUsr4" },
            {PropertyID.ProjCode, "ProjCode" },
            {PropertyID.PropertyRefID, "PropRef" },
            {PropertyID.RIBranch, "RIBranch" },
            {PropertyID.RIFileNumber, "RIFileN" },
            {PropertyID.SenderBranch, "SndBrnch" },
            {PropertyID.SenderFile, "SndFile" },
            {PropertyID.ServiceType, "SvcType" },
            {PropertyID.Source, "Source" },
            {PropertyID.SourceApplication, "SrcApp" },
            {PropertyID.Special1, "Special1" },
            {PropertyID.UsersProperty1, "UsrProp1" },
            {PropertyID.UsersProperty2, "UsrProp2" },
            // The header names of the members Ixrerio.MP.XactNet (112) added: the tree holds none of them, so they
            // are chosen in the style of the names above.
            {PropertyID.ClaimType, "ClmType" },
            {PropertyID.MsgFor, "MsgFor" },
            {PropertyID.OrderState, "OrdState" },
		};

        static private Dictionary<String, PropertyID> _names = new Dictionary<String, PropertyID>();

        #endregion

        #region Constructor
        /// <summary>
        /// Parses exactly one name=value pair. Text with no '=', or with more than one (such as
        /// "a=b=c"), gives PropertyID.None, an empty Name and a null Value. " carrier=XY" yields ID
        /// Carrier with Name "Carrier" and Value "XY".
        /// </summary>
        public Property([NotNull()] String property)
        {
            String[] split = property.Split(new char[] { '=' });
            if (split.Length == 2)
            {
                _id = GetIDByName(split[0]);
                _name = GetNameByID(_id);
                Value = split[1];
            }
            else
            {
                _id = PropertyID.None;
                _name = String.Empty;
            }
        }

        /// <summary>
        /// Name comes from the table, so IDs missing from it, None among them, get an empty Name.
        /// </summary>
        public Property(PropertyID id, String value)
        {
            _id = id;
            _name = GetNameByID(_id);
            Value = value;
        }
        #endregion

        public String Name { get { return _name; } }
        public PropertyID ID { get { return _id; } }
        public String Value { get; set; }

        #region Static
        /// <summary>
        /// Trims and lowercases the name before the lookup, so " CLAIM# " resolves to ClaimNum; a
        /// null or unknown name gives PropertyID.None.
        /// </summary>
        public static PropertyID GetIDByName([CanBeNullAttribute()] String name)
        {
            PropertyID ret;
            if (name != null && Names.TryGetValue(name.Trim().ToLower(), out ret))
                return ret;
            return PropertyID.None;
        }

        [CanBeNullAttribute()]
        public static String GetNameByID(PropertyID id)
        {
            String ret;
            if (_properties.TryGetValue(id, out ret))
                return ret;
            return String.Empty;
        }

        /// <summary>
        /// Left-aligns the name in an eight-character field followed by one space: (Carrier, "AB")
        /// gives "Carrier  AB". Longer names are not cut, and None yields an empty string whatever
        /// the value.
        /// </summary>
        public static String GetString(PropertyID prop, String value)
        {
            if (prop == PropertyID.None)
                return String.Empty;
            return String.Format("{0,-8} {1}", GetNameByID(prop), value);
        }

        /// <summary>
        /// Splits any address into the user name and the XactNet Address component parts
        /// </summary>
        /// <param name="address">the address that is passed in of the form "user@xnaddress
        /// which can be split into user and xnAddress.
        /// Any address that is not of the form user@ can be considered as only XactNet Address
        /// and will be put in the "xnAddress"</param>
        /// <param name="user">This will be the "user" portion of the address before the '@'
        /// It will be empty if the form of the address is not of the form user@</param>
        /// <param name="xnAddr">This is the XactNet Address portion of the address after the '@'</param> 
        public static void SplitXactNetAddress(String address, out String user, out String xnAddr)
        {
            user = "";
            xnAddr = "";
            if (String.IsNullOrEmpty(address))
                return;
            // Splits at the last '@', so "a@b@node" gives user "a@b" and address "node". "@node"
            // leaves the user empty, and "joe@" leaves the address empty.
            int pos = address.LastIndexOf('@');
            if (pos == -1)
            {
                xnAddr = address;
                return;
            }

            if (pos > 0)
                user = address.Substring(0, pos);
            if (pos < address.Length - 1)
                xnAddr = address.Substring(pos + 1);
        }// SplitXactNetAddress()
        #endregion
    }
}
