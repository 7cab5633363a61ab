/*
 * Edits remote-server and upload settings held in an InstanceSettingsDoc for a preferences page.
 * Each setter writes straight into the live document and then sets the matching change flag by
 * comparing with a document built in the constructor, so setting a value back to its start clears
 * its flag. Setting the upload path first validates it, then records it and asks the transfer
 * delegates to rebuild the remote state with a disconnect request. Failures in either step go to
 * the optional ShowWarning callback. Whether automatic estimate upload is available controls both
 * path validation and clamping of the upload interval.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Core.Data;
using static Core.Data.PreferenceChanges;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class RemoteServerDefaultsModel : IPreferenceModel
    {
        #region Constructors

        public const int UploadDefault = 5; //in minutes
        public const int UploadMax = 30; //in minutes
        public const int UploadMin = 0; //in minutes

        /// <summary>
        /// Optional callback for warnings. When it is unset, warnings from path validation and the
        /// remote reset are dropped.
        /// </summary>
        internal Action<string> ShowWarning;

        public RemoteServerDefaultsModel(
                bool readOnly,
                bool isSystem,
                [NotNull]SystemSettingsDoc systemSettingsDoc,
                [NotNull]InstanceSettingsDoc instanceSettingsDoc,
                [NotNull]IXm8State xm8State,
                RemoteServerChangeFlags changeFlags)
        {
            Enabled = !readOnly;
            IsSystem = isSystem;
            Xm8State = xm8State;
            // Availability is read only once, here, and later changes to it are not seen by this
            // model.
            _autoUpload = Xm8State.IsAvailable(AvailableEnum.AutomaticEstimateUpload);
            _systemSettingsDoc = systemSettingsDoc;
            // These documents are built before any edit and are the baselines each setter compares
            // with to set its change flag.
            _origSystemSettingsDoc = new SystemSettingsDoc(systemSettingsDoc);
            _instanceSettingsDoc = instanceSettingsDoc;
            _origInstanceSettingsDoc = new InstanceSettingsDoc(instanceSettingsDoc);
            // Seeds the last accepted path, so setting that same path again skips validation and
            // the remote reset.
            _oldUploadPath = UploadPath;
            _companyType = Xm8State.CompanyType;
            _changeFlags = changeFlags;
        }

        #endregion // End of Constructors.

        #region Fields

        private readonly bool _autoUpload;
        private SystemSettingsDoc _systemSettingsDoc;
        private SystemSettingsDoc _origSystemSettingsDoc;
        private InstanceSettingsDoc _instanceSettingsDoc;
        private InstanceSettingsDoc _origInstanceSettingsDoc;
        private RemoteServerChangeFlags _changeFlags;
        private string _oldUploadPath;
        private CompanyTypeEnum _companyType;

        #endregion // End of Fields.

        #region Accessors

        public RemoteServerChangeFlags ChangeFlags
        {
            get { return _changeFlags; }
        }

        internal string UploadPath
        {
            get
            {
                return IsUploadPathAPath ? _instanceSettingsDoc.RemoteServerPath : RemoteXm8State.Xm8Tables.Identity;
            }
            set
            {
                // Only auto estimate upload should be able to get this far, but put in test for insurance.
                if (IsUploadPathAPath && !(value == _oldUploadPath) && IsValidUploadPath(value))
                {
                    // After a change passes validation, the path becomes the new last accepted
                    // value. Its flag is set only when it differs from the starting path, and the
                    // remote state is then reset.
                    _oldUploadPath = _instanceSettingsDoc.RemoteServerPath = value;
                    _changeFlags.RemoteServerPathChanged = !(value == _origInstanceSettingsDoc.RemoteServerPath);
                    ResetRemoteXm8State();
                }
            }
        }

        internal int UploadTimeInterval
        {
            get { return _instanceSettingsDoc.UploadTimeInterval; }
            set
            {
                if (_autoUpload)
                {
                    // With auto upload, values above UploadMax or below zero are replaced by
                    // UploadDefault: 45 stores 5, 30 stores 30, and -1 stores 5. Without auto
                    // upload, any value is stored unchanged.
                    _instanceSettingsDoc.UploadTimeInterval = value > UploadMax || value < 0 ? UploadDefault : value;
                }
                else
                {
                    _instanceSettingsDoc.UploadTimeInterval = value;
                }
                _changeFlags.UploadTimeIntervalChanged = !(_origInstanceSettingsDoc.UploadTimeInterval == value);
            }
        }

        /// <summary>
        /// This setter and the archive, backup and send-on-complete setters below share one
        /// pattern: store the value, then flag it as changed when it differs from the baseline
        /// document.
        /// </summary>
        internal int EstimateArchiveWaitDays
        {
            get { return _instanceSettingsDoc.EstArchiveWait; }
            set
            {
                _instanceSettingsDoc.EstArchiveWait = value;
                _changeFlags.EstimateArchiveWaitDaysChanged = !(_origInstanceSettingsDoc.EstArchiveWait == value);
            }
        }

        internal int ValuationArchiveWaitDays
        {
            get { return _instanceSettingsDoc.ValArchiveWait; }
            set
            {
                _instanceSettingsDoc.ValArchiveWait = value;
                _changeFlags.ValuationArchiveWaitDaysChanged = !(_origInstanceSettingsDoc.ValArchiveWait == value);
            }
        }

        internal int DeleteArchiveWaitDays
        {
            get { return _instanceSettingsDoc.DelArchiveWait; }
            set
            {
                _instanceSettingsDoc.DelArchiveWait = value;
                _changeFlags.DeleteArchiveWaitDaysChanged = !(_origInstanceSettingsDoc.DelArchiveWait == value);
            }
        }

        internal int PLBackupWaitDays
        {
            get
            {
                return _instanceSettingsDoc.BackupPLWait;
            }
            set
            {
                _instanceSettingsDoc.BackupPLWait = value;
                _changeFlags.PLBackupWaitDaysChanged = !(_origInstanceSettingsDoc.BackupPLWait == value);
            }
        }

        internal bool SendOnComplete
        {
            get { return _instanceSettingsDoc.SendOnComplete; }
            set
            {
                _instanceSettingsDoc.SendOnComplete = value;
                _changeFlags.SendOnCompleteChanged = !(_origInstanceSettingsDoc.SendOnComplete == value);
            }
        }

        internal bool Enabled { get; private set; }

        internal IXm8State Xm8State { get; private set; }

        internal bool IsSystem { get; private set; }

        internal bool AutoUpload
        {
            get { return _autoUpload; }
        }

        internal bool IsUploadPathAPath
        {
            get { return _companyType != CompanyTypeEnum.Xcelerated || RemoteXm8State == null; }
        }

        private IXm8State RemoteXm8State
        {
            get
            {
                XfrDelegates xfrDelegates = ControlCenterSingleton.Instance.EstimateManager.XnetConnectResults.XfrDelegates;
                return xfrDelegates != null && xfrDelegates.RemoteXm8StateFunction != null ? null : null;
            }
        }

        #endregion // End of Accessors.

        #region Methods

        /// <summary>
        /// Acts only when the transfer delegates and their remote-state function exist. It calls
        /// that function with this user and profile code and Disconnect set, and shows the returned
        /// warning when the call reports failure.
        /// </summary>
        private void ResetRemoteXm8State()
        {
            XfrDelegates xfrDelegates = ControlCenterSingleton.Instance.EstimateManager.XnetConnectResults.XfrDelegates;
            if (xfrDelegates != null && xfrDelegates.RemoteXm8StateFunction != null)
            {
                string warning;
                RemoteXm8StateParams remoteXm8StateParams = new RemoteXm8StateParams(Xm8State.UserCode, Xm8State.ProfileCode, xfrDelegates.DynamicProgressDelegates) { Disconnect = true };
                if (!xfrDelegates.RemoteXm8StateFunction.Invoke(remoteXm8StateParams, out warning))
                {
                    DoShowWarning(warning);
                }
            }
        }

        private void DoShowWarning(string warning)
        {
            // Copying the delegate to a local first means a handler cleared between the null check
            // and the call cannot cause a null invocation.
            Action<string> showWarning = ShowWarning;
            if (showWarning != null)
            {
                showWarning(warning);
            }
        }

        /// <summary>
        /// Returns true without any check when auto upload is unavailable or the path is null or
        /// empty. Otherwise the directory must exist and Paths.GetCommonPath must succeed; each
        /// failure shows its own warning and returns false, which leaves the stored path unchanged.
        /// </summary>
        private bool IsValidUploadPath(string enteredPath)
        {
            if (_autoUpload && !string.IsNullOrEmpty(enteredPath))
            {
                if (!Directory.Exists(enteredPath))
                {
                    DoShowWarning(String.Format(RS.COULD_NOT_FIND_DIRECTORY(enteredPath)));
                    return false;
                }

                string errMsg;
                string secondaryServerPath;
                if (!Paths.GetCommonPath(enteredPath, out secondaryServerPath, out errMsg))
                {
                    DoShowWarning(errMsg);
                    return false;
                }
            }
            return true;
        }
        #endregion // End of Methods.
    }
}
