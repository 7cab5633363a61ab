/*
 * Pairs a profile's Code with its Name.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class OnlineInstalledProfile
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
