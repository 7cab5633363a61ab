using Shared.Interfaces;
using Shared.IoC;
using Shared.Managers;
using TinyMessenger;
using Shared.Util;

namespace Shared.Abstracts
{
    /// <summary>
    /// This is the base for project-list filters. It owns a lazily resolved messenger hub and
    /// enforces the view-all right on the ShowAllUsers setting.
    /// </summary>
    public abstract class FilterModel : IFilterModel
    {
        /// <summary>
        /// Indicates whether or not the user can see all of the projects.
        /// The property returns false if the user doesn't have the right to view all of the projects.
        /// The property returns the value from preferences if the user does have the right to view all of the projects.
        /// </summary>
        /// <value><c>true</c> if show all users; otherwise, <c>false</c>.</value>
        public bool ShowAllUsers
        {
            get
            {
                if (!UserRightsUtil.CanViewProjectsAll)
                {
                    return false;
                }

                return GetShowAllUsers();
            }
            // Without the view-all right, false is always stored whatever the caller asks for.
            set
            {
                var newRight = value;
                if (!UserRightsUtil.CanViewProjectsAll)
                {
                    newRight = false;
                }

                SetShowAllUsers(newRight);
            }
        }

        /// <summary>
        /// Gets the messenger hub.
        /// </summary>
        /// <value>The messenger hub.</value>
        public ITinyMessengerHub MessengerHub
        {
            get
            {
                // The hub is registered on first use, so resolving it never fails before any setup
                // has run.
                if (_messengerHub == null)
                {
                    TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
                    _messengerHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
                }
                return _messengerHub;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dirty.
        /// 
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty { get; set; }

        public abstract void SetShowAllUsers(bool showAll);
        public abstract bool GetShowAllUsers();
        
        private ITinyMessengerHub _messengerHub;
    }
}
