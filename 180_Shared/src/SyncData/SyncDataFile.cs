/*
 * Stores the per-profile sync list as JSON in SyncedData.json inside the given data directory.
 * Reads return an empty list when the file is missing or cannot be read or parsed. Writes replace
 * the whole file with the serialized list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Shared.Interfaces;
using Shared.Util;
using Newtonsoft.Json;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Errors;
using Shared.Xm8Operations;
using Core.Interface.ITables;
using Shared.Logging;

namespace Shared.SyncData
{
	public class SyncDataFile : BaseSyncDataFile
	{
		public const string SyncedFileName = "SyncedData.json";
		private readonly string _dataDirectory;

		public SyncDataFile(string dataDirectory)
		{
			_dataDirectory = dataDirectory;
		}

		protected override List<ProfileCloudSyncObject> ReadJsonInfo()
		{
			var resultFile = GetSyncDataFileName();
			if (File.Exists(resultFile))
			{
				try
				{
					var fileString = File.ReadAllText(resultFile);
					if (null != fileString)
					{
						var profileSyncList = JsonConvert.DeserializeObject<ProfileCloudSyncList>(fileString);
						// A file that deserializes to null throws here and falls into the catch,
						// so the result is again an empty list.
						return profileSyncList.ProfileSyncObjects;
					}
				}
				catch (Exception e)
				{
					IoC.IoCContainer.Instance.Resolve<IMobileLogger>().LogException(e);
				}
			}

			return new List<ProfileCloudSyncObject>();
		}

		protected override void WriteJsonInfo(ProfileCloudSyncList profileSyncList)
		{
			string toBeWriteString = JsonConvert.SerializeObject(profileSyncList);

			var syncDataFileName = GetSyncDataFileName();
		
			File.WriteAllText(syncDataFileName, toBeWriteString);
		}

		string GetSyncDataFileName()
		{
			var fileName = Path.Combine(_dataDirectory, SyncedFileName);
			var fileInfo = new FileInfo(fileName);
			var fileInfoDir = fileInfo.Directory;
			try
			{
				if (fileInfoDir != null && !fileInfoDir.Exists)
				{
					fileInfoDir.Create();
				}
			}
			catch (Exception)
			{
				// On failure the path is null: File.Exists(null) is false, so reads return an
				// empty list, while WriteAllText with a null path throws to the caller.
				return null;
			}
			return fileName;
		}
	}
}
