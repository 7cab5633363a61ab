/*
 * Fetches stored document records from the profile and global profile tables and unpacks each
 * record's embedded file into a temporary folder. It then runs token replacement on every written
 * file, using a replacer the factory picks per file. ReplaceCollection works synchronously in a
 * fresh uniquely named folder, zips the filled files into a byte array and always deletes the
 * folder. PrepareTokenizedTemplateInfoAsync chains two asynchronous list loads and reuses one
 * fixed folder, handing its path to the callback. The two paths share WriteDocs, IsWithinFolder
 * and the data sources given to the constructor.
 */
using System;
using System.Collections.Generic;
using Core.Sys.XactDocs;
using Core.Sys.Zip;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Jalterel.Core.ThirdParty;
using System.IO;
using Core.Sys.NoRes;
using Jalterel.Core.ResourceStrings.Data;
using Core.Sys;

namespace Ixrerio.Busi.ThirdParty
{
	public class TemplateCollectionReplacer
	{
		/// <summary>
		/// Set only by the constructor. The async method checks the first three for null before
		/// using them.
		/// </summary>
		private EstData _estData;
        private IProfileData _profileData;
        private IGlobalProfileData _globalProfileData;
        /// <summary>
        /// Subfolder name under the temp path that the async method deletes and recreates on every
        /// run.
        /// </summary>
        public const string CUST_DOC_ADDON = "XW_CUST_DOCS";

        private Jalterel.Core.Project.CustomForms.IFormsDataFactory _formsDataFactory;

        public TemplateCollectionReplacer(EstData estData, IProfileData profileData, IGlobalProfileData globalProfileData, Jalterel.Core.Project.CustomForms.IFormsDataFactory formsDataFactory)
        {
            _formsDataFactory = formsDataFactory;
            _estData = estData;
            _profileData = profileData;
            _globalProfileData = globalProfileData;
        }

        /// <summary>
        /// Loads each byte array as a CustomDocumentDoc and writes its embedded file under its own
        /// name into path, skipping documents with no file name. It stops at the first failure and
        /// sets reason. Files written before the failure stay on disk and in writtenFiles.
        /// </summary>
        private static bool WriteDocs([NotNull] List<byte[]> byteArrays, [NotNull] string path, [NotNull] List<string> writtenFiles, [CanBeNull] out string reason)
        {
            try
            {
                foreach (var bytes in byteArrays)
                {
                    var custDoc = new CustomDocumentDoc();
                    if (!custDoc.Load(bytes, true))
                    {
                        reason = custDoc.LastErrorMsg;
                        return false;
                    }

                    if (!string.IsNullOrEmpty(custDoc.File))
                    {
                        // A document with a name but no bytes produces an empty file.
                        byte[] fileBytes = custDoc.FileBytes ?? new byte[] { };
                        var filePath = Path.Combine(path, custDoc.File);
                        // Rejects names that resolve outside the folder, for example "..\x.doc".
                        if (!IsWithinFolder(path, filePath))
                        {
                            reason = string.Format("The document file name '{0}' is not valid.", custDoc.File);
                            return false;
                        }
                        // CreateNew throws if the file exists, for example when two documents
                        // carry the same name. The catch below turns that into reason.
                        using (var fileStream = new FileStream(filePath, FileMode.CreateNew, FileAccess.Write))
                        {
                            fileStream.Write(fileBytes, 0, fileBytes.Length);
                            writtenFiles.Add(filePath);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
            reason = null;
            return true;
        }

        private static bool IsWithinFolder(string folder, string filePath)
        {
            // An empty folder means the current directory.
            var baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator stops a sibling such as "C:\t\ab\x" from matching the folder
            // "C:\t\a".
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(filePath);
            // Compares resolved paths case-insensitively. For folder "C:\t", the file
            // "C:\t\..\x.doc" resolves to "C:\x.doc" and fails.
            return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets copies of the profileData and globalProfileData specified by the
        /// provided keys. These copies are saved to a temporary directory on disk.
        /// Then their tokens are replaced and they are returned as a zip archive.
        /// 
        /// The implementation is all on one thread, so it basically is synchronous.
        /// </summary>
        public byte [] ReplaceCollection(IEnumerable<ProfileData2Key> profileDataKeys, IEnumerable<GlobalProfileDataKey> globalProfileDataKeys, 
            out string reason)
        {
            // On success reason stays empty unless a zip AddFile call sets it.
            reason = "";
            var generalDataProvider = this._estData.GetGeneralDataProvider();
            // A new unique folder per call keeps separate calls from sharing files.
            var tempDir = GetTempDirectoryName(generalDataProvider.GetTempPath());
            if (!Directory.Exists(tempDir))
            {
                Directory.CreateDirectory(tempDir);
            }

            try
            {
                // Get copies of the profileData and globalProfileData specified 
                // by the provided keys.  Save the lists to the temp directory.
                var writtenDocs = new List<string>();

                var profileDataByteArrays = new List<byte[]>();
                var profileData2 = this._profileData;

                foreach (var profileDataKey in profileDataKeys)
                {
                    bool result;
                    ProfileDataData tc = null;
                    // A key with zero Instance or zero Xid is fetched exactly; any other key is
                    // resolved through a best-match filter on all its fields.
                    if (profileDataKey.Instance == 0 || profileDataKey.Xid == 0L)
                    {
                        result = profileData2.Get(profileDataKey, ref tc);
                        
                    }
                    else
                    {
                        result = profileData2.GetBestMatch(new ProfileDataFilter(profileDataKey.Instance, profileDataKey.Xid, true, 
                            profileDataKey.Profile, profileDataKey.Type, profileDataKey.Code), ref tc);
                    }

                    // Any missing record aborts the whole call with null. The finally block still
                    // removes the folder.
                    if (!result || tc == null)
                    {
                        reason = RS.COULD_NOT_GET_FROM_TABLE;
                        return null;
                    }
                    profileDataByteArrays.Add(tc.DocBytes);
                }

                // A write failure is thrown rather than returned; the folder is still deleted and
                // the exception reaches the caller.
                if (!WriteDocs(profileDataByteArrays, tempDir, writtenDocs, out reason))
                {
                    throw new Exception(reason);
                }

                // The same list is passed by ref to receive the global documents, and whatever it
                // holds afterwards is written next.
                if (!this._globalProfileData.GetList(globalProfileDataKeys, ref profileDataByteArrays))
                {
                    reason = RS.COULD_NOT_GET_FROM_TABLE;
                    return null;
                }

                if (!WriteDocs(profileDataByteArrays, tempDir, writtenDocs, out reason))
                {
                    throw new Exception(reason);
                }

                // Replace tokens!
                var templateReplacerFactory = new TemplateTokenReplacerFactory(Cultures.CurrentCultureInfo, this._estData, this._formsDataFactory);

                // A null replacer leaves that file untouched. The first failed replacement ends
                // the call with the replacer's ErrorMessage.
                foreach (var writtenDoc in writtenDocs)
                {
                    var tokenReplacer = templateReplacerFactory.GetTemplateReplacer(writtenDoc);
                    if (tokenReplacer != null && !tokenReplacer.ReplaceTokens(generalDataProvider, writtenDoc))
                    {
                        reason = tokenReplacer.ErrorMessage;
                        return null;
                    }
                }

                var xactZip = new XactZip();

                foreach (var writtenDoc in writtenDocs)
                {
                    // AddFile reports problems only through reason, and the loop continues for
                    // every file.
                    xactZip.AddFile(writtenDoc, ref reason);
                }

                byte[] outFileBytes = null;

                // The archive is built in memory while the files still exist, before finally
                // removes the folder.
                xactZip.SaveToByteArray(true, ref outFileBytes);

                return outFileBytes;
            }
            finally
            {
                // Recursive delete on every exit, including the null returns and thrown
                // exceptions.
                Directory.Delete(tempDir, true);
            }
        }

        /// <summary>
        /// Returns null for a null parent. Otherwise it appends a counter to a fresh GUID name, for
        /// example "…abc0", then "…abc1", until no directory with that name exists.
        /// </summary>
        private String GetTempDirectoryName(String parent)
        {
            if (null == parent)
            {
                return null;
            }

            String dir = null;

            String format = Path.Combine(parent, Guid.NewGuid().ToString("N")) + "{0}";
            if (null != format)
            {
                // Loop until randomly generated directory doesn't exist
                int i = 0;
                do
                {
                    dir = Path.Combine(parent, string.Format(format, (i++)));
                } while (Directory.Exists(dir));
            }

            return dir;
        }

		/// <summary>
		/// Always calls templateInfoPrepared once: with the folder path when either list loaded and
		/// every document was written and filled, else with an empty string. The caller owns the returned folder and must delete
		/// it.
		/// </summary>
		public void PrepareTokenizedTemplateInfoAsync([NotNull]List<ProfileDataKey> pdKeys, [NotNull]List<GlobalProfileDataKey> gpdKeys, Action<string> templateInfoPrepared)
		{
			// If any dependency is null, the callback runs at once with an empty string, before
			// this method returns.
			if (this._estData != null && this._profileData != null && this._globalProfileData != null)
			{
				var generalDataProvider = this._estData.GetGeneralDataProvider();
				// The global list is requested only from inside the profile list callback, so both
				// results are available together.
				this._profileData.GetListAsync(pdKeys, (pdResult, pdByteArrays) =>
				{
					this._globalProfileData.GetListAsync(gpdKeys, (gpdResult, gpdByteArrays) =>
					{
						// Continues if either load succeeded. A failed list is skipped, not
						// written.
						if (pdResult || gpdResult)
						{
							// Unlike ReplaceCollection, this path is the same on every call. Old
							// contents are cleared so stale files from a previous run are not
							// returned.
							var tempDir = Path.Combine(generalDataProvider.GetTempPath(), CUST_DOC_ADDON);

                            if (Directory.Exists(tempDir))
                            {
                                Directory.Delete(tempDir, true);
                            }

							Directory.CreateDirectory(tempDir);

							var writtenDocs = new List<String>();
							string reason;

							// A failure inside this callback is reported to templateInfoPrepared
							// as an empty string instead of being thrown.
							if(pdResult && !WriteDocs(pdByteArrays, tempDir, writtenDocs, out reason))
							{
								// The folder and any files already written are left in place until
								// the next run clears it.
								templateInfoPrepared(string.Empty);
								return;
							}

							if( gpdResult && !WriteDocs(gpdByteArrays, tempDir, writtenDocs, out reason))
							{
								templateInfoPrepared(string.Empty);
								return;
							}

                            var templateReplacerFactory = new TemplateTokenReplacerFactory(Cultures.CurrentCultureInfo, this._estData, this._formsDataFactory);

                            foreach (var writtenDoc in writtenDocs)
                            {
                                var tokenReplacer = templateReplacerFactory.GetTemplateReplacer(writtenDoc);

                                // The same rule applies here: a null replacer skips the file, and
                                // a failed replacement reports an empty string.
                                if (tokenReplacer != null && !tokenReplacer.ReplaceTokens(generalDataProvider, writtenDoc))
                                {
                                    templateInfoPrepared(string.Empty);
                                    return;
                                }
                            }

                            //Return the temp dir to the caller for clean up
                            templateInfoPrepared(tempDir);
						}
						else //pdResult == false && gpdResult == false
						{
							// Both loads failed, so no folder is created.
							templateInfoPrepared(string.Empty);
						}
					});
				});
			}
			else
			{
				templateInfoPrepared(string.Empty);
			}
		}
	}
}
