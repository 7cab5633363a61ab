using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.Proj;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.UI.DataTransfer
{
	/// <summary>
	/// Thin UI-side wrappers over XfrUtils; the Save, Delete and Copy methods show any error text
	/// as a warning and return the success flag.
	/// </summary>
	public class EstimateUtil
	{
        /// <summary>
        /// Forwards straight to XfrUtils with no error message or wait indicator.
        /// </summary>
        public static void RenameEstimate(string profile, string oldCode, string newCode, IEstimate estTbl)
        {
            XfrUtils.RenameEstimate(profile, oldCode, newCode, estTbl);
        }

        /// <summary>
        /// This function will save an active workfile estimate to disk.
        /// </summary>
        public static bool SaveWorkEstimate(IXm8State xm8State, EstimateDoc estDoc, IEstimate estTbl)
        {
            bool ret;
            string errMsg = string.Empty;

            // The two null arguments are passed as they stand; estTbl is accepted but not
            // forwarded.
            ret = XfrUtils.SaveWorkEstimate(xm8State, estDoc, null, null, ref errMsg);
            // A failure with an empty message shows nothing, so callers must still check the
            // return value.
            if (!ret && errMsg.Length > 0)
                Core.UI.MessageBoxOld.WarningNoParent(errMsg);
            return ret;
        }

        /// <summary>
        /// This function will delete an estimate from disk. This is used when a work file has been
        /// reverted to its original disk file. This function will remove the work file from all
        /// worksheets and remove the file itself.
        /// </summary>
        /// <param name="profile">Current profile code.</param>
        /// <param name="estCode">Estimate code of file to delete.</param>
        public static bool DeleteEstimate(string profile, string estCode, IEstimate estTbl)
        {
            bool ret;
            string errMsg = string.Empty;
            // The wait indicator is disposed as soon as the delete returns, so it never stays up
            // while the warning is shown.
            Core.Sys.WaitIndicator wait = new Core.Sys.WaitIndicator();

            using (wait)
                ret = XfrUtils.DeleteEstimate(profile, estCode, estTbl, ref errMsg);
            if (!ret && errMsg.Length > 0)
                Core.UI.MessageBoxOld.WarningNoParent(errMsg);
            return ret;
        }

        /// <summary>
        /// This function will copy an estimate from one project to another.
        /// </summary>
        public static bool CopyEstimate(string profile,
            string sourceProjCode, string targetProjCode, IXm8State srcXm8State, IEstimate estDstTbl,
            AuditType audType, bool duplicate, string userCode)
        {
            bool ret;
            string errMsg = string.Empty;

            // errMsg is filled by the callee only on failure; starting empty keeps the Length
            // check valid.
            ret = XfrUtils.CopyEstimate(profile, sourceProjCode, targetProjCode, srcXm8State, estDstTbl,
                audType, duplicate, userCode, ref errMsg);
            if (!ret && errMsg.Length > 0)
                Core.UI.MessageBoxOld.WarningNoParent(errMsg);
            return ret;
        }        
	}
}
