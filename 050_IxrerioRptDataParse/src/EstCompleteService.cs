/*
 * Completes, packages and sends estimates, along with related reports and referrals.
 * CompleteEstimate has two paths. Without sending, it only pushes items for in-progress
 * collaboration assignments. When sending, it stamps the completion date, builds a PackageEstimate
 * against the checkpoint price list and archives the estimate. On archive failure it restores the
 * date, status and assignment code and returns false with a reason. On success it updates the
 * status or packaged flag and sends final info, reports and items. The other static methods each
 * build their own PackageEstimate around the EstData, and a price list where one is needed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;
using Sketch.CoreInterface;
using Ixrerio.Busi.PL;

namespace Ixrerio.Rpt.DataParse
{
    public class EstCompleteService
    {
        /// <summary>
        /// CompleteEstimate runs on the calling thread. The estimate info, including any status,
        /// assignment code or packaged flag it changed, is then saved to a byte array. OnComplete
        /// receives the result, those bytes and the failure reason.
        /// </summary>
        public static void CompleteEstimateAsync([NotNull] EstData ed, string checkPointPLCode, PLInfoDoc.LCMType lcmType,
            bool wasInProgress, bool isFieldEstimate, bool sendToXactnet, bool openFromCollaborateInProgress,
            [NotNull] Action<bool, byte[], string> OnComplete)
        {
            string reason;
            bool result = CompleteEstimate(ed, checkPointPLCode, lcmType, wasInProgress, isFieldEstimate,
                                           sendToXactnet, openFromCollaborateInProgress, out reason);
            byte[] infoArray;
            ProjInfoDoc estInfo = new ProjInfoDoc(ed.Info);
            estInfo.Save(out infoArray, true);

            OnComplete(result, infoArray, reason);
        }

        public static bool CompleteEstimate([NotNull] EstData ED, string checkPointPLCode, PLInfoDoc.LCMType lcmType,
            bool wasInProgress, bool isFieldEstimate, bool sendToXactnet, bool openFromCollaborateInProgress, out string reason)
        {
            // Stays empty on every path that returns true.
            reason = "";
            if (sendToXactnet == false)
            {
                // On the path without sending, only in-progress collaboration assignments push
                // their items, and the callback ignores the outcome. The method then returns true.
                if (CollabUtils.IsCollabAssignment(ED) && wasInProgress)
                {
                    SmartObjectService soService = new SmartObjectService(ED.Xm8State);
                    CollabUtils.SendItemsToSollaTroorationAsync(soService, ED, Language.GetLastLanguage(), b => { });
                }
            }
            else
            {
                //Make sure the two Date Project Completed fields are in sync
                //(There are two date fields that need to have the same value)
                ProjInfoDoc info = ED.Info;
                // The previous completion date is kept so it can be restored if archiving fails.
                XWDateTime origCompletedTime = ED.Adm.DateProjectCompleted;
                XWDateTime completedTime = new XWDateTime(true, SaveFormat.DateTime);
                ED.Adm.DateProjectCompleted = completedTime;

                if (isFieldEstimate)
                {
                    // Field estimates get this fixed assignment code. It is cleared again if the
                    // archive fails.
                    info.AsgnCode = "XFLDESTX";
                }

                //Make sure we are archiving to the correct price list
                PLDoc csPLDoc;
                string errorMsg;
                ED.Xm8State.Xm8Tables.PriceList.SelectDoc(checkPointPLCode, out csPLDoc, out errorMsg);
                PriceList cpPl = new PriceList(csPLDoc);

                // The labor cost model is set before PackageEstimate is created from the estimate.
                ED.Prm.PlLaborCostModel = lcmType;

                PackageEstimate pe = new PackageEstimate(ED, cpPl);
                //Replace aerial images with viewable images
                pe.ReplaceAerialImages = (packEstData) =>
                {
                    EstData.ReplaceAerialImages(packEstData);
                };

                //Archive Estimate and mark the info doc as being packaged
                if (info.IsAsgn || isFieldEstimate || ED.Xm8State.CompanyType == CompanyTypeEnum.MobileEstimationTool)
                {
                    if (openFromCollaborateInProgress == false)
                    {
                        // The session is ended and SkipNextEndSession set just before archiving.
                        // SendInProgressEstimateToXactNet uses the same pair.
                        ED.EndSession();
                        ED.SkipNextEndSession = true;
                        if (!pe.ArchiveEstimate(false))
                        {
                            // The packager's own message is preferred. The resource text is used
                            // only when that message is null or empty.
                            if(!string.IsNullOrEmpty(pe.ErrorMsg))
                            {
                                reason = pe.ErrorMsg;
                            }
                            else
                            {
                                reason = Ixrerio.Data.Res.RS.EW2_CANT_PACKAGE_EST;
                            }

                            //reset the Completed Time
                            ED.Adm.DateProjectCompleted = origCompletedTime;

                            // Status becomes InProgress whatever it was before, and the method
                            // returns before any status, flag or send step below.
                            info.Status = ProjectStatus.InProgress;

                            if (isFieldEstimate || info.IsFieldAsgn)
                            {
                                info.AsgnCode = String.Empty;
                            }

                            return false;
                        }
                    }
                }

                //And, since we're sending the CheckPoint, mark it as sent
                if (!ED.Xm8State.IsAvailable(AvailableEnum.CompleteToExchange))
                {
                    ED.ProjectAuditTrail(AuditType.NAS_ArchiveChkPtNA, "", "", "", "");
                    info.Status = ProjectStatus.Completed;
                }
                else if (info.IsAsgn || isFieldEstimate)
                {
                    if (!openFromCollaborateInProgress)
                    {
                        info.HasBeenPackaged = true;
                    }
                }

                if(ED.XactInfo.IsCollaboration)
                {
                    XactInfoCollaborationBusi.SendFinalToXactInfo(ED);
                }

                if (CollabUtils.IsCollabAssignment(ED))
                {
                    SmartObjectService soService = new SmartObjectService(ED.Xm8State);

                    string zipFile;
                    List<ReportFileInfo> reportFiles;
                    // The report zip is sent only if packaging it succeeds. Items are pushed
                    // separately, and only for estimates that were in progress.
                    if(pe.PackageSollaTroReportsToZip(out zipFile, out reportFiles))
                    {
                        CollabUtils.SendReportsToSollaTroorationAsync(soService, zipFile, reportFiles,
                            ED, Language.GetLastLanguage(), false,
                            success => Directory.Delete(Path.GetDirectoryName(zipFile), true));
                    }
                    if(wasInProgress)
                    {
                        CollabUtils.SendItemsToSollaTroorationAsync(soService, ED, Language.GetLastLanguage(), b => { });
                    }
                }
            }

            return true;
        }

        public static void SendReportsToSollaTrooration([NotNull] EstData estData, bool wasManuallySent)
        {
            SmartObjectService soService = new SmartObjectService(estData.Xm8State);

            // No price list is given, since only the reports are packaged. If the zip cannot be
            // made, nothing is sent and the caller is not told.
            PackageEstimate pe = new PackageEstimate(estData, null);
            string zipFile;
            List<ReportFileInfo> reportFiles;
            if (pe.PackageSollaTroReportsToZip(out zipFile, out reportFiles))
            {
                CollabUtils.SendReportsToSollaTroorationAsync(soService, zipFile, reportFiles,
                    estData, Language.GetLastLanguage(), wasManuallySent,
                    success => Directory.Delete(Path.GetDirectoryName(zipFile), true));
            }
        }

        /// <summary>
        /// Works only for assignments. Any other estimate returns false with an empty message.
        /// </summary>
        public static bool SendInProgressEstimateToXactNet([NotNull] EstData estData, out string errorMessage)
        {
            errorMessage = string.Empty;

            if (estData.Info.IsAsgn)
            {
                IXm8State xm8State = estData.Xm8State;

                // A sketch document is created first if none is loaded.
                if (estData.SketchDocument == null)
                {
                    estData.SketchDocument = Hook.GetDocModule().CreateAppDocument(new StateVariables
                    {
                        // Sketch.CoreInterface's StateVariables, which CreateAppDocument takes, holds no core state or
                        // translator (EstData's own sketch document is made the same way).
                        ProfileCode = xm8State.ProfileCode,
                        UserPrefs = (Dictionary<string, object>)xm8State.SketchOptions
                    }, estData.SketchHost);
                }

                string plCode = estData.ChkPntPLCode;
                // The price list code falls back from the checkpoint code to the estimate's own
                // code. Example: an empty ChkPntPLCode with PLCode "P1" uses "P1", and if both are
                // empty the method returns false before opening anything.
                if (string.IsNullOrEmpty(plCode))
                {
                    plCode = estData.PLCode;
                }

                if (string.IsNullOrEmpty(plCode))
                {
                    return false;
                }
                PLDoc plDoc = Ixrerio.Busi.EDPL.EDPL.OpenPL(plCode, xm8State);
                PriceList priceList = new PriceList(plDoc);
                PackageEstimate pe = new PackageEstimate(estData, priceList);
                //Replace aerial images with viewable images
                pe.ReplaceAerialImages = (packEstData) =>
                {
                    EstData.ReplaceAerialImages(packEstData);
                };
                estData.EndSession();
                estData.SkipNextEndSession = true;
                bool result = pe.ArchiveEstimateNoWaitIndicator(true);
                // A null packager message becomes an empty string, so errorMessage is never null.
                errorMessage = pe.ErrorMsg ?? string.Empty;
                // The price list opened above is unlocked after the archive call, whatever its
                // result.
                xm8State.Xm8Tables.PriceList.Unlock(plCode);
                return result;
            }

            return false;
        }

        public static void SendAutoMiniUpdateToXactNet([NotNull] EstData estData, [NotNull] ProjectDoc projectDoc)
        {
            PackageEstimate pe = new PackageEstimate(estData, null);
            pe.CreateAutoMiniUpdate(projectDoc);
        }

        public static void PackageReferralsAsync([NotNull] EstData ed, [NotNull] string checkPointPLCode, [CanBeNull] string targetAddress,
                                                [CanBeNull] Action<bool, string> onComplete)
        {
            string error;
            // PackageReferrals runs on the calling thread, and its result and error go to
            // SysAction.RunAction together with onComplete, which may be null.
            SysAction.RunAction(onComplete, PackageReferrals(ed, checkPointPLCode, targetAddress, out error), error);
        }

        public static bool PackageReferrals([NotNull] EstData estData, [NotNull] string checkPointPLCode, [CanBeNull] string targetAddress, out string error)
        {
            error = string.Empty;

            if (estData == null || checkPointPLCode == null)
            {
                return false;
            }

            // The target address is forwarded only if it equals the trimmed, upper-cased
            // description of some WiringTemplate instance data item. The target itself is not
            // normalised. Example: a description of " abc " matches "ABC" but not "abc".
            bool xacTargetAddressExists = false;

            if (!string.IsNullOrEmpty(targetAddress))
            {
                List<InstanceDataSelectionItem> locationAddresses = estData.Xm8State.Xm8Tables.Core.InstanceData.GetSelectionItems(InstanceDataType.WiringTemplate);
                if (locationAddresses != null && locationAddresses.Count > 0)
                {
                    foreach (InstanceDataSelectionItem item in locationAddresses)
                    {
                        if (targetAddress == item.Desc.Trim().ToUpper())
                        {
                            xacTargetAddressExists = true;
                        }
                    }
                }
            }

            PLDoc checkPointDoc;
            //Load the ChkPntPriceList to see what address it was sent to
            if (!estData.Xm8State.Xm8Tables.PriceList.SelectDoc(checkPointPLCode, out checkPointDoc, out error))
            {
                return false;
            }
            PriceList cpPl = new PriceList(checkPointDoc);


            PackageEstimate pe = new PackageEstimate(estData, cpPl);
            // An unmatched address is passed on as an empty string. The estimate is saved only
            // when packaging succeeds.
            if (pe.PackageReferrals(xacTargetAddressExists ? targetAddress : ""))
            {
                estData.Save();
                return true;
            }
            else
            {
                error = pe.ErrorMsg;
                return false;
            }
        }
    }
}
