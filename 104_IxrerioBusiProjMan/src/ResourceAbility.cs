/*
 * Pairs an integer adjustment with the SchedulableResourceDoc it affects. Both values are set in
 * the constructor and can be replaced through plain properties, with no validation or change
 * notification.
 */
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Busi;
namespace Ixrerio.Busi.ProjMan {
    public class ResourceAbility
    {
        #region Member Variables

        int _adjustment;
        SchedulableResourceDoc _resource;

        #endregion
        #region Constructor
        /// <summary>
        /// Stores both arguments exactly as given; a null resource is accepted.
        /// </summary>
        public ResourceAbility(int adjustment, SchedulableResourceDoc resource)
        {
            _adjustment = adjustment;
            _resource = resource;
        }
        #endregion
        #region Public Properties
        
        /// <summary>
        /// The adjustment value.
        /// </summary>
        public int Adjustment
        {
            get { return _adjustment; }
            set { _adjustment = value; }
        }
        /// <summary>
        /// The resource that is affected by the adjustment.
        /// </summary>
        public SchedulableResourceDoc Resource
        {
            get { return _resource; }
            set { _resource = value; }
        }
        #endregion

        
    }
}
