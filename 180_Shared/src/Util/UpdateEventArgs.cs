/*
 * Carries the outcome of a project update to event handlers: an action string, the profile and
 * project codes, whether the local or online list is affected, and an optional message, progress,
 * lock-broken flag and action type. The convenience constructors chain into two full constructors,
 * turning a succeeded flag into the action "Success" or "Error" and an absent renamed code into an
 * empty string. IsLocal and ListType are set together so they agree. Success and
 * IsProcessBeginOrEnd are derived from the action string alone.
 */
using System;
using Shared.Data;

namespace Shared.Util
{
    using static ProjectsInProgress;
    public class UpdateEventArgs
    {
        /// <summary>
        /// Free-form action name; the derived properties below compare it by exact, case-sensitive
        /// match.
        /// </summary>
        public string Action { get; private set; }
        public string Code { get; private set; }
        /// <summary>
        /// Empty when a constructor without a renamed code is used, but left null by the list-type
        /// constructor.
        /// </summary>
        public string RenamedCode { get; private set; }
        public string ProfileCode { get; private set; }
        public bool IsLocal { get; private set; }
        /// <summary>
        /// Message, Progress, IsLockBroken and ActionType stay settable after construction; the
        /// others are fixed once set.
        /// </summary>
        public string Message { get; set; }

        public SelectedListTypeIndex ListType { get; private set; }

        //Added optional progress field for progress bar. Other update types do not pass a progress value
        public float Progress { get; set; }

        // returns true if the lock was broken against the customer's preference (used for messaging)
        public bool IsLockBroken { get; set; }
        
        public ProjectActionTypeEnum ActionType { get; set; }

        /// <summary>
        /// Chains with an empty renamed code and the default upload-estimate action type.
        /// </summary>
        public UpdateEventArgs(bool succeeded,
                               string profileCode,
                               string code,
                               bool isLocal,
                               string message = null)
            : this(succeeded, profileCode, code, string.Empty, isLocal, message)
        {
        }

        /// <summary>
        /// A succeeded flag becomes "Success" or "Error", which Success below reads back as true or
        /// false.
        /// </summary>
        public UpdateEventArgs(bool succeeded,
                               string profileCode,
                               string code,
                               string renamedCode,
                               bool isLocal,
                               string message = null,
                               ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate) 
            : this(succeeded ? "Success" : "Error", profileCode, code, renamedCode, isLocal, message, type)
        {
        }

        public UpdateEventArgs(string action,
                               string profileCode,
                               string code,
                               bool isLocal,
                               string message = null,
                               ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate) : this(action, profileCode, code, string.Empty, isLocal, message, type)
        {

        }

        /// <summary>
        /// ListType is derived from isLocal so the two agree.
        /// </summary>
        public UpdateEventArgs(string action,
                               string profileCode,
                               string code,
                               string renamedCode,
                               bool isLocal,
                               string message = null,
                               ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate)
        {
            Action = action;
            ProfileCode = profileCode;
            Code = code;
            RenamedCode = renamedCode;
            IsLocal = isLocal;
            ListType = IsLocal ? SelectedListTypeIndex.LocalList : SelectedListTypeIndex.OnlineList;
            Message = message;
            ActionType = type;
        }
        /// <summary>
        /// The reverse of the other constructors: IsLocal is derived from the list type.
        /// RenamedCode stays null, Progress 0 and IsLockBroken false.
        /// </summary>
        public UpdateEventArgs(string action, string profileCode, string code, SelectedListTypeIndex listType, string message = null, ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate)
        {
            Action = action;
            ProfileCode = profileCode;
            Code = code;
            ListType = listType;
            IsLocal = (ListType == SelectedListTypeIndex.LocalList);
            Message = message;
            ActionType = type;
        }

        //Added optional progress field for progress bar. Other update types do not pass a progress value
        public UpdateEventArgs(string action,
                               string profileCode,
                               string code,
                               bool isLocal,
                               string message,
                               float progress,
                               bool isLockBroken = false,
                               ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate)
            : this(action, profileCode, code, string.Empty, isLocal, message, progress, isLockBroken, type)
        {
        }

        /// <summary>
        /// The only full constructor that sets Progress and IsLockBroken; the others leave them at
        /// 0 and false.
        /// </summary>
        public UpdateEventArgs(string action,
                               string profileCode,
                               string code,
                               string renamedCode,
                               bool isLocal,
                               string message,
                               float progress,
                               bool isLockBroken = false,
                               ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate)
        {
            Action = action;
            ProfileCode = profileCode;
            Code = code;
            RenamedCode = renamedCode;
            IsLocal = isLocal;
            ListType = IsLocal ? SelectedListTypeIndex.LocalList : SelectedListTypeIndex.OnlineList;
            Progress = progress;
            Message = message;
            IsLockBroken = isLockBroken;
            ActionType = type;
        }
        public bool IsProcessBeginOrEnd
        {
            get
            {
                // True only for the exact actions "ProcessBegin" and "ProcessEnd".
                switch (Action)
                {
                    case "ProcessBegin":
                    case "ProcessEnd":
                        return true;
                }

                return false;
            }
        }
        //===============================================================================
        //This function is used by UI to display success or failed message when complete project
        public bool Success
        {
            get
            {
                // Only these four actions count as failure; any other action, including null or
                // "ProcessBegin", reports success.
                switch (Action)
                {
                    case "Error":
                    case "PROJECT_CHECKED_OUT_CONFLICT":
                    case "CompleteFailed":
                    case "PROJECT_CHECKED_OUT_CONFLICT_AND_NOT_FOUND":
                        return false;

                    default:
                        return true;
                }
            }
        }
    }
}
