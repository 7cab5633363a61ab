/*
 * Chooses the email composer from the installed Outlook version: a major version of 15 or more
 * gets the interop composer, and anything else falls back to MAPI.
 */
using System.Text.RegularExpressions;
using Core.Sys;

namespace Ixrerio.Busi.Email {
	public class EmailComposerFactory {

		public IEmailComposer MakeEmailComposer() {
			var versionResult = GetMajorVersion(Jalterel.MSOffice.OutlookInfo.Version);
			if (versionResult.IsSuccess && versionResult.Value >= 15) {
				return new InteropEmailComposer();
			}
			return new MAPIEmailComposer();
		}

		private Result<int> GetMajorVersion(string version) {
			if (version == null) {
				return Result<int>.Fail("null version is disallowed");
			}
			
			// Only leading digits count, so "16.0.1" yields 16, while a null, empty or non-numeric
			// string fails and leads to MAPI.
			var match = Regex.Match(version, "^\\d+");
			
			if (!match.Success) {
				return Result<int>.Fail();
			}

			return Result<int>.OK(int.Parse(match.Value));
		}

	}
}
