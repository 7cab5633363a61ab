using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.MP;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Presenter;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class FeedbackEst
    {
        /// <summary>
        /// Saved at construction so each profile's collection can restore the working directory
        /// afterwards.
        /// </summary>
        private readonly string _orgPath = "";

        private readonly string _uploadPath = "";
        private string _profile = "";
        private string _fromAddr = "";
        private IEstimate _estFilterTbl;
        /// <summary>
        /// Estimates last modified before this date are never sent.
        /// </summary>
        private readonly XWDateTime CUTOFF_DATE = new XWDateTime(2013, 1, 1);
        [NotNull]
        private readonly IXm8State _xm8State;        

        /// <summary>
        /// the caller must supply this in order to get the right text.
        /// </summary>
        [CanBeNull]
        public Func<string, bool> DialogOKCancelQuestion;
        [CanBeNull]
        public Func<string, bool> DialogYesNoQuestion;
        [CanBeNull]
        public Action<string> DialogInfo;

        /// <summary>
        /// the caller must supply this in order to get the right text.
        /// </summary>
        [CanBeNull]
        public Action<ArchiveProgressFormPresenter> ShowArchiveProgressForm; 

        public FeedbackEst([NotNull]IXm8State xm8State)
        {
            _xm8State = xm8State;
            _orgPath = Directory.GetCurrentDirectory();
            _uploadPath = Paths.GetFeedbackPath(_xm8State.Instance);
        }

        /// <summary>
        /// Walks every valid installed profile, collects estimates from each, then switches back to
        /// the profile that was active at the start. Returns true only if at least one estimate was
        /// sent.
        /// </summary>
        public bool DoCollect()
        {
            int estCount = 0;

            IEnumerable<JoinedProfileRecord> profs = _xm8State.CoreTables.GetInstalledProfileRecs(ApplicationEnum.Ixrerio, true, false);

            if (GetInfo())
            {
                var profileCode = _xm8State.ProfileCode;

                foreach (JoinedProfileRecord joinedProfileRecord in profs)
                {
                    if (joinedProfileRecord.IsValid(false))
                    {
                        ProfileUtils.SwitchProfile(joinedProfileRecord.Profile.Code, _xm8State);
                        if (GetCurrentProfileInfo())
                        {
                            estCount += CollectEstimates();
                            // The directory is restored only after a profile that had estimates,
                            // since only then did collection run.
                            Directory.SetCurrentDirectory(_orgPath);
                        }
                    }


                }
                string error;
                // Done after the loop, so a profile switch inside it does not leave the user on
                // the wrong profile.
                _xm8State.ChangeProfile(profileCode, out error);
            }
            else
            {
                return false;
            }
            if (estCount > 0) return true;
            if (DialogInfo != null) DialogInfo(RS.FBK_NO_EST_COMPLETED_SINCE_LAST);
            return false;
        }

        /// <summary>
        /// Fails quietly when the network address was modified or is empty, and when the user
        /// declines; a missing data path is reported.
        /// </summary>
        private bool GetInfo()
        {
            bool modified;
            string addr = IniFileRecord.GetXactNetAddress(_xm8State.CoreTables, out modified);
            if (modified || string.IsNullOrEmpty(addr))
            {
               return false;
            }

            // Only the part from the '@' onward is kept; an address with no '@' is used whole.
            int idx = addr.IndexOf('@');
            if (idx != -1)
                addr = addr.Substring(idx);
            _fromAddr = addr;

	        if (DialogYesNoQuestion != null && !DialogYesNoQuestion(RS.FBK_COLLECT)) return false;

            string dataPath = Paths.GetDataPath();
            if (string.IsNullOrEmpty(dataPath))
            {
                if (DialogInfo != null) DialogInfo(RS.FBK_NO_UPLOAD_PATH);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A profile with no estimates after filtering is skipped, so its name is never looked up.
        /// </summary>
        bool GetCurrentProfileInfo()
        {
            _estFilterTbl = _xm8State.Xm8Tables.Estimate.ConstructFilteredCopy(_xm8State.EstimateFilter);
            _estFilterTbl.Filter = true;

            if (_estFilterTbl.Count(_xm8State.ProfileCode, null, 1) == 0)
                return false;

#if false // PricingFeedback (the feedback uploader) stands in no part of the tree.
            _profile = PricingFeedback.GetProfileNameForFeedbackSmartObject(_xm8State.ProfileCode,_xm8State);
#endif

            return true;
        }


        /// <summary>
        /// Only finished project estimates qualify, not assignments and not RFQs. Anything already
        /// fed back since its last change, or last changed before the cutoff, is skipped.
        /// </summary>
        private bool FeedbackThisEst([NotNull] EstimateRecord estRec)
        {
            // The non-short-circuit | means every one of these fields is read, even when an
            // earlier test already fails.
            if (estRec.ProjectStatus != ProjectStatus.Completed |
                estRec.AssignmentName.Length > 0 | //can't be an assignment
                estRec.ProjectType != ProjectType.Standard) //can't be an RFQ
                return false;

            if (estRec.Modified < estRec.Feedback)
                return false; //already feebacked this time

            if (estRec.Modified < CUTOFF_DATE)
                return false; //we don't want it

            string smartObject = estRec.SmartObject;
            ISmartObject soTable = _xm8State.CoreTables.SmartObject;

            // When the last attempt is newer than the last change, the estimate is retried only if
            // its smart object is gone. Otherwise any stale smart object is deleted first and the
            // estimate is sent.
            if (estRec.Modified < estRec.LastAttemptedFeeback)
            {
                if (smartObject.Length == 0 || !soTable.Exists(smartObject))
                {
                    return true;
                }
            }
            else
            {
                //there is a potential SO
                if (smartObject.Length > 0 && soTable.Exists(smartObject))
                    soTable.Delete(smartObject);
                //remove old  

                return true; //from 'normal' feedback from the UI.
            }

            return false;
        }

        private bool CollectThisEstimate([NotNull] EstimateRecord estRec)
        {
            string csDataPaddedWithSpaces;

            EstData cs = new EstData(_xm8State);
            if (_estFilterTbl.SelectDoc(estRec.Profile, estRec.Name, cs, true, out csDataPaddedWithSpaces) == false)
            {
                return false;
            }

#if false // PricingFeedback (the feedback uploader) stands in no part of the tree; nothing is sent.
            return PricingFeedback.DoFeedback(cs, _fromAddr, _profile);
#else
            return false;
#endif
        }
        /// <summary>
        /// Do collect, but only for the current profile and filter.
        /// </summary>
        /// <returns>count of attemped est feedback</returns>
        private int CollectEstimates()
        {
            int estCount = 0;

            EstimateRecord[] estRecs;
            _estFilterTbl.GetRecords(null, out estRecs);

            ArchiveProgressFormPresenter prog = new ArchiveProgressFormPresenter(
                new ArchiveProgressFormModel(
                    RS.DATAMGMT_PERFORMING_FEEDBACK,
                    RS.DATA_TRANS_PROJECT,
                    RS.DATAMGMT_MYCOMPUTER,
                    _uploadPath,
                    ArchiveProgressFormModel.CalcTypeEnum.UseNMOnly));

            int count = estRecs.Length;
            prog.N = 1;
            prog.MaximumValue = count;

            int n = 0;
            string[] dependencies = null;
            for (int i = 0; i < count; i++)
            {
                var estRec = estRecs[i];

                if (FeedbackThisEst(estRec))
                {
                    n++;
                    string pn = estRec.Name;

                    // An estimate that cannot be locked is skipped but still counts toward the
                    // progress n.
                    if (_estFilterTbl.Lock(estRec.Profile, pn, LockTypeEnum.Shared, null, out dependencies))
                    {
                        prog.CurrentObject = pn;
                        prog.N = n;

                        if (CollectThisEstimate(estRec))
                        {   
                             estCount++;
                             // The form is shown only after a successful send.
                             if ( ShowArchiveProgressForm != null) ShowArchiveProgressForm(prog);
                        }

                        _estFilterTbl.Unlock(estRec.Profile, pn);
                    }
                }
                // Abort is checked after each record, so the estimate in progress is finished and
                // unlocked first.
                if (prog.Abort)
                    break;
            }

            // The bar is completed and closed even on abort.
            prog.CompleteProgressBar();
            prog.CloseWindow();

            return estCount;
        }
    }
}
