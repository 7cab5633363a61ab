using Core.Interface.ITables;
using System.Collections.Generic;
using Core.Sys;
using System;
using Core.MP.Model;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Model
{
    /// <summary>
    /// Multi-select list of schedulable resources.
    /// </summary>
    public class ResourcesSmartListModel : SmartListModel
    {
        #region Fields

        /// <summary>
        /// The ixrerio state for this model.
        /// </summary>
        [NotNull]
        internal IXm8State Xm8State;

        [NotNull]
        internal SchedulableResourcesDoc SchedulableResources;

        [NotNull]
        internal SchedulableDaysDoc SchedulableDaysDoc;

        [CanBeNull]
        internal Translator Translator;

        /// <summary>
        /// Allow the user to filter the list.
        /// </summary>
        internal bool AllowFilter;

        #endregion Fields

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourcesSmartListModel"/> class.
        /// </summary>
        /// <param name="xm8State">The main app state.</param>
        public ResourcesSmartListModel([NotNull]IXm8State xm8State, SmartListModel.SLFlags flags, bool allowFilter)
            : base(SmartListIDEnum.XM8XfrCachesReportTemplateID)
        {
            Initialize(xm8State, flags, allowFilter);
        }
        #endregion Construction

        #region Instance methods

        public void Initialize([NotNull]IXm8State xm8State, SmartListModel.SLFlags flags, bool allowFilter)
        {
            Xm8State = xm8State;
            // Multiple selection is always added on top of the caller's flags.
            Flags = flags | SLFlags.SL_OK_MULTIPLE;

            AllowFilter = allowFilter;
            // The translator comes from the app state and may be null.
            Translator = Xm8State.Translator;

            RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni, DuplicateMni });
        }
        #endregion Instance methods
    }
}
