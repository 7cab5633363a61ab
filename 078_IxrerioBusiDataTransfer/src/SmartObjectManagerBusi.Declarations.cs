using Core.Busi;
using Core.Busi.SmartObjects;
using System.Runtime.Serialization.Formatters.Binary;

namespace Ixrerio.Busi.DataTransfer
{
    using System;
    using System.IO;
    using System.Collections.Generic;

    using Core.Sys;
    using Core.Data;
    using Ixrerio.Data;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Summary of SmartObjectManager.
    /// </summary>
    public partial class SmartObjectManagerBusi
    {
        #region Constants

        /// <summary>
        /// System tables index. DO NOT rearrange the members of the enumeration.
        /// </summary>
        private enum SysTblIndex
        {
            /// <summary>
            /// Each member is a key into _sysTbl, so inserting, removing or reordering members
            /// changes every enum value after it; any code that casts to or from these values would
            /// then map to a different table.
            /// </summary>
            GroupCode
           ,ModelOpeningStatement
           ,PCA
           ,PriceNote
           ,TypeOfLoss
           ,UnitType
           ,Sketch
           ,Coverage
           ,ReportTemplate
           ,Tag
        }

        #endregion

        #region Private Attributes and Properties

        /// <summary>
        /// Static object for use as a lock, shared by every instance of this class.
        /// </summary>
        private static readonly object _obj = new object();
        /// <summary>
        /// Maps each system table to a two-letter code and a display title. The codes must stay
        /// unique, and every SysTblIndex member needs an entry here, or a lookup by that member
        /// throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<SysTblIndex,
                KeyValuePair<string, string>> _sysTbl =
                new Dictionary<SysTblIndex, KeyValuePair<string, string>>
                {
                    {
                        SysTblIndex.GroupCode,
                        new KeyValuePair<string, string>("GC", "Group codes")
                    },
                    {
                        SysTblIndex.ModelOpeningStatement,
                        new KeyValuePair<string, string>("MO",
                                                         "Model opening statements")
                    },
                    {
                        SysTblIndex.PCA,
                        new KeyValuePair<string, string>("PC", "EBRCBs")
                    },
                    {
                        SysTblIndex.PriceNote,
                        new KeyValuePair<string, string>("PN", "Price notes")
                    },
                    {
                        SysTblIndex.TypeOfLoss,
                        new KeyValuePair<string, string>("TL", "Types of loss")
                    },
                    {
                        SysTblIndex.UnitType,
                        new KeyValuePair<string, string>("UN", "Unit types")
                    },
                    {
                        SysTblIndex.Sketch,
                        new KeyValuePair<string, string>("SK", "Sketch templates")
                    },
                    {
                        SysTblIndex.Coverage,
                        new KeyValuePair<string, string>("CV", "Coverages")
                    },
                    {
                        SysTblIndex.ReportTemplate,
                        new KeyValuePair<string, string>("TR", "Report Template")
                    },
                    {
                        SysTblIndex.Tag,
                        new KeyValuePair<string, string>("TG", "Tags")
                    }
                };
        /// <summary>
        /// Static, so the set of names currently being unzipped is shared across all instances of
        /// this class.
        /// </summary>
        private static readonly SysDictionary<string> _currentlyUnzipping = new SysDictionary<string>();

        #endregion

        #region Delegates and Events

        /// <summary>
        /// Used for WCF clients to listen in on the collab layer.
        /// Trigerred when an Online Accept is going to occur.
        /// </summary>
        /// <param name="stamp">Ixrerio.Busi.ApplicationBusiIxrerio.Xm8ApplicationStamp</param>
        /// <param name="messsage">Ixrerio.Busi.ApplicationBusiIxrerio.Xm8ApplicationMessage</param>
        public delegate void OnlineAcceptEventHandler(string stamp, string messsage);

        /// <summary>
        /// Used for WCF clients to listen in on the collab layer.
        /// Trigerred when an Collab Update have finished copying small files. Possibly reserved one.
        /// </summary>
        /// <param name="hasSmallUpdate">IsOnLine Mode</param>
        public delegate void AfterAcceptEventHandler(bool hasSmallUpdate);

        /// <summary>
        /// Delegate for displaying the Core.GUI's Core.GUI.Info dialog.
        /// </summary>
        protected delegate void ShowInfoFormHandler(string title, string text);

        /// <summary>
        /// Delegate for calling Core.Application.DoEvents().
        /// </summary>
        protected delegate void ApplicationDoEventsHandler();

        /// <summary>
        /// Delegate for calling Core.Application.Messge().
        /// </summary>
        protected delegate void CoreMessageHandler(string message);

        /// <summary>
        /// Delegate for calling Core.Application.YesNo using this method,
        /// instead of directly, so that I can avoid the Core -> Ixrerio dependency.
        /// This is needed to get access to UpdateManager.SetPrintMessage.
        /// </summary>
        protected delegate Core.Data.ApplicationData.BoolEnum CoreYesNoHandler
                (string question, bool defaultYes);

        /// <summary>
        /// Delegate for launching profile version manager.
        /// </summary>
        protected delegate Core.Data.ApplicationData.BoolEnum
                LaunchProfileVersionManagerHandler(string spVersion);

        /// <summary>
        /// Delegate for commit the profile version changes.
        /// </summary>
        protected delegate void ProfileVersionManagerCommitChangesHandler();

        /// <summary>
        /// Delegate for can't logout yet - [name] is doing exports
        /// </summary>
        protected delegate bool PCAModifyLoginHandler(IXm8State xm8State,
                                                      out string reason);

        /// <summary>
        /// Delegate for notifying the PL Wait Form that it is
        /// "done" downloading updates
        /// </summary>
        protected delegate bool UpdateWaitFormListIsEmptyHandler();

        /// <summary>
        /// Delegate for process mil smart objects.
        /// </summary>
        protected delegate bool ProcessMilUpdatesHandler(
                List<SmartObject> milSmartObjects);

        /// <summary>
        /// Delegate for asking the client to backup a file before doing an update.
        /// </summary>
        protected delegate bool XfrSelectDoBackupSendHandler(string path);

        #endregion

        /// <summary>
        /// Holds the smart object being accepted and when its file started, so the elapsed time can
        /// be measured against Start.
        /// </summary>
        private class AcceptInfo
        {
            /// <summary>Current smart object.</summary>
            internal SmartObject SmartObj;
            /// <summary>Start time of current file.</summary>
            internal DateTime Start;
        }

        /// <summary>
        /// Carries everything needed to restore one attached file. File and Code must not be null.
        /// </summary>
        protected class RestoreItemEventArgs : EventArgs
        {
            /// <summary>
            /// Each argument is copied straight into the field of the same name. ConflictActions is
            /// readonly, so it can be set only here.
            /// </summary>
            internal RestoreItemEventArgs([NotNull] AttachedFile file, string type,
                                          [NotNull] string code, int firstDisk,
                                          int objNum, int version,
                                          bool isReassignedFile, bool isCollaborate,
                                          bool isRerouteSendBack, IXm8State xm8State,
                                          ConflictActions conflictActions, string reason)
            {
                File = file;
                Type = type;
                Code = code;
                FirstDisk = firstDisk;
                ObjectNumber = objNum;
                Version = version;
                IsReassignedFile = isReassignedFile;
                IsCollaborate = isCollaborate;
                IsRerouteSendBack = isRerouteSendBack;
                Xm8State = xm8State;
                Reason = reason;
                ConflictActions = conflictActions;
            }
            internal IXm8State Xm8State;
            [NotNull]
            internal AttachedFile File;
            internal string Type;
            [NotNull]
            internal string Code;
            internal int FirstDisk;
            internal int ObjectNumber;
            internal int Version;
            internal bool IsReassignedFile;
            internal bool IsCollaborate;
            internal bool IsRerouteSendBack;
            internal string Reason;
            /// <summary>
            /// Readonly, unlike the other fields, so a handler cannot replace the conflict actions
            /// after construction.
            /// </summary>
            internal readonly ConflictActions ConflictActions;
        }

        /// <summary>
        /// Used to calculate process time.
        /// </summary>
        public static readonly List<string> Stats = new List<string>(1048576);

        /// <summary>
        /// Failed, Done and Succeeded are three separate outcomes of fetching estimate data for an
        /// update. Done is not the same as Succeeded.
        /// </summary>
        public enum GetUpdateEstimateDataEnum
        {
            /// <summary>
            /// Default value (0), so an uninitialized result reads as Failed.
            /// </summary>
            Failed,
            Done,
            Succeeded
        }
    }
}
