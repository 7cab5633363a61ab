/*
 * Holds per-profile account-disabled reasons and profile-less role entries as XML elements under a
 * parent document. The container looks up each reason entry by its profile code. Because of that,
 * Add merges a new reason into the entry already kept for that profile instead of adding a second
 * entry. Role entries are looked up by their code.
 */
using Core.Sys;

namespace Core.Data
{
	public class AccountDisabledReasonsDoc : XactDocContainer<AccountDisabledReasonDoc>
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DISABLED_REASONS");

		public AccountDisabledReasonsDoc()
			: base(TAG_ID)
		{
		}

		public AccountDisabledReasonsDoc([NotNull] AccountDisabledReasonsDoc peer)
			: base(peer)
		{
		}

		public AccountDisabledReasonsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		public void Assign([NotNull] AccountDisabledReasonsDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Merges by bitwise OR instead of replacing. If the profile already holds reason value 1
		/// and value 4 is added, the stored value becomes 5. An unknown profile gets a new entry
		/// with only the given reason.
		/// </summary>
		public void Add(string profileCode, UserAccountDisabledReason reason)
		{
			AccountDisabledReasonDoc disabledReasonDoc;
			if (Get(profileCode, out disabledReasonDoc)) {
				disabledReasonDoc.Reason |= reason;
			} else {
				Add(new AccountDisabledReasonDoc { Profile = profileCode, Reason = reason });
			}
		}
	}

	public class AccountDisabledReasonDoc : XactDocContained
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DISABLED_REASON");

		private static readonly XMLTag ATTR_REASON = XMLTagStrings.GetTag("reason");
		private static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("profile");

		public AccountDisabledReasonDoc()
			: base(TAG_ID)
		{
		}

		public AccountDisabledReasonDoc([NotNull] AccountDisabledReasonDoc peer)
			: base(peer)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		[NotNull]
		public string Profile
		{
			get { return ReadString(ATTR_PROFILE); }
			set { Write(ATTR_PROFILE, value); }
		}

		[NotNull]
		public UserAccountDisabledReason Reason
		{
			// Stored as a plain integer attribute, so the combined flag value survives the round
			// trip through the cast.
			get { return (UserAccountDisabledReason)ReadInt(ATTR_REASON); }
			set { Write(ATTR_REASON, (int) value); }
		}

		public void Assign([NotNull] AccountDisabledReasonDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// The profile code is the key that the container's Get matches, which is what lets Add
		/// find an existing entry.
		/// </summary>
		public override string GetKey()
		{
			return Profile;
		}
	}

	public class RoleDoc : XactDocContained
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PROFILE_LESS_ROLE");
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

		public RoleDoc()
			: base(TAG_ID)
		{
		}

		public RoleDoc(RoleDoc peer)
			: base(peer)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		public string Code
		{
			get { return ReadString(ATTR_CODE); }
			set { Write(ATTR_CODE, value); }
		}

		public void Assign(RoleDoc peer)
		{
			base.Assign(peer);
		}

		public override string GetKey()
		{
			return Code;
		}
	}
}
