/*
 * Gives estimate child controls a static, process-wide registry that maps each profile/project
 * pair to one navigation handler. OnRequestNavigate looks up the handler for a pair and calls it
 * with this control as sender and the destination wrapped in event args. If the pair has no
 * handler, or its handler was cleared, nothing happens.
 */
using System.Collections.Generic;
using Core.UI;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.UI.EWD
{
    public abstract class EstimateChild : ControlBase
    {
        #region Private fields

        /// <summary>
        /// The registry is static, so all instances and subclasses share it, and it holds one
        /// handler per key.
        /// </summary>
        private static readonly Dictionary<string, RequestNavigationDelegate> _requests = 
            new Dictionary<string, RequestNavigationDelegate>();

        #endregion

        #region Public static methods

        public static void SubscribeRequest(string profile, string project, RequestNavigationDelegate requestNavigation)
        {
            // The indexer overwrites any handler already stored for the pair, so the last
            // subscriber wins.
            _requests[GetRequestsKey(profile, project)] = requestNavigation;
        }

        public static void UnSubscribeRequest(string profile, string project, RequestNavigationDelegate requestNavigation)
        {
            // Unsubscribing keeps the key but sets it to null, only when the delegate passed in
            // is the one stored, so a handler added later for the same pair is kept.
            var key = GetRequestsKey(profile, project);

            if (_requests.ContainsKey(key) && _requests[key] == requestNavigation)
            {
                _requests[key] = null;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// By default nothing is done and true is returned; subclasses can override this.
        /// </summary>
        public virtual bool NavigateToDestination(EWDestination destination)
        {
            return true;
        }

        protected void OnRequestNavigate(string profile, string project, EWDestination destination)
        {
            RequestNavigationDelegate navigation;

            // A missing key and an entry set to null both skip the call.
            if (_requests.TryGetValue(GetRequestsKey(profile, project), out navigation) && navigation != null)
            {
                navigation(
                    this,
                    new EstimateNavigationEventArgs(destination));
            }
        }

        #endregion

        #region Private static methods

        private static string GetRequestsKey(string profile, string project)
        {
            // For example, profile "A" and project "B" give "A;B". A null argument formats as
            // empty, so ("A", null) gives "A;".
            return string.Format("{0};{1}", profile, project);
        }

        #endregion

    }
}
