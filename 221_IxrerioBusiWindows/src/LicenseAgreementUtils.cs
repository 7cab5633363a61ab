/*
 * Keeps a culture-specific EULA PDF in a folder under the core data path and refreshes it from the
 * help API. GetPreferredEulaFileName maps the current culture to one file name. Both the lookup
 * and the write use that name, so for a given culture the file read and the file replaced are the
 * same. UpdateLicenseAgreementIfNeededAsync sends the current file's last write time with the
 * request, then writes any returned bytes over that file. Failures in the request and in the write
 * are logged rather than thrown.
 */
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Shared.Networking.Api;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Busi.Windows
{
    public static class LicenseAgreementUtils
    {
        public const string EulaDirectoryName = "EULA";
        public const string EulaSearchPattern = "eula*.pdf";
        public const string EulaDeDe = "eula-de-de.pdf";
        public const string EulaEnCa = "eula-en-ca.pdf";
        public const string EulaEnGb = "eula-en-gb.pdf";
        public const string EulaEnIe = "eula-en-ie.pdf";
        public const string EulaEnUs = "eula-en-us.pdf";
        public const string EulaEsEs = "eula-es-es.pdf";
        public const string EulaEsMx = "eula-es-mx.pdf";
        public const string EulaFrBe = "eula-fr-be.pdf";
        public const string EulaFrCa = "eula-fr-ca.pdf";
        public const string EulaFrFr = "eula-fr-fr.pdf";
        public const string EulaNlBe = "eula-nl-be.pdf";
        public const string EulaNlNl = "eula-nl-nl.pdf";
        public const string EulaPtBr = "eula-pt-br.pdf";

        /// <summary>
        /// Reads Paths.DataCoreDataPath again on every access instead of caching the combined path.
        /// </summary>
        public static string EulaDirectoryPath => Path.Combine(Paths.DataCoreDataPath, EulaDirectoryName);


        /// <summary>
        /// Returns null when the EULA folder is missing or holds no file named exactly as
        /// GetPreferredEulaFileName returns; other eula*.pdf files in the folder are never used as
        /// a fallback.
        /// </summary>
        public static FileInfo GetEulaFileInfo()
        {
            FileInfo result = null;
            DirectoryInfo di = new DirectoryInfo(EulaDirectoryPath);
            if (!di.Exists)
            {
                return result;
            }

            FileInfo[] eulaFileInfos = di.GetFiles(EulaSearchPattern);
            string preferredFileName = GetPreferredEulaFileName();
            // Keyed by file name; names in one directory listing are distinct, so ToDictionary
            // meets no duplicate key here.
            Dictionary<string, FileInfo> eulaFileDictionary = eulaFileInfos.ToDictionary(fileInfo => fileInfo.Name);

            // On a miss TryGetValue leaves result null, e.g. culture fr-CA with only
            // eula-en-us.pdf on disk.
            eulaFileDictionary.TryGetValue(preferredFileName, out result);

            return result;
        }

        /// <summary>
        /// Does nothing on null input, creates the folder when absent, overwrites the
        /// preferred-culture file, and logs any exception instead of rethrowing it.
        /// </summary>
        public static void WriteUpdatedEulaFile([NotNull] byte[] updatedEulaBytes)
        {
            if (updatedEulaBytes == null)
            {
                return;
            }
            try
            {
                DirectoryInfo di = new DirectoryInfo(EulaDirectoryPath);
                if (!di.Exists)
                {
                    di.Create();
                }

                File.WriteAllBytes(Path.Combine(di.FullName, GetPreferredEulaFileName()), updatedEulaBytes);
            }
            catch(Exception ex)
            {
                Log.WriteLog(LogLevel.Error, $"Could not write updated EULA file to file system. \n{ex.Message}");
            }
        }

        /// <summary>
        /// Matches Cultures.Current by exact, case-sensitive string comparison: "fr-CA" gives
        /// eula-fr-ca.pdf, while "fr-CH" or "en-AU" fall to the default eula-en-us.pdf.
        /// </summary>
        public static string GetPreferredEulaFileName()
        {
            string cultureName = Cultures.Current;
            string eulaFileName;
            switch (cultureName)
            {
                case "de-DE":
                    eulaFileName = EulaDeDe;
                    break;
                case "en-CA":
                    eulaFileName = EulaEnCa;
                    break;
                case "en-GB":
                    eulaFileName = EulaEnGb;
                    break;
                case "en-IE":
                    eulaFileName = EulaEnIe;
                    break;
                case "es-ES":
                    eulaFileName = EulaEsEs;
                    break;
                case "es-MX":
                    eulaFileName = EulaEsMx;
                    break;
                case "fr-BE":
                    eulaFileName = EulaFrBe;
                    break;
                case "fr-CA":
                    eulaFileName = EulaFrCa;
                    break;
                case "fr-FR":
                    eulaFileName = EulaFrFr;
                    break;
                case "nl-BE":
                    eulaFileName = EulaNlBe;
                    break;
                case "nl-NL":
                    eulaFileName = EulaNlNl;
                    break;
                case "pt-BR":
                    eulaFileName = EulaPtBr;
                    break;
                default:
                    eulaFileName = EulaEnUs;
                    break;
            }

            return eulaFileName;
        }

        /// <summary>
        /// The fetch has to finish before the write so the request carries the timestamp of the
        /// file that is about to be replaced; a null result leaves the existing file untouched.
        /// </summary>
        public static async Task UpdateLicenseAgreementIfNeededAsync()
        {
            byte[] updatedEulaBytes = await GetUpdatedLicenseAgreementBytesAsync();
            if (updatedEulaBytes != null)
            {
                WriteUpdatedEulaFile(updatedEulaBytes);
            }
        }

        private static async Task<byte[]> GetUpdatedLicenseAgreementBytesAsync()
        {
            FileInfo currentEulaFileInfo = GetEulaFileInfo();
            // Uses the UTC last write time in ticks, or 0 when no preferred file exists, which is
            // the smallest value those ticks can take.
            long timestamp = currentEulaFileInfo?.LastWriteTimeUtc.Ticks ?? 0;

            try
            {
                var helpFileResponse = await NetworkApi.Resolve<IHelpApi>().Execute(api => api.GetHelpFile(timestamp, 1, 5));

                // Whatever HelpFileBytes holds is returned as is; a null here makes the caller
                // skip the write.
                return helpFileResponse.HelpFileBytes;
            }
            catch(Exception ex)
            {
                // A failure in resolving the API, in the call, or in reading the response is
                // logged and turned into null, so the update does nothing.
                Log.WriteLog(LogLevel.Error, $"EULA file retreival failed. \n{ex.Message}");
                return null;
            }
        }
    }
}
