/*
 * Keeps the per-profile sync list as JSON in SyncedData.json under the given directory, filling in
 * the base class's read and write hooks. Reading gives an empty list when the file is missing or
 * cannot be read or parsed, and logs the failure. Writing serializes the whole
 * ProfileCloudSyncList and replaces the file. Both get the path from GetSyncDataFileName, which
 * first creates the directory if it is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Shared.IoC;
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
            string filename = GetSyncDataFileName();

            // A null file name, returned when the directory could not be created, makes
            // File.Exists false, so the empty list is returned.
            if (File.Exists(filename))
            {
                try
                {
                    string syncDataJsonString = File.ReadAllText(filename);

                    if(syncDataJsonString != null)
                    {
                        // If the text deserializes to null, reading ProfileSyncObjects throws, and
                        // the catch below logs it with the file name and falls through to the
                        // empty list.
                        return JsonConvert.DeserializeObject<ProfileCloudSyncList>(syncDataJsonString).ProfileSyncObjects;
                    }
                }
                catch (Exception ex)
                {
                    IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Minor, ex, new Dictionary<string, string> { { Logging.AnalyticsStrings.LoggingKey.JSONFilename, filename } });
                }
            }

            return new List<ProfileCloudSyncObject>();
        }

        protected override void WriteJsonInfo(ProfileCloudSyncList profileSyncList)
        {
            var syncDataJsonString = JsonConvert.SerializeObject(profileSyncList);
            // A null path from GetSyncDataFileName makes WriteAllText throw to the caller, since
            // nothing is caught here.
            File.WriteAllText(GetSyncDataFileName(), syncDataJsonString);
        }

        private string GetSyncDataFileName()
        {
            var filePath = Path.Combine(_dataDirectory, SyncedFileName);
            DirectoryInfo fileDirectory = new FileInfo(filePath).Directory;

            // Any failure while creating the directory gives null in place of the path.
            try
            {
                if (fileDirectory != null && !fileDirectory.Exists)
                {
                    fileDirectory.Create();
                }
            }
            catch { return null; }

            return filePath;
        }
    }
}
