namespace Ixrerio.App.Helper
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using Core.Data.EnvironmentConfig;
    using Core.Data;
    using Core.Interface.ITables;

    /// <summary>
    /// Seeds the stored environment configuration from the embedded resource when none is stored or
    /// it predates the embedded file.
    /// </summary>
    public class EnvironmentConfigVersionHandler
    {
        private const string EnvironmentConfigResourceLocation = "Ixrerio.App.Helper.Resources.Config.dat";
        /// <summary>
        /// Stored configs dated on or after this date are kept; older ones are replaced by the
        /// embedded copy.
        /// </summary>
        private readonly DateTime _embeddedFileDateModified = new DateTime(2018, 6, 30);
        private readonly DateTime? _lastModified;

        public EnvironmentConfigVersionHandler(IGlobalData globalData)
        {
            GlobalData = globalData;
#if false // IGlobalData (232) and its GlobalData (186) hold no GetLastUpdated in this version; _lastModified stays null, so the embedded config is written each time.
            _lastModified = GlobalData.GetLastUpdated(GlobalDataType.EnvironmentConfig);
#endif
        }

        private IGlobalData GlobalData { get; }

        public void UpdateEnvironmentConfigWithEmbeddedFileIfNecessary()
        {
            if (_lastModified == null ||
                _lastModified < _embeddedFileDateModified)
            {
                if (TryGetEnvironmentConfigDoc(out var environmentConfigDoc))
                {
                    // The flag is true when a record already exists, so an update is used instead
                    // of an add.
                    GlobalData.AddOrUpdate(_lastModified != null, GlobalDataType.EnvironmentConfig, environmentConfigDoc);
                }
            }
        }

        /// <summary>
        /// Returns false when the resource is absent or empty, or when decrypting or loading
        /// throws; the out doc is never null.
        /// </summary>
        private static bool TryGetEnvironmentConfigDoc(out EnvironmentConfigDoc environmentConfigDoc)
        {
            environmentConfigDoc = new EnvironmentConfigDoc();

            var currentAssembly = Assembly.GetExecutingAssembly();
            using (var stream = currentAssembly.GetManifestResourceStream(EnvironmentConfigResourceLocation))
            {
                var streamLength = stream?.Length ?? 0;
                if (stream == null || streamLength == 0)
                {
                    return false;
                }

                try
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        stream.CopyTo(memoryStream);
                        var byteArray = memoryStream.ToArray();
                        // The resource holds encrypted bytes; Decrypt yields text, which is
                        // re-encoded as UTF-8 for Load.
                        var decryptedXNetByteArray = Encoding.UTF8.GetBytes(EnvironmentConfigDoc.Decrypt(byteArray));
                        var success = environmentConfigDoc.Load(decryptedXNetByteArray, false);

                        return success;
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLog(LogLevel.Error, ex.Message);
                    return false;
                }
            }
        }
    }
}
