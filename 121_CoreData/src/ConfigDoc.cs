/*
 * Stores installation and licensing settings as attributes of a CONFIG element, with a lazily
 * created LicensesDoc child holding a LicenseDoc per application. Properties read and write
 * attributes through the base document's Read and Write helpers, and license queries go through
 * the Licenses property so the child exists before use. CopyLicenses moves license counts from
 * this configuration into another one, adding allowances per application and then zeroing the
 * source.
 */
using System;
using Core.Sys;

namespace Core.Data				
{
	// ------------------------------------------------------------
	// Holds the configuration for this estimating application
	public class ConfigDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID  = XMLTagStrings.GetTag("CONFIG");

		private static readonly XMLTag ATTR_INST_CODE = XMLTagStrings.GetTag("installed_code");
		private static readonly XMLTag ATTR_SER_NUM = XMLTagStrings.GetTag("serial_number");
		private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
		private static readonly XMLTag ATTR_LAST_CONNECTION = XMLTagStrings.GetTag("last_connection");
		private static readonly XMLTag ATTR_CONNECT_INTERVAL	= XMLTagStrings.GetTag("connect_interval"); // in DAYS
		private static readonly XMLTag ATTR_ADDRESS_ERROR = XMLTagStrings.GetTag("address_error");
		private static readonly XMLTag ATTR_MAX_USERS     = XMLTagStrings.GetTag("max_users");
		private static readonly XMLTag ATTR_ACCOUNT_NUMBER = XMLTagStrings.GetTag("account_num");

		public ConfigDoc()
			: base(TAG_ID)
		{
			CheckCRC = true;
		}

		public ConfigDoc(ConfigDoc peer)
			: base(peer)
		{
			CheckCRC = true;
		}

		public ConfigDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
			CheckCRC = true;
		}

		protected override XMLTag EleTag	{ get { return TAG_ID; } }

		public string InstalledCode
		{
			get { return ReadString(ATTR_INST_CODE); }
			set { Write(ATTR_INST_CODE, value); }
		}

		public XWDateTime LastConnection
		{
			get
			{
				XWDateTime lastConnection;
				// When ReadDateTime fails, MinValue is returned so the getter still yields a date.
				if (ReadDateTime(ATTR_LAST_CONNECTION, out lastConnection))
				{
					return lastConnection;
				}
				return XWDateTime.MinValue;
			}
			set { Write(ATTR_LAST_CONNECTION, value); }
		}

		public int ConnectInterval
		{
			get { return ReadInt(ATTR_CONNECT_INTERVAL); }
			set { Write(ATTR_CONNECT_INTERVAL, value); }
		}

		public bool ConnectionRequired
		{
			get
			{
				if(this.LastConnection.IsEmpty)
				{
					return true;
				}

				// The due date is the last connection plus ConnectInterval days; for a last
				// connection on the 1st and an interval of 30, a connection is required once
				// todaysDate compares later than the 31st.
				XWDateTime nextConnectionDate = this.LastConnection.AddDays(this.ConnectInterval);
				XWDateTime todaysDate = new XWDateTime(true, SaveFormat.TimeZone);

				return nextConnectionDate < todaysDate;
			}
		}

		public string StoredVersion
		{
			get { return ReadString(ATTR_VERSION); }
			set { Write(ATTR_VERSION, value); }
		}

		public string OldSerialNumber
		{
			get { return ReadString(ATTR_SER_NUM); }
		}

		public int XactNetAddressError
		{
			get { return ReadInt(ATTR_ADDRESS_ERROR); }
			set { Write(ATTR_ADDRESS_ERROR, value); }
		}

		private LicensesDoc _licenses;

		public LicensesDoc Licenses
		{
			get 
			{
				// Created on first access with this document as parent; DestroySubElements clears
				// it so the next access builds a new one.
				if (_licenses == null)
				{
					_licenses = new LicensesDoc(this);
				}
				return _licenses; 
			}
			set 
			{ 
				if (_licenses == null)
				{
					_licenses = new LicensesDoc(this);
				}
				// The setter copies the contents of value into the existing child instead of
				// replacing the reference.
				_licenses.Assign(value); 
			}
		}

		public int OldMaxUsers
		{
			get { return ReadInt(ATTR_MAX_USERS); }
			set { Write(ATTR_MAX_USERS, value); }
		}

		public string OldAccountNumber
		{
			get { return ReadString(ATTR_ACCOUNT_NUMBER); }
			set { Write(ATTR_ACCOUNT_NUMBER, value); }
		}

		public void Assign(ConfigDoc peer)
		{
			base.Assign(peer);
		}

		protected override void DestroySubElements()
		{
			_licenses = null;
		}

		public LicenseCount GetLoginLicenses()
		{
			return GetAllowed(ApplicationEnum.Jalterel);
		}

		public LicenseCount GetAllowed(ApplicationEnum app)
		{
			LicenseDoc doc;
			// An application with no license yields LicenseCount.Zero.
			if (Licenses.Get(app, out doc))
			{
				return doc.Allowed;
			}

			return LicenseCount.Zero;
		}

		public LicenseDoc GetOrAddLicenseDoc(ApplicationEnum app)
		{
			LicenseDoc licenseDoc;
			if (!Licenses.Get(app, out licenseDoc))
			{
				licenseDoc = new LicenseDoc();
				licenseDoc.Application = app;

				Licenses.Add(licenseDoc);
			}

			return licenseDoc;
		}

		public bool CopyLicenses(ConfigDoc to, bool replace)
		{
			try
			{
				// With replace set, each target license is trimmed to zero assignments and set to
				// zero allowed before copying; SetAllowed refuses a count below the assignment
				// count, so trimming must come first.
				if (replace)
				{
					LicenseDoc clearDoc;
					if (to.Licenses.GetFirst(out clearDoc))
					{
						do
						{
							clearDoc.LicenseAssignments.Trim(LicenseCount.Zero, null, null);
							if (!clearDoc.SetAllowed(LicenseCount.Zero))
								return false;
						}
						while (to.Licenses.GetNext(ref clearDoc));
					}
				}

				LicenseDoc thisDoc;
				if (Licenses.GetFirst(out thisDoc))
				{
					do
					{
						LicenseDoc doc;
						// An existing limited target receives the sum, so a target allowing 5 and
						// a source allowing 3 become 8 after trimming assignments to fit; an
						// unlimited target is left alone, and a missing one gets a copy of the
						// source license.
						if (to.Licenses.Get(thisDoc.Application, out doc))
						{
							if (!doc.Allowed.IsUnlimited)
							{
								// existing doc and the existing is not unlimited
								LicenseCount newValue = doc.Allowed.Add(thisDoc.Allowed);

								doc.LicenseAssignments.Trim(newValue, null, null);

								if (!doc.SetAllowed(newValue))
									return false;
							}
						}
						else
						{
							doc = new LicenseDoc(thisDoc);
							to.Licenses.Add(doc);
						}

						// The source license is then emptied and set to zero, so its allowance is
						// moved rather than duplicated.
						thisDoc.LicenseAssignments.Trim(LicenseCount.Zero, null, null);

						if (!thisDoc.SetAllowed(LicenseCount.Zero))
							return false;
					}
					while (this.Licenses.GetNext(ref thisDoc));
				}
			}
			catch
			{
				// Any exception, like a refused SetAllowed above, yields false; changes already
				// made to either document before that point stay in place.
				return false;
			}
			return true;
		}
	}
}
