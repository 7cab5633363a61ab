/*
 * Maps a company type and profile code to a set of request items. RequestsDoc holds
 * RequestItemsDoc children, each with a profile attribute and a staff flag, and each of those
 * holds RequestItemDoc entries with a name and a type. Get walks the sets in container order and
 * returns the first that fits. When nothing fits, it retries once with the profile code "default".
 */
using System;

using Core.Sys;
using Core.Data;

namespace Ixrerio.Data
{
    public class RequestsDoc : XactDocContainer<RequestItemsDoc>
	{
		internal static readonly XMLTag TAG_NAME             = XMLTagStrings.GetTag("REQUESTS");

		public RequestsDoc() : base(TAG_NAME)
		{
		}

		public RequestsDoc([NotNull] RequestsDoc peer) : base(peer)
		{
		}

		public RequestsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// For example, with profileCode "2T" and companyType SolveLio_Direct, only a set whose
		/// Profile contains "2T" and whose Staff is true is returned. For profileCode "5A", the
		/// first set whose Profile contains "5A" wins, whatever its Staff value.
		/// </summary>
		public RequestItemsDoc Get(CompanyTypeEnum companyType, [NotNull] string profileCode)
		{
            RequestItemsDoc doc;
            if (GetFirst(out doc))
            { do
                {
                    // Contains is a substring test, so a longer Profile that includes the
                    // requested code also matches. The staff rule below applies only when the
                    // requested code is exactly "2T".
                    if (doc.Profile.Contains(profileCode))
                    {
                        // Profile 2T is shared by several company types, so there needs to
                        // be a check on staff/non-staff
                        if (profileCode == "2T")
                        {
                            // A staff set is chosen only for the SolveLio_Direct company type, and
                            // a non-staff set is chosen for every other type.
                            if (doc.Staff == (companyType == CompanyTypeEnum.SolveLio_Direct))
                                return doc;
                        }
                        else
                        {
                            return doc;
                        }
                    }
                } while (GetNext(ref doc));
            }

            // Nothing found even for the default profile.
             if (profileCode == "default")
                return null;

            // Use the default.
            return Get(companyType, "default");
		}
	}

	public class RequestItemsDoc : XactDocContainer<RequestItemDoc>
	{
		internal static readonly XMLTag TAG_NAME             = XMLTagStrings.GetTag("REQUEST_ITEMS");
		internal static readonly XMLTag ATTR_PROFILE_CODE    = XMLTagStrings.GetTag("profile");
		internal static readonly XMLTag ATTR_STAFF           = XMLTagStrings.GetTag("staff");

		public RequestItemsDoc() : base(TAG_NAME)
		{
		}

		public RequestItemsDoc([NotNull] RequestItemsDoc peer) : base(peer)
		{
		}

		public RequestItemsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		public string Profile
		{
			get { return ReadString(ATTR_PROFILE_CODE); }
			set { Write(ATTR_PROFILE_CODE, value); }
		}

        public bool Staff
        {
            get { return ReadBool(ATTR_STAFF); }
            set { Write(ATTR_STAFF, value); }
        }

		protected override XMLTag EleTag { get { return TAG_NAME; } }

        public void Add(string name, RequestItemType type)
        {
            RequestItemDoc childDoc = new RequestItemDoc();
            childDoc.Name = name;
            childDoc.Type = type;
            Add(childDoc);
        }
        public void Add([NotNull] RequestItemDoc childDoc)
        {
            AppendChild(childDoc);
        }

       /// <summary>
       /// Profile serves as the key, so two sets with the same Profile give the same key.
       /// </summary>
       public override string GetKey()
       {
           return Profile;
       }
	}

	public class RequestItemDoc : XactDocContained
	{
		internal static readonly XMLTag TAG_NAME             = XMLTagStrings.GetTag("REQUEST_ITEM");
		internal static readonly XMLTag ATTR_ITEM_NAME       = XMLTagStrings.GetTag("name");
		internal static readonly XMLTag ATTR_ITEM_TYPE       = XMLTagStrings.GetTag("type");

		public RequestItemDoc() : base(TAG_NAME)
		{
		}

		public RequestItemDoc([NotNull] RequestItemDoc peer) : base(peer)
		{
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public string Name
		{
			get { return ReadString(ATTR_ITEM_NAME); }
			set { Write(ATTR_ITEM_NAME, value); }
		}

        public RequestItemType Type
        {
            // The type is stored as an int and cast back without checking that it names a defined
            // RequestItemType member.
            get { return (RequestItemType)ReadInt(ATTR_ITEM_TYPE); }
            set { Write(ATTR_ITEM_TYPE, (int)value); }
        }

        public void Assign([NotNull]RequestItemDoc peer)
        {
            base.Assign(peer);
        }

        public override string GetKey()
        {
            return Name;
        }
    }
}
