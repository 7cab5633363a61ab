/*
 * Holds storage usage figures as text, with the unit kept separately.
 */
using System.ServiceModel;
using System.Xml.Serialization;

namespace Ixrerio.Busi
{
    public class UsageInfo
    {
        public string SpaceUsed { get; set; }
        public string SpaceAvailable { get; set; }
        public string SpaceUnit { get; set; }
    }
}
