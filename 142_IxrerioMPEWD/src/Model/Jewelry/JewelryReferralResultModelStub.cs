using System.Linq;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model.Jewelry
{
    /// <summary>
    /// JewelryReferralResultModelStub is the model that represents the a result from the JRQ
    /// </summary>.
    public class JewelryReferralResultModelStub : IModel
    {
        /// <summary>
        /// The empty constructor
        /// </summary>
        public JewelryReferralResultModelStub()
        {
        }
    }

}
