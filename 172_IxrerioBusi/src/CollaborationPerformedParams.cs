/*
 * Tracks whether collaboration was performed on an estimate, how many estimates were collaborated
 * and which estimation channel was used, and moves these values between an AdmDoc and that holder.
 * Clearing the performed flag resets both numbers to NO_SELECTION. Their setters throw
 * InvalidOperationException while the flag is false, so the flag must be set to true before either
 * number is assigned. The repository reads the document in that order and writes all three values
 * back on save.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Core.Sys.XactDocs;
using Core.Sys.NoRes;

namespace Ixrerio.Busi
{
    public class CollaborationPerformedParams
    {
        /// <summary>
        /// Zero also means nothing was chosen: a new instance and one whose flag was cleared both
        /// report this for both numbers.
        /// </summary>
        public const uint NO_SELECTION = 0;

        private bool _collaborationPerformed;
        private uint _collaboratedEstimates;
        private uint _estimationChannel;

        /// <summary>
        /// Describes whether collaboration was performed or not.
        /// </summary>
        public bool CollaborationPerformed
        {
            get { return _collaborationPerformed; }
            set
            {
                _collaborationPerformed = value;

                // Only clearing the flag resets the numbers; setting it to true again keeps
                // whatever values are already held.
                if (!_collaborationPerformed)
                {
                    _collaboratedEstimates = NO_SELECTION;
                    _estimationChannel = NO_SELECTION;
                }
            }
        }

        /// <summary>
        /// Represents how many estimates were collaborated for the given estimate.
        /// Throws exception if CanSetCollaboratedEstimates returns false.
        /// </summary>
        public uint CollaboratedEstimates
        {
            get { return _collaboratedEstimates; }
            set
            {
                if (!CanSetCollaboratedEstimates())
                {
                    throw new InvalidOperationException();
                }

                _collaboratedEstimates = value;
            }
        }

        /// <summary>
        /// We can only set the number of collaborated estimates when we have collaboration performed.
        /// </summary>
        public bool CanSetCollaboratedEstimates()
        {
            return _collaborationPerformed;
        }

        public uint EstimationChannel
        {
            get { return _estimationChannel; }
            set
            {
                if (!CanSetEstimationChannel())
                {
                    throw new InvalidOperationException();
                }

                _estimationChannel = value;
            }
        }

        public bool CanSetEstimationChannel()
        {
            return _collaborationPerformed;
        }
    }

    public class CollaborationPerformedParamsRepository
    {
        private readonly AdmDoc _adm;

        public CollaborationPerformedParamsRepository(AdmDoc adm)
        {
            if (adm == null)
            {
                throw new ArgumentNullException();
            }

            _adm = adm;
        }

        public CollaborationPerformedParams GetParams()
        {
            // The flag is assigned before CollaboratedEstimates and the channel because both
            // setters throw while it is false; when the document says no collaboration, all three
            // values stay at their defaults.
            var inspectionParams = new CollaborationPerformedParams().Tee(isoParams =>
                {
                    if (_adm.CollaborationPerformed)
                    {
                        isoParams.CollaborationPerformed = true;
                        isoParams.CollaboratedEstimates = _adm.CollaboratedEstimates;
                    }

                    if (isoParams.CanSetEstimationChannel())
                    {
                        isoParams.EstimationChannel = _adm.EstimationChannel;
                    }
                }
            );

            return inspectionParams;
        }

        public void Save(CollaborationPerformedParams collaborationParams)
        {

            if (collaborationParams.CollaborationPerformed == false)
            {
                _adm.RemoveCollaboratedEstimates();
            }
            else
            {
                _adm.CollaboratedEstimates = collaborationParams.CollaboratedEstimates;
            }

            // The channel is written in both branches; when collaboration is off it is always
            // NO_SELECTION here, since it can only be set while the flag is true and clearing the
            // flag zeroes it.
            _adm.EstimationChannel = collaborationParams.EstimationChannel;
        }
    }
}
