/*
 * Offers another way to fetch the sync list and table bytes: it passes a decrypted secret read
 * from FirstTimeIni to the silent sync endpoints. Whether this path applies is decided once, in
 * the constructor, and exposed through ShouldSilentSyncWithSecret for callers to check before
 * using the download methods.
 */
using Core.Data;
using Core.Sys;
using Shared.Networking.Api;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncData
{
	public class SilentSync
	{
		FirstTimeIni _firstTimeIni = null;

		public SilentSync()
		{
			Initialize();
		}

		/// <summary>
		/// Loaded lazily on first use from Paths.SoftwareCorePath; a load failure is only logged,
		/// and the instance is still cached and returned.
		/// </summary>
		FirstTimeIni FirstTimeIni
		{
			get
			{
				if (_firstTimeIni == null)
				{
					_firstTimeIni = new FirstTimeIni();
					if (!_firstTimeIni.Load(Paths.SoftwareCorePath, out string errorMessage))
					{
						Log.WriteLog(LogLevel.Error, $"Error occurred while loading FirstTimeIni: {errorMessage}");
					}
				}
				return _firstTimeIni;
			}
		}

		public bool ShouldSilentSyncWithSecret { get; private set; } = false;

		void Initialize()
		{
			// Because of short-circuiting, the ini file is only loaded when both Silent and Sync
			// are set; the result stays fixed for the object's lifetime.
			ShouldSilentSyncWithSecret = ApplicationData.Silent && ApplicationData.Sync && !string.IsNullOrWhiteSpace(FirstTimeIni.Secret);
		}

		bool IsAllowedToSilentSync(CloudSyncData.SituationTypes situationType)
		{
			if (situationType == CloudSyncData.SituationTypes.PricelistSituation || situationType == CloudSyncData.SituationTypes.BaseInstancePricelistSituation || situationType == CloudSyncData.SituationTypes.AppConfigSituation || situationType == CloudSyncData.SituationTypes.BaseInstanceLibrarySituation)
			{
				// For these four situations the list download returns an empty list, so they
				// contribute nothing to a silent sync.
				return false;
			}
			return true;
		}

		List<CloudSyncObject> ConvertToSyncObjects(List<Ixrerio.Data.NetworkingModels.SilentCloudSync> list)
		{
			List<CloudSyncObject> cloudSyncObjects = new List<CloudSyncObject>();
			foreach (var item in list)
			{
				var cloudSyncObj = new CloudSyncObject(item.TableName, item.DataTypeName, item.LastModifiedTicks, item.SyncSituation, "");
				cloudSyncObjects.Add(cloudSyncObj);
			}
			return cloudSyncObjects;
		}

		public async Task<List<CloudSyncObject>> DownloadCloudSyncDataListWithSecretAsync(CloudSyncData.SituationTypes situationType, string profileCode)
		{
			if (!IsAllowedToSilentSync(situationType))
			{
				return new List<CloudSyncObject>();
			}
			
			var bridge = NetworkApi.Resolve<ISyncApi>(null);
			// The secret is decrypted again on every call.
			var silentCloudSyncs = await bridge.Execute(api => api.GetCloudSilentSyncData(situationType.ToString(), profileCode, FirstTimeIni.Decrypt(FirstTimeIni.Secret)));
			return ConvertToSyncObjects(silentCloudSyncs);
		}

		public Task<byte[]> DownloadCloudSyncTableWithSecret(CloudSyncObject cloudSyncObj, string profileCode, IProgress<float> progress)
		{
			// A null URL resolves the default server.
			var bridge = NetworkApi.Resolve<ISyncApi>(null);
			var situationType = (CloudSyncData.SituationTypes)cloudSyncObj.SyncSituation;
			return bridge.Execute(api => api.GetCloudSilentSyncTable(cloudSyncObj.TableName, cloudSyncObj.DataTypeName, cloudSyncObj.LastModifiedTicks.ToString(), situationType.ToString(), profileCode, FirstTimeIni.Decrypt(FirstTimeIni.Secret)), progress);
		}
	}
}
