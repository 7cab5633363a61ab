/*
 * Wraps one LIVE_PROFILE element of an XactDoc tree. It stores the profile id, a stored version
 * with a transferred_out flag, and a transferred-in version with a transferred_in flag as
 * attributes read and written through the base class. Only ID has a setter; each version is
 * written together with its flag by one method, so the pair changes in a single call.
 */
using Core.Sys;
namespace Core.Data
{
	public class LiveProfileDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LIVE_PROFILE");

		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

		private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");

		private static readonly XMLTag ATTR_TRANSFERRED_OUT = XMLTagStrings.GetTag("transferred_out");

		private static readonly XMLTag ATTR_TRANSFERRED_IN = XMLTagStrings.GetTag("transferred_in");

		private static readonly XMLTag ATTR_TRANSFERRED_IN_VERSION = XMLTagStrings.GetTag("transferred_in_version");

		protected override XMLTag EleTag
		{
			get
			{
				return LiveProfileDoc.TAG_ID;
			}
		}
		public int ID
		{
			get
			{
				return base.ReadInt(LiveProfileDoc.ATTR_ID);
			}
			set
			{
				base.Write(LiveProfileDoc.ATTR_ID, value);
			}
		}
		public string StoredVersion
		{
			get
			{
				return base.ReadString(LiveProfileDoc.ATTR_VERSION);
			}
		}
		public string TransferredInStoredVersion
		{
			get
			{
				return base.ReadString(LiveProfileDoc.ATTR_TRANSFERRED_IN_VERSION);
			}
		}
		public bool TransferredIn
		{
			get
			{
				return base.ReadBool(LiveProfileDoc.ATTR_TRANSFERRED_IN);
			}
		}
		public bool TransferredOut
		{
			get
			{
				return base.ReadBool(LiveProfileDoc.ATTR_TRANSFERRED_OUT);
			}
		}
		/// <summary>
		/// The parameterless form gives an empty wrapper; LiveProfilesDoc passes such instances to
		/// the base child-navigation calls to be filled.
		/// </summary>
		public LiveProfileDoc() : base(LiveProfileDoc.TAG_ID)
		{
		}
		public LiveProfileDoc(LiveProfileDoc peer) : base(peer)
		{
		}
		public LiveProfileDoc(XactDoc parent) : base(parent, LiveProfileDoc.TAG_ID)
		{
		}
		public void Assign(LiveProfileDoc peer)
		{
			base.Assign(peer);
		}
		public void SetStoredVersion(string storedVersion, bool transferredOut)
		{
			base.Write(LiveProfileDoc.ATTR_VERSION, storedVersion);
			base.Write(LiveProfileDoc.ATTR_TRANSFERRED_OUT, transferredOut);
		}
		public void SetTransferredStoredVersion(string transferredInStoredVersion, bool transferredIn)
		{
			base.Write(LiveProfileDoc.ATTR_TRANSFERRED_IN_VERSION, transferredInStoredVersion);
			base.Write(LiveProfileDoc.ATTR_TRANSFERRED_IN, transferredIn);
		}
	}
}
