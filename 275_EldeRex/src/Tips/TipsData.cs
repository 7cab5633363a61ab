/*
 * Plain data for one tip: its title, description and drawable resource id.
 */
namespace EldeRex.Tips
{
    public class TipsData
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public int MediaResource { get; set; }
    }
}
