/*
 * Describes one activity of a named Process by name, description and text, tagged with the
 * instance and Xid it belongs to.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ProcessActivityRequest
    {
        public string Process { get; set; }
        public string ActivityName { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Activity Text
        /// </summary>
        public string Text { get; set; }

        public int InstanceId { get; set; }
        public long Xid { get; set; }
    }
}
