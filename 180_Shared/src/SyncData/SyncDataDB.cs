/*
 * Converts networking models into local database types. SaveUserRecord copies the fields of a
 * downloaded user record into the table record type and passes it to the sync table operations
 * with the preferences and profile code. The static helpers build a SmartObject from a
 * CloudSyncSmartObject, attaching its files before parsing its header.
 */
using System;
using System.Linq;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Shared.Interfaces;
using Ixrerio.Data.NetworkingModels;
using Shared.Xm8Operations;
using IO = System.IO;

namespace Shared.SyncData
{
	public class SyncDataDB
	{
		readonly IXm8SyncTableOperations _syncTable;

		public SyncDataDB(IXm8SyncTableOperations syncTable)
		{
			// Rejecting null here lets SaveUserRecord call the table without checking it.
			if (syncTable == null)
			{
				throw new ArgumentNullException(nameof(syncTable));
			}
			_syncTable = syncTable;
		}

		static SmartObject CreateSmartObject(CloudSyncSmartObject cloudSmartObject)
		{
			var smartObject = new SmartObject
			{
				Filename = cloudSmartObject.FileName
			};

			ParseSmartObjectAttachedFiles(smartObject, cloudSmartObject);

			ParseSmartObjectHeader(smartObject, cloudSmartObject.Header);

			return smartObject;
		}

		static void ParseSmartObjectHeader(SmartObject smartObject, byte[] header)
		{
			using (var headerStream = new IO.MemoryStream(header))
			{
				smartObject.ParseHeader(headerStream, true);
			}
		}

		static void ParseSmartObjectAttachedFiles(SmartObject smartObject, CloudSyncSmartObject cloudSmartObject)
		{
			// The three lists are matched by index up to AttachFiles.Count, so FilesFormat and
			// FilesExtension need at least that many entries; for two files, indexes 0 and 1 are
			// read from each list.
			var paired = Enumerable.Range(0, cloudSmartObject.AttachFiles.Count)
				.Select(index => new Tuple<byte[], string, string>(
					cloudSmartObject.AttachFiles[index],
					cloudSmartObject.FilesFormat[index],
					cloudSmartObject.FilesExtension[index]));

			foreach (var pair in paired)
			{
				var attachedFile = new AttachedFile(pair.Item1, pair.Item2, pair.Item3);
				smartObject.Files.Add(attachedFile);
			}
		}

		public bool SaveUserRecord(Ixrerio.Data.NetworkingModels.UserRecord record, IPreferences preferences, string profileCode)
		{
			if (record == null)
			{
				// A null record returns false without reaching the database.
				return false;
			}

			var userRecord = new Core.Interface.ITables.UserRecord
			{
				UserBytes = record.UserDoc,
				Code = record.Code,
				AlternateLogin = record.AlternateLogin,
				Email = record.Email,
				Instance = record.Instance,
				InstanceType = record.InstanceType,
				IsAdmin = record.IsAdmin,
				LastLogin = record.LastLogin,
				Name = record.Name,
				Xid = record.Xid,
				XidLogin = record.XidLogin
			};

			return _syncTable.SaveUserRecord(userRecord, preferences, profileCode);
		}
	}
}
