/*
 * Wraps an InstallDataPlus built from the same core state with the Security base's encryption
 * helpers. AddProduct decrypts a product code into a KeyCodeProductDoc and appends it to
 * KeyCodeProductsDoc. SetEncryptionKey checks a code against the stored key code and marks every
 * selection for output. GetSelectionCodes encrypts each marked selection into newline-terminated
 * codes.
 */
#region

using Core.Data;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.Sys;
using Core.Data.Res;

#endregion

namespace Core.Busi.VelmeRo
{
	public class SecureInstallData : Security
	{
		[NotNull] private ICoreState _coreState;
		[NotNull] public InstallDataPlus InstallDataPlus;

		public SecureInstallData([NotNull] ICoreState coreState)
		{
			_coreState = coreState;
			InstallDataPlus = new InstallDataPlus(_coreState);
		}

		public InstallDataPlus Data
		{
			get
			{
				return InstallDataPlus;
			}
		}

		public bool AddProduct(string code, [CanBeNull] out KeyCodeProductDoc doc, [CanBeNull] out string reason)
		{
			LicenseCount licenses;
			LicenseCount unlimitedLicenses;
			int id;
			int expDays;
			// Requires KeyCodeProductsDoc to be non-null. A failed decrypt leaves the document
			// unchanged and returns the resource message.
			if (!DecryptProductData(Data.KeyCodeProductsDoc.AllowedProfileVersions, code, out id, out expDays, out licenses, out unlimitedLicenses))
			{
				reason = RS.COULD_NOT_DECRYPT_PRODUCT_DATA;
				doc = null;
				return false;
			}
			LicenseCounts lCounts = new LicenseCounts(licenses, unlimitedLicenses);

			// LatchDate is the date taken from the key plus the decoded day count; with expDays of
			// 30 it falls 30 days after that date.
			doc = new KeyCodeProductDoc
			{
				ID = id,
				LatchDate = new XWDateTime(GetDateFromKey(), SaveFormat.Date).AddDays(expDays),
				Assigned = lCounts.Assigned,
				Unassigned = lCounts.Unassigned
			};
			Data.KeyCodeProductsDoc.Add(doc);
			reason = null;
			return true;
		}

		public bool SetEncryptionKey(string code)
		{
			// The key is reset before decrypting, and selections are marked only when the
			// decrypted value equals Data.KeyCode.
			ResetKey();
			string keyCode;
			if (Decrypt(code, out keyCode))
			{
				if (keyCode == Data.KeyCode)
				{
					foreach (SelectionData selection in Data.SelectionList)
					{
						selection.IncludeInCodes = true;
					}
					return true;
				}
			}
			return false;
		}

		private void AppendToSelectionCodes(int id, LicenseCount licenses, ref string codes)
		{
			ICoreTables coreTables = _coreState.CoreTables;
			if (id != 46)
			{
				if (Data.IsOnlyStandardVersion || (coreTables.ProfileMethods.IsAllowedSuiteID(id)))
				{
					string selCode;
					// In a historical version, the AppID entry is encrypted under the historical
					// suite ID.
					if (VersionData.IsHistoricalVersion && (id == Data.AppID))
					{
						selCode = EncryptSelectionData(coreTables.ProfileMethods.HistoricalSuiteID, licenses);
					}
					else
					{
						selCode = EncryptSelectionData(id, licenses);
					}
					codes += selCode;
					codes += '\n';
				}
			}
		}
		// Builds the encrypted selection codes for each selected product
		internal string GetSelectionCodes()
		{
			string selectedCodes = "";
			foreach (SelectionData selection in Data.SelectionList)
			{
				if (selection != null)
				{
					if (selection.IncludeInCodes)
					{
						// Unlimited licenses are encoded as a count of one.
						AppendToSelectionCodes(selection.SuiteID, selection.Licenses.IsUnlimited ? LicenseCount.One : selection.Licenses, ref selectedCodes);
					}
				}
			}
			return selectedCodes;
		}
	}
}
