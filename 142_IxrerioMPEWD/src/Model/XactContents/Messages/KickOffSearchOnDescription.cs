/*
 * Message carrying the description text a search should be run on.
 */
namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class KickOffSearchOnDescription
    {
        public string Description { get; set; }

        public KickOffSearchOnDescription(string desc)
        {
            this.Description = desc;
        }
    }
}
