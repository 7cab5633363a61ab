/*
 * Abstract base for a mobile exchange source. Subclasses implement authentication, listing and
 * deleting scopes, status updates, and sending estimates and smart objects. Most calls report
 * failure through a bool and a reason string.
 */
using System.Windows;
using System.Collections.Generic;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Core.Busi.SmartObjects;
using Core.Interface.ITables;

namespace Ixrerio.Busi
{
    public abstract class XsSource
    {
        /// <summary>
        /// Address given to the constructor, kept for subclasses to use.
        /// </summary>
        protected string _xnAddr;

        public ICollection<string> PhoneIds { get; set; }

        protected XsSource(string xnAddr)
        {
            _xnAddr = xnAddr;
        }

        public abstract bool Authenticate(string phoneId, out string reason);

        public abstract Dictionary<string, string> GetScopes(out IList<MobileProject> projects);
        public abstract bool GetScopes(out IList<MobileProject> projects, out string reason);
        /// <summary>
        /// Fetching a scope and SendEsxFile are protected, so only subclasses call them; a fetched
        /// scope comes back as raw estimate bytes.
        /// </summary>
        protected abstract bool GetScope(string projCode, string profCode, string phoneId, out byte[] estimateBytes, out string msg);
        protected abstract bool SendEsxFile(EstData estData, bool force, out string reason);
        public string DeviceId { get; set; }

        public abstract bool GetStatus(string phoneId, out string status, out string reason);
        public abstract bool SetProjectStatus(string projectCode, string profileCode, MobileService.MobileEstimateStatusEnum status, string phoneId);
        public abstract bool DeleteScope(string projectCode, string profileCode, string phoneId, out string reason);
        public abstract bool SendSmartObjects(List<SmartObject> smartObject, out string reason);
    }
}
