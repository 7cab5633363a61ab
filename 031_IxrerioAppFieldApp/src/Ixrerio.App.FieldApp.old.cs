using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;


namespace Ixrerio.App.FieldApp
{
	/// <summary>
	/// The MigrateEngine lets you migrate Ixrerio data between two
	/// different versions on Ixrerio such as between 26D
	/// ("by 'previous'")	and 26E ("by 'new'").
	/// </summary>
	/// <remarks>Note that though we're referring to old or
	/// previous tables from old Ixrerio versions of to new tables
	/// from the new Ixrerio, it is perfectly valid for both the
	/// old and new tables to be the same if the intended
	/// purpose is just to move to a different drive or location.			
	/// </remarks>
	public partial class MigrateEngine : IDisposable
	{
		/// <summary>
		/// Migrate the Ixrerio Report Template doc table from the Ixrerio release
		/// represented by appTables to the Ixrerio release represented by
		/// second table to the second.
		/// </summary>
		/// <returns>Returns true if all applicable records were stored
		/// into the second table.
		/// </returns>
		/// <param name="migrateParams">migrate parms</param>
		private bool MigrateReports([NotNull] MigrateParams migrateParams, [NotNull] MigrateStats stats)
		{
			var prevTable = (RpttmpdocsPrevious)GetSimpleTable(MigrateTableEnum.Reports, migrateParams.OldTables);
			if (prevTable == null)
			{
				return true;
			}
			var	newTable	= (IReportTemplateDoc)GetTargetTable(MigrateTableEnum.Reports, migrateParams.NewTables, false);

			var newKeys = new Dictionary<string, bool>();
			List<ReportTemplateSelectionItem> allKeys;
			if (newTable.AllKeys(false, out allKeys))
			{
				foreach (ReportTemplateSelectionItem item in allKeys)
				{
					newKeys.Add(item.Name.Trim().ToUpper(), item.Permanent);
				}
			}

			DateTime modified = DateTime.MinValue;
			DataRowCollection rows;
			if (prevTable.GetDataRows(out rows))
			{
				int	doIndex	= -1;
				var templateTypeList = new Core.Data.TemplateType().TemplateTypeList;
				for (int i = 0; i < rows.Count; i++)
				{
					bool	success			= false;
					bool	alreadyExists	= false;
					string	errorMsg		= String.Empty;
					DataRow dr				= rows[i];
					if (dr == null)
					{
						continue;
					}

					if (doIndex == -1)
					{
						doIndex = dr.Table.Columns.IndexOf("doc");
					}
					string name	= dr.ColumnAsString("name").Trim();						
					try
					{
						if (_params.SkipExisting)
						{
							// We only need to check ourself if we're skipping existing
							// records, otherwise the DAL will throw an exception if the
							// record already exists.
							alreadyExists = newKeys.ContainsKey(name.ToUpper());
						}
						if (!alreadyExists && newKeys.ContainsKey(name.ToUpper()))
						{
							alreadyExists = newKeys[name.ToUpper()];
						}
						if (!alreadyExists)
						{
							byte[]	buffer		= prevTable.Decompress(dr.ColumnAsBlob("doc"), doIndex, out modified);
							var		reportDoc	= new ReportDoc();
							reportDoc.LoadFromBuffer(buffer);

							var rec = new ReportTemplateDocRec
							{
								Name = name,
								Permanent = false,
								Type = templateTypeList.GetEnumValue(dr.ColumnAsString("type").Trim()),
								Desc = dr.ColumnAsString("description"),
								Doc = reportDoc
							};

							success = newTable.Add(rec, ref errorMsg);
							if (!success && newKeys.ContainsKey(name.ToUpper()))
							{
								// Could be updated user template
								success = newTable.Update(name, rec);
							}
						}
					}
					catch (Exception e)
					{
						errorMsg	= e.Message;
						success		= false;
					}

					FinishOne(name, success, alreadyExists, stats, errorMsg, migrateParams);
				}
			}

			return stats.Failed == 0;
		}

		/// <summary>
		/// Migrate the Ixrerio Roles table from the Ixrerio release
		/// represented by appTables to the Ixrerio release represented by
		/// second table to the second.
		/// </summary>
		/// <returns>Returns true if all applicable records were stored
		/// into the second table.
		/// </returns>
		/// <param name="migrateParams">migrate parms</param>
		private bool MigrateRoles([NotNull] MigrateParams migrateParams, [NotNull] MigrateStats stats)
		{
			var	newTable	= (IRole)GetTargetTable(MigrateTableEnum.Roles, migrateParams.NewTables, true);

			return MigrateRoles(migrateParams, stats, newTable);
		}

		/// <summary>
		/// Migrate the Ixrerio Roles table from the Ixrerio release
		/// represented by appTables to the Ixrerio release represented by
		/// second table to the second for a specified IRole table.
		/// </summary>
		/// <returns>Returns true if all applicable records were stored
		/// into the second table.
		/// </returns>
		/// <param name="migrateParams">migrate parms</param>
		private bool MigrateRoles([NotNull] MigrateParams migrateParams, [NotNull] MigrateStats stats, [NotNull] IRole newTbl)
		{
			var	prevTable = (RolesPrevious)GetSimpleTable(MigrateTableEnum.Roles, migrateParams.OldTables);
			if (prevTable == null)
			{
				return true;
			}

			var existing = GetExistingKeys(newTbl, 3);

			DataRowCollection rows;
			if (prevTable.GetDataRows(out rows))
			{
				for (int i = 0; i < rows.Count; i++)
				{
					bool success = false;
					string error = String.Empty;
					DataRow dr = rows[i];
					if (dr == null)
					{
						continue;
					}
					int iApp = dr.ColumnAsInteger("app");
					string profile = dr.ColumnAsString("profile").Trim();
					string code = dr.ColumnAsString("code").Trim();
					bool alreadyExists = iApp != 1;

					try
					{
						if (_params.SkipExisting && !alreadyExists)
						{
							alreadyExists = existing.Contains(iApp.ToString(), profile, code);
						}
						if (!alreadyExists)
						{
							byte[] buffer = dr.ColumnAsBlob("doc");
							PrivilegesDoc privileges = null;
							if (buffer != null)
							{
								privileges = new PrivilegesDoc();
								success = privileges.Load(buffer, true);
								if (!success)
								{
									error = privileges.LastErrorMsg;
								}
							}
							else
							{
								// This happens on occasion in some of the older data files, seems to be
								// harmless in that the resulting roles are identical to the corrupt ones.
								alreadyExists	= true;
							}
							if (success)
							{
								var rec = new RoleRecord
								{
									Application = (ApplicationEnum)iApp,
									Profile = profile,
									Code = code,
									Description = dr.ColumnAsString("description"),
									PrivilegesDoc = privileges
								};
								success = newTbl.Add(rec);
								if (!success && existing.Contains(iApp.ToString(), profile, code))
								{
									// Could be updated user template
									success = newTbl.Update(rec.Application, profile, code, rec);
								}
							}
						}
					}
					catch (Exception e)
					{
						error = e.Message;
						success = false;
					}

					FinishOne(ThreePartKey(iApp.ToString(), profile, code), success, alreadyExists, stats, error, migrateParams);
				}
			}

			return stats.Failed == 0;
		}

		/// <summary>
		/// Migrate the Ixrerio Security Master table from the Ixrerio release
		/// represented by appTables to the Ixrerio release represented by
		/// second table to the second.
		/// </summary>
		/// <returns>Returns true if all applicable records were stored
		/// into the second table.
		/// </returns>
		/// <param name="migrateParams">migrate parms</param>
		private bool MigrateSecurityMaster([NotNull] MigrateParams migrateParams, [NotNull] MigrateStats stats)
		{
			var	prevTable = (SecurityMasterPrevious)GetSimpleTable(MigrateTableEnum.SecurityMaster, migrateParams.OldTables);
			if (prevTable == null)
			{
				return true;
			}
			var	newTable = (ISecurityMaster)GetTargetTable(MigrateTableEnum.SecurityMaster, migrateParams.NewTables, false);

			DataSet existing = ((Core.Db.Database.Table)newTable).GetAllKeys();
			DataRowCollection rows;
			if (prevTable.GetDataRows(out rows))
			{
				for (int i = 0; i < rows.Count; i++)
				{
					bool	success			= false;
					string	error			= String.Empty;
					DataRow dr				= rows[i];
					if (dr == null)
					{
						continue;
					}
					int iApp = dr.ColumnAsInteger("app");
					string profile = dr.ColumnAsString("profile").Trim();
					bool alreadyExists = iApp != 1;

					try
					{
						if (!alreadyExists)
						{
							byte[] buffer = dr.ColumnAsBlob("doc");
							SecurityMasterDoc sm = null;
							if (buffer != null)
							{
								sm = new SecurityMasterDoc();
								success = sm.Load(buffer, true);
								if (!success)
								{
									error = sm.LastErrorMsg;
								}
							}
							else
							{
								alreadyExists	= true;	// Cannot be unpopulated!
							}
							if (!alreadyExists && success)
							{
								success = newTable.Add(sm);
								if (!success)
								{
									foreach (DataRow existingRow in existing.Tables[0].Rows)
									{
										if ((int)existingRow["app"] == iApp && (string)existingRow["profile"] == profile)
										{ //we found the row!
											success = newTable.Update(sm.Application, profile, sm);
											break;
										}
									}
								}
							}
						}
					}
					catch (Exception e)
					{
						error = e.Message;
						success = false;
					}

					FinishOne(TwoPartKey(iApp.ToString(), profile), success, alreadyExists, stats, error, migrateParams);
				}
			}

			return stats.Failed == 0;
		}

		/// <summary>
		/// Migrate the Ixrerio Sketch Templates doc table from the Ixrerio release
		/// represented by appTables to the Ixrerio release represented by
		/// second table to the second.
		/// </summary>
		/// <returns>Returns true if all applicable records were stored
		/// into the second table.
		/// </returns>
		/// <param name="migrateParams">migrate parms</param>
		private bool MigratbrimeRelTemplates([NotNull] MigrateParams migrateParams, [NotNull] MigrateStats stats)
		{
			var	prevTable = (SketchTemplatesPrevious)GetSimpleTable(MigrateTableEnum.SketchTemplates, migrateParams.OldTables);
			if (prevTable == null)
			{
				return true;
			}
			var	newTable = (ISketchTemplate)GetTargetTable(MigrateTableEnum.SketchTemplates, migrateParams.NewTables, false);

			bool isPermanent = false;
			XactDoc	doc = null;
			byte[]	buff = null;
			var ignoreTemplateList = new SysDictionary<string>
				{
					"BAY_WINDOW_TEMPLATE",
					"BOX_WINDOW_TEMPLATE",
					"BOW_WINDOW_TEMPLATE",
					"STAIR-REGULAR_W_LND",
					"STAIR-REGULAR",
					"STAIR-U_SHAPE_LRG_LND",
					"STAIR-STD_L_SHAPED",
					"STAIR-T_SHAPED",
					"STAIR-U_SHAPED",
					"CONICAL-6"
				};
			if (Xm8State.ProfileCode == "2T")
			{
				ignoreTemplateList.Add("GAZEBOP");
			}

			DataRowCollection rows;
			if (prevTable.GetKeys(out rows))
			{
				for (int i = 0; i < rows.Count; i++)
				{
					bool	success			= false;
					bool	alreadyExists	= false;
					string	error			= String.Empty;
					DataRow dr				= rows[i];
					if (dr == null)
					{
						continue;
					}
					string name = dr.ColumnAsString("name").Trim();						
					try
					{
						// We need to skip all the hard coded 'template' orbs
						// they take care of themselves when a sketch references	
						// one.
						alreadyExists = ignoreTemplateList.Contains(name);

						if (!alreadyExists)
						{
							alreadyExists = newTable.Exists(name, out isPermanent);
							if (isPermanent)
							{
								alreadyExists = true;
							}

							if (!alreadyExists)
							{
								// Retrieve doc from previous table
								if (!prevTable.Get(name, out isPermanent, out doc) || doc == null)
								{
									error = "sketch template doc could not be retrieved";
								}
								else if (doc.Save(out buff, true))
								{
									success = newTable.Add(name, isPermanent, buff);									
									if (!success && newTable.Exists(name, out isPermanent))
									{
										// Could be updated user template
										success = isPermanent || newTable.Update(name, isPermanent, buff);
									}
								}
							}
						}
					}
					catch (Exception e)
					{
						error = e.Message;
						success = false;
					}

					FinishOne(name, success, alreadyExists, stats, error, migrateParams);
				}
			}

			return stats.Failed == 0;
		}

		/// <summary>
		/// Migrate the Ixrerio smart objects table from the Ixrerio release
		/// represented by appTables to the Ixrerio release represented by
		/// second table to the second.
		/// </summary>
		/// <remarks>Since smart objects use certain sub-directory
		/// conventions in their storage, we use sub-directory walk
		/// to store the properly into the new Ixrerio release location.</remarks>
		/// <returns>Returns true if all applicable records were stored
		/// into the second table.
		/// </returns>
		/// <param name="migrateParams">migrate parms</param>
		private bool MigrateSmartObjects([NotNull] MigrateParams migrateParams, [NotNull] MigrateStats stats)
		{
			var	prevTable = (SmartObjectsPrevious)GetSimpleTable(MigrateTableEnum.SmartObjects, migrateParams.OldTables);
			if (prevTable == null)
			{
				return true;
			}			
			var	newTable = (ISmartObject)GetTargetTable(MigrateTableEnum.SmartObjects, migrateParams.NewTables, false);

			var existing = GetExistingKeys(newTable, 1);
			DataRowCollection rows;
			if (prevTable.GetDataRows(out rows))
			{
				for (int i = 0; i < rows.Count; i++)
				{
					bool	success			= false;
					bool	alreadyExists	= false;
					string	error			= String.Empty;
					DataRow dr				= rows[i];
					if (dr == null)
					{
						continue;
					}
					string	stamp	= dr.ColumnAsString("stamp").Trim();						
					try
					{
						if (_params.SkipExisting)
						{
							// We only need to check ourself if we're skipping existing
							// records, otherwise the DAL will throw an exception if the
							// record already exists.
							alreadyExists = existing.Contains(stamp);
						}
						if (!alreadyExists)
						{
							var rec = new SmartObjectRecord
							{
								Stamp				= stamp,
								Auto				= dr.ColumnAsBoolean("auto"),
								Box					= dr.ColumnAsString("box"),
								DestinationApp		= dr.ColumnAsString("destapp"),
								Directory			= dr.ColumnAsString("directory"),
								From				= dr.ColumnAsString("from_"),
								Options				= dr.ColumnAsInteger("options"),
								Properties			= dr.ColumnAsString("properties"),
								Send				= dr.ColumnAsBoolean("send"),
								Size				= dr.ColumnAsInteger("size_"),
								SourceApp			= dr.ColumnAsString("srcapp"),
								To					= dr.ColumnAsString("to_"),
								Type				= (SmartObjectTypeEnum)dr.ColumnAsInteger("type"),
								DateTime			= dr.ColumnAsXDateTime("datetime")
							};
							if (rec.Type == SmartObjectTypeEnum.SmartUIComponent || rec.Type == SmartObjectTypeEnum.SmartUISettingBook)
							{
								alreadyExists = true;
							}
							if (!alreadyExists)
							{
								string version = dr.ColumnAsString("version");
								if (!String.IsNullOrEmpty(version))
								{
									// Convert version column to version property
									var propList = new PropertyList();
									propList.AddMore(rec.Properties);
									propList.Add(new Property(PropertyID.Version, version));
									rec.Properties = propList.ToString();
								}
								success = newTable.Add(rec);
								if (!success && existing.Contains(stamp))
								{
									// Could be updated user template
									success = newTable.Update(stamp, rec);
								}

								if (success)
								{
									success = MigrateSmartObjectFiles(stamp, migrateParams, ref error);
									if (!success && !existing.Contains(stamp))
									{
										// Whoops we didn't copy any files delete the record we
										// just created.
										newTable.Delete(stamp);
									}
								}
							}
						}
					}
					catch (Exception e)
					{
						error = e.Message;
						success = false;
					}

					FinishOne(stamp, success, alreadyExists, stats, error, migrateParams);
				}
			}

			return stats.Failed == 0;
		}

		/// <summary>
		/// Migrate the Ixrerio system settings table from the Ixrerio release
		/// represented by appTables to the Ixrerio release represented by
		/// second table to the second.
		/// </summary>
		/// <returns>Returns true if all applicable records were stored
		/// into the second table.
		/// </returns>
		/// <param name="migrateParams">migrate parms</param>
		private bool MigrateSystemSettings([NotNull] MigrateParams migrateParams, [NotNull] MigrateStats stats)
		{
			var	prevTable = (SystemPrevious)GetSimpleTable(MigrateTableEnum.SystemSettings, migrateParams.OldTables);
			if (prevTable == null)
			{
				return true;
			}
			var	newTable = (ISysSettings)GetTargetTable(MigrateTableEnum.SystemSettings, migrateParams.NewTables, false);

			SysSettingsRecord sysSettingsRec = default(SysSettingsRecord);
			DataRowCollection rows;
			if (prevTable.GetDataRows(out rows))
			{
				for (int i = 0; i < rows.Count; i++)
				{
					bool	success			= false;
					bool	alreadyExists	= false;
					string	error			= String.Empty;
					DataRow dr				= rows[i];
					if (dr == null)
					{
						continue;
					}

					try
					{
						//keep the target record if existing records are skipped
						if (_params.SkipExisting)
						{
							//target record found
							alreadyExists = newTable.Get(out sysSettingsRec);
						}
						//otherwise store the data from the previous table
						if(!alreadyExists)
						{
							var rec = new SysSettingsRecord
							{
								NextRemind = dr.ColumnAsXDateTime("nextremind"),
								RequestServicePacks = dr.ColumnAsBoolean("requestupdates")
							};
							var buffer = dr.ColumnAsBlob("activities");
							if (buffer != null)
							{
								rec.Activities = new Ixrerio.Data.ClaimDoc.ActivitiesDoc();
								success = rec.Activities.Load(buffer, true);
								if (!success)
								{
									error = rec.Activities.LastErrorMsg;
								}
							}
							else
							{
								success = true;	// May not be populated in bad dbs which is okay
							}
							if (success)
							{
								success = newTable.Update(rec);
							}
						}
					}
					catch (Exception e)
					{
						error		= e.Message;
						success		= false;
					}

					FinishOne(prevTable.Instance.ToString(), success, alreadyExists, stats, error, migrateParams);
				}
			}

			return stats.Failed == 0;
		}

		/// <summary>
		/// Migrate the Ixrerio user data table from the Ixrerio release
		/// represented by appTables to the Ixrerio release represented by
		/// second table to the second.
		/// </summary>
		/// <returns>Returns true if all applicable records were stored
		/// into the second table.
		/// </returns>
		/// <param name="migrateParams">migrate parms</param>
		private bool MigrateUserData([NotNull] MigrateParams migrateParams, [NotNull] MigrateStats stats)
		{
			var	prevTable = (UserDataPrevious)GetSimpleTable(MigrateTableEnum.UserData, migrateParams.OldTables);
			if (prevTable == null)
			{
				return true;
			}
			var	newTable = (IUserData)GetTargetTable(MigrateTableEnum.UserData, migrateParams.NewTables, false);

			var existing = GetExistingKeys(newTable, 3);

			DataRowCollection rows;
			if (prevTable.GetDataRows(out rows))
			{
				for (int i = 0; i < rows.Count; i++)
				{
					bool	success			= false;
					bool	alreadyExists	= false;
					string	error			= String.Empty;
					DataRow dr				= rows[i];
					if (dr == null)
					{
						continue;
					}
					string userCode	= dr.ColumnAsString("user_code").Trim();
					string dataType	= dr.ColumnAsString("type").Trim();
					string code		= dr.ColumnAsString("code").Trim();
					try
					{
						UserDataType enumType = UserDataTypes.StringToEnum(dataType);
						if (enumType != UserDataType.Unknown)
						{
							string stringType = UserDataTypes.EnumToString(enumType);
						
							if (_params.SkipExisting)
							{
								// We only need to check ourself if we're skipping existing
								// records, otherwise the DAL will throw an exception if the
								// record already exists.
								alreadyExists = existing.Contains(userCode, stringType, code);
							}
							if (!alreadyExists)
							{
								string description = dr.ColumnAsString("description");
								byte[] buffer = dr.ColumnAsBlob("data");
								XactDoc xactDoc = null;
								if (buffer != null)
								{
									xactDoc = new XactDoc();
									success = xactDoc.Load(buffer, true);
									if (!success)
									{
										error = xactDoc.LastErrorMsg;
									}
								}
								else
								{
									success = true;	// May not be populated in bad dbs which is okay
								}
								if (success)
								{
									success = newTable.Add(userCode, enumType, code, description, xactDoc);
									if (!success && existing.Contains(userCode, stringType, code))
									{
										// Could be updated user template
										success = newTable.Update(userCode, enumType, code, description, xactDoc);
									}
								}
							}
						}
					}
					catch (Exception e)
					{
						error = e.Message;
						success = false;
					}

					FinishOne(ThreePartKey(userCode, dataType, code), success, alreadyExists, stats, error, migrateParams);
				}
			}

			return stats.Failed == 0;
		}

		/// <summary>
		/// Migrate the Ixrerio user profile table from the Ixrerio release
		/// represented by appTables to the Ixrerio release represented by
		/// second table to the second.
		/// </summary>
		/// <returns>Returns true if all applicable records were stored
		/// into the second table.
		/// </returns>
		/// <param name="migrateParams">migrate parms</param>
		private bool MigrateUserProfileData([NotNull] MigrateParams migrateParams, [NotNull] MigrateStats stats)
		{
			var	prevTable = (UserProfileDataPrevious)GetSimpleTable(MigrateTableEnum.UserProfileData, migrateParams.OldTables);
			if (prevTable == null)
			{
				return true;
			}		
			var	newTable = (IUserProfileData)GetTargetTable(MigrateTableEnum.UserProfileData, migrateParams.NewTables, false);

			var existing = GetExistingKeys(newTable, 3);

			ProjDefaultsDoc projectDefaults = migrateParams.NewXm8State.ProfileProjDefaults;

			DataRowCollection rows;
			if (prevTable.GetDataRows(out rows))
			{
				for (int i = 0; i < rows.Count; i++)
				{
					bool	success			= false;
					bool	alreadyExists	= false;
					string	error			= String.Empty;
					DataRow dr				= rows[i];
					if (dr == null)
					{
						continue;
					}
					string userCode		= dr.ColumnAsString("user_code").Trim();
					string typeString	= dr.ColumnAsString("type").Trim();
					string dataCode		= dr.ColumnAsString("code").Trim();
					try
					{
						UserProfileDataType enumType = UserProfileDataTypes.StringToEnum(typeString);
						if (enumType != UserProfileDataType.Unknown)
						{
							string stringType = UserProfileDataTypes.EnumToString(enumType);
						
							if (_params.SkipExisting)
							{
								// We only need to check ourself if we're skipping existing
								// records, otherwise the DAL will throw an exception if the
								// record already exists.
								alreadyExists = existing.Contains(userCode, stringType, dataCode);
							}
							if (newTable.Profile == "2T" && enumType == UserProfileDataType.SketchOptions)
							{
								alreadyExists = true;
							}
							if (newTable.Profile == "6F" && enumType == UserProfileDataType.SketchOptions)
							{
								alreadyExists = true;
							}
							if (!alreadyExists)
							{
								string description = dr.ColumnAsString("description");
								byte[] buffer = dr.ColumnAsBlob("data");
								XactDoc xactDoc = null;
								if (buffer != null)
								{
									xactDoc = new XactDoc();
									success = xactDoc.Load(buffer, true);
									if (!success)
									{
										error = xactDoc.LastErrorMsg;
									}
								}
								else
								{
									success = true;	// May not be populated in bad dbs which is okay
								}

								if (xactDoc != null)
								{
									if (enumType == UserProfileDataType.UserSettings)
									{
										xactDoc = CopyProjectDefaults(xactDoc, projectDefaults);
									}
									else if (enumType == UserProfileDataType.SketchOptions)
									{
										// Convert into a sketch options document.
										var skedDoc	= new SketchOptionsDoc();
										skedDoc.CloneReferenceFrom(xactDoc);
										xactDoc		= skedDoc;
									}
								}
								if (success)
								{
									success = newTable.Add(userCode, enumType, dataCode, description, xactDoc);
									if (!success && existing.Contains(userCode, stringType, dataCode))
									{
										// Could be updated user template
										success = newTable.Update(userCode, enumType, dataCode, description, xactDoc);
									}
								}
							}
						}
					}
					catch (Exception e)
					{
						error = e.Message;
						success = false;
					}

					FinishOne(ThreePartKey(userCode, typeString, dataCode), success, alreadyExists, stats, error, migrateParams);
				}
			}

			return stats.Failed == 0;
		}		

		/// <summary>
		/// Migrate the Ixrerio user roles table from the Ixrerio release
		/// represented by appTables to the Ixrerio release represented by
		/// second table to the second.
		/// </summary>
		/// <returns>Returns true if all applicable records were stored
		/// into the second table.
		/// </returns>
		/// <param name="migrateParams">migrate parms</param>
		private bool MigrateUserRoles([NotNull] MigrateParams migrateParams, [NotNull] MigrateStats stats)
		{
			var	prevTable = (UserRolesPrevious)GetSimpleTable(MigrateTableEnum.UserRoles, migrateParams.OldTables);
			if (prevTable == null)
			{
				return true;
			}		
			var	newTable = (IUserRoles)GetTargetTable(MigrateTableEnum.UserRoles, migrateParams.NewTables, false);
	
			var existing = GetExistingKeys(newTable, 1);

			DataRowCollection rows;
			if (prevTable.GetDataRows(out rows))
			{
				for (int i = 0; i < rows.Count; i++)
				{
					bool	success			= false;
					bool	alreadyExists	= false;
					string	error			= String.Empty;
					DataRow dr				= rows[i];
					if (dr == null)
					{
						continue;
					}
					string userCode = dr.ColumnAsString("user_code").Trim();
					try
					{
						if (_params.SkipExisting)
						{
							// We only need to check ourself if we're skipping existing
							// records, otherwise the DAL will throw an exception if the
							// record already exists.
							alreadyExists = existing.Contains(userCode);
						}
						if (!alreadyExists)
						{
							success = (newTable != null);
							if (success)
							{
								byte[] buffer = dr.ColumnAsBlob("doc");
								UserRolesDoc userRolesDoc = null;
								if (buffer != null)
								{
									userRolesDoc = new UserRolesDoc();
									success = userRolesDoc.Load(buffer, true);
									if (!success)
									{
										error = userRolesDoc.LastErrorMsg;
									}
								}
								if (success)
								{
									var rec = new UserRolesRecord
									{
										User = userCode,
										LastModified = dr.ColumnAsXDateTime("last_modified"),
										Roles = userRolesDoc
									};
									success = newTable.Add(rec);
									if (!success && existing.Contains(userCode))
									{
										// Could be updated user template
										success = newTable.Update(userCode, rec);
									}
								}
							}
						}
					}
					catch (Exception e)
					{
						error = e.Message;
						success = false;
					}

					FinishOne(userCode, success, alreadyExists, stats, error, migrateParams);
				}
			}

			return stats.Failed == 0;
		}
	}
}
