namespace Ixrerio.MP.ProjMan.Model
{
    using System.Collections.Generic;

    using Core.Sys;

    using Ixrerio.Data;
    using Ixrerio.Interface.ITables;

    /// <summary>
    ///     Model for the dialog where the user decides whether to proceed with adapting to resources when it creates conflicts.
    /// </summary>
    public class ConflictAllowModel : ResourcesBaseModel
    {

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConflictAllowModel"/> class.
        /// </summary>
        /// <param name="xm8State">
        /// The Ixrerio state.
        /// </param>
        /// <param name="listOfConflicts">
        /// The list of conflicts.
        /// </param>
        /// <param name="schedulableResourcesDoc">
        /// The schedulable resources doc.
        /// </param>
        public ConflictAllowModel(
            [NotNull] IXm8State xm8State,
            [NotNull] List<ScheduleTask> listOfConflicts,
            [NotNull] SchedulableResourcesDoc schedulableResourcesDoc)
        {
            // The conflicts list is held as given, not copied.
            this.Xm8State = xm8State;
            this.ListOfConflicts = listOfConflicts;
            this.SchedulableResourceDocuments = schedulableResourcesDoc;
        }
        
        private IList<ScheduleTask> _listOfConflicts;

        /// <summary>
        ///     Gets or sets the list of conflicts.
        /// </summary>
        [NotNull]
        public IList<ScheduleTask> ListOfConflicts
        {
            get
            {
                return this._listOfConflicts;
            }

            set
            {
                this._listOfConflicts = value;
            }
        }
    }
}
