namespace Ixrerio.MP.Proj.Model
{
    using System;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Model which handles saving a budapest estimate to gala
    /// </summary>
    public class ItemUploadModel : Core.Sys.IModel
    {
        /// <summary>Initializes a new instance of the <see cref="VM:ItemUploadModel"/> class.</summary>
        /// <param name="state">The current ixrerio-proj state context.</param>
        /// <param name="estDoc">The estimate path to build all the estimate data.</param>
        /// <param name="profileCode">The profile code for the estimate</param>
        /// <param name="projectName">The project name of the estimate</param>
        public ItemUploadModel(IXm8State state, EstimateDoc estDoc, string profileCode, string projectName)
        {
            this.Xm8State = state;
            this.ProfileCode = profileCode;
            this.ProjectName = projectName;
            // The estimate data is built from the given document; 125's EstData has no item-upload
            // mode, so it takes the public (doc, useSysCulture, state) form.
            this.ED = new EstData(estDoc, true, this.Xm8State);
        }

        /// <summary>Gets the current Ixrerio-Proj State context.</summary>
        public IXm8State Xm8State { get; private set; }

        /// <summary>Gets or sets the estimate data held in this model.</summary>
        public EstData ED { get; set; }

        /// <summary>Gets the profile code of the current estimate.</summary>
        public string ProfileCode { get; private set; }

        /// <summary>Gets the name of the estimate.</summary>
        public string ProjectName { get; private set; }

        /// <summary>Saves Estimate data with excel items</summary>
        /// <param name="reason">Reason for Failure</param>
        /// <returns>True -> Saved Successfully</returns>
        public bool SaveEstimateData(out string reason)
        {
            bool result = false;
            reason = "";
            try
            {
                // Any exception is caught and turned into the reason text, so the caller sees
                // false and the message instead of an exception.
                result = this.Xm8State.Xm8Tables.Estimate.UpdateDoc(this.Xm8State, ProfileCode, ProjectName, this.ED);
            }
            catch (Exception e)
            {
                reason = e.Message;
            }
            finally
            {
                // Unlock runs whether the update succeeds, fails or throws, so the estimate is
                // never left locked after a save attempt.
                this.Xm8State.Xm8Tables.Estimate.Unlock(ProfileCode, ProjectName);
            }

            return result;
        }

        /// <summary>
        /// Unlocks the currently opened estimate form gala.
        /// </summary>
        public void UnlockEstimate()
        {
            // This is for closing the dialog without saving; SaveEstimateData already unlocks the
            // estimate.
            this.Xm8State.Xm8Tables.Estimate.Unlock(ProfileCode, ProjectName);
        }
    }
}
