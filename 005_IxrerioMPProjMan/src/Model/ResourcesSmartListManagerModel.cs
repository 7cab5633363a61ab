using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    public class ResourcesSmartListManagerModel : ResourcesBaseModel
    {
        /// <summary>
        /// Stays null until the caller assigns it; no default document is created.
        /// </summary>
        private SchedulableResourcesDoc _schedulableResourcesDocument;
        private bool _isBusy;

        /// <summary>
        /// Gets or sets the schedulable resources document.
        /// </summary>
        /// <value>The schedulable resources document.</value>
        [NotNull]
        public SchedulableResourcesDoc SchedulableResourcesDocument
        {
            get { return _schedulableResourcesDocument; }
            set { _schedulableResourcesDocument = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is busy.
        /// </summary>
        /// <value><c>true</c> if this instance is busy; otherwise, <c>false</c>.</value>
        [NotNull]
        public bool IsBusy
        {
            // Raises no change notification, so a busy indicator bound to it updates only when it
            // is read again.
            get { return _isBusy; }
            set { _isBusy = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourcesSmartListManagerModel"/> class.
        /// </summary>
        /// <param name="xm8State">State of the Ixrerio.</param>
        public ResourcesSmartListManagerModel([NotNull] IXm8State xm8State)
        {
            Xm8State = xm8State;
        }


    }
}
