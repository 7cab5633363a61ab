using System;
using Core.Sys;
using Jalterel.Core.Project;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class describes an Ixrerio Instructions.RecycledEstimate summary record
    /// </summary>

    public class RecycledEstimateSelectionItem : RecycledEstimateKey
    {
        #region instance data

        /// <summary>
        /// whether the estimate was deleted
        /// </summary>
        public Boolean Deleted;
        /// <summary>
        /// user who deleted the estimate
        /// </summary>
        public String DeletedBy;
        /// <summary>
        /// ixrerio profile associated with the estimate
        /// </summary>
        public String ProfileCode;
        /// <summary>
        /// associated ixrerio project
        /// </summary>
        public String ProjectName;
        /// <summary>
        /// name from ixrerio account
        /// </summary>
        public String InsuredName;
        /// <summary>
        /// claim number from ixrerio lossdata
        /// </summary>
        public String ClaimNumber;
        /// <summary>
        /// object from xmcore project
        /// </summary>
        public ProjectStatus ProjectStatus;
        /// <summary>
        /// number of totallines grand summary
        /// </summary>
        public Int32 TotalLineItems;
        /// <summary>
        /// last xp grand total
        /// </summary>
        public Double GrandTotal;
        /// <summary>
        /// user who used this client (the login)
        /// </summary>
        public String Owner;
        /// <summary>
        /// server side timestamp when row was last modified
        /// </summary>
        public XWDateTime DateModified;

        #endregion
    }
}
