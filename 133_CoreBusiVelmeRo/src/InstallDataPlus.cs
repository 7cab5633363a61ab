/*
 * Holds the install and licensing state for the running product and fills its product and
 * selection lists from the core tables. Initialize resets the flags, the lists and the installed
 * versions, then reads the key code, the app ID and the app name. BuildProductList builds
 * ProductList from KeyCodeProductsDoc, while AddCurrentProducts rebuilds it from stored config
 * documents. SelectAll then builds SelectionList from ProductList and the profile table. Save
 * writes KeyCodeProductsDoc back to instance data and brings the shared profile-version table in
 * line with it. Instance methods reach the tables through the ICoreState given to the constructor.
 */
#region

using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.Sys;

#endregion

namespace Core.Busi.VelmeRo
{
	public class InstallDataPlus : InstallData
	{
		private const int ScopeSuiteID = 205;

		private readonly ICoreState _coreState;

		public InstallDataPlus([NotNull] ICoreState coreState)
		{
			_coreState = coreState;
			Initialize(InstallFlags.None, null, null);
		}

		/// <summary>
		/// Always returns true. Callers can run it again to clear ProductList and SelectionList and
		/// to re-read the key code and app identity.
		/// </summary>
		public bool Initialize(InstallFlags flags, string profilesToInstall, int? numLicenses)
		{
			Flags = flags;
			ProfilesToInstall = profilesToInstall;
			NumLicenses = numLicenses;
			ProductList.Clear();
			SelectionList.Clear();

			VersionData.ResetInstalledVersions();
			ICoreTables coreTables = _coreState.CoreTables;

			StandardVersionInfo standardVersionInfo = new StandardVersionInfo();
			// IsOnlyStandardVersion changes only when Load succeeds; if Load fails it keeps its
			// earlier value.
			if (standardVersionInfo.Load(coreTables))
			{
				IsOnlyStandardVersion = standardVersionInfo.IsOnlyStandardVersion;
			}

			KeyCode = IniFileRecord.GetCDKey(coreTables) ?? "";
			AppID = GetAppID(coreTables);
			AppName = GetAppName(coreTables);
			return true;
		}

		public static int GetAppID(ICoreTables coreTables)
		{
			return BuildType.GetLicensedProductID(coreTables.InstanceProduct);
		}

		public static string GetAppName(ICoreTables coreTables)
		{
			return ApplicationData.GetProductBuildName(BuildType.GetLicensedProduct(coreTables.InstanceProduct), (InstanceType) (-1));
		}

		/// <summary>
		/// Appends entries for the listed application types whose suite is allowed in the current
		/// version and present in the profile table. The switch breaks out to the Add for those
		/// types, and continue skips every other type.
		/// </summary>
		public void AddHiddenToSelectionList()
		{
			ICoreTables coreTables = _coreState.CoreTables;
			IProfileVersions profileVersions = coreTables.Shared.ProfileVersions;
			IProfile profileData = coreTables.Profile;

			ProfileRecord profileRec;
			foreach (ProductData prodData in ProductList)
			{
				if (profileVersions.AllowedInCurrentVersion(prodData.SuiteID)
					&& profileData.Get(prodData.SuiteID, out profileRec)
					)
				{
					switch (profileRec.Application)
					{
						case ApplicationEnum.VIEWER:
						case ApplicationEnum.MATERIAL:
						case ApplicationEnum.APP_EX:
						case ApplicationEnum.APP_DIRECT:
						case ApplicationEnum.APP_I_C:
						case ApplicationEnum.APP_I_C_IND:
						case ApplicationEnum.APP_I_P:
						case ApplicationEnum.APP_I_T:
						case ApplicationEnum.R2K:
						case ApplicationEnum.APP_LEARN:
							break;
						default:
							continue;
					}
					// Hidden entries carry LicenseCount.Zero and false, unlike SelectAll's
					// entries, which carry the product's total and true.
					SelectionList.Add(prodData.SuiteID, LicenseCount.Zero, false);
				}
			}
		}
		public void AddCurrentProducts()
		{
			ProductList.Clear();
			// Keyed by suite ID, so licenses from several configs or versions merge into one
			// ProductData per suite, which come out in suite ID order.
			SysSortedList<int, ProductData> existingProductCodes = new SysSortedList<int, ProductData>();
			// When uninstalling the standard-only build, the configs of every installed version
			// are read; otherwise only the current config is read.
			if (ApplicationData.Uninstalling && IsOnlyStandardVersion)
			{
				AddProductCodesForAllVersions(existingProductCodes);
			}
			else
			{
				AddProductCodesForThisVersion(existingProductCodes);
			}

			foreach (ProductData rProductData in existingProductCodes.Values)
			{
				ProductList.Add(rProductData);
			}
		}
		/// <summary>
		/// Returns false with the loader's reason only when pvData is null and loading it fails.
		/// Otherwise reason is null and the list is rebuilt.
		/// </summary>
		public bool BuildProductList([CanBeNull] ProfileVersionData pvData, [CanBeNull] out string reason)
		{
			ProductList.Clear();

			if (pvData == null)
			{
				pvData = new ProfileVersionData();
				if (!pvData.Load(_coreState, out reason))
				{
					return false;
				}
			}
			ICoreTables coreTables = _coreState.CoreTables;
			ProfileMethods profileMethods = coreTables.ProfileMethods;
			IProfileVersions profileVersions = coreTables.Shared.ProfileVersions;
			// Sets Product List AppIDs and Expiration Dates to Current
			foreach (KeyCodeProductDoc rProduct in KeyCodeProductsDoc)
			{
				// TotalAltaBexLicenses is recorded for the ScopeSuiteID product even when the
				// filter below then leaves that product out of ProductList.
				if (rProduct.ID == ScopeSuiteID)
				{
					TotalAltaBexLicenses = rProduct.Assigned.Add(rProduct.Unassigned);
				}
				// A product is listed only if its suite ID is allowed, permitted in the current
				// version, and not already current in a newer restaurant install.
				if (profileMethods.IsAllowedSuiteID(rProduct.ID)
					&& profileVersions.AllowedInCurrentVersion(rProduct.ID)
					&& !IsCurrentInPreviousVersion(rProduct.ID, pvData)
					)
				{
					ProductData newRec = new ProductData
					{
						SuiteID = rProduct.ID,
						LatchDate = rProduct.LatchDate,
						Licenses = new LicenseCounts(rProduct.Assigned, rProduct.Unassigned)
					};

					ProductList.Add(newRec);
				}
			}
			// Must run after the list is filled, because it copies licenses between entries
			// already in ProductList.
			ReSetInstallsIfHistorical();
			reason = null;
			return true;
		}

		/// <summary>
		/// With productsOnly set, only system profiles are selected. Hidden application types are
		/// appended afterward in both cases.
		/// </summary>
		public void SelectAll(bool productsOnly)
		{
			SelectionList.Clear();
			ICoreTables coreTables = _coreState.CoreTables;
			IProfileVersions profileVersions = coreTables.Shared.ProfileVersions;
			IProfile profileData = coreTables.Profile;

			foreach (ProductData productData in ProductList)
			{
				int suiteID = productData.SuiteID;
				ProfileRecord profileRec;
				// only add it if it's allowed in the current version and 
				// already in the profile file
				if (profileVersions.AllowedInCurrentVersion(suiteID)
					&& profileData.Get(suiteID, out profileRec))
				{
					if (!productsOnly || profileRec.IsSystemProfile)
					{
						SelectionList.Add(suiteID, productData.Licenses.Total, true);
					}
				}
			}
			AddHiddenToSelectionList();
		}
		/// <summary>
		/// Both writes are attempted even if the first one fails; the result is true only if
		/// neither failed.
		/// </summary>
		public bool Save()
		{
			int errCount = 0;

			if (KeyCodeProductsDoc != null)
			{
				KeyCodeProductsDoc.LastModified = new XWDateTime(true);
				if (!_coreState.CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.KeyCodeProducts, KeyCodeProductsDoc))
				{
					++errCount;
				}
			}

			if (!SaveAllowedProfileVersions())
			{
				++errCount;
			}

			return errCount == 0;
		}

		/// <summary>
		/// Makes the shared profile-version table match the allowed versions in KeyCodeProductsDoc.
		/// Versions missing from the table are added, and versions with a different expiration date
		/// are updated. Versions and suite IDs absent from the document are deleted. Each failure
		/// is counted and the loop goes on. Returns true without writing anything when there is no
		/// document or no allowed-versions part.
		/// </summary>
		private bool SaveAllowedProfileVersions()
		{
			AllowedProfileVersionsDoc allowedDoc = KeyCodeProductsDoc == null ? null : KeyCodeProductsDoc.AllowedProfileVersions;
			if (allowedDoc == null)
			{
				return true;
			}

			Dictionary<int, Dictionary<string, XWDateTime>> dValues = new Dictionary<int, Dictionary<string, XWDateTime>>();
			SetValuesFromDoc(dValues, allowedDoc);

			Dictionary<int, Dictionary<string, XWDateTime>> cValues = new Dictionary<int, Dictionary<string, XWDateTime>>();
			SetValuesFromDoc(cValues, ProfileVersionData.GetCurrentAllowed(_coreState.CoreTables.Shared));

			ISharedTables shared = _coreState.CoreTables.Shared;
			IProfileVersions profileVersions = shared.ProfileVersions;
			bool changed = false;
			int errCount = 0;
			foreach (int key in dValues.Keys)
			{
				Dictionary<string, XWDateTime> dValue = dValues[key];
				Dictionary<string, XWDateTime> cValue;
				if (cValues.TryGetValue(key, out cValue))
				{
					foreach (KeyValuePair<string, XWDateTime> pair in dValue)
					{
						XWDateTime date;
						if (!cValue.TryGetValue(pair.Key, out date))
						{
							changed = true;
							if (!AddOrUpdateRec(key, pair.Key, pair.Value, _coreState, false))
							{
								++errCount;
							}
						}
						else if (date != pair.Value)
						{
							changed = true;
							if (!AddOrUpdateRec(key, pair.Key, pair.Value, _coreState, true))
							{
								++errCount;
							}
						}
					}
					foreach (string version in cValue.Keys)
					{
						if (!dValue.ContainsKey(version))
						{
							changed = true;
							if (!profileVersions.Delete(key, version))
							{
								++errCount;
							}
						}
					}
				}
				else
				{
					foreach (KeyValuePair<string, XWDateTime> pair in dValue)
					{
						changed = true;
						if (!AddOrUpdateRec(key, pair.Key, pair.Value, _coreState, false))
						{
							++errCount;
						}
					}
				}
			}
			foreach (int key in cValues.Keys)
			{
				if (!dValues.ContainsKey(key))
				{
					changed = true;
					// A null version deletes every version row for that suite ID.
					if (!profileVersions.Delete(key, null))
					{
						++errCount;
					}
				}
			}
			// The versions.ini timestamp is written when at least one add, update or delete was
			// attempted, even if that step failed.
			if (changed)
			{
				XWDateTime date = new XWDateTime(true);
				string dt = XWDateTime.ToDb(date);
				if (!shared.IniFile.AddOrUpdate(null, "versions.ini", "Profile Versions", "Last Modified", dt))
				{
					++errCount;
				}
			}

			return errCount == 0;
		}

		/// <summary>
		/// Fills values as suite ID, then version, then expiration date. It keeps only versions
		/// whose base minor version equals BASE_MINOR_VERSION and whose expiration date is empty or
		/// not before the cutoff. A repeated version overwrites the earlier date.
		/// </summary>
		private static void SetValuesFromDoc(Dictionary<int, Dictionary<string, XWDateTime>> values, AllowedProfileVersionsDoc doc)
		{
			DateTime dtNow = DateTime.Now;
			XWDateTime today = new XWDateTime(dtNow.Year, dtNow.Month, dtNow.Day);
			// The cutoff is tomorrow's date, so a version that expires today is dropped. Run on
			// day 10, an expiration of day 10 fails the check and day 11 passes.
			today = today.AddDays(1);

			int baseMinor;
			SysConvert.StringToInt(BuildNo.BASE_MINOR_VERSION, out baseMinor);

			ProfileVersionDoc pDoc;
			AllowedVersionDoc aDoc;
			if (doc.ProfileVersions.GetFirst(out pDoc))
			{
				do
				{
					if (pDoc.AllowedVersions.GetFirst(out aDoc))
					{
						do
						{
							int minor = default(int);
							if (VersionData.GetBaseMinorVersion(aDoc.ActualVersion, out minor) && minor == baseMinor)
							{
								if (aDoc.ExpirationDate.IsEmpty || aDoc.ExpirationDate >= today)
								{
									Dictionary<string, XWDateTime> tempDic;
									if (!values.TryGetValue(pDoc.ID, out tempDic))
									{
										tempDic = new Dictionary<string, XWDateTime>();
										values.Add(pDoc.ID, tempDic);
									}
									if (!tempDic.ContainsKey(aDoc.ActualVersion))
									{
										tempDic.Add(aDoc.ActualVersion, aDoc.ExpirationDate);
									}
									else
									{
										tempDic[aDoc.ActualVersion] = aDoc.ExpirationDate;
									}
								}
							}
						} while (pDoc.AllowedVersions.GetNext(ref aDoc));
					}
				} while (doc.ProfileVersions.GetNext(ref pDoc));
			}
		}

		private static bool AddOrUpdateRec(int id, string version, XWDateTime expirationDate, ICoreState coreState, bool update)
		{
			ProfileVersionsRecord rec = new ProfileVersionsRecord
			{
				ID = id,
				Version = version,
				ExpirationDate = expirationDate
			};
			if (update)
			{
				return coreState.CoreTables.Shared.ProfileVersions.Update(id, version, rec);
			}
			return coreState.CoreTables.Shared.ProfileVersions.Add(rec);
		}

		/// <summary>
		/// True only for a non-system RESTAURANT profile known to pvData that has an installed
		/// record marked current whose version CompareVersions ranks above the running version.
		/// </summary>
		private bool IsCurrentInPreviousVersion(int id, [CanBeNull] ProfileVersionData pvData)
		{
			SharedProfileRecord rSharedRec;
			if (pvData == null || pvData.SharedRecs == null || !pvData.SharedRecs.TryGetValue(id, out rSharedRec) || rSharedRec == null)
			{
				return false;
			}

			if (rSharedRec.IsSystemProfile)
			{
				return false;
			}

			if (rSharedRec.Application != ApplicationEnum.RESTAURANT)
			{
				return false;
			}

			InstalledProfileRecord[] records = _coreState.CoreTables.InstalledProfile.Get(null, id);
			foreach (InstalledProfileRecord record in records)
			{
				if (record.IsCurrent && VersionData.CompareVersions(VersionData.CurrentVersionActualValue, pvData.StoredToActualVersion(record.Version)) < 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// In a historical version, the licenses of the historical suite's entry replace those of
		/// the AppID entry. If the historical suite has no entry, the AppID entry gets a new empty
		/// LicenseCounts.
		/// </summary>
		private void ReSetInstallsIfHistorical()
		{
			if (VersionData.IsHistoricalVersion)
			{
				LicenseCounts lCounts = new LicenseCounts();
				int hID = _coreState.CoreTables.ProfileMethods.HistoricalSuiteID;
				foreach (ProductData prodData in ProductList)
				{
					if (prodData.SuiteID == hID)
					{
						lCounts = prodData.Licenses;
						break;
					}
				}
				foreach (ProductData prodData in ProductList)
				{
					if (prodData.SuiteID == AppID)
					{
						prodData.Licenses = lCounts;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Maps a config license's application to an installed system-profile suite ID. Returns -1
		/// when the shared profiles can't be read or no installed record is valid. In a historical
		/// version RESTAURANT is matched as R2K, and R2K candidates must also have a Folder equal
		/// to the actual version.
		/// </summary>
		private int ConfigApplicationToSuiteID(ApplicationEnum application, string storedVersion)
		{
			bool isHistoricalVersion;
			string actualVersion = VersionData.StoredVersionToActual(storedVersion, out isHistoricalVersion);
			ICoreTables coreTables = _coreState.CoreTables;
			SharedRecs sharedRecs;
			if (!coreTables.Shared.SharedProfile.GetRecs(out sharedRecs))
			{
				return -1;
			}
			ApplicationEnum appToMatch = application;
			switch (application)
			{
				case ApplicationEnum.RESTAURANT:
					if (isHistoricalVersion)
					{
						appToMatch = ApplicationEnum.R2K;
					}
					break;
			}

			List<int> suiteIDList = new List<int>();
			// first get all the viable suite IDS
			foreach (SharedProfileRecord sharedProfileRec in sharedRecs.Values)
			{
				if (sharedProfileRec.Application == appToMatch && sharedProfileRec.IsSystemProfile)
				{
					if (!isHistoricalVersion || appToMatch != ApplicationEnum.R2K || sharedProfileRec.Folder == actualVersion)
					{
						suiteIDList.Add(sharedProfileRec.ID);
					}
				}
			}
			foreach (int suiteID in suiteIDList)
			{
				InstalledProfileRecord[] instProfileRec = coreTables.InstalledProfile.Get(storedVersion, suiteID);
				if (instProfileRec != null)
				{
					foreach (InstalledProfileRecord rInstalledProfileRec in instProfileRec)
					{
						// The first installed record that passes IsValid for the current Uninstall
						// setting wins, in the order of the shared records.
						if (rInstalledProfileRec.IsValid(Uninstall))
						{
							return rInstalledProfileRec.ID;
						}
					}
				}
			}
			return -1;
		}
		private void AddConfigToProductList(string storedVersion, ConfigDoc configDoc, SysSortedList<int, ProductData> productList)
		{

			// Unless this is a license install, a config with no installed code adds nothing.
			if (!LicenseInstall && (configDoc.InstalledCode.Length == 0))
			{
				return;
			}
			LicenseDoc lDoc;
			if (configDoc.Licenses.GetFirst(out lDoc))
			{
				ProductData prodData = null;
				do
				{
					if (lDoc.Application == ApplicationEnum.VIEWER && Uninstall)
					{
						// In a do-while loop, continue still runs GetNext, so skipping a viewer
						// license during uninstall moves on to the next license rather than ending
						// the loop.
						continue;
					}
					int suiteID = ConfigApplicationToSuiteID(lDoc.Application, storedVersion);
					if (suiteID != -1)
					{
						if (!productList.TryGetValue(suiteID, out prodData))
						{
							prodData = new ProductData
							{
								SuiteID = suiteID
							};
							productList.Add(suiteID, prodData);
						}
						prodData.Licenses.AddToTotal(lDoc.Allowed);
					}
				} while (configDoc.Licenses.GetNext(ref lDoc));
			}
		}

		/// <summary>
		/// Collects each distinct version from all installed records and reads the config stored
		/// under each one.
		/// </summary>
		private void AddProductCodesForAllVersions(SysSortedList<int, ProductData> productList)
		{
			ICoreTables coreTables = _coreState.CoreTables;
			KeyList versions = new KeyList();
			InstalledProfileRecord[] installedRecords = coreTables.InstalledProfile.Get(null, -1);
			foreach (InstalledProfileRecord rInstalledProfileRecord in installedRecords)
			{
				versions.AddIfNotExists(rInstalledProfileRecord.Version);
			}

			ConfigDoc cDoc;
			IConfig productConfig = coreTables.Config;

			string storedVersion = productConfig.Version;
			try
			{
				foreach (string version in versions)
				{
					// The shared config object is switched to each version in turn. The finally
					// block restores the original version so later reads see the current config.
					productConfig.Version = version;
					if (productConfig.Get(out cDoc))
					{
						AddConfigToProductList(productConfig.Version, cDoc, productList);
					}
				}
			}
			finally
			{
				productConfig.Version = storedVersion;
			}
		}

		private void AddProductCodesForThisVersion(SysSortedList<int, ProductData> productList)
		{
			ICoreTables coreTables = _coreState.CoreTables;
			IConfig productConfig = coreTables.Config;
			ConfigDoc cDoc;
			if (productConfig.Get(out cDoc))
			{
				AddConfigToProductList(productConfig.Version, cDoc, productList);
			}
		}
	}
}
