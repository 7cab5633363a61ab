/*
 * Keeps a user's per-application entries and uses the application enum's name as the key for
 * lookup and removal. It can also strip encrypted passwords from every entry.
 */
using Core.Sys;

namespace Core.Data
{
	public class UserApplicationsDoc : XactDocContainer<UserApplicationDoc>
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("APPLICATIONS");

		public UserApplicationsDoc()
			: base(TAG_ID)
		{
		}

		public UserApplicationsDoc([NotNull] UserApplicationsDoc peer)
			: base(peer)
		{
		}

		public UserApplicationsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		public void Assign([NotNull] UserApplicationsDoc peer)
		{
			base.Assign(peer);
		}

		public bool Get(ApplicationEnum application, out UserApplicationDoc doc)
		{
			return Get(application.ToString(), out doc);
		}

		public void Remove(ApplicationEnum application)
		{
			base.Remove(application.ToString());
		}

		internal void RemoveEncryptedPasswords()
		{
			UserApplicationDoc app;
			// Walks the entries with GetFirst and GetNext; an empty container skips the loop.
			if (GetFirst(out app)) {
				do {
					app.RemoveEncryptedPasswords();
				} while (GetNext(ref app));
			}
		}
	}
}
