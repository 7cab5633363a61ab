/*
 * Static helpers around estimate data and local storage. They read a client's mobile phone from a
 * stored estimate, switch the active profile, and save an incoming estimate after renaming any
 * stored one with the same codes. They also clear assignment and transaction fields, decrypt a
 * smart object's attachments to disk, and create or delete per-project folders. Each folder helper
 * builds its own preferences object from FactoryManager.PreferenceFactory, so folder locations
 * follow whatever that factory returns at call time.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Core.Sys;
using Core.Sys.NoRes;
using System.IO;
using Core.Busi.SmartObjects;
using Shared.Data;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Res;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project.Extensions.Contact;

namespace Shared
{
    public static class EstDataUtil
    {
        /// <summary>
        /// Loads the estimate into a new EstData through the shared state's estimate table, then
        /// looks up the client's phones in priority order: RS.MOBILE_HOME, then RS.MOBILE_BUSINESS,
        /// then RS.CELLULAR. Returns the first one found in unformatted form, or null when none of
        /// the three exists.
        /// </summary>
        public static string GetCallNumber(
            string profileCode,
            string estCode)
        {
            var xm8State = GlobalXm8StateWrapper.Xm8State;
            string errorMsg;
            EstData estData = new EstData(xm8State);
            xm8State.Xm8Tables.Estimate.SelectDoc(profileCode, estCode, estData.EstimateDoc, true, out errorMsg);
            Jalterel.Core.Project.Contact.IPhoneDoc phoneDoc = null;
            Ixrerio.Data.Contact.ContactMethodsDoc methodsDoc = ((Ixrerio.Data.Contact.ContactBaseDoc)estData.EstimateDoc.Contacts.Client).ContactMethods;
            methodsDoc.GetPhone(RS.MOBILE_HOME, ref phoneDoc);
            
            if (phoneDoc == null) 
            {
                methodsDoc.GetPhone(RS.MOBILE_BUSINESS, ref phoneDoc);
                if (phoneDoc == null)
                {
                    methodsDoc.GetPhone(RS.CELLULAR, ref phoneDoc);
                    if (phoneDoc == null)
                    {
                        return null;
                    }
                }
            }
            return phoneDoc.PhoneUnformatted();
        }

        /// <summary>
        /// Switches the given state to profileCode, using "XX" when the code is null. The same
        /// state object is returned whether or not the switch worked; a failure is only written to
        /// standard error, and a null state is returned unchanged.
        /// </summary>
        public static IXm8State GetXm8State(
            [NotNull] IXm8State xm8State, string profileCode)
        {
            if (xm8State != null)
            {
                string profile = profileCode ?? "XX";
                string errorMsg;

                // something is changing profile code.. recheck the database then generate the list..
                if (!xm8State.ChangeProfile(profile, out errorMsg))
                {
                    Console.Error.WriteLine("Change profile failed: {0}", errorMsg);
                }
            }
            return xm8State;
        }

        public static bool ClearInvalidImagesIfNeeded(EstData estData, string externalPath)
        {
            return false;
        }

        public static void ClearRoofRequestMFN(EstData item)
        {
            item.EstimateDoc.XNetInfo.TransactionID = string.Empty;
            item.EstimateDoc.XNetInfo.TransactionID2 = string.Empty;
        }

        /// <summary>
        /// Generic method to serialize any object to an XML format.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string SerializeObject<T>(T source)
        {
            // The serializer is built for the static type T, not the runtime type of source, so a
            // derived object passed as its base type is written by the base type's serializer.
            XmlSerializer xs = new XmlSerializer(typeof(T));
            using (StringWriter textWriter = new StringWriter())
            using (XmlWriter xmlWriter = new XmlTextWriter(textWriter))
            {
                xs.Serialize(xmlWriter, source);
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Creates the inbox folder if missing, then writes the object's header there. Only when
        /// the header write succeeds does it write each attachment next to it, decrypting the
        /// content on the way. Returns false only when the header write fails, and FileMode.Create
        /// overwrites any existing file of the same name.
        /// </summary>
        public static bool DumpSmartObject([NotNull] string inboxPath, [NotNull] SmartObject obj)
        {
            if (!Directory.Exists(inboxPath))
            {
                Directory.CreateDirectory(inboxPath);
            }

            if (obj.DumpHeader(inboxPath, false))
            {
                IDecryptor decryptor = EncryptionManager.GetDecryptor();
                foreach (AttachedFile attach in obj.Files)
                {
                    // Path.ChangeExtension replaces the extension of obj.Filename, so two
                    // attachments with the same extension map to one path and the later one
                    // overwrites the earlier.
                    string filename = Path.ChangeExtension(Path.Combine(inboxPath, obj.Filename), attach.Extension);
                    MemoryStream inStrm = new MemoryStream(attach.GetContent());
                    FileStream outStrm = new FileStream(filename, FileMode.Create);
                    decryptor.Decrypt(inStrm, outStrm);
                    inStrm.Close();
                    outStrm.Close();
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check the profile name given the profile code.
        /// </summary>
        /// <param name="profileCode"></param>
        /// <returns>True if the profile code belongs to a valid profile</returns>
        public static bool ProfileCodeExist([NotNull] IXm8State xm8State,
            [NotNull] string profileCode, out string profileName)
        {
            // Looks for an exact, case-sensitive code match among the valid profile records and
            // returns its name with true. With no match, the out name is filled from
            // ProfileMethods.GetProfileName and the result is false.
            foreach (var rec in xm8State.CoreTables.GetValidProfileRecs())
            {
                if (rec.Profile.Code == profileCode)
                {
                    profileName = rec.Profile.Name;
                    return true;
                }
            }

            profileName = xm8State.CoreTables.ProfileMethods.GetProfileName(profileCode);
            return false;
        }

        /// <summary>
        /// Clear all the errors in an EstimateRecord.
        /// </summary>
        /// <param name="rec">EstimateRecord</param>
        public static void ClearAssignmentStatus(Ixrerio.Interface.ITables.EstimateRecord rec)
        {
            rec.Stamp = string.Empty;
            rec.AssignmentName = string.Empty;
            rec.XactNetAddresses = string.Empty;
            rec.CorrectedCount = 0;
        }

        /// <summary>
        /// Clear all the errors in a ProjInfoDoc.
        /// </summary>
        /// <param name="info">ProjInfoDoc</param>
        public static void ClearAssignmentStatus(Ixrerio.Data.ProjDoc.ProjInfoDoc info)
        {
            // Clears the same four kinds of fields as the EstimateRecord overload, under the
            // ProjInfoDoc names.
            info.Stamp = string.Empty;
            info.AsgnCode = string.Empty;
            info.XactnetAddr = string.Empty;
            info.CorrectedCnt = 0;
        }

        /// <summary>
        /// Marks the incoming estimate as a mobile project with no pending mobile update. If the
        /// table already holds an estimate with the same profile and project code, it renames that
        /// stored one to the name from FindEstName. It then saves the incoming document and returns
        /// the save's success flag.
        /// </summary>
        public static bool AddEstimate(IXm8State xm8State, EstData estData)
        {
            estData.EstimateDoc.Info.MobileUpdateAction = Ixrerio.Data.ProjDoc.MobileUpdateAction.NONE;
            estData.EstimateDoc.Info.Status = Jalterel.Core.Project.ProjectStatus.MOBILE; 

            // check on whether we need to rename
            Ixrerio.Interface.ITables.IEstimate estTable = xm8State.Xm8Tables.Estimate;
            string profileCode = estData.EstimateDoc.Info.ProfileCode;
            string estCode = estData.EstimateDoc.Info.ProjCode;

            if (estTable.Exists(profileCode, estCode))
            {
                // see if the dates are the same, to decide whether we can proceed
                Ixrerio.Interface.ITables.EstimateRecord curYourRec;
                bool tmp;
                string estSaveName;

                // The rename runs only if the stored record can be read and FindEstName succeeds.
                // Otherwise the save still runs, with no rename.
                if (estTable.Get(profileCode, estCode, out curYourRec) &&
                    Ixrerio.Busi.EstimateData.EstData.FindEstName(profileCode, estCode, xm8State,
                            curYourRec.ProjectType == Jalterel.Core.Project.ProjectType.ESTIMATING, out estSaveName, out tmp))
                {
					// Taken together, the stored record's status is cleared when either the
					// incoming estimate or the stored record has a last-synced time. Example:
					// incoming never synced and stored synced once gives isSyncMismatch true, so
					// it is cleared. Only when both are empty is the record left as is.
					bool isDetached = !estData.EstimateDoc.Info.DateTimeLastSynced.IsEmpty;
					bool isSyncMismatch = !curYourRec.LastTimeSynced.IsEmpty && !isDetached;
					if (isSyncMismatch)
					{
						isDetached = true;
					}

					if (isDetached) // project has been 'detached'
					{
						Shared.Models.ProjectStatusModel.ClearProjectStatus(curYourRec);

						estTable.UpdateRec(profileCode, estCode, curYourRec);
                    }

                    Ixrerio.Busi.DataTransfer.XfrUtils.RenameEstimate(profileCode, estCode, estSaveName, estTable);
                }
            }

            string projErrorMsg = string.Empty;
            // projErrorMsg is filled by the save but not passed on; only the success flag leaves
            // this method.
            return Ixrerio.Busi.DataTransfer.XfrUtils.SaveWorkEstimate(xm8State, estData.EstimateDoc, ref projErrorMsg, false, false);
        }

        /// <summary>
        /// Deletes the folder named by projectGUID under the preferences DataDir, together with
        /// everything in it. A null or empty GUID, or a missing folder, does nothing.
        /// </summary>
        public static void RemoveFullProjectPath(string projectGUID)
        {
            if (!string.IsNullOrEmpty(projectGUID))
            {
                string projectPath = Path.Combine(FactoryManager.PreferenceFactory.Create().DataDir, projectGUID);

                //Avoiding directory delete on private folder 
                if (Directory.Exists(projectPath))
                {
                    Directory.Delete(projectPath, true);
                }
            }
        }

        /// <summary>
        /// With an empty sub-path, picks a new folder name from the current tick count under
        /// ReportsDir or ExternalFilesDir, creates the folder and hands the name back through
        /// mobileProjSubPath. With a given sub-path, it makes sure that folder exists. In both
        /// cases path ends up as the full folder path.
        /// </summary>
        public static void CreateProjectSubPathIfNeeded(bool isReport,
            ref string mobileProjSubPath, out string path)
        {
            IPreferences preferences = FactoryManager.PreferenceFactory.Create();
            path = string.Empty;
            if (string.IsNullOrEmpty(mobileProjSubPath))
            {
                int retryCounter = 0;
                string ticksStr = string.Empty;
                long ticks = DateTime.Now.Ticks;

                do
                {
                    // The retry counter adds up cumulatively: ticks T, then T+1, then T+3, then
                    // T+6, until a free name is found. The checked addition throws on long
                    // overflow instead of wrapping.
                    ticks = checked(ticks + retryCounter);
                    ticksStr = ticks.ToString();

                    path = Path.Combine(
                                isReport ? preferences.ReportsDir :
                                preferences.ExternalFilesDir,
                                ticksStr);

                    retryCounter++;
                }
                while (Directory.Exists(path));

                // Only the bare tick string is handed back, so a later call passing it in must use
                // the same isReport value to reach this folder.
                mobileProjSubPath = ticksStr;
                Directory.CreateDirectory(path);
            }
            else
            {
                path = Path.Combine(
                            isReport ? preferences.ReportsDir :
                            preferences.ExternalFilesDir,
                            mobileProjSubPath);

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
        }

        /// <summary>
        /// Reads ExternalFilesDir from a freshly created preferences object.
        /// </summary>
        public static void GetExternalPath(out string externalPath)
        {
            IPreferences preferences = FactoryManager.PreferenceFactory.Create();
            externalPath = preferences.ExternalFilesDir;
        }
    }
}
